/*
 * Code-behind for the task pane variant of the combo box parameter view; its constructor only
 * calls InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    /// <summary>
    ///     Interaction logic for UIComboBoxParameterViewTaskPaneSafe.xaml
    /// </summary>
    public partial class UIComboBoxParameterViewTaskPaneSafe
    {
        public UIComboBoxParameterViewTaskPaneSafe()
        {
            InitializeComponent();
        }
    }
}
