/*
 * Holds a name for a list to show. Setting Name to a different string raises PropertyChanged with
 * "Name", which CallerMemberName supplies.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists
{
    /// <summary>
    /// One item of a list parameter, shown by its name.
    /// </summary>
    public class UIListParameterItem : INotifyPropertyChanged
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                // String equality is by value, so setting the same text again, or null over null,
                // returns before any notice.
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
