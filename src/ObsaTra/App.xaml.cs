/*
 * Starts the app only when no other instance holds the single-instance mutex, resets two persisted
 * settings, and shows a splash window. A background task fills the splash progress bar from 1 to
 * 100 with short random pauses. It then swaps in the main window on the UI thread and closes the
 * splash.
 */
using ObsaTra.Dialogs;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ObsaTra
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            if (SingleAppInstanceChecker.IsNotRunning() == false)
            {
                // IsNotRunning returns false when another process already owns the named mutex, so
                // this copy exits with code 1 before any window appears.
                Environment.Exit(1);
            }
            else
            {
                ObsaTra.Properties.Settings.Default.AppVariant = "STANDARD";
                ObsaTra.Properties.Settings.Default.LoginState = 0;

                base.OnStartup(e);

                var splashScreen = new SplashDialog();
                // The splash is registered as MainWindow first and replaced at the end, so
                // Application.MainWindow always points at a live window.
                MainWindow = splashScreen;
                splashScreen.Show();


                Task.Factory.StartNew(() =>
                {

                    for (int i = 1; i <= 100; i++)
                    {

                        if (i > 50 || i < 75)
                        {
                            Random r = new Random();
                            // Draws 0 to 49 as two digits. A value under 10 such as "07" triggers
                            // one redraw, so the pause is 0 to 49 ms. Over 100 steps the splash
                            // lasts at most about 4.9 seconds.
                            string delay = r.Next(0, 50).ToString("D2");
                            if (delay.StartsWith("0")) { delay = r.Next(0, 50).ToString("D2"); }
                            Thread.Sleep(Convert.ToInt32(delay));
                        }
                        // The loop runs off the UI thread, so the progress bar can only be set
                        // through the splash window's Dispatcher.
                        splashScreen.Dispatcher.Invoke(() => splashScreen.Progress = i);
                    }
                    // The main window must be created on the UI thread, so construction is
                    // marshalled through the application's Dispatcher.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        var FpeExtract = new MainWindow();
                        MainWindow = FpeExtract;
                        FpeExtract.InitializeComponent();
                        FpeExtract.Title = "File Phone and Email Extractor - Extract Phone Numbers and Emails from multiple files";
                        FpeExtract.Show();
                        splashScreen.Close();
                    }));
                });


            }
        }
    }
}
