/*
 * Dialog for starting or opening a project; it validates the name and folder, then has the main
 * window's view model create or open it, closing itself with DialogResult true on success.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using ResearchMaster.Controls;

namespace ResearchMaster.Dialogs
{
    /// <summary>
    /// Interaction logic for NewProject.xaml
    /// </summary>
    public partial class NewProject : CustomWindow
    {
        public NewProject()
        {
            InitializeComponent();

           

        }

        /// <summary>
        /// Setting DialogResult closes the window, so this button closes the dialog with a true
        /// result.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
           
        }

        private void projectFolderButton_Click(object sender, RoutedEventArgs e)
        {

            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                var res = dialog.ShowDialog();
                // A cancelled browser or an empty path leaves the current folder text unchanged.
                if (res == System.Windows.Forms.DialogResult.OK && dialog.SelectedPath.Length > 0)
                {
                    projectFolderEdit.Text = dialog.SelectedPath;
                }
            }

        }

        private void createBtn_Click(object sender, RoutedEventArgs e)
        {
            // Each empty field shows a warning, moves focus there and stops before any project is
            // created.
            if (string.IsNullOrEmpty(projectName.Text))
            {
                MessageBox.Show("Please enter a project name", "Warning");
                projectName.Focus();
                return;
            }

            if (string.IsNullOrEmpty(projectFolderEdit.Text)) { 
            
                MessageBox.Show("Please enter a location for the project", "Warning");
                projectFolderEdit.Focus();
                return;
            }

            // The view model reads NewProjectSettings during New(), so the settings must be
            // assigned before the call.
            MainWindowViewModel viewModel = (MainWindowViewModel)ResearchMasterApplication.MainWindow.DataContext;
            viewModel.NewProjectSettings = new NewProjectViewModel { Name = projectName.Text, Folder = projectFolderEdit.Text };
            viewModel.New();
            // The dialog closes only if New() actually loaded the new project's file into the
            // diagram; otherwise it stays open.
            if (ResearchMasterApplication.MainWindow.ResearchDiagram.DocumentSource as string == viewModel.NewProjectSettings.FullName)
            {
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// Unlike creation, opening closes the dialog with true whether or not a file was opened.
        /// </summary>
        private void openButton_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindowViewModel)ResearchMasterApplication.MainWindow.DataContext).Open();
            this.DialogResult = true;
        }
    }
}
