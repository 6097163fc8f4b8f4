/*
 * Brings the ResearchMaster.exe in the working directory up to the latest version. On load, the
 * window either asks the web service for the latest version name or takes it from an archive path
 * passed in. It then downloads that version's zip archive, extracts it, copies every extracted
 * file over the working directory, removes the temporary files and starts the program.
 * DownloadedFile carries the archive path from the load step to the completion handler, and the
 * messages log feeds every text update shown in the window.
 */
using ResearchMasterService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Runtime;
using System.Text;
using System.Windows;

namespace Updater
{
    public partial class MainWindow : Window
    {
        public string DownloadedFile { get; set; }

        private string ResearchMasterFileName => @"ResearchMaster.exe";

        private string DataFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.GetFileNameWithoutExtension(ResearchMasterFileName));

        /// <summary>
        /// Holds only the finished messages. The progress handler appends its line to the displayed
        /// text and not to this log, so the next AddMessage replaces the progress line.
        /// </summary>
        private StringBuilder messages = new StringBuilder();

        public MainWindow()
        {
            InitializeComponent();
        }

        private void AddMessage(string message)
        {
            messages.AppendLine(message);
            content.Text = messages.ToString();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string fileName = string.Empty;
            // Starts as true, so an archive path passed on the command line always leads to a
            // download to that path, with no version check.
            bool needsUpdate = true;

            if (string.IsNullOrEmpty(DownloadedFile))
            {
                try
                {
                    AddMessage("Verifing versions...");

                    ResearchMasterClient client = new ResearchMasterClient(ResearchMasterClient.EndpointConfiguration.BasicHttpsBinding_IResearchMaster);
                    // The returned string is both the version and the archive's base name. For
                    // example, "1.2.3" gives DataFolder\1.2.3.zip.
                    fileName = await client.GetLatestVersionAsync();
                    client.Close();

                    // NeedsUpdate runs inside this try, so a missing program file or an unparsable
                    // version is reported here and stops the update.
                    needsUpdate = NeedsUpdate(fileName);
                    DownloadedFile = DataFolder + @"\" + fileName + ".zip";
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Application Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            } 
            else
            {
                // For example, C:\tmp\1.2.3.zip gives 1.2.3, which is used to build the download
                // address.
                fileName = Path.GetFileNameWithoutExtension(DownloadedFile);
            }
            
            if (needsUpdate)
            {
                DownloadLatest(fileName + ".zip");
            }
            else
            {
                AddMessage("The current version of the application is up to date.");
            }
        }

        public bool NeedsUpdate(string latestVersionString)
        {
            var fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(Environment.CurrentDirectory + @"\" + ResearchMasterFileName);
            AddMessage("Current version " + fileVersionInfo.FileVersion + ".");
            AddMessage("Latest version " + latestVersionString + ".");

            // Versions are compared part by part as numbers, so "1.10.0" is newer than "1.9.5".
            // Version.Parse throws on null or on text that is not two to four numeric parts.
            return Version.Parse(latestVersionString) > Version.Parse(fileVersionInfo.FileVersion);
        }

        private void DownloadLatest(string fileName)
        {
            System.Net.WebClient webClinet = new System.Net.WebClient();
            webClinet.DownloadFileCompleted += DownloadClient_DownloadFileCompleted;
            // The download runs asynchronously, and the result is handled in
            // DownloadClient_DownloadFileCompleted.
            webClinet.DownloadFileAsync(new Uri("https://updates.example/ResearchMasterService/Versions/" + fileName), @DownloadedFile);
            webClinet.DownloadProgressChanged += DownloadClient_DownloadProgressChanged;
        }

        private void DownloadClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((System.Net.WebClient)sender).Dispose();

            if (e.Error == null)
            {
                AddMessage("Download completed.");

                var path = Path.GetFileNameWithoutExtension(DownloadedFile);
                // The extraction folder is the archive path without its extension. For example,
                // DataFolder\1.2.3.zip extracts into DataFolder\1.2.3.
                path = Path.Combine(Path.GetDirectoryName(DownloadedFile), path);

                var destination = Environment.CurrentDirectory;

                try
                {
                    AddMessage("Unziping files.");
                    // Overwrite is on, so files left in the folder by an earlier run are replaced.
                    ZipFile.ExtractToDirectory(DownloadedFile, path, true);

                    DirectoryInfo directory = new DirectoryInfo(path);
                    AddMessage("Copying files to destination.");
                    foreach (FileInfo file in directory.GetFiles("*", SearchOption.AllDirectories))
                    {
                        // Keeps subfolders. For example, path\bin\a.dll is copied to
                        // destination\bin\a.dll.
                        string target = Path.Combine(destination, Path.GetRelativePath(path, file.FullName));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        file.CopyTo(target, true);
                    }
                    AddMessage("Deleting temp files.");
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        file.Delete();
                    }
                    // Recursive delete removes the extracted subfolders together with their files.
                    directory.Delete(true);
                    File.Delete(DownloadedFile);
                    AddMessage("Update completed successfully.");

                    // Shell execute starts the newly copied program as a separate process.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = Path.Combine(destination, ResearchMasterFileName), UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Application Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            else
            {
                MessageBox.Show(e.Error.Message, "Application Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void DownloadClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            double bytesIn = double.Parse(e.BytesReceived.ToString());
            double totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
            // For example, 512 of 2048 bytes gives 25.
            double percentage = bytesIn / totalBytes * 100;
            // A server that sends no length gives a total of -1; the bytes received are shown then.
            content.Text = messages.ToString() + "Downloading... " + (totalBytes > 0 ? string.Format("{0:0.#}", percentage) + "%" : bytesIn + " bytes");
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
