namespace SolmeZaUI.TaskPaneWizard.Components
{
    /// <summary>
    ///     Output modes that SolmeZa 2.X supports
    /// </summary>
    /// <remarks>
    ///     The member names my not change since they're used in
    ///     the serialization to Json / Excel.
    /// </remarks>
    public enum UIOutputMode
    {
        /// <summary>
        ///     Output the value of the request
        /// </summary>
        Values,

        /// <summary>
        ///     Output the request as a formula.
        ///     {=SEO...} where "..." is the request
        /// </summary>
        Formula
    }
}
