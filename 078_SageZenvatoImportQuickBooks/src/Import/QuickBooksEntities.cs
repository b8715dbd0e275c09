// The source company's data as the conversion reads it: one member per entity that the engine loads
// (in this order, starting with Company) or names as a dependency. Each member is read from its own
// XML file beside the company file (QuickBooksConnection.EntityFile); members that name the same
// data under another word (Estimate, Estimates) read the same file.
namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    public enum QuickBooksEntities
    {
        Company,
        Settings,
        ChartOfAccount,
        Payroll,
        PayType,
        EmployeePayroll,
        PaymentTerms,
        VendorType,
        Vendor,
        CustomerType,
        JobType,
        CustomerJob,
        Employee,
        SalesReps,
        Class,
        InventoryItem,
        SalesTax,
        CustomerMessage,
        ShipVia,
        PaymentMethods,
        PurchaseOrder,
        VendorCredit,
        ItemReceipts,
        InventoryReceipts,
        Estimate,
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
        OtherPayments
    }
}
