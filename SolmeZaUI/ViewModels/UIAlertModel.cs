/*
 * Backs an alert window: a title, an icon, a list of info items that can be extended with detailed
 * items, and footer buttons. Setting InfoItems, DetailedInfoItems, OpenWebsite or _ShowDetails
 * rebuilds _ViewInfoItems, the wrapped items the view shows. Footer commands are given this model
 * as parent, so running one ends in CloseRequested, as does _CloseCommand. In a designer the
 * constructor fills in sample content.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using SolmeZaUI.MVVM;
using SolmeZaUI.Shared;

namespace SolmeZaUI.ViewModels
{
  public class UIAlertModel : INotifyPropertyChanged
  {
    private InfoItem[] _infoItems;
    private InfoItem[] _detailedInfoItems;
    private FooterCommand[] _footerCommands;
    private UIInfoItemViewModel[] _viewInfoItems;
    private bool _showDetails;
    private OpenWebsiteDelegate _openWebsite;

    /// <summary>
    /// WindowTitle, Title, Icon and MaxHeight raise no PropertyChanged, so a bound view sees only
    /// the values present when it reads them.
    /// </summary>
    public string WindowTitle { get; set; }
    public string Title { get; set; }
    public Icons Icon { get; set; }
    public OpenWebsiteDelegate OpenWebsite
    {
      get => _openWebsite;
      set
      {
        _openWebsite = value;
        SetInfoItemsList();
      }
    }

    public InfoItem[] InfoItems
    {
      get => _infoItems;
      set
      {
        _infoItems = value;
        // The shown list is rebuilt from the current values, so InfoItems, DetailedInfoItems and
        // OpenWebsite may be assigned in any order.
        SetInfoItemsList();
      }
    }

    public InfoItem[] DetailedInfoItems
    {
      get => _detailedInfoItems;
      set
      {
        _detailedInfoItems = value;
        SetInfoItemsList();
        // _IsShowDetailsVisible depends only on the detailed items, so it is announced here and
        // nowhere else.
        OnPropertyChanged(nameof(_IsShowDetailsVisible));
      }
    }

    public FooterCommand[] FooterCommands
    {
      get => _footerCommands;
      set
      {
        _footerCommands = value;
        OnPropertyChanged(nameof(FooterCommands));
        // Attaching the parent lets each command's InnerCommand raise CloseRequested on this
        // model; a null array skips this step.
        _footerCommands?.ToList().ForEach(c => c.SetParent(this));
      }
    }

    public int MaxHeight { get; set; } = 400;


    public UIAlertModel()
    {
      WindowTitle = "SolmeZa for Excel";
      _showDetails = false;

      // In a XAML designer, sample items, an OpenWebsite that shows the url in a message box and a
      // sample footer command are filled in so the view renders; at run time the caller supplies
      // them.
      if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
      {
        WindowTitle = "SolmeZa for Excel";
        Title = "Major error";
        Icon = Icons.Error;
        InfoItems = InitInfoItems();
        DetailedInfoItems = InitDetailedInfoItems();
        OpenWebsite = url => MessageBox.Show(url);
        FooterCommands = InitFooterCommands();
      }

      // Created in both paths; it raises CloseRequested with this model as sender and ignores its
      // parameter.
      _CloseCommand = new DelegateCommand(p => CloseRequested?.Invoke(this, EventArgs.Empty));
    }

    public enum Icons
    {
      Error,
      Warning,
      Info
    }

    public delegate void OpenWebsiteDelegate(string url);

    #region Nested types

    public class InfoItem
    {
      public string Header { get; set; }
      public string Info { get; set; }
      public string Url { get; set; }
    }

    public class FooterCommand
    {
      private UIAlertModel _parent;
      public string Title { get; set; }
      public DelegateCommand Command { get; set; }
      /// <summary>
      /// Each read returns a new DelegateCommand around ExecuteCommand, so executing it runs
      /// Command and then asks the parent to close.
      /// </summary>
      public DelegateCommand InnerCommand => new DelegateCommand(ExecuteCommand);

      public void SetParent(UIAlertModel parent)
      {
        _parent = parent;
      }

      private void ExecuteCommand(object p)
      {
        // Command runs only when set and its CanExecute returns true, but the close request is
        // raised either way, with the footer command as sender. It is skipped only when SetParent
        // was never called.
        if (Command?.CanExecute(p) == true)
        {
          Command.Execute(p);
        }

        _parent?.RaiseCloseRequested(this, EventArgs.Empty);
      }
    }

    #endregion;

    /// <summary>
    /// Set only by SetInfoItemsList, which replaces the whole array, so one notification covers
    /// every change to the shown list.
    /// </summary>
    public UIInfoItemViewModel[] _ViewInfoItems
    {
      get => _viewInfoItems;
      private set
      {
        _viewInfoItems = value;
        OnPropertyChanged(nameof(_ViewInfoItems));
      }
    }

    private void SetInfoItemsList()
    {
      // Nothing is shown until InfoItems is set. Union drops duplicate items by reference, and
      // with details on a null _detailedInfoItems throws.
      if (_infoItems == null)
      {
        return;
      }

      var items = _showDetails ? _infoItems.Union(_detailedInfoItems) : _infoItems;
      // Each item gets the OpenWebsite delegate that is current at the time of the rebuild;
      // setting OpenWebsite rebuilds the items.
      _ViewInfoItems = items.Select(ii => new UIInfoItemViewModel(ii, OpenWebsite)).ToArray();
    }

    public bool _ShowDetails 
    {
      get => _showDetails;
      set
      {
        // A changed value rebuilds the shown list. With 4 info items and 1 detailed item, the list
        // grows from 4 to 5 entries when turned on and goes back to 4 when turned off.
        if (_showDetails != value)
        {
          _showDetails = value;
          OnPropertyChanged();
          SetInfoItemsList();
        }
      }
    }

    /// <summary>
    /// Null or empty detailed items give false: null?.GetLength(0) is null, and null &gt; 0
    /// evaluates to false.
    /// </summary>
    public bool _IsShowDetailsVisible => _detailedInfoItems?.GetLength(0) > 0;


    #region Close
    public event EventHandler CloseRequested;
    public DelegateCommand _CloseCommand { get; private set; }

    /// <summary>
    /// The caller chooses the sender; the passed EventArgs is not forwarded, and EventArgs.Empty is
    /// sent instead.
    /// </summary>
    public void RaiseCloseRequested(object sender, EventArgs e)
    {
      CloseRequested?.Invoke(sender, EventArgs.Empty);
    }
    #endregion;

    #region Init

    /// <summary>
    /// Sample content used only in design mode; the items mix entries with and without Header and
    /// Url.
    /// </summary>
    private static InfoItem[] InitInfoItems()
    {
      return new[]
      {
        new InfoItem
        {
          Info =
            "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Donec malesuada lacinia augue, ac imperdiet est feugiat non. Nullam accumsan mi nisl, in pharetra leo pulvinar vitae.",
        },
        new InfoItem
        {
          Header = "Foo",
          Info = "Lorem ipsum dolor sit amet, consectetur adipiscing elit.",
        },
        new InfoItem
        {
          Info = "Read more documentation",
          Url = "http://product.example"
        },
        new InfoItem
        {
          Header = "Helloworld",
          Info = "Read more documentation",
          Url = "http://product.example"
        }
      };
    }

    private static InfoItem[] InitDetailedInfoItems()
    {
      return new[]
      {
        new InfoItem
        {
          Info =
            "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Donec malesuada lacinia augue, ac imperdiet est feugiat non. Nullam accumsan mi nisl, in pharetra leo pulvinar vitae."
        }
      };
    }

    private static FooterCommand[] InitFooterCommands()
    {
      return new[]
      {
        new FooterCommand
        {
          Title = "Report problem",
          Command = new DelegateCommand(o => MessageBox.Show("Reporting a problem"))
        }
      };
    }
    #endregion
    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    // This method is called by the Set accessor of each property.
    // The CallerMemberName attribute that is applied to the optional propertyName
    // parameter causes the property name of the caller to be substituted as an argument.
    protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
  }
}
