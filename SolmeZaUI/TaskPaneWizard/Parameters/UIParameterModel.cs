/*
 * Base for the wizard's parameter models: a subclass setter calls OnPropertyChanged, and the
 * compiler fills in that setter's property name; overriding it reacts to every change.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolmeZaUI.TaskPaneWizard.Parameters
{
    /// <summary>
    /// Base of the wizard's parameter models.
    /// </summary>
    public abstract class UIParameterModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
