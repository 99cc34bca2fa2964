/*
 * Dialog for the filter-fields model. It subscribes to the model's CloseRequested before building
 * its UI, and turns each request into a DialogResult and a close.
 */
using System.Windows;
using SolmeZaUI.ViewModels;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UIFilterFieldsWindow.xaml
    /// </summary>
    public partial class UIFilterFieldsWindow : Window
    {
        public UIFilterFieldsModel Model { get; set; }

        public UIFilterFieldsWindow(UIFilterFieldsModel model)
        {
            DataContext = Model = model;
            Model.CloseRequested += OnCloseRequested;
            InitializeComponent();
        }

        private void OnCloseRequested(object sender, CloseRequestedEventArgs e)
        {
            // True unless the model asked to close by cancelling.
            DialogResult = e.ByCancel == false;
            Close();
        }
    }
}
