/*
 * Opens the updater window, passing the first command-line argument, if there is one, as the path
 * of an update archive.
 */
using System.Windows;

namespace Updater
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            MainWindow mainWindow = new MainWindow();
            if (e.Args.Length > 0)
            {
                mainWindow.DownloadedFile = e.Args[0];
            }            
            MainWindow.Show();
            base.OnStartup(e);
        }
    }
}
