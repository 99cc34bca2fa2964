/*
 * Command contract with a typed parameter; contravariant, so ITypedCommand<object> fits
 * ITypedCommand<string>.
 */
using System;

namespace SolmeZaUI.Shared.Commands
{
    public interface ITypedCommand<in T>
    {
        event EventHandler CanExecuteChanged;
        bool CanExecute(T parameter);
        void Execute(T parameter);
    }
}
