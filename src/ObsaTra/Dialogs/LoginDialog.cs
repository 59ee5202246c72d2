#pragma warning disable 1591

namespace ObsaTra.Dialogs {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using System.Net.Mail;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Windows.Documents;
    using ObsaTra.Models;
    using ObsaTra.Properties;


    /// <summary>
    /// LoginDialog
    /// </summary>
    public class LoginDialog : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        bool logSuccess;

        public string[] Files { get; set; }

        MainWindow _frm_main;

        private ProgressDialog proDialog;

        internal LoginDialog LoginForm;
        internal System.Windows.Controls.StackPanel panelProgress;
        internal System.Windows.Controls.Grid grdLogin;
        internal System.Windows.Controls.GroupBox grpRegister;
        internal System.Windows.Controls.TextBox txtEmail;
        internal System.Windows.Controls.TextBlock lblErrorUser;
        internal System.Windows.Controls.PasswordBox txtPasscode;
        internal System.Windows.Controls.TextBlock lblErrorPassword;
        internal System.Windows.Controls.CheckBox chkRememberMe;
        internal System.Windows.Controls.Button ExitBtn;
        internal System.Windows.Controls.Button LoginBtn;
        internal System.Windows.Controls.Image pbLogin;
        internal System.Windows.Controls.TextBlock lblLoginWelcome;
        internal System.Windows.Controls.Button btnGuestLogin;
        private bool _contentLoaded;


        public LoginDialog(MainWindow MainFrm) {
            _frm_main = MainFrm;
            this.InitializeComponent();
            logSuccess = false;
            LoadLoginInfo();
            this.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(LoginWindow_MouseLeftButtonDown);
        }

        bool authenticating = false;

