/*
 * Holds the values an about screen binds to: version and memory-usage text, a cached size, a
 * collection of link view models, four single links and a cache-clearing command. Each settable
 * property stores its value and raises PropertyChanged with its own name only when the new value
 * differs, so repeated assignments cause no refresh. The command is fixed at construction and is
 * never announced.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.CompilerServices;
using SolmeZaUI.MVVM;
using SolmeZaUI.Shared;

namespace SolmeZaUI.ViewModels
{
  public class UIAboutModel : INotifyPropertyChanged
  {
    private string _version;
    private string _memoryUsage;
    private int _cachedSize;
    private System.Collections.ObjectModel.ObservableCollection<UILinkViewModel> _thirdPartySoftware;
    private UILinkViewModel _email;
    private UILinkViewModel _twitter;
    private UILinkViewModel _homePage;
    private UILinkViewModel _configFile;
    
    public UIAboutModel()
    {
    }

    /// <summary>
    /// Only this constructor sets ClearCacheCommand; with the parameterless one it stays null,
    /// since the property has no setter.
    /// </summary>
    public UIAboutModel(DelegateCommand clearCacheCommand)
    {
      ClearCacheCommand = clearCacheCommand;
    }


    public string Version
    {
      get
      {
        return _version;
      }
      set
      {
        if (value == _version) return;
        _version = value;
        OnPropertyChanged();
      }
    }

    public string MemoryUsage
    {
      get
      {
        return _memoryUsage;
      }
      set
      {
        if (value == _memoryUsage) return;
        _memoryUsage = value;
        OnPropertyChanged();
      }
    }

    public int CachedSize
    {
      get
      {
        return _cachedSize;
      }
      set
      {
        if (value == _cachedSize) return;
        _cachedSize = value;
        OnPropertyChanged();
      }
    }

    public System.Collections.ObjectModel.ObservableCollection<UILinkViewModel> ThirdPartySoftware
    {
      get
      {
        return _thirdPartySoftware;
      }
      set
      {
        // Equals(object, object) is true for the same reference or two nulls and otherwise uses
        // the instance's Equals. Replacing the collection notifies here, while items added to or
        // removed from it are reported by the ObservableCollection itself.
        if (Equals(value, _thirdPartySoftware)) return;
        _thirdPartySoftware = value;
        OnPropertyChanged();
      }
    }

    public UILinkViewModel Email
    {
      get
      {
        return _email;
      }
      set
      {
        if (value == _email) return;
        _email = value;
        OnPropertyChanged();
      }
    }

    public UILinkViewModel Twitter
    {
      get
      {
        return _twitter;
      }
      set
      {
        if (Equals(value, _twitter)) return;
        _twitter = value;
        OnPropertyChanged();
      }
    }

    public UILinkViewModel HomePage
    {
      get
      {
        return _homePage;
      }
      set
      {
        if (Equals(value, _homePage)) return;
        _homePage = value;
        OnPropertyChanged();
      }
    }

    public UILinkViewModel ConfigFile
    {
      get
      {
        return _configFile;
      }
      set
      {
        if (Equals(value, _configFile)) return;
        _configFile = value;
        OnPropertyChanged();
      }
    }

    public DelegateCommand ClearCacheCommand { get; }

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills propertyName with the calling setter's property name, so each setter
    /// raises the event for itself without passing a string.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
  }
}
