namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Base type for the account selection forms: ID list, ID range, name list, and name range.
    /// </summary>
    public abstract class AccountSelection
    {
        /// <summary>
        /// Protected Constructor  so this class can not be instantiated
        /// </summary>
        protected AccountSelection()
        {
        }
    }
}
