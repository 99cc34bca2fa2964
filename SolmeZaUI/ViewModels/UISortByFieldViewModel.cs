/*
 * Edits one sort key as a field plus an Ascending or Descending order, held here until SaveChanges
 * copies them into Model. Field and order changes both raise IsValidChanged, and IsValid needs
 * both to be set. While the model's saved order is None, choosing a field selects Ascending.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SolmeZaUI.MVVM;
using static SolmeZaUI.ViewModels.UISortFieldsModel;

namespace SolmeZaUI.ViewModels
{
  public class UISortByFieldViewModel : INotifyPropertyChanged
  {
    private Field[] _fields;
    private Field _currentField;
    private UISortOrderViewModel _currentSortOrder;

    public UISortByFieldViewModel(Field[] fields) : this(new SortByField(), fields)
    {
    }

    public UISortByFieldViewModel(SortByField model, UISortFieldsModel.Field[] fields)
    {
      Model = model;
      _fields = fields;
      FieldsList = _fields;
      // SortOrderList exists before CurrentField is set, since the setter reaches SortOrderList[0]
      // when the model's order is None.
      SortOrderList = new[] { new UISortOrderViewModel(UISortFieldsModel.SortOrder.Ascending), new UISortOrderViewModel(UISortFieldsModel.SortOrder.Descending) };
      CurrentField = _fields.FirstOrDefault(f => f.Id == Model.FieldId);
      // SortOrderList holds only Ascending and Descending, so a model order outside them yields
      // null here, and IsValid stays false until an order is chosen.
      CurrentSortOrder = SortOrderList.FirstOrDefault(so => so.Model == model.SortOrder);
      SearchCommand = new DelegateCommand(PerformSearch);
      DeleteCommand = new DelegateCommand(p => DeleteRequested?.Invoke(this, EventArgs.Empty));

    }

    public event EventHandler DeleteRequested;
    public event EventHandler IsValidChanged;

    public SortByField Model { get; }

    public Field[] Fields
    {
      get => _fields;
      // Replaces the array that PerformSearch searches; FieldsList keeps the array given to the
      // constructor.
      set 
      { 
        _fields = value;
        OnPropertyChanged(nameof(Fields));
      }
    }

    public Field[] FieldsList { get; private set; }

    public Field CurrentField
    {
      get => _currentField;
      private set
      {
        if (_currentField != value)
        {
          _currentField = value;
          OnPropertyChanged();
          IsValidChanged?.Invoke(this, EventArgs.Empty);
          // Model.SortOrder changes only in SaveChanges, so while it is None every field change
          // resets the order to Ascending, even after Descending was picked.
          if (Model.SortOrder == SortOrder.None)
          {
            CurrentSortOrder = SortOrderList[0];
          }
        }
      }
    }

    public UISortOrderViewModel[] SortOrderList { get; }

    public UISortOrderViewModel CurrentSortOrder
    {
      get => _currentSortOrder;
      set
      {
        if (_currentSortOrder != value)
        {
          _currentSortOrder = value;
          OnPropertyChanged();
          IsValidChanged?.Invoke(this, EventArgs.Empty);
        }
      }
    }

    public DelegateCommand SearchCommand { get; private set; }
    public DelegateCommand DeleteCommand { get; private set; }

    public override string ToString()
    {
      // A missing field or order shows as an empty part beside the space.
      return _currentField?.Label + " " + _currentSortOrder?.Label;
    }

    /// <summary>
    /// Both a field and an order must be selected, as IsValid checks, since their members are read
    /// without null checks.
    /// </summary>
    public void SaveChanges()
    {
      Model.FieldId = _currentField.Id;
      Model.SortOrder = _currentSortOrder.Model;
    }

    public bool IsValid()
    {
      return (_currentField != null && _currentSortOrder != null);
    }

    #region Searching
    private void PerformSearch(object param = null)
    {
      // The parameter must be a string or null. An exact Label match selects that field, and
      // anything else selects none.
      var searchText = (string)param;
      CurrentField = _fields.FirstOrDefault(f => f.Label == searchText);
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
