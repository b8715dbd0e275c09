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
        Revision
    }
}
