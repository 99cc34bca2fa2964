/*
 * Turns any sequence of objects into checkable fields grouped by a string property, and keeps a
 * Separator-joined string of field ids in step with which fields are checked. The property names
 * are read by reflection in SetRootList, so IdField, LabelField, DescriptionField and GroupField
 * must be set before DataSource. SelectedFields may be set before or after DataSource, since
 * SetRootList parses it once the items exist. Each item's check changes pass through
 * OnItemCheckChanging, which enforces MaximumFields and keeps _CheckedItems and a running count.
 * Save writes the checked ids, in list order, back into SelectedFields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SolmeZaUI.MVVM;

namespace SolmeZaUI.ViewModels
{
    public class UISelectFieldsModel : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Holds field ids joined by Separator, for example "a,b".
        /// </summary>
        private string _selectedFields;
        private string _windowTitle;
        private string _separator;
        private IEnumerable<object> _dataSource;

        /// <summary>
        /// Mirrors the number of entries in _CheckedItems and is compared against MaximumFields;
        /// SetRootList resets it to zero.
        /// </summary>
        private int _checkedFieldsCount;

        #endregion

        #region Construction

        public UISelectFieldsModel()
        {
            // Reasonable defaults
            Separator = ",";
            // These are property names looked up on each data source object; change them before
            // assigning DataSource.
            IdField = "Id";
            LabelField = "Label";
            DescriptionField = "Description";
            GroupField = "Group";

            // Init collection backing observable collections
            _CheckedItems = new ObservableCollection<UIItemViewModel>();

            // Init commands
            _SearchCommand = new DelegateCommand(PerformSearch);
            // Save and Cancel both end by raising CloseRequested.
            _SelectCommand = new DelegateCommand(Save);
            _CancelCommand = new DelegateCommand(Cancel);
        }

        #endregion

        #region Public API

        public string SelectedFields
        {
            get => _selectedFields;
            set
            {
                if (_selectedFields == value)
                {
                    return;
                }

                _selectedFields = value;
                OnPropertyChanged();
                // Parsing after the notification re-applies the new string to the item check
                // marks.
                ParseSelectedFields();
            }
        }

        public string WindowTitle
        {
            get => _windowTitle;
            set
            {
                if (_windowTitle == value)
                {
                    return;
                }

                _windowTitle = value;
                OnPropertyChanged();
            }
        }

        public string Separator
        {
            get => _separator;
            set
            {
                if (_separator == value)
                {
                    return;
                }

                _separator = value;
                OnPropertyChanged();
                // The current string is parsed again with the new separator; for example, "a;b"
                // with "," gives the single id "a;b".
                ParseSelectedFields();
            }
        }

        /// <summary>
        /// This will be used in preperation of User Interface represantation. Will fill root node with elements from
        /// data source. 
        /// </summary>
        public IEnumerable<object> DataSource
        {
            get => _dataSource;
            set
            {
                // There is no equality check, so assigning even the same source rebuilds every
                // group and item and clears all checks before the ids are parsed again. The source
                // must not be null.
                _dataSource = value;
                SetRootList(_dataSource);
            }
        }

        /// <summary>
        /// Null means no limit. The limit is checked only when an item is being checked, so
        /// lowering it does not uncheck fields that are already checked.
        /// </summary>
        public int? MaximumFields { get; set; }

        #endregion

        #region Field names

        public string IdField { get; set; }

        public string LabelField { get; set; }

        public string DescriptionField { get; set; }

        public string GroupField { get; set; }

        #endregion

        #region MVVM bindable properties

        public ReadOnlyCollection<UIGroupViewModel> _RootList
        {
            get => _rootList;
            private set
            {
                // The setter has no equality check, so every rebuild notifies the view.
                _rootList = value;
                OnPropertyChanged();
            }
        }

        private void SetRootList(IEnumerable<object> dataSource)
        {
            // Handlers on the old groups and items are detached first so that replaced items stop
            // changing the count and the checked list, which start again from the new items.
            if (_RootList != null)
            {
                _RootList
                    .ToList()
                    .ForEach(DisposeGroup);
            }

            // The checked list and count start empty because the new items are all unchecked.
            _CheckedItems.Clear();
            _checkedFieldsCount = 0;

            // Each object is read through GetPropValue for the four configured names and then
            // grouped by its Group string. Groups keep the order in which their keys first appear;
            // for example, items in groups A, B, A give group A with two items, then group B.
            var itemGroups = dataSource.Select(i => new
                {
                    Id = GetPropValue(i, IdField),
                    Group = GetPropValue(i, GroupField),
                    Label = GetPropValue(i, LabelField),
                    Description = GetPropValue(i, DescriptionField)
                })
                .ToArray()
                .GroupBy(i => i.Group)
                .ToArray()
                .Select(g => new UIGroupViewModel(g.Key, g
                                                         .Select(i => new UIItemViewModel(i.Id,
                                                                                          i.Label,
                                                                                          i.Description))
                                                         .ToList()))
                .ToList();

            // Groups are wired before items; each group's constructor has already subscribed
            // itself to its items' IsCheckedChanged.
            itemGroups.ForEach(InitGroup);

            itemGroups.ForEach(g =>
            {
                g.Items.ToList().ForEach(i => InitItem(i, g));
            });

            // This must come before ParseSelectedFields, which returns early while _RootList is
            // null.
            _RootList = new ReadOnlyCollection<UIGroupViewModel>(itemGroups);

            // A flat array of every item, in group order.
            _AutoCompleteList = _RootList
                .SelectMany(g => g.Items)
                .ToArray();

            ParseSelectedFields();
        }

        /// <summary>
        /// Each object needs a public property with this name whose value is a string. A null
        /// property value yields null, and the cast fails for a value of another type.
        /// </summary>
        private static string GetPropValue(object obj, string propName)
        {
            return (string)obj.GetType()
                              .GetProperty(propName)
                              .GetValue(obj);
        }

        public string _SelectedItemDescription
        {
            get => _selectedItemDescription;
            private set
            {
                if (_selectedItemDescription == value)
                {
                    return;
                }

                _selectedItemDescription = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Group/Item handling

        /// <summary>
        /// We are passing group to item after handing it over to item constructor.
        /// This way was chosen to avoid handling checkbox event in UIGroupViewModel..
        /// This way logically UI items shouldn't know anything about parent.. 
        /// </summary>
        private void InitGroup(UIGroupViewModel group)
        {
            group.IsSelectedChanged += OnGroupSelectChanged;
        }

        private void DisposeGroup(UIGroupViewModel group)
        {
            // Detaches this model's handlers from the group and all of its items.
            group.IsSelectedChanged -= OnGroupSelectChanged;

            group.Items
                .ToList()
                .ForEach(DisposeItem);
        }

        private void InitItem(UIItemViewModel item, UIGroupViewModel group)
        {
            // The parent is assigned here, after construction.
            item.Group = group;

            item.IsSelectedChanged += OnItemSelectChanged;
            item.IsCheckedChanging += OnItemCheckChanging;
            item.MoveUpRequested += OnMoveItemUp;
            item.MoveDownRequested += OnMoveItemDown;
        }

        private void DisposeItem(UIItemViewModel item)
        {
            item.IsSelectedChanged -= OnItemSelectChanged;
            item.IsCheckedChanging -= OnItemCheckChanging;
            item.MoveUpRequested -= OnMoveItemUp;
            item.MoveDownRequested -= OnMoveItemDown;
        }

        private void OnGroupSelectChanged(object sender, EventArgs e)
        {
            // A sender that is not a group is ignored.
            if (!(sender is UIGroupViewModel group))
            {
                return;
            }

            // Selecting or deselecting a group clears the description pane.
            _SelectedItemDescription = string.Empty;
        }

        private void OnItemSelectChanged(object sender, EventArgs e)
        {
            var item = sender as UIItemViewModel;

            // The description shows only while the item is selected; deselecting it clears the
            // text.
            _SelectedItemDescription = item == null || !item.IsSelected
                                           ? string.Empty
                                           : item.Description;
        }

        /// <summary>
        /// Runs before the item's value changes, so the collection and count are updated ahead of
        /// the item. For example, with MaximumFields set to 2 and two fields already checked, a
        /// third check is cancelled. An uncheck is never refused.
        /// </summary>
        private void OnItemCheckChanging(object sender, CancelEventArgs e)
        {
            if (sender is UIItemViewModel item)
            {
                if (!item.IsChecked)
                {
                    if (MaximumFields.HasValue && MaximumFields <= _checkedFieldsCount)
                    {
                        e.Cancel = true;
                        return;
                    }

                    _CheckedItems.Add(item);
                    _checkedFieldsCount++;
                }
                else
                {
                    _CheckedItems.Remove(item);
                    _checkedFieldsCount--;
                }
            }
            else
            {
                // A sender that is not an item is always refused.
                e.Cancel = true;
            }
        }

        #endregion

        #region Utility methods

        private void ParseSelectedFields()
        {
            // An empty or null string returns early and leaves the current check marks as they
            // are, rather than unchecking everything. Before DataSource there is nothing to check;
            // SetRootList parses the string once the items exist.
            if (string.IsNullOrEmpty(SelectedFields) || _RootList == null)
            {
                return;
            }

            // Empty entries are dropped; for example, "a,,b" gives "a" and "b".
            var fieldIDs = SelectedFields.Split(new[] { Separator },
                                                StringSplitOptions.RemoveEmptyEntries);

            var items = _RootList
                .SelectMany(g => g.Items)
                .ToArray();

            // Each uncheck passes through OnItemCheckChanging, so _CheckedItems and the count are
            // empty before re-checking, which frees the whole MaximumFields allowance.
            Array.ForEach(items, i => i.IsChecked = false);

            // Ids match exactly and case-sensitively, unknown ids are skipped, and the first item
            // with a matching Id is used. Checks happen in the string's order, so _CheckedItems
            // follows it. For example, "c,a,c" with MaximumFields 1 checks c, refuses a, and the
            // repeated c is a no-op because it is already checked.
            var checkedItems = fieldIDs
                .Select(id => items
                                  .FirstOrDefault(i => i.Id == id))
                .Where(i => i != null);

            foreach (var checkedItem in checkedItems)
            {
                checkedItem.IsChecked = true;
            }
        }

        /// <summary>
        /// The setter always notifies, and SetRootList refills the list on every rebuild.
        /// </summary>
        public UIItemViewModel[] _AutoCompleteList
        {
            get => _autoCompleteList;
            private set
            {
                _autoCompleteList = value;
                OnPropertyChanged();
            }
        }

        public string _SearchText
        {
            get => _searchText;
            set
            {
                if (_searchText == value)
                {
                    return;
                }

                _searchText = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand _SearchCommand { get; private set; }
        /// <summary>
        /// The parameter is the search text. Only an exact, case-sensitive label match is found,
        /// and the first one wins. With no match the text is kept; a match is checked, which
        /// MaximumFields may still refuse, and the text is then cleared.
        /// </summary>
        private void PerformSearch(object param = null)
        {
            var searchText = (string)param;

            var result = _RootList
                .SelectMany(g => g.Items)
                .FirstOrDefault(i => i.Label == searchText);

            if (result == null)
            {
                return;
            }

            result.IsChecked = true;
            _SearchText = string.Empty;
        }

        public ObservableCollection<UIItemViewModel> _CheckedItems { get; }

        public UIItemViewModel ListSelectedItem
        {
            get => _listSelectedItem;
            set
            {
                if (_listSelectedItem == value)
                {
                    return;
                }

                _listSelectedItem = value;
                OnPropertyChanged();

                // Clearing the list selection leaves the last description in place.
                if (_listSelectedItem != null)
                {
                    _SelectedItemDescription = _listSelectedItem.Description;
                }
            }
        }

        private void OnMoveItemUp(object sender, EventArgs e)
        {
            if (!(sender is UIItemViewModel item))
            {
                return;
            }

            var oldIndex = _CheckedItems.IndexOf(item);

            // This covers both an item not in the list (-1) and the first item (0); for example,
            // index 2 moves to index 1.
            if (oldIndex < 1)
            {
                return;
            }

            _CheckedItems.Move(oldIndex, oldIndex - 1);
        }

        private void OnMoveItemDown(object sender, EventArgs e)
        {
            if (!(sender is UIItemViewModel item))
            {
                return;
            }

            var oldIndex = _CheckedItems.IndexOf(item);

            // Nothing happens for a missing item or the last item; for example, with three items,
            // index 2 stays and index 1 moves to 2.
            if (oldIndex < 0 || oldIndex > _CheckedItems.Count - 2)
            {
                return;
            }

            _CheckedItems.Move(oldIndex, oldIndex + 1);
        }

        public event EventHandler<CloseRequestedEventArgs> CloseRequested;

        public DelegateCommand _SelectCommand { get; private set; }

        private void Save(object param)
        {
            // The saved string follows the order of the checked list, which the user may have
            // changed with the up and down moves.
            var selectedFields = _CheckedItems.Select(i => i.Id);

            // The setter reparses the joined string, which checks the saved ids again in that
            // order.
            SelectedFields = string.Join(Separator, selectedFields);

            // Save passes false and Cancel passes true, which lets the listener tell the two
            // apart.
            CloseRequested?.Invoke(this, new CloseRequestedEventArgs(false));
        }

        private void Cancel(object param)
        {
            CloseRequested?.Invoke(this, new CloseRequestedEventArgs(true));
        }

        public DelegateCommand _CancelCommand { get; private set; }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private string _selectedItemDescription;
        private UIItemViewModel[] _autoCompleteList;
        private string _searchText;
        private UIItemViewModel _listSelectedItem;
        private ReadOnlyCollection<UIGroupViewModel> _rootList;
    }
}
