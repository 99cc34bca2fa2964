/*
 * Model for a dialog of field/operator/expression filters. Setting Fields wipes the filters, and
 * setting Filters rebuilds one row per filter using the fields held at that moment, so Fields must
 * be set before Filters. Each row is wired to delete and validity events. After every change to
 * the rows, the model asks Add and OK whether they can run, which makes them refresh their
 * controls. OK calls each row's SaveChanges, rebuilds Filters from the row models and then asks
 * for the window to close.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SolmeZaUI.MVVM;

namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// Dialog model for editing field/operator/expression filters; each row edits a copy, and
    /// changes go back to the filters only on OK.
    /// </summary>
    public class UIFilterFieldsModel : INotifyPropertyChanged
    {
        #region Fields

        private Filter[] _filters;
        private Field[] _fields;

        #endregion

        #region Construction

        public UIFilterFieldsModel()
        {
            // The list is created before the commands, because their shared predicate reads it.
            _FiltersList = new ObservableCollection<UIFilterViewModel>();

            // Init Commands
            _AddCommand = new DelegateCommand(AddNewFilter,
                                              HaveAllProperlyFilledRows);

            // OK shares Add's predicate, so neither can run while any row is invalid.
            _OkCommand = new DelegateCommand(Save,
                                             HaveAllProperlyFilledRows);

            _CancelCommand = new DelegateCommand(Cancel);
        }
        #endregion

        #region Public API

        public string WindowTitle { get; set; }

        public Filter[] Filters
        {
            get => _filters;
            set
            {
                // There is no equality check, so assigning even the same array rebuilds every row.
                _filters = value;
                OnPropertyChanged();

                // A Filters value must not be null: Select throws on null, and by then
                // PropertyChanged has already been raised.
                _FiltersList.Clear();

                _filters
                    .Select(f => new UIFilterViewModel(f, _fields))
                    .ToList()
                    .ForEach(AddFilter);
            }
        }

        public Field[] Fields
        {
            get => _fields;
            set
            {
                // This is a reference comparison, so a new array with the same fields still counts
                // as a change and clears the filters.
                if (_fields == value)
                {
                    return;
                }

                _fields = value;
                OnPropertyChanged();

                // Empty filter list, since user will have to define new filters
                Filters = new Filter[0];
            }
        }

        public DelegateCommand _AddCommand { get; }

        /// <summary>
        /// An empty list counts as valid, so with no rows Add and OK are both enabled, and OK saves
        /// an empty array.
        /// </summary>
        private bool HaveAllProperlyFilledRows(object p)
        {
            return _FiltersList.Count(r => !r.IsValid()) == 0;
        }

        #endregion

        #region Dialog methods

        public event System.EventHandler<CloseRequestedEventArgs> CloseRequested;

        public DelegateCommand _OkCommand { get; }

        private void Save(object param)
        {
            // Move changes from inner to the outer model
            _FiltersList
                .ToList()
                .ForEach(f => f.SaveChanges());

            // This goes through the Filters setter, so the rows are rebuilt as new view models
            // over the saved models.
            Filters = _FiltersList
                .Select(f => f.Model)
                .ToArray();

            // Save passes false and Cancel passes true, so a listener tells the two apart by this
            // argument.
            CloseRequested?.Invoke(this, new CloseRequestedEventArgs(false));
        }

        public DelegateCommand _CancelCommand { get; }

        private void Cancel(object param)
        {
            // Cancel touches neither Filters nor the rows.
            CloseRequested?.Invoke(this, new CloseRequestedEventArgs(true));
        }

        #endregion

        #region Utility methods

        public ObservableCollection<UIFilterViewModel> _FiltersList { get; }

        private void AddNewFilter(object p)
        {
            AddFilter(new UIFilterViewModel(_fields));
        }

        private void AddFilter(UIFilterViewModel filterVm)
        {
            // These subscriptions let a row remove itself and report changes in its validity. The
            // model handles both by asking the commands again.
            filterVm.DeleteRequested += OnFilterVmDeleteRequested;
            filterVm.IsValidChanged += OnRowIsValidChanged;

            _FiltersList.Add(filterVm);

            // Asking the commands makes them raise CanExecuteChanged when their answer changed.
            _AddCommand?.CanExecute(null);
            _OkCommand?.CanExecute(null);
        }

        private void OnFilterVmDeleteRequested(object sender, System.EventArgs e)
        {
            // Events from a sender that is not a row are ignored. A removal reaches Filters only
            // when OK is pressed.
            if (!(sender is UIFilterViewModel filterVm))
            {
                return;
            }

            _FiltersList.Remove(filterVm);

            _AddCommand?.CanExecute(null);
            _OkCommand?.CanExecute(null);
        }

        private void OnRowIsValidChanged(object sender, System.EventArgs e)
        {
            _AddCommand?.CanExecute(null);
            _OkCommand?.CanExecute(null);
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
            /// <summary>
            /// Each field carries its own operators, so the choice of operators depends on the
            /// field chosen.
            /// </summary>
            public Operator[] Operators { get; set; }
        }

        public class Operator
        {
            public string Id { get; set; }
            public string Label { get; set; }
        }

        public class Filter
        {
            public string FieldId { get; set; }
            public string OperatorId { get; set; }
            public string Expression { get; set; }

            public override string ToString()
            {
                // For example, FieldId "city", OperatorId "eq" and Expression "Paris" give "city
                // eq Paris".
                return $"{FieldId} {OperatorId} {Expression}";
            }
        }

        #endregion
    }
}
