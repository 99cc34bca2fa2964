using SolmeZaUI.Shared;

namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// The sign-in window's message, updated while the sign-in runs.
    /// </summary>
    public class UIOAuthModel : ViewModelBase
    {
        private string _message;

        public string Message
        {
            get => _message;
            set => Set(ref _message, value);
        }
    }
}
