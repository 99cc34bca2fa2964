using System.Windows.Controls;
using System.Windows.Input;

namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// The store page to show; the caller's Validate command checks each page the store loads.
    /// The purchase check itself is the caller's.
    /// </summary>
    public class UIPurchaseModel
    {
        public string StoreUrl { get; set; }

        public ICommand Validate { get; set; }

        /// <summary>
        /// Hands the address of the page just loaded to Validate.
        /// </summary>
        public void ValidatePurchase(WebBrowser browser)
        {
            Validate?.Execute(browser.Source);
        }
    }
}
