/*
 * Base for bindable models. A property setter calls Set, which compares the old and new value with
 * the type's default equality comparer. Only when they differ does it store the value and raise
 * PropertyChanged under the caller's property name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolmeZaUI.Shared
{
    /// <summary>
    /// Change notice for bindable models; Set stores and notifies only when the value changes.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Strings compare by value here, so assigning the same text again raises nothing; the
            // returned bool tells a setter whether to react further.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
