namespace Sage.Zenvato.Domain.Collections.Generic
{
    /// <summary>
    /// ItemType lets non-generic callers know the element type.
    /// </summary>
    public interface IEntityList : System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
    {
        /// <summary>
        /// Gets the type of Business object that is in the EntityList.
        /// </summary>
        System.Type ItemType { get; }
    }
}
