namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Values of the AIDocVendorSync.SyncSetting column that VendorOutOfSyncQLO joins on: a vendor
    /// is either left out of the document-capture vendor sync or synchronized.
    /// </summary>
    public enum AIDocVendorSync
    {
        NotSynchronized = 0,
        Synchronized = 1,
    }
}
