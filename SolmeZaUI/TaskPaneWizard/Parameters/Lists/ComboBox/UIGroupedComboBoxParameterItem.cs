/*
 * List item extended with a group name; setting the group notifies bindings only when the name
 * actually changes.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    public class UIGroupedComboBoxParameterItem : UIListParameterItem
    {
        private string _group;

        public string Group
        {
            get { return _group; }
            set
            {
                if (value == _group) return;
                _group = value;
                OnPropertyChanged();
            }
        }
    }    
}
