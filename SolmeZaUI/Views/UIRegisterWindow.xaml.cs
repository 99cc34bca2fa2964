/*
 * Registration window. When it closes by any route, it runs the model's Close command if the model
 * has one.
 */
using System;
using System.Windows;
using SolmeZaUI.ViewModels;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UIRegisterWindow.xaml
    /// </summary>
    public partial class UIRegisterWindow : Window
    {
        public UIRegisterModel Model { get; set; }

        public UIRegisterWindow(UIRegisterModel model)
        {
            DataContext = Model = model;
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Model.Close?.Execute(null);
        }

        /// <summary>
        /// Overload of Close used as a click handler. The call inside goes to the parameterless
        /// Window.Close.
        /// </summary>
        private void Close(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
