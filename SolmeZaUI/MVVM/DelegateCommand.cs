using System;
using System.Windows.Input;

namespace SolmeZaUI.MVVM
{
    /// <summary>
    /// ICommand over an action and an optional predicate. CanExecute raises CanExecuteChanged
    /// whenever its answer differs from the one before, so a model that asks it after a change
    /// refreshes the controls bound to the command.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        private bool _lastCanExecute = true;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// True without a predicate.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            var canExecute = _canExecute?.Invoke(parameter) ?? true;
            if (canExecute != _lastCanExecute)
            {
                _lastCanExecute = canExecute;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }

            return canExecute;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
