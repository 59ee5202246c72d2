/*
 * Shows the app's license registration window. On load it fills its fields from saved user
 * settings, derives a machine key from hardware info when none is stored, and locks the key entry
 * if the app is already registered. Submitting a key posts the user's details to the license API's
 * activate endpoint on the primary server, and retries on the fallback server when the reply title
 * contains "Error". The reply is shown in an alert, and a title containing "SUCCESS" stores the
 * returned license data in settings and closes the window.
 */
using ObsaTra.Models;
using ObsaTra.Properties;
using System;
using System.Windows;
using System.Windows.Input;

namespace ObsaTra.Dialogs
{
    /// <summary>
    /// Interaction logic for RegistrationDialog.xaml
    /// </summary>
    public partial class RegistrationDialog : Window
    {
        /// <summary>
        /// Set only by the constructor that takes a MainWindow; the parameterless constructor
        /// leaves it null.
        /// </summary>
        MainWindow mainWindow;
        public RegistrationDialog(MainWindow main)
        {

            mainWindow = main;
            InitializeComponent();
            // Lets the user drag the whole window by pressing the left mouse button anywhere that
            // a child control does not handle.
            this.MouseLeftButtonDown += Register_MouseLeftButtonDown;

        }
        public RegistrationDialog()
        {
            InitializeComponent();
            this.MouseLeftButtonDown += Register_MouseLeftButtonDown;

        }
        private void Register_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void ExitBtn_Click(object sender, RoutedEventArgs e)
        {

            Close();

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // A key generated here is only displayed; this method never writes it back to
            // settings.
            string MachineKey = Properties.Settings.Default.MachineId;
            if (string.IsNullOrEmpty(MachineKey))
            {
                MachineKey = HardwareInfo.GenerateUID(AppsVariables.App_Code);
            }

            if (Properties.Settings.Default.Registered)
            {

                txtEmail.Text = Properties.Settings.Default.UserEmail;
                txtMachine.Text = MachineKey;
                txtFullName.Text = Properties.Settings.Default.UserName;
                txtKey.Text = Properties.Settings.Default.KeyId;
                txtKey.IsEnabled = false;
                SignupBtn.IsEnabled = false;
                lblLicenseKey.Header = "Lincese Key";
                txtKey.Text = Properties.Settings.Default.KeyId;
                grpRegister.Header = "Edition : " + Properties.Settings.Default.AppVariant;
                lblLicenseStatus.Text = "App is registered.";
                // Returning here skips the focus step below, because the key box has just been
                // disabled.
                return;

            }
            else
            {
                grpRegister.Header = "Edition : Trial";


                //If UserRegistered set to 1 user info is available
                if (Properties.Settings.Default.UserRegistered.Equals(1))
                {
                    txtEmail.Text = Properties.Settings.Default.UserEmail;
                    txtMachine.Text = MachineKey;
                    txtFullName.Text = Properties.Settings.Default.UserName;
                    txtMachine.Text = Properties.Settings.Default.MachineId;

                lblLicenseStatus.Text = "App is not registered.";
                }

            }

            // Moves the caret to the end of any prefilled key, so typing appends to it.
            FocusManager.SetFocusedElement(this, txtKey);
            txtKey.SelectionStart = txtKey.Text.Length;
        }
        private async void SignupBtn_Click(object sender, RoutedEventArgs e)
        {


            lblErrorKey.Visibility = Visibility.Collapsed;
            // Spaces are stripped only for this check, so a key of only spaces is rejected: "  "
            // becomes "" with length 0.
            if (txtKey.Text.Replace(" ", "").Length == 0)
            {
                lblErrorKey.Text = "Please enter registration key.";
                lblErrorKey.Visibility = Visibility.Visible;
                return;
            }

            // Disabling the group blocks a second submission while the request is awaited.
            grpRegister.IsEnabled = false;
            panelProgress.Visibility = Visibility.Visible;
            this.Title = "Registering App...";
            pbLogin.Visibility = Visibility.Visible;


            Json CustReg = new Json
            {
                Name = txtFullName.Text,
                AppName = AppsVariables.App_Name,
                AppCode = AppsVariables.App_Code,
                AppId = AppsVariables.App_Id,
                KeyId = Fun.CleanString(txtKey.Text),
                MachineId = txtMachine.Text,
                Email = txtEmail.Text

            };



            Response<object> resp = await LicenseClient.PostRequest(CustReg, AppsVariables.ApiBase + "activate", Properties.Settings.Default.ApiServer);
            // The check is case-sensitive. The fallback reply replaces the first one whatever it
            // says.
            if (resp.title.Contains("Error"))
            {
                resp = await LicenseClient.PostRequest(CustReg, AppsVariables.ApiBase + "activate", Properties.Settings.Default.ApiFallServer);

            }
            // Progress indicators are hidden and the result is handled on the window's dispatcher
            // after the request completes.
            await Dispatcher.BeginInvoke(new Action(() =>
            {

                panelProgress.Visibility = Visibility.Hidden;
                pbLogin.Visibility = Visibility.Hidden;
                Fun.Alert(resp.title, resp.msg, "OK").ShowDialog();

                if (resp.title.Contains("SUCCESS"))
                {

                    SaveLicense(resp.LicenseInfo);
                    Close();
                }
                // Runs after a failed attempt too, so the user can correct the key and retry.
                grpRegister.IsEnabled = true;

            }));

        }

        private void SaveLicense(LicenseInfo info)
        {
            // The key, registration flag and variant are stored only for a registered license.
            // LicenseStatus is stored and all settings are saved in either case.
            if (info.Registered)
            {
                // Stores the key text as typed, not the cleaned value sent to the server.
                Settings.Default.KeyId = txtKey.Text;
                Settings.Default.Registered = info.Registered;
                Settings.Default.AppRegistered = 1;
                Settings.Default.AppVariant = info.AppVariant;
            }
            Settings.Default.LicenseStatus = info.LicenseStatus;
            Settings.Default.Save();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(Settings.Default.OrderUrl))
            {
                // An empty saved URL is replaced in memory by the setting's declared default
                // value, which is not saved here.
                Settings.Default.OrderUrl = Settings.Default.Properties["OrderUrl"].DefaultValue.ToString() ;
            }
            System.Diagnostics.Process.Start(Settings.Default.OrderUrl);

        }

        private void Trial_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the trial option hides the key box; unchecking it shows the box again.
            txtKey.Visibility = Visibility.Collapsed;
        }

        private void Trial_Unchecked(object sender, RoutedEventArgs e)
        {
            txtKey.Visibility = Visibility.Visible;
        }
        private void btnContactSupport_Click(object sender, RoutedEventArgs e)
        {
            Close();
            // The window is closed before the contact window opens, and the closing handler runs
            // first.
            MainWindow.AppContact("Enquiry");
        }

        private void RegisterForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Runs on every close path, including success, exit and support, so the application's
            // main window is always enabled again.
            Application.Current.MainWindow.IsEnabled = true;
        }
    }
}
