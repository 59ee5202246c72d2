/*
 * Shows the app name and version, and exposes its progress bar's value as Progress, so whoever
 * shows the splash can move the bar.
 */
using System.Windows;

namespace ObsaTra
{
    /// <summary>
    /// Interaction logic for SplashDialog.xaml
    /// </summary>
    public partial class SplashDialog : Window
    {
        public SplashDialog()
        {
            InitializeComponent();
            lblAppName.Text = AppsVariables.App_Name;
            lblVersion.Text = "Version " + AppsVariables.App_Version;
        }

        public double Progress
        {
            get { return pbStatus.Value; }
            set { pbStatus.Value = value; }
        }
    }
}
