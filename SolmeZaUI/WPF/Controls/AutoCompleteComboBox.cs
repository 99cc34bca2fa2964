using System.Windows.Controls;

namespace SolmeZaUI.WPF.Controls
{
    /// <summary>
    /// An editable combo box: the typed text completes from the items.
    /// </summary>
    public class AutoCompleteComboBox : ComboBox
    {
        public AutoCompleteComboBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = true;
        }
    }
}
