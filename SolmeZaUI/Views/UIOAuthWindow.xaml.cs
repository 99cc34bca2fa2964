/*
 * Window for an OAuth step that shares a CancellationTokenSource with its caller. The closing
 * handler cancels that source on every close except one made through CloseWithoutCancelling, so
 * the Cancel button cancels too. UpdateMessage pushes status text into the model.
 */
using System;
using System.Threading;
using System.Windows;
using System.ComponentModel;
using SolmeZaUI.ViewModels;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UIOAuthWindow.xaml
    /// </summary>
    public partial class UIOAuthWindow : Window
    {
        public UIOAuthModel Model { get; set; }
        private CancellationTokenSource CancellationTokenSource { get; }

        /// <summary>
        /// Set only by CloseWithoutCancelling, and read by the closing handler to skip Cancel.
        /// </summary>
        private bool DoNotCancel { get; set; }

        public UIOAuthWindow(UIOAuthModel model, CancellationTokenSource cancellationTokenSource)
        {
            DataContext = Model = model;
            CancellationTokenSource = cancellationTokenSource;
            InitializeComponent();
        }

        private void UIOAuthWindow_OnClosing(object sender, CancelEventArgs e)
        {
            if (DoNotCancel) return;
            CancellationTokenSource?.Cancel();
        }

        public void CloseWithoutCancelling()
        {
            DoNotCancel = true;
            Close();
        }

        public void UpdateMessage(String message)
        {
            Model.Message = message;
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Cleared here so a Cancel click reaches the Cancel call in the closing handler.
            DoNotCancel = false;
            Close();
        }
    }
}
