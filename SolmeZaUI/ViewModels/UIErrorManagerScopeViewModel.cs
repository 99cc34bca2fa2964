/*
 * Wraps one error-manager scope value for display, taking its label from the value's ToString.
 */
namespace SolmeZaUI.ViewModels
{
    public class UIErrorManagerScopeViewModel
    {
        public UIErrorManagerScopeViewModel(UIErrorManagerModel.Scope model)
        {
            Model = model;
        }

        public UIErrorManagerModel.Scope Model { get; }
        public string Label => Model.ToString();
    }
}
