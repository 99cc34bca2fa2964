using System.ComponentModel;

namespace SolmeZaUI.Spider.Columns
{
    /// <summary>
    /// Base of the crawler's output column settings.
    /// </summary>
    public abstract class UISpiderColumn : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
