/*
 * Edits an ordered list of error-handling rules through wrapper view models held in _RulesList.
 * Assigning Rules rebuilds that list, and AddRule wires each wrapper's delete, move and validity
 * events to handlers here. These handlers keep the move flags so the top row cannot move up and
 * the bottom row cannot move down. Add and OK are gated on every row being valid. Save commits the
 * wrappers, reassigns Rules and raises CloseRequested with false; Cancel raises it with true and
 * leaves Rules untouched.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Collections.ObjectModel;
using SolmeZaUI.MVVM;

namespace SolmeZaUI.ViewModels
{
  public class UIErrorManagerModel : INotifyPropertyChanged
  {
    // Contains error handling rules:
    // The rule bounds function to an exception and shows a message
    // or replaces the error with return value for the given cell.
    // Rules maintained at session level or permanently.
    public class Rule
    {
      public string MatchFunction { get; set; }
      public string MatchException { get; set; }
      public string ReturnValue { get; set; }
      public bool ShowMessage { get; set; }

      public override string ToString()
      {
        return $"{MatchFunction} {MatchException} {ReturnValue} {ShowMessage} {Scope}";
      }

      /// <summary>
      /// Defaults to Session because the enum has no member for 0, which an unset Scope would
      /// otherwise hold.
      /// </summary>
      public Scope Scope { get; set; } = Scope.Session;
    }

    public enum Scope
    {
      Session = 1,
      Permanent = 2
    }

    private string _windowTitle;
    private Rule[] _rules;

    public UIErrorManagerModel()
    {
      // _RulesList must exist before Rules is assigned, since the setter clears and fills it. The
      // commands are still null at that point, which is why AddRule calls them with ?.
      _RulesList = new ObservableCollection<UIErrorManagerRuleViewModel>();
      Rules = DesignerProperties.GetIsInDesignMode(new DependencyObject()) ? InitializeRules() : new Rule[0];
      _AddCommand = new DelegateCommand(AddNewRule, HaveAllProperlyFilledRules);
      _OkCommand = new DelegateCommand(Save, HaveAllProperlyFilledRules);
      _CancelCommand = new DelegateCommand(Cancel);
    }

    public string WindowTitle
    {
      get => _windowTitle;
      set
      {
        if (_windowTitle == value) return;
        _windowTitle = value;
        OnPropertyChanged(nameof(WindowTitle));
      }
    }

    public DelegateCommand _OpenHelp { get; set; }

    public Rule[] Rules
    {
      get => _rules;
      set
      {
        // Reference comparison: assigning the same array instance does not rebuild the rows, while
        // any new array does, even one holding the same rules.
        if (_rules == value) return;
        _rules = value;
        OnPropertyChanged();
        _RulesList.Clear();
        for (var i = 0; i < _rules.GetLength(0); i++)
        {
          // Loaded rows are appended in array order, and only index 0 has MoveUp disabled. For
          // three rules, row 0 can only move down, row 1 can move both ways and row 2 can only
          // move up.
          AddRule(new UIErrorManagerRuleViewModel(_rules[i]), false, i == 0);
        }
      }
    }

    private static Rule[] InitializeRules()
    {
      return new[]
      {
        new Rule
        {
          MatchFunction = "*",
          MatchException = "*",
          ReturnValue = "#VALUE!",
          ShowMessage = true,
          Scope = Scope.Permanent,
        },

        new Rule
        {
          MatchFunction = "Match function 1",
          MatchException = "ArgumentException",
          ReturnValue = "Return value 1",
          ShowMessage = true,
          Scope = Scope.Permanent
        },
        new Rule
        {
          MatchFunction = "Match function 2",
          MatchException = "OutOfRangeException",
          ReturnValue = "Return value 2",
          ShowMessage = false,
          Scope = Scope.Session
        },
        new Rule
        {
          MatchFunction = "Match function 3",
          MatchException = "Null Reference Exception Null Reference Exception",
          ReturnValue = "Return value 3",
          ShowMessage = true,
          Scope = Scope.Permanent
        },
        new Rule
        {
          MatchFunction = "Match function 4",
          MatchException = "ApplicationException",
          ReturnValue = "Return value 4",
          ShowMessage = false,
          Scope = Scope.Session
        }
      };

    }

    public ObservableCollection<UIErrorManagerRuleViewModel> _RulesList { get; }

    private void AddNewRule(object p)
    {
      AddRule(new UIErrorManagerRuleViewModel(), true);
    }

    private void AddRule(UIErrorManagerRuleViewModel ruleVm, bool isNewItem, bool isFirstItem = true)
    {
      ruleVm.DeleteRequested += OnRuleVmDeleteRequested;
      ruleVm.MoveUpRequested += OnRuleMoveUpRequested;
      ruleVm.MoveDownRequested += OnRuleMoveDownRequested;
      ruleVm.IsValidChanged += OnRuleVmIsValidChanged;

      // An appended row becomes the new bottom, so the previous bottom row may now move down.
      if (!isNewItem && _RulesList.Count > 0)
      {
        _RulesList[_RulesList.Count - 1].MoveDownEnabled = true;
      }

      // A new row goes to the top, so the previous top row may now move up.
      if (isNewItem && _RulesList.Count > 0)
      {
        _RulesList[0].MoveUpEnabled = true;
      }

      // A new row keeps the default isFirstItem of true, so it cannot move up; it can move down
      // only if other rows exist. An appended row is the bottom, so it can never move down.
      ruleVm.MoveUpEnabled = !isFirstItem;
      ruleVm.MoveDownEnabled = (isNewItem && _RulesList.Count > 0);

      if (isNewItem)
      {
        _RulesList.Insert(0, ruleVm);
      }
      else
      {
        _RulesList.Add(ruleVm);
      }

      // Both commands' CanExecute is queried again after each change, with a null parameter that
      // HaveAllProperlyFilledRules ignores.
      _AddCommand?.CanExecute(null);
      _OkCommand?.CanExecute(null);
    }

    private void OnRuleVmIsValidChanged(object sender, EventArgs e)
    {
      _AddCommand?.CanExecute(null);
      _OkCommand?.CanExecute(null);
    }

    private void OnRuleVmDeleteRequested(object sender, EventArgs e)
    {
      if (!(sender is UIErrorManagerRuleViewModel ruleVm))
      {
        return;
      }

      ruleVm.DeleteRequested -= OnRuleVmDeleteRequested;
      ruleVm.MoveUpRequested -= OnRuleMoveUpRequested;
      ruleVm.MoveDownRequested -= OnRuleMoveDownRequested;
      ruleVm.IsValidChanged -= OnRuleVmIsValidChanged;
      int index = _RulesList.IndexOf(ruleVm);
      // Flags are fixed before removal, while the index still matches. Deleting the top row makes
      // row 1 the new top, and deleting the bottom makes the row above it the new bottom. With one
      // row there is no neighbour to update.
      if (_RulesList.Count > 1)
      {
        if (index == 0)
        {
          _RulesList[1].MoveUpEnabled = false;
        }

        if (index == _RulesList.Count - 1)
        {
          _RulesList[_RulesList.Count - 2].MoveDownEnabled = false;
        }
      }
      _RulesList.Remove(ruleVm);


      _AddCommand?.CanExecute(null);
      _OkCommand?.CanExecute(null);
    }

    private void OnRuleMoveUpRequested(object sender, EventArgs e)
    {
      if (!(sender is UIErrorManagerRuleViewModel ruleVm))
      {
        return;
      }

      int index = _RulesList.IndexOf(ruleVm);
      if (index < 1)
      {
        return;
      }

      // Moving from index 1 puts the row on top: it loses MoveUp and the row it passes gains it.
      // If the row also leaves the bottom, the row it passes becomes the bottom; with two rows
      // both branches apply.
      if (index == 1)
      {
        ruleVm.MoveUpEnabled = false;
        _RulesList[0].MoveUpEnabled = true;
      }

      if (index == _RulesList.Count - 1)
      {
        ruleVm.MoveDownEnabled = true;
        _RulesList[_RulesList.Count - 2].MoveDownEnabled = false;
      }

      _RulesList.Move(index, index - 1);
    }

    private void OnRuleMoveDownRequested(object sender, EventArgs e)
    {
      if (!(sender is UIErrorManagerRuleViewModel ruleVm))
      {
        return;
      }

      int index = _RulesList.IndexOf(ruleVm);
      // The bottom row, at index Count - 1, and rows not in the list are ignored.
      if (index < 0 || index > _RulesList.Count - 2)
      {
        return;
      }

      if (index == 0)
      {
        ruleVm.MoveUpEnabled = true;
        _RulesList[1].MoveUpEnabled = false;
      }

      // Moving from index Count - 2 makes this row the bottom and lifts the old bottom row into a
      // place from which it can move down.
      if (index == _RulesList.Count - 2)
      {
        ruleVm.MoveDownEnabled = false;
        _RulesList[_RulesList.Count - 1].MoveDownEnabled = true;
      }

      _RulesList.Move(index, index + 1);
    }


    public DelegateCommand _AddCommand { get; }

    private bool HaveAllProperlyFilledRules(object p)
    {
      // An empty list counts as valid, so OK and Add are allowed when there are no rules.
      return _RulesList.Count(r => r.IsValid() == false) == 0;
    }

    public event EventHandler<CloseRequestedEventArgs> CloseRequested;
    public DelegateCommand _OkCommand { get; }

    private void Save(object param)
    {
      _RulesList.ToList().ForEach(r => r.SaveChanges());
      // A new array always differs by reference, so this rebuilds _RulesList from the saved Rules,
      // with fresh wrappers in the same order.
      Rules = _RulesList.Select(f => f.Model).ToArray();
      CloseRequested?.Invoke(this, new CloseRequestedEventArgs(false));
    }

    public DelegateCommand _CancelCommand { get; }

    private void Cancel(object param)
    {
      CloseRequested?.Invoke(this, new CloseRequestedEventArgs(true));
    }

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
