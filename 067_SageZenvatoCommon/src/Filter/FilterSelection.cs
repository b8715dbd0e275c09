namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Base type for FilterList and FilterRange.
    /// </summary>
    public abstract class FilterSelection
    {
        /// <summary>
        /// Protected Constructor  so this class can not be instantiated
        /// </summary>
        protected FilterSelection()
        {
        }
    }
}
