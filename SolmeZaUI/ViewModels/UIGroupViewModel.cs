/*
 * Groups a read-only list of items under a label and shows how many of them are checked in
 * LabelPostFix, written as "(n)". The constructor subscribes to each item's IsCheckedChanged
 * event, so every check or uncheck recounts the items and updates the postfix. IsSelected raises
 * PropertyChanged and then its own IsSelectedChanged event, which the owning model listens to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace SolmeZaUI.ViewModels
{
    public class UIGroupViewModel : INotifyPropertyChanged
    {
        #region Fields

        private bool _isExpanded;
        private bool _isSelected;
        private string _labelPostFix;

        #endregion

        #region Event handlers

        public event EventHandler IsSelectedChanged;

        #endregion

        #region Construction

        public UIGroupViewModel(string label, IList<UIItemViewModel> items)
        {
            // ReadOnlyCollection wraps the given list rather than copying it, so the caller's list
            // sits behind Items.
            Items = new ReadOnlyCollection<UIItemViewModel>(items);

            // Each item reports its check changes back to this group; the postfix depends on this
            // subscription.
            Items
                .ToList()
                .ForEach(i => i.IsCheckedChanged += OnItemIsCheckedChanged);

            Label = label;
            // Computed once here so the postfix is correct before any item changes; for example,
            // three items with one checked give "(1)".
            SetLabelPostFix();
        }
        #endregion

        #region MVVM bindable properyties

        public string Label { get; }

        public string LabelPostFix
        {
            get => _labelPostFix;
            private set
            {
                if (_labelPostFix == value)
                {
                    return;
                }

                _labelPostFix = value;
                OnPropertyChanged();
            }
        }

        public ReadOnlyCollection<UIItemViewModel> Items { get; }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // An unchanged value returns early, so PropertyChanged is raised only on a real
                // change.
                if (value == _isExpanded)
                {
                    return;
                }
                
                _isExpanded = value;
                OnPropertyChanged();
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == _isSelected)
                {
                    return;
                }
                
                _isSelected = value;
                OnPropertyChanged();
                // Raised after PropertyChanged, so listeners see the new IsSelected value.
                IsSelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Will check if group label contains seach text
        /// </summary>
        /// <param name="text">Text to find in group label</param>
        public bool NameContainsText(string text)
        {
            // A null or empty search text matches no group, and neither does a group with no
            // label.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(Label))
            {
                return false;
            }

            // This is a case-insensitive substring test; for example, the label "Metrics" with the
            // text "TRIC" finds index 2 and returns true.
            return Label.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        #endregion

        private void SetLabelPostFix()
        {
            // This counts the checked items on every change. The setter skips equal strings, so a
            // change that leaves the count the same raises no notification.
            LabelPostFix = $"({Items.Count(i => i.IsChecked)})";
        }

        private void OnItemIsCheckedChanged(object sender, EventArgs e)
        {
            SetLabelPostFix();
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
