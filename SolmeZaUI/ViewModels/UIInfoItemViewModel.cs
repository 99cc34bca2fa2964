/*
 * Pairs one info item with the delegate that opens its web address, so a view can show the item
 * and pass its link to that delegate. AttachedProperties' InfoItemText renders such a pair into a
 * TextBlock. Both parts are set once at construction.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolmeZaUI.ViewModels
{
    public class UIInfoItemViewModel : INotifyPropertyChanged
    {
        public UIInfoItemViewModel(UIAlertModel.InfoItem model, UIAlertModel.OpenWebsiteDelegate uriDelegate)
        {
            Model = model;
            UriDelegate = uriDelegate;
        }

        public UIAlertModel.InfoItem Model { get; }

        public UIAlertModel.OpenWebsiteDelegate UriDelegate { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
