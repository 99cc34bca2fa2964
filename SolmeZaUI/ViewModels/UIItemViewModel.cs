/*
 * Represents one checkable and selectable entry, identified by Id, with a label and a description.
 * A change to IsChecked first raises the cancellable IsCheckedChanging event while the old value
 * is still in place. The new value is stored only if no handler cancels, and IsCheckedChanged
 * follows. The commands turn view actions into a property change or a move request, and the owner
 * of the item handles those requests.
 */
using System;
using System.ComponentModel;
using SolmeZaUI.MVVM;

namespace SolmeZaUI.ViewModels
{
    public class UIItemViewModel : INotifyPropertyChanged
    {
        #region Fields

        private bool _isSelected;
        private bool _isChecked;
        private bool _controlsIsVisible;

        #endregion

        #region Event handlers

        public event EventHandler IsSelectedChanged;
        public event EventHandler<CancelEventArgs> IsCheckedChanging;
        public event EventHandler IsCheckedChanged;

        public event EventHandler MoveUpRequested;
        public event EventHandler MoveDownRequested;

        #endregion

        #region Construction

        public UIItemViewModel(string id, string label, string description)
        {
            Id = id;
            Label = label;
            Description = description;
            _isChecked = false;
            _controlsIsVisible = false;

            // The command parameter must be a boxed bool, because the cast unboxes it; it shows or
            // hides the row's controls.
            MouseOverCommand = new DelegateCommand(p => ControlsIsVisible = (bool)p);
            MoveUpCommand = new DelegateCommand(p => MoveUpRequested?.Invoke(this, EventArgs.Empty));
            MoveDownCommand = new DelegateCommand(p => MoveDownRequested?.Invoke(this, EventArgs.Empty));
            // Deleting only unchecks the item, and it goes through the IsChecked setter, so
            // IsCheckedChanging still runs and a handler can cancel it.
            DeleteCommand = new DelegateCommand(p => IsChecked = false);
        }

        #endregion

        #region MVVM bindable properties

        public string Id { get; }

        public string Label { get; }

        public string Description { get; }

        /// <summary>
        /// This is set by the owning model after construction, not through the constructor.
        /// </summary>
        public UIGroupViewModel Group { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged();
                // Raised after PropertyChanged, so listeners read the new IsSelected value.
                IsSelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (value == _isChecked)
                {
                    return;
                }

                var e = new CancelEventArgs();

                // Handlers run before the field changes, so IsChecked still holds the old value;
                // false means a check is being attempted and true means an uncheck.
                IsCheckedChanging?.Invoke(this, e);

                // A cancelled change leaves the field untouched and raises neither PropertyChanged
                // nor IsCheckedChanged.
                if (e.Cancel)
                {
                    return;
                }

                _isChecked = value;
                OnPropertyChanged();
                // The same CancelEventArgs instance is passed on as the event arguments.
                IsCheckedChanged?.Invoke(this, e);
            }
        }

        public bool ControlsIsVisible
        {
            get => _controlsIsVisible;
            set
            {
                if (_controlsIsVisible == value)
                {
                    return;
                }

                _controlsIsVisible = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Commands

        public DelegateCommand MouseOverCommand { get; private set; }
        public DelegateCommand MoveUpCommand { get; set; }
        public DelegateCommand MoveDownCommand { get; set; }
        public DelegateCommand DeleteCommand { get; private set; }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
