namespace SolmeZaUI.ViewModels.UIHttpSettings
{
    /// <summary>
    ///     Interval option for seo random requests
    /// </summary>
    /// <remarks>
    ///     The member names my not change since they're used in
    ///     the serialization to Json / Excel.
    /// </remarks>
    public enum UIRandomRequestIntervalOption
    {
        Domain,
        Host,
        Url
    }
}
