/*
 * Five-member status enum; None is member zero, and so the default value.
 */
namespace VelriNix
{
    public enum AcdStatus
    {
        None,
        Added,
        Corrected,
        Deleted,
        Removed
    }
}
