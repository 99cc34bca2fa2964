/*
 * Code-behind for the task pane variant of the grouped custom value combo box view; its
 * constructor only calls InitializeComponent.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    /// <summary>
    ///     Interaction logic for UIGroupedComboBoxCustomValueParameterViewTaskPaneSafe.xaml
    /// </summary>
    public partial class UIGroupedComboBoxCustomValueParameterViewTaskPaneSafe
    {
        public UIGroupedComboBoxCustomValueParameterViewTaskPaneSafe()
        {
            InitializeComponent();
        }
    }
}
