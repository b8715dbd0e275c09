namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the QueryService factory
    /// </summary>
    public interface IQueryServiceFactory
    {
        /// <summary>
        /// Creates a new QueryService instance
        /// </summary>
        IQueryService Create();
    }
}
