using SolmeZaUI.Shared;

namespace SolmeZaUI.Connectors.Filters
{
    /// <summary>
    /// One filter of the connectors list, shown by its name.
    /// </summary>
    public class UIFilterModel : ViewModelBase
    {
        string _name;

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }
    }
}
