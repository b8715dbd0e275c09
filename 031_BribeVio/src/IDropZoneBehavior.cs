/*
 * Callbacks a drop zone receives for dropped links, clicks and mapping changes.
 */
namespace BribeVio
{
    public interface IDropZoneBehavior
    {
        void OnLinkDropped(object sender, ColumnDroppedEventArgs e);

        void OnDropZoneClicked(object sender);

        void OnMappingsChanged(object sender);
    }
}
