/*
 * Lets a column get and set the image information for its header.
 */
namespace Privolia.UI.Controls.GridView
{
    public interface IImageHeaderColumn
    {
        ColumnHeaderImageInfo ColumnHeaderImageInfo { get; set; }
    }
}
