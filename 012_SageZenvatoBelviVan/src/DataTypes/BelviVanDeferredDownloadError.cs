using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>
    /// This enum represents the type of the download error
    /// </summary>
    public enum BelviVanDownloadErrorType
    {
        /// <summary>
        /// No error
        /// </summary>
        None,

        /// <summary>
        /// Unknown error
        /// </summary>
        UnknownError,

        /// <summary>
        /// Merge Conflict
        /// </summary>
        MergeConflictError,

        /// <summary>
        /// Duplicates found in PTSO
        /// </summary>
        DuplicateMatchError,

        /// <summary>
        /// Customer not found
        /// </summary>
        CustomerNotFoundError,

        /// <summary>
        /// Customer is missing required information
        /// </summary>
        CustomerMissingInfoError,

        /// <summary>
        /// Inventory not found
        /// </summary>
        InventoryNotFoundError,

        /// <summary>
        /// Account Not Found
        /// </summary>
        MapAccountError,

        /// <summary>
        /// Validation Error
        /// </summary>
        ValidationError,

        /// <summary>
        /// Web Parsing Error
        /// </summary>
        WebExceptionError,

        /// <summary>
        /// Missing AR Account Error
        /// </summary>
        MissingARAccountError,

        /// <summary>
        /// Error that occurs when uploading an account with a matching name or key id
        /// </summary>
        AccountUploadMatchingError,

        /// <summary>
        /// Error occurs when the external tax does not match PTSO
        /// </summary>
        MapSalesTaxError,

        /// <summary>
        /// Invoice cannot find a single tax code error
        /// </summary>
        InvoiceCannotFindSingleTaxCodeError,

        /// <summary>
        /// Missing Exempt Tax Error
        /// </summary>
        MissingExemptTaxError,

        /// <summary>
        /// Missing Discount Account Error
        /// </summary>
        MissingDiscountAccountError,

        /// <summary>
        /// Invoice Not Found Error
        /// </summary>
        InvoiceNotFoundError,

        /// <summary>
        /// Trying to apply a receipt thats applied on the prepay to other receipts originated in Zenvato
        /// </summary>
        PrepayWithAppliedReceiptError,

        /// <summary>
        /// Missing Line Item Inventory Description Error
        /// </summary>
        MissingInventoryItemDescriptionError,
    }

    /// <summary>
    /// This enum represents what type of link we are going to show in the wizard to resolve an error
    /// </summary>
    public enum BelviVanDownloadLinkType
    {
        /// <summary>
        /// Resolve hyper-link
        /// </summary>
        Resolve = 0,

        /// <summary>
        /// Show help hyper-link
        /// </summary>
        Help = 1
    }

    /// <summary>
    /// This enum represents whether it is an informational message or an error
    /// </summary>
    public enum BelviVanDownloadStatusType
    {
        /// <summary>
        /// Represents an informational type info, not an error
        /// </summary>
        Informational = 0,

        /// <summary>
        /// Represents a type warning message, not an error.
        /// </summary>
        Warning = 1,

        /// <summary>
        /// Represents an error.
        /// </summary>
        Error = 2
    }
}
