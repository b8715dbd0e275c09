// The status values 090 keeps in the AI document capture tables: a captured document's transaction (AIDocTransaction.
// Status: queued when the purchase is saved from the document, posted once the program registered it) and a vendor's
// copy at the extraction service (AIDocVendorSync.LastUploadStatus, the numbers of 028's AIDocVendorSyncUploadStatus).
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.AIDocCapture
{
    public enum AIDocCaptureTransactionStatus : short
    {
        Queued = 0,
        Posted = 1,
    }

    public enum SyncedVendorStatusType : short
    {
        Synced = AIDocVendorSyncUploadStatus.Success,
    }
}
