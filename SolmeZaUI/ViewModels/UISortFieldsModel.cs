/*
 * Edits an ordered list of field and sort-order pairs, shown as one UISortByFieldViewModel row per
 * pair. Fields supplies the choosable fields and resets the pairs to empty, so it must be set
 * before SortByFields. Assigning SortByFields rebuilds every row from the models using the current
 * Fields. Add and OK use HaveAllProperlyFilledRows as their executable check. Save writes each
 * row's edits into its model and rebuilds the rows from the models before raising CloseRequested.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using SolmeZaUI.MVVM;

namespace SolmeZaUI.ViewModels
{
    public class UISortFieldsModel : INotifyPropertyChanged
    {
        #region Fields

        private SortByField[] _sortByFields;
        private Field[] _fields;

        #endregion

        #region Construction

        public UISortFieldsModel()
        {
            // Created first because both setters clear or fill this collection.
            _SortByFieldsList = new ObservableCollection<UISortByFieldViewModel>();

            // If designing pre assign fields and fill out list with a sampleData
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                // This order is needed because setting Fields empties SortByFields; reversed, the
                // sample pairs would be lost.
                Fields = InitFields();
                SortByFields = InitSortByFields();
            }

            // Init Commands
            _AddCommand = new DelegateCommand(AddNewSortByField,
                                              HaveAllProperlyFilledRows);

            _OkCommand = new DelegateCommand(Save,
                                              HaveAllProperlyFilledRows);

            _CancelCommand = new DelegateCommand(Cancel);
        }
        #endregion

        #region Public API

        public string WindowTitle { get; set; }

        public SortByField[] SortByFields
        {
            get => _sortByFields;
            set
            {
                _sortByFields = value;
                OnPropertyChanged();

                _SortByFieldsList.Clear();

                // Each row is built against the fields as they are at this moment. The array must
                // not be null.
                _sortByFields
                    .Select(f => new UISortByFieldViewModel(f, _fields))
                    .ToList()
                    .ForEach(AddSortByField);
            }
        }

        public Field[] Fields
        {
            get => _fields;
            set
            {
                // Arrays compare by reference here, so only the same instance is skipped.
                if (_fields == value)
                {
                    return;
                }

                _fields = value;
                OnPropertyChanged();

                // Empty sort by list, since user will have to define new field/order pairs
                SortByFields = new SortByField[0];
            }
        }

        public DelegateCommand _AddCommand { get; }

        private bool HaveAllProperlyFilledRows(object p)
        {
            // An empty list counts as valid.
            return _SortByFieldsList.Count(r => !r.IsValid()) == 0;
        }

        #endregion

        #region Dialog methods

        public event System.EventHandler<CloseRequestedEventArgs> CloseRequested;

        public DelegateCommand _OkCommand { get; }

        private void Save(object param)
        {
            // Move changes from inner to the outer model
            _SortByFieldsList
                .ToList()
                .ForEach(sbf => sbf.SaveChanges());

            // ToArray reads every Model before the SortByFields setter clears the list and
            // rebuilds the rows from these models.
            SortByFields = _SortByFieldsList
                .Select(f => f.Model)
                .ToArray();

            CloseRequested?.Invoke(this, new CloseRequestedEventArgs(false));
        }

        public DelegateCommand _CancelCommand { get; private set; }

        private void Cancel(object param)
        {
            CloseRequested?.Invoke(this, new CloseRequestedEventArgs(true));
        }

        #endregion

        #region Utility methods

        public ObservableCollection<UISortByFieldViewModel> _SortByFieldsList { get; }

        private void AddNewSortByField(object p)
        {
            // A new row is created without an existing pair, using the current fields.
            AddSortByField(new UISortByFieldViewModel(_fields));
        }

        private void AddSortByField(UISortByFieldViewModel sortByFieldVm)
        {
            // Add handlers
            sortByFieldVm.DeleteRequested += OnSortByFieldVmDeleteRequested;
            // Row validity changes are routed to OnRowIsValidChanged.
            sortByFieldVm.IsValidChanged += OnRowIsValidChanged;

            _SortByFieldsList.Add(sortByFieldVm);

            // The null checks matter because this method also runs from the design-mode branch of
            // the constructor, before the commands are assigned.
            _AddCommand?.CanExecute(null);
            _OkCommand?.CanExecute(null);
        }

        private void OnSortByFieldVmDeleteRequested(object sender, System.EventArgs e)
        {
            if (!(sender is UISortByFieldViewModel sortByField))
            {
                return;
            }

            _SortByFieldsList.Remove(sortByField);

            _AddCommand?.CanExecute(null);
            _OkCommand?.CanExecute(null);
        }

        private void OnRowIsValidChanged(object sender, System.EventArgs e)
        {
            _AddCommand?.CanExecute(null);
            _OkCommand?.CanExecute(null);
        }

        /// <summary>
        /// Sample fields in two groups, used only in design mode.
        /// </summary>
        private static Field[] InitFields()
        {
            return new[]
            {
                new Field
                {
                    Id = "ga:device",
                    Label = "ga:device",
                    Group = "Dimensions"
                },

                new Field
                {
                    Id = "ga:city",
                    Label = "ga:city",
                    Group = "Dimensions"
                },

                new Field
                {
                    Id = "ga:sessions",
                    Label = "ga:sessions",
                    Group = "Metrics"
                },

                new Field
                {
                    Id = "ga:foo",
                    Label = "ga:foo",
                    Group = "Metrics"
                }
            };
        }

        /// <summary>
        /// Sample pairs whose ids match two of the sample fields.
        /// </summary>
        private static SortByField[] InitSortByFields()
        {
            return new[]
            {
                new SortByField
                {
                    FieldId = "ga:device",
                    SortOrder = SortOrder.Ascending
                },

                new SortByField
                {
                    FieldId = "ga:sessions",
                    SortOrder = SortOrder.Descending
                }
            };
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Inner classes

        public class Field
        {
            public string Id { get; set; }
            public string Label { get; set; }
            public string Group { get; set; }
        }

        public class SortByField
        {
            public string FieldId { get; set; }
            public SortOrder SortOrder { get; set; }

            public override string ToString()
            {
                // For example, FieldId "ga:device" with Ascending gives "ga:device Ascending".
                return $"{FieldId} {SortOrder}";
            }
        }

        /// <summary>
        /// The default, None, is neither Ascending nor Descending.
        /// </summary>
        public enum SortOrder
        {
            None = 0,
            Ascending = 1,
            Descending = 2
        }

        #endregion
    }
}
