/*
 * Registers the user with name, surname and email, or applies a licence key through
 * ApplicationService. An accepted key is stored in the settings and its response is kept for the
 * caller.
 */
using System.Windows;
using ResearchMaster.Controls;
using ResearchMaster.Services;
using ResearchMasterService;

namespace ResearchMaster.Dialogs
{
    /// <summary>
    /// Registers the user, or applies a licence key. Its DialogResult is true only once a key has
    /// been accepted.
    /// </summary>
    public partial class Registration : CustomWindow
    {
        /// <summary>
        /// Null until a key is accepted; RunRegistrationCheck reads it after ShowDialog returns
        /// true.
        /// </summary>
        internal LicenceResponse Response { get; private set; }

        public Registration()
        {
            InitializeComponent();
        }

        public void ShowMessage(string text)
        {
            // With no text, as when no licence key was stored, the default prompt is shown.
            message.Text = text ?? "Please register, or enter your licence key.";
        }

        private async void registerButton_Click(object sender, RoutedEventArgs e)
        {
            LicenceResponse response = await ApplicationService.Register(nameEdit.Text, surnameEdit.Text, emailEdit.Text);
            // Registering only reports the result; the dialog stays open until a key is applied.
            MessageBox.Show(response.Message, "Registration", MessageBoxButton.OK, response.Success ? MessageBoxImage.Information : MessageBoxImage.Warning);
        }

        private async void applyButton_Click(object sender, RoutedEventArgs e)
        {
            LicenceResponse response = await ApplicationService.ApplyLicence(keyEdit.Text);
            if (response.Success)
            {
                ResearchMasterApplication.AppSettings.Key = keyEdit.Text;
                Response = response;
                // Setting DialogResult closes the modal dialog and makes ShowDialog return true.
                DialogResult = true;
            }
            else
            {
                ShowMessage(response.Message);
            }
        }
    }
}
