/*
 * Shows a splash screen while the settings are read from settings.json in the data folder and the
 * diagram's converter and topic type are registered, then swaps it for the main window; on exit
 * the settings go back to the same file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Serializing.Helpers;
using ResearchMaster.Utilities;

namespace ResearchMaster
{
    /// <summary>
    /// The start: the settings, the diagram's converter and item type, the splash screen, then the
    /// main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Read once from the assembly file; RunRegistrationCheck compares its FileVersion with the
        /// latest version that the licence server reports.
        /// </summary>
        public static FileVersionInfo AppVersionInfo { get; } = FileVersionInfo.GetVersionInfo(typeof(App).Assembly.Location);

        /// <summary>
        /// The updater's data folder, which holds the settings too.
        /// </summary>
        private static string DataFolder { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ResearchMaster");

        private static string SettingsFile => Path.Combine(DataFolder, "settings.json");

        public AppSettings AppSettings { get; private set; }

        public new MainWindow MainWindow
        {
            get { return (MainWindow)base.MainWindow; }
            private set { base.MainWindow = value; }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var splash = new SplashScreen { DataContext = SplashScreen.GetSplashScreenViewModel(AppVersionInfo) };
            splash.Show();

            // On a first run no settings file exists yet, so the defaults of a new AppSettings are
            // used.
            AppSettings = File.Exists(SettingsFile) ? AppSettings.Load(SettingsFile) : new AppSettings();
            ObjectConverter.Instance.RegisterConverter(new CustomTypeConverter());
            ItemTypeRegistrator.Register(typeof(ResearchTopic));

            MainWindow = new MainWindow();
            MainWindow.Show();
            splash.Close();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // On a first run the folder may not exist yet, so it is created before saving; an
            // existing folder is left as it is.
            Directory.CreateDirectory(DataFolder);
            AppSettings.Save(SettingsFile);
            base.OnExit(e);
        }
    }
}
