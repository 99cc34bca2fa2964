/*
 * Event data carrying one read-only flag, set at construction, that tells whether the close came
 * by cancel.
 */
using System;

namespace SolmeZaUI.ViewModels
{
    public class CloseRequestedEventArgs : EventArgs
    {
        public CloseRequestedEventArgs(bool byCancel)
        {
            ByCancel = byCancel;
        }

        public bool ByCancel { get; }
    }
}
