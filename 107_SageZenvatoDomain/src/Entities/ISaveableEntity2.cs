/*
 * Adds a flag telling callers whether saving is allowed.
 */
namespace Sage.Zenvato.Domain.Entities
{
    public interface ISaveableEntity2 : ISaveableEntity
    {
        bool IsSaveAllowed { get; }
    }
}
