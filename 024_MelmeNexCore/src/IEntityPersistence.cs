namespace MelmeNex.Core
{
    /// <summary>
    /// The persistence state of an entity.
    /// </summary>
    public enum EntityPersistState
    {
        /// <summary>
        /// Unchanged is zero, so a fresh entity defaults to unchanged.
        /// </summary>
        Unchanged = 0,
        Added = 1,
        Modified = 2,
        Deleted = 3,
        /// <summary>
        /// A separate state from Deleted, so a deletion can be told apart from one already
        /// committed.
        /// </summary>
        DeleteCommitted = 4
    }

    /// <summary>
    /// Exposes the persistence state and revision of an entity.
    /// </summary>
    public interface IEntityPersistence
    {
        EntityPersistState EntityState { get; set; }
        int Revision { get; set; }
    }
}
