/*
 * Models a date interval that is either picked from a list of named ranges or entered by hand.
 * Choosing a range item copies its computed start and end into StartDate and EndDate. The "Custom"
 * item keeps the current dates and only fills in ones that were never set. All four properties
 * notify only on real changes.
 */
using System;
using System.Collections.ObjectModel;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    public class UIDateIntervalParameterModel : UIParameterModel
    {
        private ObservableCollection<UIDateRangeItem> _rangeItems;
        private UIDateRangeItem _selectedRangeItem;
        private DateTime _startDate;
        private DateTime _endDate;

        public ObservableCollection<UIDateRangeItem> RangeItems
        {
            get { return _rangeItems; }
            set
            {
                // Equals compares references here, so assigning the same collection instance again
                // raises nothing.
                if (Equals(value, _rangeItems)) return;
                _rangeItems = value;
                OnPropertyChanged();
            }
        }

        public UIDateRangeItem SelectedRangeItem
        {
            get { return _selectedRangeItem; }
            set
            {
                if (Equals(value, _selectedRangeItem)) return;
                _selectedRangeItem = value;
                OnPropertyChanged();
                
                if (_selectedRangeItem != null)
                {
                    // The name match is exact and case-sensitive, and DateTime.MinValue marks a
                    // date that was never set. For example, selecting Custom on a fresh model
                    // gives StartDate now minus 7 days and EndDate now minus 1 day.
                    if (_selectedRangeItem.Name == "Custom")
                    {
                        if (StartDate == DateTime.MinValue)
                            StartDate = DateTime.Now.AddDays(-7);

                        if (EndDate == DateTime.MinValue)
                            EndDate = DateTime.Now.AddDays(-1);
                        
                        return;
                    }

                    // A null from the item's date function keeps the previous date instead of
                    // clearing it.
                    StartDate = _selectedRangeItem.GetStartDate() ?? StartDate;
                    EndDate = _selectedRangeItem.GetEndDate() ?? EndDate;
                }
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (value.Equals(_startDate)) return;
                _startDate = value;
                OnPropertyChanged();
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (value.Equals(_endDate)) return;
                _endDate = value;
                OnPropertyChanged();
            }
        }
    }
}
