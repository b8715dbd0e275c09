/*
 * Contract for entities loaded from key data of type T; EntityList checks for it to choose paging.
 */
namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Load event delegate
    /// </summary>
    public delegate void LoadedEventHandler(object sender, LoadedEventArgs e);

    public interface ILoadableEntity<T> : Sage.DALRONO.RALNONO.Framework.DataTypes.IKeyedData<T>
    {
        void Load(T keyData);
    }
}
