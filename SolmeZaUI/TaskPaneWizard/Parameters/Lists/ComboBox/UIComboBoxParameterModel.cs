/*
 * List parameter model over plain list items; it adds no members.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    public class UIComboBoxParameterModel : UIListParameterModel<UIListParameterItem>
    {
    }
}
