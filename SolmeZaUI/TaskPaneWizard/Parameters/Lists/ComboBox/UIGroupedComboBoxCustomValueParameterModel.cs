/*
 * List parameter model over grouped items that may be flagged custom, plus a free-text custom
 * value that notifies bindings only when the text changes.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    public class UIGroupedComboBoxCustomValueParameterModel : UIListParameterModel<UIGroupedComboBoxCustomValueParameterItem>
    {
        private string _customValue;

        public string CustomValue
        {
            get { return _customValue; }
            set
            {
                if (value == _customValue) return;
                _customValue = value;
                OnPropertyChanged();
            }
        }
    }
}
