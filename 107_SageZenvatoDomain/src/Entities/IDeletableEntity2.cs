/*
 * Adds a flag telling callers whether deleting is allowed.
 */
namespace Sage.Zenvato.Domain.Entities
{
    public interface IDeletableEntity2 : IDeletableEntity
    {
        bool IsDeleteAllowed { get; }
    }
}
