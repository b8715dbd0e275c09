/*
 * Declares ushort-backed enums for the local lifecycle state of a sync task, the kinds of network
 * data, and the package type recorded on a status.
 */
namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    /// <summary>
    /// Values are stored and filtered as ushort. ConnectorFileAdapter sets CollectingData when it
    /// opens a task and WaitingForUpload after encrypting its package.
    /// </summary>
    enum LocalStates : ushort
    {
        CollectingData = 0,
        WaitingForUpload = 1,
        Uploading = 2,
        Uploaded = 3,
        Failed = 4,
        // The stages that the collector's status checks name; numbered on from the ones above.
        WaitingForStage1 = 5,
        FileBeingBuilt = 6,
        WaitingForObjectExtraction = 7,
        BusyWithObjectExtraction = 8,
        WaitingForAttachmentCollection = 9,
        BusyWithAttachmentCollection = 10,
        UploadingFailed = 11,
        WaitingForRetry = 12,
        BusyWithStage2 = 13,
        WaitingForStage2 = 14
    }

    public enum NetworkDataTypes : ushort
    {
        Base_Currency = 0,
        Company = 1,
        Customer = 2,
        Contact = 3,
        Financial_Account = 4,
        Financial_Year_Setting = 5,
        AR_Invoice_Line = 6,
        AR_Invoice = 7,
        AR_Invoice_PDF = 8,
        AR_Payment = 9,
        AR_Payment_Applied = 10,
        AR_Credit_Memo = 11,
        AR_Credit_Memo_Applied = 12,
        AR_Credit_Memo_PDF = 13
    }

    /// <summary>
    /// Passed into ConnectorFileAdapter and saved on each task's status through SetPackageType.
    /// </summary>
    internal enum PackageType : ushort
    {
        Data = 0,
        Attachments = 1
    }
}
