/*
 * Progress window that is hidden rather than destroyed when closed, so the same instance can be
 * shown again. Its button opens the file named in AppsVariables.SavedFileName. It then waits a few
 * seconds and hides itself through the same closing path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;

namespace ObsaTra
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : System.Windows.Window
    {
        private readonly MainWindow FrmMain;

        public ProgressDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the progress bar directly, so callers on other threads must go through
        /// this window's Dispatcher.
        /// </summary>
        public double Progress
        {
            get { return pbStatus.Value; }
            set { pbStatus.Value = value; }
        }



        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive for reuse. The static
            // MainWindow.OpenProDialog flag is cleared to record that the dialog is no longer
            // open.
            e.Cancel = true;
            MainWindow.OpenProDialog = false;
            this.Visibility = System.Windows.Visibility.Hidden;
        
        }


        private async void btnProg_Click(object sender, RoutedEventArgs e)
        {
           

            // With no saved file the click has no effect, and the button stays visible.
            if (!string.IsNullOrEmpty(AppsVariables.SavedFileName))
            {
                btnProg.Visibility = Visibility.Collapsed;
                this.lblProStatus.Text = "File is opened.";
                // With a file path, Process.Start opens the file in the program the system
                // associates with its type.
                System.Diagnostics.Process.Start(AppsVariables.SavedFileName);
                // Pauses up to 49 ms per step over 100 steps, about five seconds at most. This
                // keeps the "File is opened." message visible before the window goes away.
                await Task.Factory.StartNew(() =>
                {
                    for (int i = 1; i <= 100; i++)
                    {
                        if (i > 50 || i < 75)
                        {
                            Random r = new Random();
                            string delay = r.Next(0, 50).ToString("D2");
                            if (delay.StartsWith("0")) { delay = r.Next(0, 50).ToString("D2"); }
                            Thread.Sleep(Convert.ToInt32(delay));
                        }
                    }
                    // Close runs on the UI thread and raises Window_Closing, which cancels it, so
                    // the dialog ends up hidden rather than closed.
                    this.Dispatcher.Invoke(() => Close());
                });

            }

      
        }

    }
}
