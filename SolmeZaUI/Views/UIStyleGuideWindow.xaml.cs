/*
 * Window whose only code sets the given model as DataContext before building its UI.
 */
using System.Windows;
using SolmeZaUI.ViewModels;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UIStyleGuideWindow.xaml
    /// </summary>
    public partial class UIStyleGuideWindow 
    {
        public UIStyleGuideModel Model { get; set; }

        public UIStyleGuideWindow(UIStyleGuideModel model) 
        {
            DataContext = Model = model;
            InitializeComponent();
        }
    }
}
