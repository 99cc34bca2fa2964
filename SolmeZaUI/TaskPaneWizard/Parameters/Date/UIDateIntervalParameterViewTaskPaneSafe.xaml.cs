/*
 * Code-behind for the task pane variant of the date interval view; its constructor only calls
 * InitializeComponent.
 */
namespace SolmeZaUI.TaskPaneWizard.Parameters.Date
{
    /// <summary>
    ///     Interaction logic for UIDateIntervalParameterViewTaskPaneSafe.xaml
    /// </summary>
    public partial class UIDateIntervalParameterViewTaskPaneSafe
    {
        public UIDateIntervalParameterViewTaskPaneSafe()
        {
            InitializeComponent();
        }
    }
}
