/*
 * TLD editor window bound to its model. Each change of selection in the TLD list runs the model's
 * Load command with no parameter.
 */
using SolmeZaUI.ViewModels;
using System.Windows;
using System.Windows.Controls;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UITldEditorWindow.xaml
    /// </summary>
    public partial class UITldEditorWindow : Window
    {
        public UITldEditorModel Model { get; set; }
        
        public UITldEditorWindow(UITldEditorModel model)
        {
            DataContext = Model = model;
            InitializeComponent();
        }

        private void lstTlds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Model.Load.Execute(null);
        }
    }
}
