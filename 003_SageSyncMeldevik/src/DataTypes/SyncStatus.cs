/*
 * Sync status codes kept as negative numeric strings, one each for processing, complete, error and
 * cancelled.
 */
namespace Sage.Sync.Meldevik.DataTypes
{
    internal static class SyncStatus
    {
        #region "Enumerations"

        public static string Processing = "-20150";
        public static string Complete = "-20151";
        public static string Error = "-20152";
        public static string Cancelled = "-20153";
        #endregion
    }
}
