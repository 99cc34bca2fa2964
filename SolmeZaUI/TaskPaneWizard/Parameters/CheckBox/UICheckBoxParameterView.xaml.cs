/*
 * Code-behind for the check box parameter view; its constructor only loads the markup via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Parameters.CheckBox
{
    /// <summary>
    ///     Interaction logic for UICheckBoxParameterView.xaml
    /// </summary>
    public partial class UICheckBoxParameterView
    {
        public UICheckBoxParameterView()
        {
            InitializeComponent();
        }
    }
}
