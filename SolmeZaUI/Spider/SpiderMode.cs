namespace SolmeZaUI.Spider
{
    /// <summary>
    ///     Spider mode enum
    /// </summary>
    /// <remarks>
    ///     The member names my not change since they're used in
    ///     the serialization to Json / Excel.
    /// </remarks>
    public enum SpiderMode
    {
        Spider,
        List,
        Workbook
    }
}
