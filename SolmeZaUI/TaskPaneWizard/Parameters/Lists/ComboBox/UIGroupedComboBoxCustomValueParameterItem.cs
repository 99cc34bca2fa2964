/*
 * Grouped list item with an extra flag marking it as custom; the flag raises a change notification
 * only when it flips.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    public class UIGroupedComboBoxCustomValueParameterItem : UIGroupedComboBoxParameterItem
    {
        private bool _isCustom;

        public bool IsCustom
        {
            get { return _isCustom; }
            set
            {
                if (value == _isCustom) return;
                _isCustom = value;
                OnPropertyChanged();
            }
        }
    }
}
