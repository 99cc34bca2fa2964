/*
 * Code-behind for the button parameter view; the constructor just loads its markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Button
{
    /// <summary>
    ///     Interaction logic for UIButtonParameterView.xaml
    /// </summary>
    public partial class UIButtonParameterView
    {
        public UIButtonParameterView()
        {
            InitializeComponent();
        }
    }
}
