/*
 * Code-behind for the grouped combo box view with a custom value; the constructor only calls
 * InitializeComponent.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    /// <summary>
    ///     Interaction logic for UIGroupedComboBoxCustomValueParameterView.xaml
    /// </summary>
    public partial class UIGroupedComboBoxCustomValueParameterView
    {
        public UIGroupedComboBoxCustomValueParameterView()
        {
            InitializeComponent();
        }
    }
}
