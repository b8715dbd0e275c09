namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Base type for selecting account types by list or range.
    /// </summary>
    public abstract class AccountTypeSelection
    {
        /// <summary>
        /// Protected Constructor  so this class can not be instantiated
        /// </summary>
        protected AccountTypeSelection()
        {
        }
    }
}
