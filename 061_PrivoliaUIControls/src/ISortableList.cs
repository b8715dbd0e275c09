/*
 * Lets a list be told to apply its sort order on demand.
 */
namespace Privolia.UI.Controls
{
    public interface ISortableList
    {
        void ApplySort();
    }
}
