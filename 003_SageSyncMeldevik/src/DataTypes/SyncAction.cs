/*
 * Action codes kept as strings: Get is "1" and Send is "2".
 */
namespace Sage.Sync.Meldevik.DataTypes
{
    internal static class SyncAction
    {
        #region "Enumerations"

        public static string Get = "1";
        public static string Send = "2";
        #endregion
    }
}