        private void LoginWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.DragMove();
        }

        private void ExitBtn_Click(object sender, RoutedEventArgs e)
        {
            if (Fun.Alert("Exiting...", "Do you want to exit app?", "YES", "exit.png").ShowDialog() == true)
            {
                Application.Current.Shutdown();
            }
        }

        internal static bool IsValidEmail(string email) {
            try {
                if (((!email.Contains("."))) || (!email.Contains("@"))) {
                    return false;
                }
                var addr = new System.Net.Mail.MailAddress(email);
                return true;
            } catch {
                return false;
            }
        }

        private void LoginBtn_Click(object sender, RoutedEventArgs e) {
            lblErrorUser.Visibility = System.Windows.Visibility.Collapsed;
            lblErrorPassword.Visibility = System.Windows.Visibility.Collapsed;

            if (!IsValidEmail(txtEmail.Text)) {
                lblErrorUser.Text = "Please enter valid email.";
                lblErrorUser.Visibility = System.Windows.Visibility.Visible;
                FocusManager.SetFocusedElement(this, txtEmail);
                txtEmail.SelectionStart = txtEmail.Text.Length;
                return;
            }

            if (txtPasscode.Password.Length == 0) {
                lblErrorPassword.Text = "Please enter password.";
                lblErrorPassword.Visibility = System.Windows.Visibility.Visible;
                FocusManager.SetFocusedElement(this, txtPasscode);
                txtPasscode.Focus();
                return;
            }

            pbLogin.Visibility = Visibility.Visible;
            authenticating = true;
            grpRegister.IsEnabled = false;
            proDialog = new ProgressDialog();
            proDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            proDialog.Owner = App.Current.MainWindow;
            proDialog.Title = "Authenticating...";
            panelProgress.Visibility = Visibility.Visible;

            AuthenticateLogin();

        }


        private async void AuthenticateLogin() {
                        
            AppsVariables.ResetEmail = "";
            string machineid = Settings.Default.MachineId;
            
            if(string.IsNullOrEmpty(machineid)) {
                machineid = HardwareInfo.GenerateUID(AppsVariables.App_Code);
            }
            string kg = Fun.Encrypt(txtPasscode.Password, true);
            ObsaTra.Models.Json CustLogin = new ObsaTra.Models.Json() { Password = kg, AppId = AppsVariables.App_Id, AppCode = AppsVariables.App_Code, AppName = AppsVariables.App_Name, MachineId = machineid, AppInfoRequired = true, Email = txtEmail.Text };
            var resp = await LicenseClient.PostRequest(CustLogin, AppsVariables.ApiBase + "login", ObsaTra.Properties.Settings.Default.ApiServer);            

            if (resp.title.Contains("Error")) {
                resp = await LicenseClient.PostRequest(CustLogin, AppsVariables.ApiBase + "login", ObsaTra.Properties.Settings.Default.ApiFallServer);
            }
            await this.Dispatcher.BeginInvoke(new Action(async () =>
            {
                if (resp.title.Contains("SUCCESS"))
                {
                    Application.Current.MainWindow.IsEnabled = true;
                    
                    logSuccess = true;
                    SaveLoginInfo(resp.LicenseInfo, machineid);
                    this.Close();
                    AppsVariables.dialogResult = true;
                    proDialog.pbStatus.Visibility = Visibility.Collapsed;
                    proDialog.Title = "Authenticated.";
                    proDialog.lblProStatus.Text = "Logged in successfully.";
                    proDialog.Show();
                    await Task.Factory.StartNew(new Action(CloseLoginProgress));
                    _frm_main.Activate();
                    await _frm_main.AppAllowed();
                }
                else
                {
                    authenticating = false;
                    if (resp.msg.Contains("Error") || resp.title.Contains("Error"))
                    {
                        Fun.Alert("Error ...", resp.msg, "OK").ShowDialog();
                        grpRegister.IsEnabled = true;
                        panelProgress.Visibility = Visibility.Collapsed;
                        pbLogin.Visibility = Visibility.Collapsed;
                    }
                    else if (resp.msg.Contains("Email ID or password not correct"))
                    {
                        if (Fun.Alert("Error ...", resp.msg + Environment.NewLine + "Press 'FORGET' to reset password.", "FORGET").ShowDialog().Value)
                        {
                            ResetDialog reset = new ResetDialog();
                            reset.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            reset.Owner = App.Current.MainWindow;
                            AppsVariables.ResetEmail = txtEmail.Text;
                            if (reset.ShowDialog().Value)
                            {
                                txtPasscode.Password = AppsVariables.ResetPass;
                                AppsVariables.ResetPass = "";
                            }
                        }
                        grpRegister.IsEnabled = true;
                        panelProgress.Visibility = Visibility.Collapsed;
                        pbLogin.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Fun.Alert("Error ...", resp.msg, "OK").ShowDialog();
                        grpRegister.IsEnabled = true;
                        panelProgress.Visibility = Visibility.Collapsed;
                        pbLogin.Visibility = Visibility.Collapsed;
                    }
                }


            }));

        }

        private void SaveLoginInfo(LicenseInfo info, string macid) {
            Settings.Default.UserEmail = txtEmail.Text;
            string pass = ObsaTra.Models.Fun.Encrypt(txtPasscode.Password, true);
            Settings.Default.Password = pass;
            Settings.Default.Remember = chkRememberMe.IsChecked.Value;
            Settings.Default.UserName = info.FullName;
            Settings.Default.UserRegistered = 1;
            Settings.Default.MachineId = macid;
            Settings.Default.LoginState = info.LoginState;
            Settings.Default.SupportUrl = info.AppSupportUrl;
            Settings.Default.OrderUrl = info.AppOrderUrl;
            Settings.Default.ProfileUrl = info.AppDashboardUrl;
            Settings.Default.OfferUrl = info.CustomUrl;
            if (info.Registered) {
                Settings.Default.KeyId = info.KeyId;
                Settings.Default.Registered = info.Registered;
                Settings.Default.AppRegistered = 1;
            }
            Settings.Default.LicenseStatus = info.LicenseStatus;
            Settings.Default.Save();
            try {
                AppsVariables.OnUserPanel = info.CustomerId;
            } catch { }
        }

        private void LoadLoginInfo() {
            if (Settings.Default.Remember) {
                txtEmail.Text = Settings.Default.UserEmail;
                string pass = ObsaTra.Models.Fun.Decrypt(Settings.Default.Password, true, AppsVariables.ApiAuthorizationCode);
                txtPasscode.Password = pass;
                chkRememberMe.IsChecked = Settings.Default.Remember;
            }
            if (Settings.Default.UserRegistered == 0) {
                btnGuestLogin.Visibility = Visibility.Visible;;
            }
        }


        private void Hyperlink_Click(object sender, RoutedEventArgs e) {
            AppSignup();
        }

        private void AppSignup() {
            SignupDialog signup = new SignupDialog();
            signup.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            signup.Owner = App.Current.MainWindow;
            if (signup.ShowDialog() == true) {
                if (Settings.Default.AppRegistered == 0 && AppsVariables.ErrorState == 1) {
                    this.AppRegister();
                }
                try {
                    if (!string.IsNullOrEmpty(Settings.Default.UserEmail)) {
                        txtEmail.Text = Settings.Default.UserEmail;
                    }
                    string pass = ObsaTra.Models.Fun.Decrypt(Settings.Default.Password, true, AppsVariables.ApiAuthorizationCode);
                    if (!string.IsNullOrEmpty(Settings.Default.Password)) {
                        txtPasscode.Password = pass;
                    }
                    LoginBtn.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                } catch { }
            }
        }

        private void AppRegister() {
            RegistrationDialog appRegister = new RegistrationDialog();
            appRegister.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            appRegister.Owner = App.Current.MainWindow;
            appRegister.ShowDialog();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (!logSuccess) {
                e.Cancel = true;
                if (authenticating) {
                    return;
                }
                if (Fun.Alert("Exiting...", "Do you want to exit app?", "YES", "exit.png").ShowDialog() == true)
                {
                    Application.Current.Shutdown();
                }
            }
        }

        private async void Button_Click(object sender, RoutedEventArgs e) {
            grpRegister.IsEnabled = false;
            await RegisterTrial();
        }

        private async Task RegisterTrial() {
            proDialog = new ProgressDialog();
            proDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            proDialog.Owner = App.Current.MainWindow;
            proDialog.Title = "LogIn...";
            panelProgress.Visibility = Visibility.Visible;
            AppsVariables.ResetEmail = "";
            string machineid = Settings.Default.MachineId;

            if (string.IsNullOrEmpty(machineid)) {
                machineid = HardwareInfo.GenerateUID(AppsVariables.App_Code);
            }
            string l_email = "Guest";
            if (txtEmail.Text.Length > 4 && IsValidEmail(txtEmail.Text))
            {
                l_email = txtEmail.Text;
            }
            ObsaTra.Models.Json CustTrial = new ObsaTra.Models.Json() { AppId = AppsVariables.App_Id, AppCode = AppsVariables.App_Code, AppName = AppsVariables.App_Name, MachineId = machineid, AppInfoRequired = true, Email = l_email};

            var resp = await LicenseClient.PostRequest(CustTrial, AppsVariables.ApiBase + "trial", ObsaTra.Properties.Settings.Default.ApiServer);
            if (resp.title.Contains("Error"))
            {
                resp = await LicenseClient.PostRequest(CustTrial, AppsVariables.ApiBase + "trial", ObsaTra.Properties.Settings.Default.ApiFallServer);
            }
            await this.Dispatcher.BeginInvoke(new Action(async () =>
            {
                if (resp.title.Contains("SUCCESS"))
                {
                    Application.Current.MainWindow.IsEnabled = true;
                    grpRegister.IsEnabled = true;
                    logSuccess = true;
                    this.Close();
                    AppsVariables.dialogResult = true;
                    proDialog.pbStatus.Visibility = Visibility.Collapsed;
                    proDialog.Title = "Logged In.";
                    proDialog.lblProStatus.Text = "Logged in as Guest successfully.";
                    proDialog.Show();
                    await Task.Factory.StartNew(new Action(CloseTrialProgress));
                    _frm_main.Activate();
                    await _frm_main.AppAllowed();
                }
                else
                {

                    if (resp.msg.Contains("Error") || resp.title.Contains("Error"))
                    {
                        Fun.Alert("Error ...", resp.msg, "OK").ShowDialog();
                        grpRegister.IsEnabled = true;
                        panelProgress.Visibility = Visibility.Collapsed;
                        pbLogin.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Fun.Alert("Error ...", resp.msg, "OK").ShowDialog();
                        grpRegister.IsEnabled = true;
                        panelProgress.Visibility = Visibility.Collapsed;
                        pbLogin.Visibility = Visibility.Collapsed;
                    }
                }


            }));

        }



        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/MS File Phone and Email Extractor;component/logindialog.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.LoginForm = ((LoginDialog)(target));
            this.LoginForm.Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
            return;
            case 2:
            this.panelProgress = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this.grdLogin = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.grpRegister = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.txtEmail = ((System.Windows.Controls.TextBox)(target));
            return;
            case 6:
            this.lblErrorUser = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.txtPasscode = ((System.Windows.Controls.PasswordBox)(target));
            return;
            case 8:
            this.lblErrorPassword = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.chkRememberMe = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 10:
            
            #line 94 "..\..\LoginDialog.xaml"
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Hyperlink_Click);
            
            #line default
            #line hidden
            return;
            case 11:
            this.ExitBtn = ((System.Windows.Controls.Button)(target));
            
            #line 99 "..\..\LoginDialog.xaml"
            this.ExitBtn.Click += new System.Windows.RoutedEventHandler(this.ExitBtn_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this.LoginBtn = ((System.Windows.Controls.Button)(target));
            
            #line 100 "..\..\LoginDialog.xaml"
            this.LoginBtn.Click += new System.Windows.RoutedEventHandler(this.LoginBtn_Click);
            
            #line default
            #line hidden
            return;
            case 13:
            this.pbLogin = ((System.Windows.Controls.Image)(target));
            return;
            case 14:
            this.lblLoginWelcome = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.btnGuestLogin = ((System.Windows.Controls.Button)(target));
            
            #line 115 "..\..\LoginDialog.xaml"
            this.btnGuestLogin.Click += new System.Windows.RoutedEventHandler(this.Button_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }


        void CloseLoginProgress() {
                for (int j = 1; j <= 100; j++){
                if (j > 50 || j < 75) {
                    Random rand = new Random();
                    string delay = rand.Next(0, 50).ToString("D2");
                    if (delay.StartsWith("0"))
                    {
                        delay = rand.Next(0, 50).ToString("D2");
                    }
                    Thread.Sleep(Convert.ToInt32(delay));
                }
               }

                this.Dispatcher.Invoke(new Action(delegate ()
                {
                   
                    proDialog.Close();
                   
                }));
            }
        void CloseTrialProgress()
        {
            for (int j = 1; j <= 100; j++)
            {
                if (j > 50 || j < 75)
                {
                    Random rand = new Random();
                    string delay = rand.Next(0, 50).ToString("D2");
                    if (delay.StartsWith("0"))
                    {
                        delay = rand.Next(0, 50).ToString("D2");
                    }
                    Thread.Sleep(Convert.ToInt32(delay));
                }
            }

            this.Dispatcher.Invoke(new Action(delegate ()
            {

                proDialog.Close();

            }));
        }
    }
}
#pragma warning restore 1591
