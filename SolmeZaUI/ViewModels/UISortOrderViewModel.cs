/*
 * Wraps one sort-order value for display, taking its label from the value's ToString. The model is
 * fixed at construction, so listeners only hear of changes when a subclass calls
 * OnPropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolmeZaUI.ViewModels
{
    public class UISortOrderViewModel : INotifyPropertyChanged
    {
        public UISortOrderViewModel(UISortFieldsModel.SortOrder model)
        {
            Model = model;
        }

        public UISortFieldsModel.SortOrder Model { get; }
        public string Label => Model.ToString();

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
