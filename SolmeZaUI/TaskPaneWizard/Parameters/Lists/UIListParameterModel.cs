/*
 * A list parameter whose Items and SelectedItem raise PropertyChanged through the base's
 * OnPropertyChanged when they are replaced.
 */
using System.Collections.ObjectModel;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists
{
    /// <summary>
    /// Parameter chosen from a list of items.
    /// </summary>
    public abstract class UIListParameterModel<TItem> : UIParameterModel where TItem : UIListParameterItem
    {
        private ObservableCollection<TItem> _items;
        private TItem _selectedItem;

        public ObservableCollection<TItem> Items
        {
            get { return _items; }
            set
            {
                // ObservableCollection does not override Equals, so this compares references: only
                // a different collection object counts as a change. Adding or removing items is
                // announced by the collection itself, not by this model.
                if (Equals(value, _items)) return;
                _items = value;
                OnPropertyChanged();
            }
        }

        public TItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(value, _selectedItem)) return;
                _selectedItem = value;
                OnPropertyChanged();
            }
        }
    }
}
