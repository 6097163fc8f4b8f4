using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Diagram.Core;
using ResearchMaster.Controls;
using ResearchMaster.Dialogs;
using ResearchMaster.Extensions;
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
            LicenceResponse response = settings.LicenceKeyExists ? await ApplicationService.CheckLicence(settings.Key) : null;

            if (response == null || !response.Success)
            {
                Registration registration = WindowExtensions.CreateWindow<Registration>(0.5);
                registration.ShowMessage(response?.Message);
                if (registration.ShowDialog() != true)
                {
                    Close();
                    return false;
                }
                response = registration.Response;
            }

            settings.LastUpdateCheck = DateTime.Now;
            if (Version.Parse(response.LatestVersion) > Version.Parse(App.AppVersionInfo.FileVersion))
            {
                if (MessageBox.Show("Version " + response.LatestVersion + " is available. Install it now?", "Update", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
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
                MessageBox.Show("The application is up to date.", "Update", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            return true;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (await RunRegistrationCheck(false))
            {
                new NewProject { Owner = this }.ShowDialog();
            }
        }

        /// <summary>
        /// Adds a topic to the selected topic, or to the diagram when none is selected.
        /// </summary>
        private void addTopicButton_Click(object sender, RoutedEventArgs e)
        {
            var topic = new ResearchTopic { Content = "New topic" };
            if (diagramControl.PrimarySelection is DiagramContainer container)
            {
                container.Items.Add(topic);
            }
            else
            {
                diagramControl.Items.Add(topic);
            }
        }
    }
}
