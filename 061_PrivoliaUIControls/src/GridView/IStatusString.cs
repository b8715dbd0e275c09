/*
 * Exposes a single read-write string property named StatusString.
 */
namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// IStatusString interface
    /// </summary>
    public interface IStatusString
    {
        string StatusString
        {
            get;
            set;
        }
    }
}
