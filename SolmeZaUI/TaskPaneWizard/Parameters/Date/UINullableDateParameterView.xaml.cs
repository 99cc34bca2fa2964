/*
 * Code-behind for the optional date parameter view; its constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    /// <summary>
    ///     Interaction logic for UINullableDateParameterView.xaml
    /// </summary>
    public partial class UINullableDateParameterView
    {
        public UINullableDateParameterView()
        {
            InitializeComponent();
        }
    }
}
