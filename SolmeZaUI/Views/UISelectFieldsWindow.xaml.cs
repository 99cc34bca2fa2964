/*
 * Dialog for the select-fields model. It closes when the model raises CloseRequested, setting
 * DialogResult to false for a cancel and to true otherwise.
 */
using System.Windows;
using SolmeZaUI.ViewModels;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UISelectFieldsWindow.xaml
    /// </summary>
    public partial class UISelectFieldsWindow
    {
        public UISelectFieldsModel Model { get; set; }

        public UISelectFieldsWindow(UISelectFieldsModel model)
        {
            DataContext = Model = model;
            model.CloseRequested += OnCloseRequested;
            InitializeComponent();
        }

        private void OnCloseRequested(object sender, CloseRequestedEventArgs e)
        {
            DialogResult = e.ByCancel == false;
            Close();
        }
    }
}
