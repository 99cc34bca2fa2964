/*
 * Code-behind for the task pane variant of the grouped combo box view; the constructor only calls
 * InitializeComponent.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    /// <summary>
    ///     Interaction logic for UIGroupedComboBoxParameterViewTaskPaneSafe.xaml
    /// </summary>
    public partial class UIGroupedComboBoxParameterViewTaskPaneSafe
    {
        public UIGroupedComboBoxParameterViewTaskPaneSafe()
        {
            InitializeComponent();
        }
    }
}
