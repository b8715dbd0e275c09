/*
 * Contract for entities that can delete themselves and announce it through a Deleted event.
 */
namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Delete event delegate
    /// </summary>
    public delegate void DeletedEventHandler(object sender, DeletedEventArgs e);

    public interface IDeletableEntity
    {
        void Delete();

        event DeletedEventHandler Deleted;
    }
}
