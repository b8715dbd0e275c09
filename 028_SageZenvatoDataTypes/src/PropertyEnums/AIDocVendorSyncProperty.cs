namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Members number from 0 in order; new ones belong at the end.
    /// </summary>
    public enum AIDocVendorSyncProperty
    {
        RecordNumber,
        VendorGuid,
        LastUploadStatus,
        Revision,
        // Members the callers in 050, 090 use; their values follow the highest above.
        SyncSetting = 4,
        VENDORGUID = VendorGuid,
        VendorRecordNumber = 5,
    }
}
