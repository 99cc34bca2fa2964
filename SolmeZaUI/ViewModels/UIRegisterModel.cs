using System.Windows.Input;

namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// The register window's commands, set by the caller; Close runs when the window closes.
    /// </summary>
    public class UIRegisterModel
    {
        public ICommand Close { get; set; }

        public ICommand Trial { get; set; }

        public ICommand Purchase { get; set; }

        public ICommand Register { get; set; }
    }
}
