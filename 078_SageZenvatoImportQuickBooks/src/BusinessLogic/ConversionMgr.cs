namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Defines the delegate for an update to an entity's progress status.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The <see cref="ProgressUpdatedArgs" /> that defines the event.</param>
    public delegate void EntityProgressUpdatedHandler(object sender, ProgressUpdatedArgs e);

    /// <summary>
    /// Defines the delegate for a status update for Import.
    /// </summary>
    /// <param name="sender">Object that triggered the update.</param>
    /// <param name="e">Parameters for the update.</param>
    public delegate void ImportProgressHandler(object sender, ImportProgressEventArgs e);

    /// <summary>
    /// Status values reported through ImportProgressHandler; ConversionComplete is a separate value
    /// from Complete.
    /// </summary>
    public enum ImportStatus
    {
        Complete,
        InProgress,
        Started,
        Cancelled,
        Aborted,
        Error,
        ConversionComplete
    }

    /// <summary>
    /// Member names follow PhaseStatus, so code that maps between the two by name keeps working
    /// only while both stay in step.
    /// </summary>
    public enum MappingStatus
    {
        Complete,
        InProgess,
        Started,
        Cancelled,
        Aborted,
        Error
    }

    /// <summary>
    ///     Select the entity which we wish to convert
    /// </summary>
    public enum ZenvatoEntities
    {
        Company,
        ChartOfAccount,
        Settings,
        CustomerMessage,
        CustomerJob,
        CustomerType,
        JobType,
        Employee,
        QBClass,
        InventoryItem,
        SalesTax,
        ShipVia,
        Vendor,
        VendorType,
        PayrollItem,
        PayrollExt,
        PayrollYTD,
        Payroll,
        PaymentMethods,
        PaymentSettings,
        PaymentTerms,
        PurchaseOrder,
        VendorCredit,
        ItemReceipts,
        InventoryReceipts,
        Estimates,
        SalesOrder,
        Invoices,
        ReceiptsAgainstRevenues,
        ReceiptsAgainstInvoices,
        Deposits,
        CreditMemos,
        Journal,
        InventoryAdjustment,
        InventoryAssembly,
        TransferFunds,
        VendorPayment,
        OtherPayment,
    }

    /// <summary>
    /// InProgess is spelled as it stands; renaming it breaks code and text that refers to it by
    /// name.
    /// </summary>
    public enum PhaseStatus
    {
        Complete,
        InProgess,
        Started,
        Cancelled,
        Aborted,
        Error
    }

    public delegate void PostJournalHandler(object sender, PostJournalsArgs e);

    /// <summary>
    /// Type of Fields in TXF file
    /// </summary>
    public enum TypesOfFields
    {
        EE_Flds,
        ER_Flds,
        HourlyFlds,
        SalaryFlds
    }
}
