/*
 * Window bound to a text model, with an OK button that sets DialogResult to true.
 */
using System.Windows;
using SolmeZaUI.ViewModels;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UITextWindow.xaml
    /// </summary>
    public partial class UITextWindow
    {
        public UITextModel Model { get; set; }

        public UITextWindow(UITextModel model)
        {
            DataContext = Model = model;
            InitializeComponent();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown as a dialog also closes it.
            DialogResult = true;
        }
    }
}
