/*
 * Code-behind for a user control; its constructor only loads the control's markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace SolmeZaUI.TaskPaneWizard.Components
{
    /// <summary>
    ///     Interaction logic for UIWizardViewSelectionView.xaml
    /// </summary>
    public partial class UIWizardViewSelectionView : UserControl
    {
        public UIWizardViewSelectionView()
        {
            InitializeComponent();
        }
    }
}
