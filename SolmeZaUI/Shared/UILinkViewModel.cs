namespace SolmeZaUI.Shared
{
    /// <summary>
    /// A link: the text shown and the address it opens.
    /// </summary>
    public class UILinkViewModel : ViewModelBase
    {
        string _text;
        string _url;

        public string Text
        {
            get { return _text; }
            set { Set(ref _text, value); }
        }
        public string Url
        {
            get { return _url; }
            set { Set(ref _url, value); }
        }
    }
}
