/*
 * Contract for a list entry: a display string plus an integer ID.
 */
namespace Privolia.UI.Controls
{
    public interface IListItem
    {
        string DisplayString { get;  }
        int ID { get; }
    }
}
