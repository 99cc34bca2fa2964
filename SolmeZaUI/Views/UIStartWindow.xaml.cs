/*
 * Start window that shows an ad page in an embedded browser. For non-Pro users with a positive
 * IfNotProShowFor, it holds the window open for that many one-second ticks. _timerCount gates both
 * the Close button and Window_Closing, and StopTimer ends the wait early. Closing runs the model's
 * Closed command, and the checkbox reports its state to HideOnStartup.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using SolmeZaUI.ViewModels;
using SolmeZaUI.WPF.Controls;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UIStartWindow.xaml
    /// </summary>
    public partial class UIStartWindow
    {
        private DispatcherTimer _timer;
        /// <summary>
        /// Seconds left before closing is allowed. Closing is allowed once this reaches zero or
        /// less.
        /// </summary>
        private int _timerCount;

        public UIStartModel Model { get; set; }

        public UIStartWindow(UIStartModel model)
        {
            DataContext = Model = model;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WdgBrowser.SuppressScriptErrors(true);
            WdgBrowser.Navigate(Model.AdUrl);
            TimerStart();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Any close attempt, from the button or elsewhere, is refused while the countdown
            // runs.
            if (_timerCount > 0)
            {
                e.Cancel = true;
                return;
            }

            // The closed window's timer is stopped, so it does not go on ticking.
            _timer?.Stop();
            Model.Closed.Execute(null);
        }

        private void TimerStart()
        {
            // Pro users, or a zero or negative display time, get an enabled Close button and no
            // timer.
            if (Model.IsPro == false && Model.IfNotProShowFor > 0)
            {
                _timer = new DispatcherTimer();
                _timer.Tick += TimerTick;
                _timer.Interval = new TimeSpan(0, 0, 0, seconds: 1);
                _timer.Start();
                _timerCount = Model.IfNotProShowFor;
                BtnClose.IsEnabled = false;
                BtnClose.Content = $"Close({_timerCount})";
                return;
            }

           
            BtnClose.IsEnabled = true;
            BtnClose.Content = "Close";
            
        }

        private void TimerTick(object sender, EventArgs e)
        {
            if (_timerCount <= 0)
            {
                BtnClose.IsEnabled = true;
                BtnClose.Content = "Close";
                return;
            }

            BtnClose.IsEnabled = false;
            // The label shows the count before it is decremented. With IfNotProShowFor 3, the
            // ticks show 3, 2, 1, and the fourth tick enables the button.
            BtnClose.Content = $"Close({_timerCount--})";
        }
        
        public void StopTimer()
        {
            _timer?.Stop();
            // Zeroing the count also lets Window_Closing proceed.
            _timerCount = 0;
            BtnClose.IsEnabled = true;
            BtnClose.Content = "Close";
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ChkHideOnStartup_Checked(object sender, RoutedEventArgs e)
        {
            // Wired to Checked and Unchecked, so the model is told of either change.
            Model.HideOnStartup.Execute(ChkHideOnStartup.IsChecked);
        }
    }
}
