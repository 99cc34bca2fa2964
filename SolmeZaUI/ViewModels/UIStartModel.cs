/*
 * Holds values for a start view: display strings, a duration, and commands assigned from outside.
 * Only IsPro and IsHideOnStartup raise PropertyChanged, and only when their value changes.
 */
using System.Windows.Input;

namespace SolmeZaUI.ViewModels
{
    public class UIStartModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region Private fields

        private bool _isPro;

        private bool _isHideOnStartup;

        #endregion

        #region Public Events

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public properties

        /// <summary>
        /// The auto-properties below raise no change notification, so a bound view keeps whatever
        /// value it read when it bound.
        /// </summary>
        public string AdUrl { get; set; }

        public ICommand Closed { get; set; }

        public ICommand Register { get; set; }

        public ICommand HideOnStartup { get; set; }

        public ICommand WhatsNew { get; set; }

        public int IfNotProShowFor { get; set; }

        public string ApplicationName { get; set; }

        public string ApplicationVersion { get; set; }

        public bool IsPro
        {
            get
            {
                return _isPro;
            }
            set
            {
                if (_isPro != value)
                {
                    _isPro = value;
                    // The literal name must match the property, or bindings will not refresh.
                    OnPropertyChanged("IsPro");
                }
            }
        }

        public bool IsHideOnStartup
        {
            get
            {
                return _isHideOnStartup;
            }
            set
            {
                if (_isHideOnStartup != value)
                {
                    _isHideOnStartup = value;
                    OnPropertyChanged("IsHideOnStartup");
                }

            }
        }

        #endregion

        #region Private methods

        protected void OnPropertyChanged(string name)
        {
            // With no subscribers the event is null, and the call is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        #endregion

    }
}
