namespace BribeVio
{
    /// <summary>
    /// Represents the type of payee data for a BMD mapping form
    /// </summary>
    public enum DataSourceType
    {
        /// <summary>
        /// The bindings texts hold "Single" as a SourceType value, so this member name should stay
        /// in step with them.
        /// </summary>
        Single,
        Addition
    };

}
