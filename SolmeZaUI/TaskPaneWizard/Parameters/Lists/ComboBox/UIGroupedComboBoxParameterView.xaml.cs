/*
 * Code-behind for the grouped combo box view; its constructor only calls InitializeComponent.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    /// <summary>
    ///     Interaction logic for UIGroupedComboBoxParameterView.xaml
    /// </summary>
    public partial class UIGroupedComboBoxParameterView
    {
        public UIGroupedComboBoxParameterView()
        {
            InitializeComponent();
        }
    }
}
