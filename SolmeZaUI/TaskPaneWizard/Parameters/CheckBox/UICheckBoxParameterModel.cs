/*
 * Parameter model holding one checked state, which raises a change notification only when the
 * value actually flips.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.CheckBox
{
    public class UICheckBoxParameterModel : UIParameterModel
    {
        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (value == _isChecked) return;
                _isChecked = value;
                OnPropertyChanged();
            }
        }
    }
}
