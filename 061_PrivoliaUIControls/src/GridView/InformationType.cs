/*
 * Enumerates the kinds of information icon with explicit codes 0 to 7. NONE is 0, so a field that
 * is never assigned defaults to NONE.
 */
namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Type of information icon
    /// </summary>
    public enum InformationType
    {
        NONE = 0,
        INFORMATION = 1,
        SUCCEED = 2,
        WARNING = 3,
        ERROR = 4,
        CHILD_WARNING = 5,
        CHILD_ERROR = 6,
        CHILD_YELLOW = 7,
    }
}
