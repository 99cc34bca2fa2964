/*
 * Holds bindable sign-in state for a view: whether authentication is needed, whether it is in
 * progress, and the user name. It also exposes login and logout commands supplied by the caller.
 * Each setter ignores an equal value and otherwise raises a change notification through the base
 * class, so bindings refresh only on real changes.
 */
using System.Windows.Input;
using SolmeZaUI.Shared;

namespace SolmeZaUI.TaskPaneWizard.Components
{
    public class UIAuthenticationModel : ViewModelBase
    {
        private bool _isAuthenticationRequired;
        private string _userName;
        private bool _isAuthenticating;

        public UIAuthenticationModel()
        {
        }

        public UIAuthenticationModel(ICommand login, ICommand logout)
        {
            // The commands are fixed here because the properties have no setters; the
            // parameterless constructor leaves both null.
            Login = login;
            Logout = logout;
        }

        public bool IsAuthenticationRequired
        {
            get { return _isAuthenticationRequired; }
            set
            {
                if (value == _isAuthenticationRequired) return;
                _isAuthenticationRequired = value;
                OnPropertyChanged();
            }
        }

        public bool IsAuthenticating
        {
            get { return _isAuthenticating; }
            set
            {
                if (value == _isAuthenticating) return;
                _isAuthenticating = value;
                OnPropertyChanged();
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                if (value == _userName) return;
                _userName = value;
                OnPropertyChanged();
            }
        }

        public ICommand Login { get; }
        public ICommand Logout { get; }
    }
}
