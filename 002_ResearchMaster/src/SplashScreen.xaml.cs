using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Core;

namespace ResearchMaster
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : DevExpress.Xpf.Core.SplashScreenWindow
    {
        /// <summary>
        /// Set only by ShowAbout; it decides whether losing focus closes the window.
        /// </summary>
        private bool shownAsAboutBox;

        public SplashScreen()
        {
            InitializeComponent();
        }
        public void ShowAbout()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            progressBar.Visibility = Visibility.Collapsed;
            PART_Status.Text ="Powered by Semantic Scholar";
            DataContext = GetSplashScreenViewModel(App.AppVersionInfo); 
            ShowActivated = true;
            shownAsAboutBox = true;
            Show();
        }

        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);
            if (shownAsAboutBox)

            {
                Close();
            }
        }

        /// <summary>
        /// Maps the file version fields onto the DevExpress splash view model: FileVersion becomes
        /// the subtitle and ProductName the title.
        /// </summary>
        public static DXSplashScreenViewModel GetSplashScreenViewModel(FileVersionInfo fvi)
        {
            return new DXSplashScreenViewModel
            {
                Subtitle = fvi.FileVersion,
                Title = fvi.ProductName,
                Copyright = fvi.LegalCopyright
            };
        }
    }
}
