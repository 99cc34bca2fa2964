/*
 * Holds working copies of a rule's function, exception, return value, message flag and scope,
 * loaded from the model once in the constructor and written back only by SaveChanges. Each setter
 * ignores an unchanged value and raises PropertyChanged. The three text setters also raise
 * IsValidChanged so a listener can call IsValid again. The delete and move commands change nothing
 * here; they only raise events for a listener to act on, and the move commands stay disabled until
 * the listener sets MoveUpEnabled or MoveDownEnabled.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SolmeZaUI.MVVM;

namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// Edits a copy of a rule's fields; the model only changes when SaveChanges is called.
    /// </summary>
    public class UIErrorManagerRuleViewModel : INotifyPropertyChanged
    {
        private string _currentFunction;
        private string _currentException;
        private string _currentReturnValue;
        private bool _currentMessageVisibility;
        private UIErrorManagerScopeViewModel _currentScope;
        /// <summary>
        /// Both move flags start false, so the move commands cannot execute until they are set.
        /// </summary>
        private bool _moveUpEnabled;
        private bool _moveDownEnabled;

        /// <summary>
        /// The parameterless constructor wraps a new, default rule.
        /// </summary>
        public UIErrorManagerRuleViewModel() : this(new UIErrorManagerModel.Rule())
        {}

        public UIErrorManagerRuleViewModel(UIErrorManagerModel.Rule model)
        {
            Model = model;
            // Each view model builds its own two scope entries, Session then Permanent, and the
            // initial scope is picked from them by comparing each entry's Model with the rule's
            // Scope.
            ScopeList = new UIErrorManagerScopeViewModel[]
            {
                new UIErrorManagerScopeViewModel(UIErrorManagerModel.Scope.Session),
                new UIErrorManagerScopeViewModel(UIErrorManagerModel.Scope.Permanent)
            };

            // Values are copied once, so later changes to the model are not shown here and edits
            // here do not reach the model before SaveChanges.
            _currentFunction = Model.MatchFunction;
            _currentException = Model.MatchException;
            _currentReturnValue = Model.ReturnValue;
            _currentMessageVisibility = Model.ShowMessage;
            // When the model's scope is not in ScopeList, CurrentScope starts as null.
            _currentScope = ScopeList.FirstOrDefault(s => s.Model == Model.Scope);

            // Null is passed where the move commands pass a can-execute predicate.
            DeleteCommand = new DelegateCommand(p =>
            {
                DeleteRequested?.Invoke(this, EventArgs.Empty);
            }, null);

            // The predicate reads the backing field, so the command's answer follows
            // MoveUpEnabled.
            MoveUpCommand = new DelegateCommand(p =>
                {
                    MoveUpRequested?.Invoke(this, EventArgs.Empty);
                },
                p => _moveUpEnabled);

            MoveDownCommand = new DelegateCommand(p =>
                {
                    MoveDownRequested?.Invoke(this, EventArgs.Empty);
                },
                p => _moveDownEnabled);
        }

        /// <summary>
        /// The event carries no data, so listeners must call IsValid to get the new result.
        /// </summary>
        public event EventHandler IsValidChanged;
        public event EventHandler DeleteRequested;
        public event EventHandler MoveUpRequested;
        public event EventHandler MoveDownRequested;

        public UIErrorManagerModel.Rule Model { get; }
        public string CurrentFunction
        {
            get => _currentFunction;
            set
            {
                // Assigning an equal string returns here, so neither PropertyChanged nor
                // IsValidChanged is raised.
                if (_currentFunction == value)
                {
                    return;
                }
                _currentFunction = value;
                OnPropertyChanged(nameof(CurrentFunction));
                // Only the function, exception and return value raise IsValidChanged, although
                // IsValid reads just the first two.
                IsValidChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public string CurrentException
        {
            get => _currentException;
            set
            {
                if (_currentException == value)
                {
                    return;
                }
                _currentException = value;
                OnPropertyChanged(nameof(CurrentException));
                IsValidChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public string CurrentReturnValue
        {
            get => _currentReturnValue;
            set
            {
                if (_currentReturnValue == value)
                {
                    return;
                }
                _currentReturnValue = value;
                OnPropertyChanged(nameof(CurrentReturnValue));
                IsValidChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// IsValid does not read this flag, so only PropertyChanged is raised.
        /// </summary>
        public bool CurrentMessageVisibility
        {
            get => _currentMessageVisibility;
            set
            {
                if (_currentMessageVisibility == value)
                {
                    return;
                }
                _currentMessageVisibility = value;
                OnPropertyChanged(nameof(CurrentMessageVisibility));
            }
        }
        public UIErrorManagerScopeViewModel[] ScopeList { get; }
        /// <summary>
        /// A scope change raises no IsValidChanged, and IsValid does not look at the scope.
        /// </summary>
        public UIErrorManagerScopeViewModel CurrentScope
        {
            get => _currentScope;
            set
            {
                if (_currentScope == value)
                {
                    return;
                }
                _currentScope = value;
                OnPropertyChanged(nameof(CurrentScope));
            }
        }
        public bool MoveUpEnabled
        {
            get => _moveUpEnabled;
            set
            {
                if (_moveUpEnabled == value)
                {
                    return;
                }
                _moveUpEnabled = value;
                OnPropertyChanged(nameof(MoveUpEnabled));
                // Asking CanExecute makes the command raise CanExecuteChanged when its answer
                // changed, so the bound button follows.
                MoveUpCommand?.CanExecute(null);
            }
        }
        public bool MoveDownEnabled
        {
            get => _moveDownEnabled;
            set
            {
                if (_moveDownEnabled == value)
                {
                    return;
                }
                _moveDownEnabled = value;
                OnPropertyChanged(nameof(MoveDownEnabled));
                MoveDownCommand?.CanExecute(null);
            }
        }
        public DelegateCommand DeleteCommand { get; private set; }
        /// <summary>
        /// Unlike DeleteCommand these have public setters, and the enabled setters use a
        /// null-conditional call on them.
        /// </summary>
        public DelegateCommand MoveUpCommand { get; set; }
        public DelegateCommand MoveDownCommand { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Example: function "Open", exception "IOException", return value "0" and a hidden message
        /// give "Open IOException 0 not visible " followed by the scope's own text.
        /// </summary>
        public override string ToString()
        {
            var messageVisible = _currentMessageVisibility ? "visible" : "not visible";
            return $"{_currentFunction} {_currentException} {_currentReturnValue} {messageVisible} {_currentScope}";
        }
        
        /// <summary>
        /// CurrentScope must not be null here, or reading its Model throws.
        /// </summary>
        public void SaveChanges()
        {
            // The scope is copied last, so when _currentScope is null the first four fields are
            // already written before the call throws.
            Model.MatchFunction = _currentFunction;
            Model.MatchException = _currentException;
            Model.ReturnValue = _currentReturnValue;
            Model.ShowMessage = _currentMessageVisibility;
            Model.Scope = _currentScope.Model;
        }

        /// <summary>
        /// A rule is valid once both the function and the exception are non-empty; the return value
        /// may be empty.
        /// </summary>
        public bool IsValid()
        {
            // Example: a function of "" makes this false, while a function of " " counts as
            // non-empty and passes.
            return !string.IsNullOrEmpty(_currentFunction) && !string.IsNullOrEmpty(_currentException);
        }

        /// <summary>
        /// CallerMemberName only supplies the name when no argument is given; the setters here pass
        /// nameof explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
