/*
 * Edits one filter as a field, an operator from that field and an expression, keeping the choices
 * here until SaveChanges copies them into Model. Selecting a field resets the operator to that
 * field's first one. Each field or operator change raises IsValidChanged, but expression changes
 * do not, since IsValid ignores the expression.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SolmeZaUI.MVVM;
using static SolmeZaUI.ViewModels.UIFilterFieldsModel;

namespace SolmeZaUI.ViewModels
{
  public class UIFilterViewModel : INotifyPropertyChanged
  {
    private readonly Field[] _fields;
    private Field _currentField;
    private Operator _currentOperator;
    private string _currentExpression;

    public event EventHandler DeleteRequested;
    public event EventHandler IsValidChanged;
    public UIFilterViewModel(UIFilterFieldsModel.Field[] fields) : this(new Filter(), fields)
    {
    }

    public UIFilterViewModel(Filter model, UIFilterFieldsModel.Field[] fields)
    {
      Model = model;
      _fields = fields;
      FieldsList = _fields;
      CurrentField = _fields.FirstOrDefault(f => f.Id == Model.FieldId);
      // CurrentField's setter has already picked the field's first operator. This line replaces it
      // with the model's operator, or with null when no Id matches or no field was found.
      CurrentOperator = CurrentField?.Operators.FirstOrDefault(o => o.Id == Model.OperatorId);
      CurrentExpression = Model.Expression;
      SearchCommand = new DelegateCommand(PerformSearch);
      DeleteCommand = new DelegateCommand(p => DeleteRequested?.Invoke(this, EventArgs.Empty));
    }

    public Filter Model { get; }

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
          // A field change always resets the operator, so an operator chosen for the previous
          // field is dropped.
          CurrentOperator = _currentField?.Operators.FirstOrDefault();
        }
      }
    }

    public Operator CurrentOperator
    {
      get => _currentOperator;
      set
      {
        if (_currentOperator != value)
        {
          _currentOperator = value;
          OnPropertyChanged();
          IsValidChanged?.Invoke(this, EventArgs.Empty);
        }
      }
    }

    public string CurrentExpression 
    { 
      get => _currentExpression;
      set
      {
        if (_currentExpression != value)
        {
          _currentExpression = value;
          OnPropertyChanged();
        }
      }
    }

    public DelegateCommand SearchCommand { get; private set; }
    public DelegateCommand DeleteCommand { get; private set; }

    public override string ToString()
    {
      return CurrentField?.Label + " " + CurrentOperator?.Id + " " + CurrentExpression;
    }

    public void SaveChanges()
    {
      // Requires a selected field, as IsValid checks; a missing operator is stored as an empty
      // string.
      Model.FieldId = _currentField.Id;
      Model.OperatorId = _currentOperator?.Id ?? string.Empty;
      Model.Expression = _currentExpression;
    }

    public bool IsValid()
    {
      return _currentField != null && _currentOperator != null;
    }

    #region Search

    private void PerformSearch(object param = null)
    {
      // The parameter must be a string or null. An exact Label match selects that field and
      // anything else selects none. The expression is cleared in both cases, even when the same
      // field is found again and the operator is kept.
      var searchText = (string)param;

      CurrentField = _fields.FirstOrDefault(f => f.Label == searchText);

      CurrentExpression = string.Empty;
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
