/*
 * Code-behind for the date interval parameter view; the constructor only loads its markup via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    /// <summary>
    ///     Interaction logic for UIDateIntervalParameterView.xaml
    /// </summary>
    public partial class UIDateIntervalParameterView
    {
        public UIDateIntervalParameterView()
        {
            InitializeComponent();
        }
    }
}
