/*
 * Checks the license server for a newer build and lets the user open the download page. A newer
 * build already stored in the persisted settings is shown without any network call; otherwise the
 * dialog posts the app identity to the primary server. On an "Error" title it repeats the request
 * against the fallback server. A "SUCCESS" reply is saved to settings so later openings use the
 * stored result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ObsaTra.Models;
using System.Net.Http;
using System.Net.Http.Headers;

namespace ObsaTra
{
    /// <summary>
    /// Interaction logic for UpdateDialog.xaml
    /// </summary>
    public partial class UpdateDialog : Window
    {
        

        public UpdateDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Example: a stored AvailableBuild of 46 against App_Revision 45 shows the saved
            // message. A stored 45 or lower starts a fresh check.
            if(Properties.Settings.Default.AvailableBuild > AppsVariables.App_Revision)
            {
                lblUpdateStatus.Text = Properties.Settings.Default.AvailableVersionMsg;
                lblUpdateDate.Text = "last checked on " + Properties.Settings.Default.UpdateCheck.ToString();
                chkUpdateAuto.Visibility = Visibility.Visible;
                pbStatus.Visibility = Visibility.Collapsed;
            }
            else
            {
                CheckUpdate();
            }
        }


        /// <summary>
        /// async void, so exceptions thrown here are not observed by any caller.
        /// </summary>
        private async void CheckUpdate()
        {
            // Hides the result controls and shows the progress bar while the request is in flight;
            // the block at the end restores them.
            chkUpdateManual.Visibility = Visibility.Collapsed;
            chkUpdateInfo.Visibility = Visibility.Collapsed;
            BtnDownloadApp.Visibility = Visibility.Collapsed;
            chkUpdateAuto.Visibility = Visibility.Visible;
            pbStatus.Visibility = Visibility.Visible;

            AppJson appUpdate = new AppJson
            {
                AppCode = AppsVariables.App_Code,
                AppBuild = AppsVariables.App_Build,
                AppRevision = AppsVariables.App_Revision
            };

            Response<Object> resp;
            resp = await LicenseClient.PostRequest(appUpdate, AppsVariables.ApiBase + "checkupdate", Properties.Settings.Default.ApiServer);

            if (resp.title.Contains("Error"))
            {
                // Any title containing "Error" triggers one retry against the fallback server. The
                // second result is used whatever it is.
                resp = await LicenseClient.PostRequest(appUpdate, AppsVariables.ApiBase + "checkupdate", Properties.Settings.Default.ApiFallServer);
            }

            await this.Dispatcher.BeginInvoke((Action)(() =>
            {
                if(resp != null)
                {
                    // The title must contain "SUCCESS" in upper case; any other title is treated
                    // as no update.
                    if (resp.title.Contains("SUCCESS"))
                    {
                        BtnDownloadApp.Visibility = Visibility.Visible;
                        
                        Properties.Settings.Default.UpdateCheck = DateTime.Now;
                        // The server's ProdId is stored as the available build number, which the
                        // next Window_Loaded compares against App_Revision.
                        Properties.Settings.Default.AvailableBuild = resp.LicenseInfo.ProdId;
                        Properties.Settings.Default.AvailableVersionMsg = resp.msg;
                        // Save persists these values between runs, so the next opening skips the
                        // network check while the stored build is newer.
                        Properties.Settings.Default.Save();

                        this.Title = "Update Available";
                        lblUpdateStatus.Text = resp.msg;
                        BtnCheckUpdate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // In the no-update case, the text shown comes from the Remarks field of
                        // the server's LicenseInfo.
                        lblUpdateStatus.Text = resp.LicenseInfo.Remarks;
                        this.Title = "No Update Available";
                    }
                }
                
                pbStatus.Visibility = Visibility.Collapsed;
                // This runs after both outcomes, so the timestamp and manual-check controls
                // reappear even after an error reply.
                lblUpdateDate.Text = "Last checked on " + DateTime.Now;
                chkUpdateManual.Visibility = Visibility.Visible;
                chkUpdateInfo.Visibility = Visibility.Visible;
            }));

        }


        private void BtnDownloadApp_Click(object sender, RoutedEventArgs e)
        {
            if (!Fun.CheckInternetAvailability())
            {
                Fun.Alert("Error", "Internet Connection is not available, Please check your network", "OK").ShowDialog();
                return;
            }
            if (string.IsNullOrEmpty(Properties.Settings.Default.DownloadUrl))
            {
                // An empty stored URL is reset to the default declared for the DownloadUrl setting
                // before use.
                Properties.Settings.Default.DownloadUrl = Properties.Settings.Default.Properties["DownloadUrl"].DefaultValue.ToString();
            }

            // Process.Start with a URL opens it in the system's default browser.
            System.Diagnostics.Process.Start(Properties.Settings.Default.DownloadUrl);
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (!Fun.CheckInternetAvailability())
            {
                Fun.Alert("Error", "Internet Connection is not available, Please check your network", "OK").ShowDialog();
                return;
            }
            // The internet check runs first, so with no connection only the alert appears and no
            // request is sent.
            CheckUpdate();
        }

        private void UpdateForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Re-enables the application's main window however this dialog is closed, whether by
            // the Close button or the title bar.
            Application.Current.MainWindow.IsEnabled = true;
        }
    }
}
