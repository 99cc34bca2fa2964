namespace SolmeZaUI.ViewModels.UIHttpSettings
{
    /// <summary>
    ///     Result modes that SolmeZa 2.X supports
    /// </summary>
    /// <remarks>
    ///     The member names my not change since they're used in
    ///     the serialization to Json / Excel.
    /// </remarks>
    public enum UIResultMode
    {
        Create,
        Save,
        Insert
    }
}
