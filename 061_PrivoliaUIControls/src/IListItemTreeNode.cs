/*
 * Lets a list item report whether it is a parent node.
 */
namespace Privolia.UI.Controls
{
    public interface IListItemTreeNode
    {
        bool IsParent { get; }
    }
}
