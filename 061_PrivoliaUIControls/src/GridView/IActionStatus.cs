/*
 * Lets a type expose a single read-only NoAction flag to callers.
 */
namespace Privolia.UI.Controls.GridView
{
    public interface IActionStatus
    {
        bool NoAction
        {
            get;
        }
    }
}
