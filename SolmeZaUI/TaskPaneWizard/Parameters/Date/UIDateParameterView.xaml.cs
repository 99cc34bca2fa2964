/*
 * Code-behind for the single date parameter view; the constructor only loads markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    /// <summary>
    ///     Interaction logic for UIDateParameterView.xaml
    /// </summary>
    public partial class UIDateParameterView
    {
        public UIDateParameterView()
        {
            InitializeComponent();
        }
    }
}
