/*
 * Contract for entities that save themselves and raise Saved; EntityList uses it to pick a default
 * sink.
 */
namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Save event delegate
    /// </summary>
    public delegate void SavedEventHandler(object sender, SavedEventArgs e);

    public interface ISaveableEntity
    {
        void Save();

        event SavedEventHandler Saved;
    }
}
