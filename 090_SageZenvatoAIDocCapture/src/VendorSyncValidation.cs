/*
 * Upload precondition: a vendor needs a non-blank description, a non-empty Guid and a VendorSince
 * value.
 */
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.AIDocCapture
{
    public static class VendorSyncValidation
    {
        public static bool ValidateForUpload(this Vendor vendor)
        {
            return !string.IsNullOrWhiteSpace(vendor.Description) &&
                vendor.Guid != System.Guid.Empty &&
                vendor.VendorSince.HasValue;
        }
    }
}
