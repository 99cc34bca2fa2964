/*
 * Holds the state for a template-to-output view: the template text, the rendered output and a
 * header list, each raising PropertyChanged on change. The load, save, render and clipboard
 * commands are assigned from outside, and this class never runs them.
 */
using System.Windows.Input;

namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// Represants UI model class used in view StringBuilderView.
    /// </summary>
    public class UIStringBilderModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region fields

        private string _template;

        private string _output;

        private string[] _headers;

        #endregion

        #region properties
        
        public string Template
        {
            get { return _template; }
            set
            {
                // Equal strings return early, so setting the same text raises no notification.
                if (value == _template)
                    return;

                _template = value;

                OnPropertyChanged();
            }
        }

        public string Output
        {
            get { return _output; }
            set
            {
                if (value == _output)
                    return;

                _output = value;

                OnPropertyChanged();
            }
        }

        public string[] Headers
        {
            get { return _headers; }
            set
            {
                // Arrays compare by reference, so a new array with the same contents still
                // notifies, while changes inside the current array do not.
                if (value == _headers)
                    return;

                _headers = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These commands raise no change notification, so they need to be assigned before the view
        /// binds.
        /// </summary>
        public ICommand Load { get; set; }

        public ICommand Save { get; set; }

        public ICommand Render { get; set; }

        public ICommand CopyToClipboard { get; set; }


        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #endregion
    }
}
