/*
 * Window that shows the store page in an embedded browser and lets the model validate the purchase
 * on each page load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using SolmeZaUI.ViewModels;
using SolmeZaUI.WPF.Controls;


namespace SolmeZaUI.Views
{
    /// <summary>
    /// Interaction logic for UIPurchaseWindow.xaml
    /// </summary>
    public partial class UIPurchaseWindow
    {
        public UIPurchaseModel Model { get; set; }

        public UIPurchaseWindow(UIPurchaseModel model)
        {
            DataContext = Model = model;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Script error suppression is switched on before navigating, so it applies from the
            // first page.
            WdgBrowser.SuppressScriptErrors(true);
            WdgBrowser.Navigate(Model.StoreUrl);
        }

        private void WdgBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Runs after each completed navigation, passing the browser itself so the model can
            // inspect the loaded page.
            Model.ValidatePurchase((WebBrowser)sender);
        }
    }
}
