/*
 * Describes one named choice for a date interval, with two display flags and two functions that
 * compute its start and end dates. The functions run each time the dates are requested, so a range
 * can be worked out against the current time rather than fixed when the item is created. ToString
 * returns the name, so a list can show the item directly. Each setter notifies only on a real
 * change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    public class UIDateRangeItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Either function may return null to mean the item gives no date on that side; the
        /// interval model then keeps its previous date.
        /// </summary>
        private readonly Func<DateTime?> _startDate;
        private readonly Func<DateTime?> _endDate;

        private string _name;
        private bool _allowManualEdit;
        private bool _showDates;

        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public bool AllowManualEdit
        {
            get { return _allowManualEdit; }
            set
            {
                if (value == _allowManualEdit) return;
                _allowManualEdit = value;
                OnPropertyChanged();
            }
        }

        public bool ShowDates
        {
            get { return _showDates; }
            set
            {
                if (value == _showDates) return;
                _showDates = value;
                OnPropertyChanged();
            }
        }

        public UIDateRangeItem() { }

        public UIDateRangeItem(Func<DateTime?> startDate, Func<DateTime?> endDate)
        {
            // This constructor requires both functions; the parameterless constructor leaves them
            // unset.
            if (startDate == null) throw new ArgumentNullException("startDate");
            if (endDate == null) throw new ArgumentNullException("endDate");

            _startDate = startDate;
            _endDate = endDate;
        }

        public DateTime? GetStartDate()
        {
            return _startDate();
        }

        public DateTime? GetEndDate()
        {
            return _endDate();
        }

        public override string ToString()
        {
            return Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
