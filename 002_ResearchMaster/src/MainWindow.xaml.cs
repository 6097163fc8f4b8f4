/*
 * Hosts the diagram and its commands. On load it runs the licence check, which may show
 * Registration or start the updater and close the window. Only when the check passes is the main
 * panel enabled and the new-project dialog shown. Other handlers add topics and open the search
 * windows. They also export the project: BibTeX for the paper ids in ProjectArticles, fetched from
 * Semantic Scholar, and a Word file of the highlights in each downloaded PDF.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Pdf;
using ResearchMaster.Controls;
using ResearchMaster.Dialogs;
using ResearchMaster.Extensions;
using ResearchMaster.Models;
using ResearchMaster.SemanticScholar;
using ResearchMaster.Services;
using ResearchMaster.Utilities;
using ResearchMasterService;

namespace ResearchMaster
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : CustomWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The diagram, diagramControl under the name that the dialogs use.
        /// </summary>
        public ResearchDiagramDesignerControl ResearchDiagram
        {
            get { return diagramControl; }
        }

        public void ShowAbout()
        {
            new SplashScreen().ShowAbout();
        }

        /// <summary>
        /// Checks the licence, asking for a registration where there is none or it is refused, and
        /// offers the newer version. False when the program closes. userAsked says that the user
        /// asked for the check, who is then told when the program is up to date.
        /// </summary>
        public async Task<bool> RunRegistrationCheck(bool userAsked)
        {
            AppSettings settings = ResearchMasterApplication.AppSettings;
            // Without a stored key no server call is made; the null response forces the
            // registration dialog.
            LicenceResponse response = settings.LicenceKeyExists ? await ApplicationService.CheckLicence(settings.Key) : null;

            if (response == null || !response.Success)
            {
                Registration registration = WindowExtensions.CreateWindow<Registration>(0.5);
                registration.ShowMessage(response?.Message);
                // Any way of closing the dialog other than an accepted key closes the main window
                // and returns false.
                if (registration.ShowDialog() != true)
                {
                    Close();
                    return false;
                }
                // The accepted key's response replaces the refused or missing one, so
                // LatestVersion below comes from it.
                response = registration.Response;
            }

            // Recorded whether or not a newer version turns out to exist.
            settings.LastUpdateCheck = DateTime.Now;
            if (Version.Parse(response.LatestVersion) > Version.Parse(App.AppVersionInfo.FileVersion))
            {
                if (MessageBox.Show("Version " + response.LatestVersion + " is available. Install it now?", "Update", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The updater is started from the program's own folder. The window closes
                    // right after, and false keeps Window_Loaded from enabling the panel.
                    Process.Start(new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Updater.exe"))
                    {
                        WorkingDirectory = AppContext.BaseDirectory,
                        UseShellExecute = true
                    });
                    Close();
                    return false;
                }
            }
            else if (userAsked)
            {
                // Only a check that the user asked for reports that nothing newer exists.
                MessageBox.Show("The application is up to date.", "Update", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return true;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The main panel is enabled only when the check returns true, that is, when a licence
            // was accepted and no update was started.
            if (await RunRegistrationCheck(false))
            {
                mainPanel.IsEnabled = true;
                new NewProject { Owner = this }.ShowDialog();
            }
        }

        /// <summary>
        /// Adds a topic to the selected topic, or to the diagram when none is selected.
        /// </summary>
        private void addTopicButton_Click(object sender, RoutedEventArgs e)
        {
            var topic = new ResearchTopic { Content = "New topic" };
            // Any selected container takes the new topic, not only a ResearchTopic.
            if (diagramControl.PrimarySelection is DiagramContainer container)
            {
                container.Items.Add(topic);
            }
            else
            {
                diagramControl.Items.Add(topic);
            }
        }

        private void searchPapersButton_Click(object sender, RoutedEventArgs e)
        {
            WindowExtensions.CreateWindow<SearchPapers>().Show();
        }

        private void searchInArticlesButton_Click(object sender, RoutedEventArgs e)
        {
            WindowExtensions.CreateWindow<SearchInArticles>().Show();
        }

        /// <summary>
        /// Writes the BibTeX entries of the project's papers to a file that the user chooses.
        /// </summary>
        private async void exportBibTeXButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog { Filter = "BibTeX (*.bib)|*.bib" })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                try
                {
                    // The ids of every article in the project, whatever topic holds it.
                    var request = new PapersRequest(diagramControl.ProjectArticles.Select(article => article.Id).ToList());
                    // The request finishes before the file is written, so a failed request leaves
                    // no file.
                    File.WriteAllText(dialog.FileName, await SemanticScholarService.GetBibsAsync(request));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Semantic Scholar", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Writes the highlights of every article's PDF, with their comments, to a Word file that
        /// the user chooses.
        /// </summary>
        private void exportHighlightsButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog { Filter = "Word documents (*.docx)|*.docx" })
            {
                // Without a project file, nothing happens and no dialog is shown.
                if (diagramControl.ArticlesPath == null || dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                var notes = new List<ArticleNote>();
                foreach (ResearchTopic topic in diagramControl.Topics)
                {
                    // FileExists is not checked against the disk, so a missing PDF fails at
                    // LoadDocument and is reported there.
                    foreach (Article article in topic.Articles.Where(article => article.FileExists))
                    {
                        string file = article.GetArticleLocation(diagramControl.ArticlesPath);
                        using (var processor = new PdfDocumentProcessor())
                        {
                            try
                            {
                                // A PDF that fails to load is reported and skipped; the other
                                // articles are still read.
                                processor.LoadDocument(file);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(file + ": " + ex.Message, "Application error", MessageBoxButton.OK, MessageBoxImage.Error);
                                continue;
                            }
                            // Each note carries its topic's title and its article.
                            notes.AddRange(processor.GetHighlightNotes(topic.Content, article, file));
                        }
                    }
                }
                try
                {
                    // The Word file is written once, after the notes of all articles are gathered.
                    MSWordHelper.ExtractHighlightsFromArticles(dialog.FileName, notes);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(dialog.FileName + ": " + ex.Message, "Application error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
