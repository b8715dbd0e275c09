/*
 * Holds constant resource keys and tab positions for the process flow menu entries, grouped under
 * customer/sales, vendor/purchases and inventory/services sections. Each menu item has a text key
 * and an image key, which is the text key with ".Image" appended. The tab order constants list the
 * items in the same sequence as the resource keys, after the navigation menu at position 0. Both
 * structs hold only constants, so they are never instantiated for data.
 */
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow.Common
{
    public struct stMenuItemResString
    {
        /// <summary>
        /// Section keys such as this one have no ".Image" partner, unlike the item keys beneath
        /// them; the vendor/purchases and inventory/services section keys follow the same pattern.
        /// </summary>
        public const string RES_CUST_SALES_SECTION = "ProcessFlow.Workflow.UI.CustSalesSection";
        public const string RES_QUOTES = "ProcessFlow.Workflow.UI.Quotes";
        public const string RES_IMG_QUOTES = "ProcessFlow.Workflow.UI.Quotes.Image";

        public const string RES_SALES_ORDERS = "ProcessFlow.Workflow.UI.SalesOrders";
        public const string RES_IMG_SALES_ORDERS = "ProcessFlow.Workflow.UI.SalesOrders.Image";

        public const string RES_PROPOSALS = "ProcessFlow.Workflow.UI.Proposals";
        public const string RES_IMG_PROPOSALS = "ProcessFlow.Workflow.UI.Proposals.Image";

        public const string RES_SALES_INVOICING = "ProcessFlow.Workflow.UI.SalesInvoicing";
        public const string RES_IMG_SALES_INVOICING = "ProcessFlow.Workflow.UI.SalesInvoicing.Image";

        public const string RES_RECEIPTS = "ProcessFlow.Workflow.UI.Receipts";
        public const string RES_IMG_RECEIPTS = "ProcessFlow.Workflow.UI.Receipts.Image";

        public const string RES_CREDIT_MEMOS = "ProcessFlow.Workflow.UI.CreditMemos";
        public const string RES_IMG_CREDIT_MEMOS = "ProcessFlow.Workflow.UI.CreditMemos.Image";

        public const string RES_VEND_PURCH_SECTION = "ProcessFlow.Workflow.UI.VendPurchSection";
        public const string RES_PURCHASE_ORDERS = "ProcessFlow.Workflow.UI.PurchaseOrders";
        public const string RES_IMG_PURCHASE_ORDERS = "ProcessFlow.Workflow.UI.PurchaseOrders.Image";

        /// <summary>
        /// The key text abbreviates this to "PurchaseReceiveInv", so it does not match the constant
        /// name; search by the string value when locating the resource.
        /// </summary>
        public const string RES_PURCHASES_RECEIVE_INVENTORY = "ProcessFlow.Workflow.UI.PurchaseReceiveInv";
        public const string RES_IMG_PURCHASES_RECEIVE_INVENTORY = "ProcessFlow.Workflow.UI.PurchaseReceiveInv.Image";

        public const string RES_PAYMENTS = "ProcessFlow.Workflow.UI.Payments";
        public const string RES_IMG_PAYMENTS = "ProcessFlow.Workflow.UI.Payments.Image";

        public const string RES_WRITE_CHECKS = "ProcessFlow.Workflow.UI.WriteChecks";
        public const string RES_IMG_WRITE_CHECKS = "ProcessFlow.Workflow.UI.WriteChecks.Image";   

        public const string RES_VENDOR_CREDIT_MEMOS = "ProcessFlow.Workflow.UI.VendorCreditMemos";
        public const string RES_IMG_VENDOR_CREDIT_MEMOS = "ProcessFlow.Workflow.UI.VendorCreditMemos.Image"; 
   
        public const string RES_INV_SERVICES_SECTION = "ProcessFlow.Workflow.UI.InvServicesSection";
   
        public const string RES_INVENTORY_ADJUSTMENTS = "ProcessFlow.Workflow.UI.InvAdjustments";
        public const string RES_IMG_INVENTORY_ADJUSTMENTS = "ProcessFlow.Workflow.UI.InvAdjustments.Image";
    }

    /// <summary>
    /// Values run consecutively from 0 to 12, one per item in the same order as the resource keys
    /// above. If that run is kept, an item added in the middle shifts every later value up by one.
    /// </summary>
    public struct stMenuItemTabOrder
    {
        /// <summary>
        /// Tab order within Process Flow Menu
        /// </summary>
        public const int TO_NAVMENU = 0;
        public const int TO_QUOTES = 1;
        public const int TO_SALES_ORDERS = 2;
        public const int TO_PROPOSALS = 3;
        public const int TO_SALES_INVOICING = 4;
        public const int TO_RECEIPTS = 5;
        public const int TO_CREDIT_MEMOS = 6;
        public const int TO_PURCHASE_ORDERS = 7;
        public const int TO_PURCHASES_RECEIVE_INVENTORY = 8;
        public const int TO_PAYMENTS = 9;
        public const int TO_WRITE_CHECKS = 10;
        public const int TO_VENDOR_CREDIT_MEMOS = 11;
        /// <summary>
        /// Last position, 12, for the only item in the inventory/services section.
        /// </summary>
        public const int TO_INVENTORY_ADJUSTMENTS = 12;
    }
}
