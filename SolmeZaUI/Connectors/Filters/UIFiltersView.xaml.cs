/*
 * Code-behind for the filters control; the constructor only loads its XAML through
 * InitializeComponent.
 */
using SolmeZaUI.Shared;
using System.Windows.Controls;

namespace SolmeZaUI.Connectors.Filters
{
    /// <summary>
    /// Interaction logic for UIFiltersView.xaml
    /// </summary>
    public partial class UIFiltersView : UserControl
    {
        public UIFiltersView()
        {
            InitializeComponent();
        }
    }
}
