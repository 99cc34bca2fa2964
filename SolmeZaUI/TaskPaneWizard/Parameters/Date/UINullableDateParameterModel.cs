/*
 * Parameter model for an optional date; Nullable Equals treats two nulls as equal, so clearing an
 * already empty value raises nothing.
 */
using System;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    public class UINullableDateParameterModel : UIParameterModel
    {
        private DateTime? _value;

        public DateTime? Value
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
