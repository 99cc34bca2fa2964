/*
 * List parameter model over grouped items; it adds no members.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    public class UIGroupedComboBoxParameterModel : UIListParameterModel<UIGroupedComboBoxParameterItem>
    {
    }
}
