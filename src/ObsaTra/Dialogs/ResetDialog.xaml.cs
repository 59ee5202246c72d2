/*
 * Sends a password reset request to the licence server and reports the result. The email and new
 * password are checked locally first. The password is encrypted with Fun.Encrypt and sent together
 * with the app's ids and a machine id to the "reset" endpoint, with one retry on the fallback
 * server. If the answer's title contains "SUCCESS", the plain new password is kept in
 * AppsVariables.ResetPass and the dialog closes with true. Any other answer is shown in an alert,
 * and the dialog stays open.
 */
using ObsaTra.Models;
using ObsaTra.Properties;
using System.Windows;

namespace ObsaTra.Dialogs
{
    /// <summary>
    /// Interaction logic for ResetDialog.xaml
    /// </summary>
    public partial class ResetDialog : Window
    {
        public ResetDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // LoginDialog sets ResetEmail after constructing this dialog.
            txtEmail.Text = AppsVariables.ResetEmail;
        }

        private async void ResetBtn_Click(object sender, RoutedEventArgs e)
        {
            // The check fails before any request is made. Only an empty password is refused, so a
            // password of spaces passes.
            if (!LoginDialog.IsValidEmail(txtEmail.Text) || txtPassword.Password.Length == 0)
            {
                lblError.Text = "Please enter valid email and new password.";
                lblError.Visibility = Visibility.Visible;
                return;
            }
            lblError.Visibility = Visibility.Collapsed;
            // The panel is disabled so the button can't be clicked again during the awaits. It is
            // enabled again before either outcome, so after an alert the form can be edited and
            // sent again.
            panelReset.IsEnabled = false;

            string machineid = Settings.Default.MachineId;
            // With no saved machine id, one is derived from this machine and the app code; it is
            // not saved here.
            if (string.IsNullOrEmpty(machineid))
            {
                machineid = HardwareInfo.GenerateUID(AppsVariables.App_Code);
            }
            Json CustReset = new Json { Email = txtEmail.Text, Password = Fun.Encrypt(txtPassword.Password, true), AppId = AppsVariables.App_Id, AppCode = AppsVariables.App_Code, AppName = AppsVariables.App_Name, MachineId = machineid };

            var resp = await LicenseClient.PostRequest(CustReset, AppsVariables.ApiBase + "reset", Settings.Default.ApiServer);
            // Only a title containing "Error", which LicenseClient gives for a failed call, is
            // retried; a server refusal titled "FAILED" is shown as it is.
            if (resp.title.Contains("Error"))
            {
                resp = await LicenseClient.PostRequest(CustReset, AppsVariables.ApiBase + "reset", Settings.Default.ApiFallServer);
            }
            panelReset.IsEnabled = true;
            if (resp.title.Contains("SUCCESS"))
            {
                AppsVariables.ResetPass = txtPassword.Password;
                DialogResult = true;
            }
            else
            {
                Fun.Alert(resp.title, resp.msg, "OK").ShowDialog();
            }
        }
    }
}
