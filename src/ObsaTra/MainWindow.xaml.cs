using ObsaTra.Dialogs;
using ObsaTra.Properties;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace ObsaTra
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// ProgressDialog clears it when it hides.
        /// </summary>
        internal static bool OpenProDialog = false;

        public MainWindow()
        {
            InitializeComponent();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await AppAllowed();
        }

        /// <summary>
        /// Until a login sets LoginState, the window stays disabled behind the login dialog, which
        /// enables it again on success.
        /// </summary>
        public Task AppAllowed()
        {
            if (Settings.Default.LoginState == 0)
            {
                IsEnabled = false;
                new LoginDialog(this) { Owner = this }.Show();
            }
            else
            {
                IsEnabled = true;
                string edition = Settings.Default.Registered ? Settings.Default.AppVariant : "Trial";
                lblStatus.Text = "Logged in as " + Settings.Default.UserName + " | Edition : " + edition;
            }
            return Task.CompletedTask;
        }

        public static void AppContact(string subject)
        {
            if (string.IsNullOrEmpty(Settings.Default.SupportUrl))
            {
                Settings.Default.SupportUrl = Settings.Default.Properties["SupportUrl"].DefaultValue.ToString();
            }
            System.Diagnostics.Process.Start(Settings.Default.SupportUrl + "?subject=" + Uri.EscapeDataString(subject));
        }

        // Each dialog enables this window again when it closes.
        private void MenuRegister_Click(object sender, RoutedEventArgs e)
        {
            IsEnabled = false;
            new RegistrationDialog(this) { Owner = this }.Show();
        }

        private void MenuUpdate_Click(object sender, RoutedEventArgs e)
        {
            IsEnabled = false;
            new UpdateDialog { Owner = this }.Show();
        }
    }
}
