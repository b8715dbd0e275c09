/*
 * Defines string constants for list view columns in two static classes, one for inventory items
 * and one for notification rules. Callers can then refer to a column through a named constant
 * instead of repeating the literal.
 */
using System.Collections.Generic;

namespace Sage.Zenvato.DataAccess.Query
{
    #region Inventory List View Columns

    /// <summary>
    /// Column keys for the inventory list. Several values differ from the member name, such as
    /// PriceLevel1 holding "PriceLevel1Amount", so code must match on the value.
    /// </summary>
    public static class InventoryListViewColumns
    {
        /// <summary>
        /// Being const, these values are compiled into each referencing assembly, so changing one
        /// requires rebuilding those callers.
        /// </summary>
        public const string ItemID = "ItemID";
        public const string ItemDescription = "ItemDescription";
        public const string ItemClass = "ItemClass";
        public const string Location = "Location";
        public const string PreferredVendor = "PreferredVendorID";
        public const string BuyerID = "BuyerID";
        public const string PriceLevel1 = "PriceLevel1Amount";
        public const string LastUnitCost = "LastUnitCost";
        public const string ItemType = "ItemType";
        public const string SalesDesc = "SalesDescription";
        /// <summary>
        /// Each hidden variant's value is the visible column's value with "H" appended, for example
        /// "SalesDescriptionH".
        /// </summary>
        public const string HiddenSalesDesc = "SalesDescriptionH";
        public const string PurchaseDesc = "PurchaseDescription";
        public const string HiddenPurchaseDesc = "PurchaseDescriptionH";
        public const string ItemNote = "ItemNote";
        public const string HiddenItemNote = "ItemNoteH";
        public const string QtyOnHand = "QtyOnHand";
        public const string CostMethod = "CostMethod";
        public const string UpcSku = "UpcSku";
        public const string PartNumber = "PartNumber";
    }   
    #endregion

    #region NotificationRules List View Columns

    /// <summary>
    /// Column keys for the notification rules list; every value here ends in "Column".
    /// </summary>
    public static class NotificationRulesListViewColumns
    {
        public const string RECORD_NUMBER_COLUMN = "RecordNumberColumn";
        public const string TRANSACTION_TYPE_COLUMN = "TransactionTypeColumn";
        public const string DESCRIPTION_COLUMN = "RuleDescriptionColumn";
        public const string CONDITION_COLUMN = "ConditionColumn";
        public const string MESSAGE_COLUMN = "MessageColumn";
        public const string ADDITIONAL_MESSAGE_COLUMN = "AdditionalMessageColumn";
        public const string IS_INACTIVE_COLUMN = "IsInactiveColumn";
        public const string COPY_COLUMN = "CopyColumn";
        public const string DELETE_COLUMN = "DeleteColumn";
        public const string ASSIGNEE_STATUS_COLUMN = "AssigneeStatusColumn";
        public const string SEND_TO_COLUMN = "SendToColumn";
        public const string LAST_MODIFIED_COLUMN = "LastModifiedColumn";
    }

    #endregion
}
