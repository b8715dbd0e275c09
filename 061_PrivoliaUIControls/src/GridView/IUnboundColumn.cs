/*
 * Assembly-internal contract that exposes one read-write string, UnboundDataProperty.
 */
namespace Privolia.UI.Controls.GridView
{
    interface IUnboundColumn
    {
        string UnboundDataProperty
        { get; set; }
    }
}
