/*
 * Pairs a command with display text and a tooltip so a view can bind to all three. It implements
 * change notification itself and raises the event only when the text or tooltip actually changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace SolmeZaUI.TaskPaneWizard.Components
{
    public class UICommandModel : INotifyPropertyChanged
    {
        private string _text;
        private string _tooltip;

        public string Text
        {
            get { return _text; }
            set
            {
                if (value == _text) return;
                _text = value;
                OnPropertyChanged();
            }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set
            {
                if (value == _tooltip) return;
                _tooltip = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set only by the constructor; stays null when the parameterless constructor is used.
        /// </summary>
        public ICommand Command { get; }

        public UICommandModel(ICommand command)
        {
            Command = command;
        }

        public UICommandModel()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters need not pass it.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
