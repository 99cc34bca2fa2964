/*
 * Parameter model for a button, with bindable text and a command fixed at construction.
 */
using System.Windows.Input;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Button
{
    public class UIButtonParameterModel : UIParameterModel
    {
        private string _text;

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

        /// <summary>
        /// There is no setter, so the command cannot change later; it is null when the
        /// parameterless constructor is used.
        /// </summary>
        public ICommand Command { get; }

        public UIButtonParameterModel() { }

        public UIButtonParameterModel(ICommand command)
        {
            Command = command;
        }
    }
}
