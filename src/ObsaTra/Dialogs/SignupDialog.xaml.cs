/*
 * Registers a new account with the licence server. The name, email and password are checked
 * locally first. The request carries the encrypted password, the app's ids and a machine id, and
 * goes to the "signup" endpoint, with one retry on the fallback server. If the answer's title
 * contains "SUCCESS", the email, encrypted password and name are saved to Settings and the dialog
 * closes with true. Otherwise the server's title and message are shown in an alert.
 */
using ObsaTra.Models;
using ObsaTra.Properties;
using System.Windows;

namespace ObsaTra.Dialogs
{
    /// <summary>
    /// Interaction logic for SignupDialog.xaml
    /// </summary>
    public partial class SignupDialog : Window
    {
        public SignupDialog()
        {
            InitializeComponent();
        }

        private async void SignupBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only the name is trimmed, so a name of blanks is refused while a password of blanks
            // is accepted.
            if (txtFullName.Text.Trim().Length == 0 || !LoginDialog.IsValidEmail(txtEmail.Text) || txtPassword.Password.Length == 0)
            {
                lblError.Text = "Please enter full name, valid email and password.";
                lblError.Visibility = Visibility.Visible;
                return;
            }
            lblError.Visibility = Visibility.Collapsed;
            // This disables input while the request is pending; the panel is enabled again once an
            // answer, success or failure, has come back.
            panelSignup.IsEnabled = false;

            string machineid = Settings.Default.MachineId;
            if (string.IsNullOrEmpty(machineid))
            {
                machineid = HardwareInfo.GenerateUID(AppsVariables.App_Code);
            }
            // The password is encrypted once, and the same ciphertext is both sent and stored, so
            // Settings never holds the plain text; Fun.Decrypt with ApiAuthorizationCode gives it
            // back.
            string kg = Fun.Encrypt(txtPassword.Password, true);
            Json CustSignup = new Json { Name = txtFullName.Text, Email = txtEmail.Text, Password = kg, AppId = AppsVariables.App_Id, AppCode = AppsVariables.App_Code, AppName = AppsVariables.App_Name, MachineId = machineid, AppInfoRequired = true };

            var resp = await LicenseClient.PostRequest(CustSignup, AppsVariables.ApiBase + "signup", Settings.Default.ApiServer);
            // A title containing "Error" marks a call that failed to get an answer, so only that
            // case is tried on ApiFallServer.
            if (resp.title.Contains("Error"))
            {
                resp = await LicenseClient.PostRequest(CustSignup, AppsVariables.ApiBase + "signup", Settings.Default.ApiFallServer);
            }
            panelSignup.IsEnabled = true;
            if (resp.title.Contains("SUCCESS"))
            {
                // LoginDialog fills these into the login and logs in.
                Settings.Default.UserEmail = txtEmail.Text;
                Settings.Default.Password = kg;
                Settings.Default.UserName = txtFullName.Text;
                // Without Save the values live only in memory and are lost when the app exits.
                Settings.Default.Save();
                DialogResult = true;
            }
            else
            {
                Fun.Alert(resp.title, resp.msg, "OK").ShowDialog();
            }
        }
    }
}
