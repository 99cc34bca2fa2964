/*
 * Code-behind for the combo box parameter view; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Parameters.Lists.ComboBox
{
    /// <summary>
    ///     Interaction logic for UIComboBoxParameterView.xaml
    /// </summary>
    public partial class UIComboBoxParameterView
    {
        public UIComboBoxParameterView()
        {
            InitializeComponent();
        }
    }
}
