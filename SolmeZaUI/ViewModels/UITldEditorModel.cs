using System.Collections.ObjectModel;
using System.Windows.Input;
using SolmeZaUI.Shared;

namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// The top-level domains to edit; Load runs on every selection change, Save and Test on their
    /// buttons.
    /// </summary>
    public class UITldEditorModel : ViewModelBase
    {
        private ObservableCollection<string> _tlds;
        private string _selectedTld;

        public ObservableCollection<string> Tlds
        {
            get => _tlds;
            set => Set(ref _tlds, value);
        }

        public string SelectedTld
        {
            get => _selectedTld;
            set => Set(ref _selectedTld, value);
        }

        public ICommand Load { get; set; }

        public ICommand Save { get; set; }

        public ICommand Test { get; set; }
    }
}
