// VendorSyncAction: what a vendor's change asks of its copy at the extraction service. The vendor maintenance
// window passes it as a number through 067's AIDocCaptureInteropHelper (0 = add or modify, 1 = delete), and 090
// names the add-or-modify value Upload, UploadOrModify and Upsert.
namespace Sage.Zenvato.BusinessLogic.AIDocCapture
{
    public enum VendorSyncAction
    {
        Upload = 0,
        Delete = 1,
        UploadOrModify = Upload,
        Upsert = Upload,
    }
}
