using System.Windows.Controls;

namespace SolmeZaUI.Connectors.SuiteDetails
{
    /// <summary>
    /// Interaction logic for UISuiteDetailsView.xaml
    /// </summary>
    public partial class UISuiteDetailsView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; bindings go to UISuiteDetailsModel.
        /// </summary>
        public UISuiteDetailsView()
        {
            InitializeComponent();
        }
    }
}
