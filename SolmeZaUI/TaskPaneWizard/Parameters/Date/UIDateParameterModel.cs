/*
 * Parameter model for a single date; it raises a change notification only when the new value
 * differs from the stored one.
 */
using System;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    public class UIDateParameterModel : UIParameterModel
    {
        private DateTime _value;

        public DateTime Value
        {
            get { return _value; }
            set
            {
                if (value.Equals(_value)) return;
                _value = value;
                OnPropertyChanged();
            }
        }
    }
}
