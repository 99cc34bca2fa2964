namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// A text shown read-only under a title.
    /// </summary>
    public class UITextModel
    {
        public string Title { get; set; }

        public string Text { get; set; }
    }
}
