/*
 * Shows a titled message box whose confirm button carries a caller-chosen caption and whose No
 * button appears only for non-"OK" commands. Each button sets DialogResult, so a caller using
 * ShowDialog gets true for the confirm button and false for No.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ObsaTra
{
    /// <summary>
    /// Interaction logic for AlertDialog.xaml
    /// </summary>
    public partial class AlertDialog : System.Windows.Window
    {
        public AlertDialog()
        {
            InitializeComponent();
        }

        public AlertDialog(string title, string msg, string command)
        {
            InitializeComponent();
            // The comparison is exact and case-sensitive, so only "OK" keeps the No button hidden;
            // "Ok" or "Yes" both show it.
            if (!command.Equals("OK"))
            {
                btnNo.Visibility = Visibility.Visible;
            }
            // The command string doubles as the confirm button caption, e.g. "Delete" yields
            // buttons Delete and No.
            SetAlertText(title, msg, command);
            
        }

        private void SetAlertText(string title, string msg, string command)
        {
            lblAlert.Text = msg;
            this.Title = title;
            btnYes.Content = command;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
        }


        private void BtnNo_Click(object sender, RoutedEventArgs e)
        {
            // WPF only allows DialogResult on a window opened with ShowDialog; with Show it throws
            // InvalidOperationException.
            DialogResult = false;
            this.Close();
        }

        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }
    }
}
