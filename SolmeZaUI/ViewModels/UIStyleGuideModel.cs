namespace SolmeZaUI.ViewModels
{
    /// <summary>
    /// The style guide window shows the library's styles and holds no data.
    /// </summary>
    public class UIStyleGuideModel
    {
    }
}
