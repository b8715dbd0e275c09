/*
 * Maps the single global options record held in the Options table to and from GlobalOptionsDHO
 * objects. Loading builds a SELECT from SelectFieldsForGroup and reads each row back through
 * FillDHOFromReader, so the column list and the read sequence must stay in the same order. Saving
 * binds values through AddInsertCommandParametersForDHO or AddUpdateCommandParametersForDHO; the
 * update path pairs them with the unnamed markers of GetUpdateColumnsForGroup, so those two must
 * also match in order. The key and WHERE helpers never add a key condition, so a load matches
 * every row of the table. Deleting is refused, loading more than one key is refused, and callers
 * reach the one shared instance through the lazily created Instance property.
 */
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.DataTypes.PropertyEnums;
    using Sage.Zenvato.Common;

    /// <summary>
    /// This class provides all database interraction for 
    /// <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDHO"/> objects.
    /// </summary>
    public class GlobalOptionsDLO : ZenvatoDLO
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDLO"/> class.
        /// The protected constructor prevents instantiation outside of this
        /// class hierarchy.
        /// </summary>
        protected GlobalOptionsDLO()
        {
        }

        #endregion

        #region Overrides
        
        /// <summary>
        /// Gets the table name this data layer object uses.
        /// </summary>
        public override string TableName
        {
            // The base class builds its SQL against this table name. Every quoted column name in
            // SelectFieldsForGroup, GetUpdateColumnsForGroup and the two column-mapping switches
            // must exist in this table, so renaming the table alone is not enough if the schema
            // also changes.
            get
            {
                return "Options";
            }
        }

        /// <summary>
        /// Gets the columns used for revision control
        /// for this data layer object.
        /// </summary>
        public override string RevisionColumnNames
        {
            // This single column holds the revision counter. It is read into
            // MyRevision.RevisionNumber at offset 98 of the group 0 select list, mapped from the
            // Revision property by both mapping switches, and written as one more than the
            // in-memory revision by both the insert and the update paths.
            get
            {
                return "LastUpdateCounter";
            }
        }
        
        /// <summary>
        /// Gets the filter used to make sure records are linked correctly
        /// in the Options table.
        /// </summary>
        protected override string WhereFilter
        {
            // The condition 1 = 1 is true for every row, so this filter never narrows a query.
            // AppendStartOfWhereClause places it directly after WHERE. GetWhereClause does not
            // read this property; it holds its own copy of the same literal, so changing this
            // value does not change that method.
            get
            {
                return "1 = 1";
            }
        }

        /// <summary>
        /// Create DbManager.OperationContext.
        /// </summary>
        /// <param name="openConnection">Boolean flag to indicate is connection needs to be opened.</param>
        /// <returns>Database Operation Context for current type of data access object.</returns>
        public override DbOperationContext GetDbOperationContext(bool openConnection)
        {
            // The caller's openConnection flag is passed through unchanged. The context name is
            // the fixed string GLOBAL, so every operation from this object asks the manager for
            // that same named context, whichever caller or key is involved.
            return DbManager.Instance.GetOperationContext(openConnection, "GLOBAL");
        }
        
        /// <summary>
        /// Creates a new default instance of
        /// <see cref="Sage.SBD.ACS.Framework.DataAccess.EntityDHO"/>
        /// for this data layer object.
        /// </summary>
        /// <returns>A valid <see cref="Sage.SBD.ACS.Framework.DataAccess.EntityDHO"/>.</returns>
        public override EntityDHO CreateDHO()
        {
            // Returns a new, empty object for the base class to fill. FillDHOFromReader,
            // AppendValueParameter and both parameter builders cast their EntityDHO argument to
            // GlobalOptionsDHO, so any object handed to them must be of this type or the cast
            // throws InvalidCastException.
            return new GlobalOptionsDHO();
        }
        
        /// <summary>
        /// Returns the column name for the given enum value
        /// for the <see cref="Sage.Zenvato.DataTypes.PropertyEnums.GlobalOptionsProperty"/>.
        /// </summary>
        /// <param name="value">A valid <see cref="Sage.Zenvato.DataTypes.PropertyEnums.GlobalOptionsProperty"/>.</param>
        /// <returns>The column name for the given enum value.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Starts as null and stays null when no case below matches. The switch has no default
            // branch, so an enum value without a case comes back as null instead of throwing;
            // callers must check for null before building SQL with the result.
            string column = null;
            // Casting the Enum argument unboxes it. A null argument throws NullReferenceException
            // here, before any case is compared. The cases below must list the same members, with
            // the same column names, as the string switch in ColumnNameFromProperty, or the two
            // lookups will disagree.
            switch ((GlobalOptionsProperty)value)
            {
                case GlobalOptionsProperty.AdditionalObsolDays:
                    column = "AdditionalObsolDays";
                    break;
                case GlobalOptionsProperty.AfterBillDue:
                    column = "AfterBillDue";
                    break;
                case GlobalOptionsProperty.AfterCallFrom:
                    column = "AfterCallFrom";
                    break;
                case GlobalOptionsProperty.AfterCallTo:
                    column = "AfterCallTo";
                    break;
                case GlobalOptionsProperty.AfterCheckToVendor:
                    column = "AfterCheckToVendor";
                    break;
                // The column name is shortened to "Lttr" while the enum member says Letter. The
                // same shortening is used for the Create, Days and Display forms of this option
                // and appears in the select list and update list, so lookups must use the short
                // spelling.
                case GlobalOptionsProperty.AfterCollectionLetter:
                    column = "AfterCollectionLttr";
                    break;
                case GlobalOptionsProperty.AfterComment:
                    column = "AfterComment";
                    break;
                case GlobalOptionsProperty.AfterCustCreditMemo:
                    column = "AfterCustCreditMemo";
                    break;
                case GlobalOptionsProperty.AfterInvoiceDue:
                    column = "AfterInvoiceDue";
                    break;
                case GlobalOptionsProperty.AfterInvoiceSent:
                    column = "AfterInvoiceSent";
                    break;
                case GlobalOptionsProperty.AfterLetterFrom:
                    column = "AfterLetterFrom";
                    break;
                case GlobalOptionsProperty.AfterLetterTo:
                    column = "AfterLetterTo";
                    break;
                case GlobalOptionsProperty.AfterMeeting:
                    column = "AfterMeeting";
                    break;
                case GlobalOptionsProperty.AfterOther:
                    column = "AfterOther";
                    break;
                case GlobalOptionsProperty.AfterPaycheck:
                    column = "AfterPaycheck";
                    break;
                // Enum members spelled PurchaseOrder map to columns spelled PO. The After, Create,
                // Days and Display groups all follow this pattern, for both the Expiring and the
                // Sent variants.
                case GlobalOptionsProperty.AfterPurchaseOrderExpiring:
                    column = "AfterPOExpiring";
                    break;
                case GlobalOptionsProperty.AfterPurchaseOrderSent:
                    column = "AfterPOSent";
                    break;
                case GlobalOptionsProperty.AfterQuoteExpiring:
                    column = "AfterQuoteExpiring";
                    break;
                case GlobalOptionsProperty.AfterQuoteSent:
                    column = "AfterQuoteSent";
                    break;
                case GlobalOptionsProperty.AfterReceipt:
                    column = "AfterReceipt";
                    break;
                case GlobalOptionsProperty.AfterShipByDate:
                    column = "AfterShipByDate";
                    break;
                case GlobalOptionsProperty.ByJournalByDateIndex:
                    column = "ByJournalByDateIndex";
                    break;
                case GlobalOptionsProperty.Converted:
                    column = "Converted";
                    break;
                case GlobalOptionsProperty.CreateBillDue:
                    column = "CreateBillDue";
                    break;
                case GlobalOptionsProperty.CreateCheckToVendor:
                    column = "CreateCheckToVendor";
                    break;
                case GlobalOptionsProperty.CreateCollectionLetter:
                    column = "CreateCollectionLttr";
                    break;
                case GlobalOptionsProperty.CreateCustomerCreditMemo:
                    column = "CreateCustCreditMemo";
                    break;
                case GlobalOptionsProperty.CreateInvoiceDue:
                    column = "CreateInvoiceDue";
                    break;
                case GlobalOptionsProperty.CreateInvoiceSent:
                    column = "CreateInvoiceSent";
                    break;
                case GlobalOptionsProperty.CreatePaycheck:
                    column = "CreatePaycheck";
                    break;
                case GlobalOptionsProperty.CreatePurchaseOrderExpiring:
                    column = "CreatePOExpiring";
                    break;
                case GlobalOptionsProperty.CreatePurchaseOrderSent:
                    column = "CreatePOSent";
                    break;
                case GlobalOptionsProperty.CreateQuoteExpiring:
                    column = "CreateQuoteExpiring";
                    break;
                case GlobalOptionsProperty.CreateQuoteSent:
                    column = "CreateQuoteSent";
                    break;
                case GlobalOptionsProperty.CreateReceipt:
                    column = "CreateReceipt";
                    break;
                case GlobalOptionsProperty.CreateShipByDate:
                    column = "CreateShipByDate";
                    break;
                case GlobalOptionsProperty.DaysBillDue:
                    column = "DaysBillDue";
                    break;
                case GlobalOptionsProperty.DaysCallFrom:
                    column = "DaysCallFrom";
                    break;
                case GlobalOptionsProperty.DaysCallTo:
                    column = "DaysCallTo";
                    break;
                case GlobalOptionsProperty.DaysCheckToVendor:
                    column = "DaysCheckToVendor";
                    break;
                case GlobalOptionsProperty.DaysCollectionLetter:
                    column = "DaysCollectionLttr";
                    break;
                case GlobalOptionsProperty.DaysComment:
                    column = "DaysComment";
                    break;
                case GlobalOptionsProperty.DaysCustCreditMemo:
                    column = "DaysCustCreditMemo";
                    break;
                case GlobalOptionsProperty.DaysInvoiceDue:
                    column = "DaysInvoiceDue";
                    break;
                case GlobalOptionsProperty.DaysInvoiceSent:
                    column = "DaysInvoiceSent";
                    break;
                case GlobalOptionsProperty.DaysLetterFrom:
                    column = "DaysLetterFrom";
                    break;
                case GlobalOptionsProperty.DaysLetterTo:
                    column = "DaysLetterTo";
                    break;
                case GlobalOptionsProperty.DaysMeeting:
                    column = "DaysMeeting";
                    break;
                case GlobalOptionsProperty.DaysOther:
                    column = "DaysOther";
                    break;
                case GlobalOptionsProperty.DaysPaycheck:
                    column = "DaysPaycheck";
                    break;
                case GlobalOptionsProperty.DaysPurchaseOrderExpiring:
                    column = "DaysPOExpiring";
                    break;
                case GlobalOptionsProperty.DaysPurchaseOrderSent:
                    column = "DaysPOSent";
                    break;
                case GlobalOptionsProperty.DaysQuoteExpiring:
                    column = "DaysQuoteExpiring";
                    break;
                case GlobalOptionsProperty.DaysQuoteSent:
                    column = "DaysQuoteSent";
                    break;
                case GlobalOptionsProperty.DaysReceipt:
                    column = "DaysReceipt";
                    break;
                // The enum member is spelled DaysShipBydate with a lower-case d, but the column is
                // DaysShipByDate. Quoted identifiers in the select and update lists use the column
                // spelling, so the mixed-case member must never be used as a column name directly.
                case GlobalOptionsProperty.DaysShipBydate:
                    column = "DaysShipByDate";
                    break;
                case GlobalOptionsProperty.DBN:
                    column = "DBN";
                    break;
                // The member ends in GUIdKey but the column ends in GUIDKey. AppendValueParameter
                // binds this value as a 16-byte binary parameter, while the insert and update
                // paths pass it through AddGuidParameter.
                case GlobalOptionsProperty.DBNGUIdKey:
                    column = "DBNGUIDKey";
                    break;
                // Every Display member maps to a column with the shortened prefix Dspy. There are
                // twenty of them, matching the twenty After and twenty Days members one for one.
                case GlobalOptionsProperty.DisplayBillDue:
                    column = "DspyBillDue";
                    break;
                case GlobalOptionsProperty.DisplayCallFrom:
                    column = "DspyCallFrom";
                    break;
                case GlobalOptionsProperty.DisplayCallTo:
                    column = "DspyCallTo";
                    break;
                case GlobalOptionsProperty.DisplayCheckToVendor:
                    column = "DspyCheckToVendor";
                    break;
                case GlobalOptionsProperty.DisplayCollectionLetter:
                    column = "DspyCollectionLttr";
                    break;
                case GlobalOptionsProperty.DisplayComment:
                    column = "DspyComment";
                    break;
                case GlobalOptionsProperty.DisplayCustomerCreditMemo:
                    column = "DspyCustCreditMemo";
                    break;
                case GlobalOptionsProperty.DisplayInvoiceDue:
                    column = "DspyInvoiceDue";
                    break;
                case GlobalOptionsProperty.DisplayInvoiceSent:
                    column = "DspyInvoiceSent";
                    break;
                case GlobalOptionsProperty.DisplayLetterFrom:
                    column = "DspyLetterFrom";
                    break;
                case GlobalOptionsProperty.DisplayLetterTo:
                    column = "DspyLetterTo";
                    break;
                case GlobalOptionsProperty.DisplayMeeting:
                    column = "DspyMeeting";
                    break;
                case GlobalOptionsProperty.DisplayOther:
                    column = "DspyOther";
                    break;
                case GlobalOptionsProperty.DisplayPaycheck:
                    column = "DspyPaycheck";
                    break;
                case GlobalOptionsProperty.DisplayPurchaseOrderExpiring:
                    column = "DspyPOExpiring";
                    break;
                case GlobalOptionsProperty.DisplayPurchaseOrderSent:
                    column = "DspyPOSent";
                    break;
                case GlobalOptionsProperty.DisplayQuoteExpiring:
                    column = "DspyQuoteExpiring";
                    break;
                case GlobalOptionsProperty.DisplayQuoteSent:
                    column = "DspyQuoteSent";
                    break;
                case GlobalOptionsProperty.DisplayReceipt:
                    column = "DspyReceipt";
                    break;
                case GlobalOptionsProperty.DisplayShipByDate:
                    column = "DspyShipByDate";
                    break;
                // The Guid property maps to the upper-case column GUID. LookupKeyColumnNames names
                // this same column as the only key column, and the update list also sets it, so an
                // update writes the DHO's own Guid back into the key column.
                case GlobalOptionsProperty.Guid:
                    column = "GUID";
                    break;
                // The force-print members are renamed with an FP suffix in the database:
                // ForcePrintHistoricalLedger to HistLedgerFP, ForcePrintJournals to JournalsFP,
                // ForcePrintLedger to LedgerFP, ForcePrintW2 to W2FP and ForcePrint1099 to
                // Ten99FP.
                case GlobalOptionsProperty.ForcePrintHistoricalLedger:
                    column = "HistLedgerFP";
                    break;
                case GlobalOptionsProperty.IDNumber:
                    column = "IDNumber";
                    break;
                case GlobalOptionsProperty.ForcePrintJournals:
                    column = "JournalsFP";
                    break;
                case GlobalOptionsProperty.ForcePrintLedger:
                    column = "LedgerFP";
                    break;
                case GlobalOptionsProperty.NoAutoDecimal:
                    column = "NoAutoDecimal";
                    break;
                case GlobalOptionsProperty.NoAutoDecimalConverted:
                    column = "NoAutoDecimalConvrtd";
                    break;
                case GlobalOptionsProperty.OldUseCompress:
                    column = "OldUseCompress";
                    break;
                case GlobalOptionsProperty.OrganizationName:
                    column = "OrganizationName";
                    break;
                case GlobalOptionsProperty.OriginalOutOfStockWarning:
                    column = "OrigOutOfStockWarn";
                    break;
                // This is one of the mappings where the column name shares nothing obvious with
                // the member name. The column keeps the prefix PT; searches by member name will
                // not find it in the SQL strings below.
                case GlobalOptionsProperty.ZenvatoPartnerSecurityLevel:
                    column = "PTPartnerSecLevel";
                    break;
                case GlobalOptionsProperty.Purge2ndYear:
                    column = "Purge2ndYear";
                    break;
                case GlobalOptionsProperty.Registered:
                    column = "Registered";
                    break;
                case GlobalOptionsProperty.RegistrationNumber:
                    column = "RegistrationNumber";
                    break;
                case GlobalOptionsProperty.RegistrationVersion:
                    column = "RegistrationVersion";
                    break;
                // The Revision member maps to the revision column named by RevisionColumnNames.
                // Both must name the same column, or sorting or filtering by revision would target
                // a different column than the one the base treats as the revision.
                case GlobalOptionsProperty.Revision:
                    column = "LastUpdateCounter";
                    break;
                // Ten99FP is the column spelling for the 1099 force-print flag. Column names here
                // are not derived from the member names by any rule, so each case has to be
                // checked against the select list when a column is added.
                case GlobalOptionsProperty.ForcePrint1099:
                    column = "Ten99FP";
                    break;
                case GlobalOptionsProperty.UseCount:
                    column = "UseCount";
                    break;
                // UseExtraMargin maps to its own column, distinct from the StdOpt_UseExtraMrgn
                // column mapped further down for StandardOptions_UseExtraMargin. Both columns
                // appear in the select and update lists and are read and written independently.
                case GlobalOptionsProperty.UseExtraMargin:
                    column = "UseExtraMargin";
                    break;
                case GlobalOptionsProperty.ForcePrintW2:
                    column = "W2FP";
                    break;
                // Members with the StandardOptions_ prefix map to StdOpt_ columns. In the DHO they
                // live on the nested StandardOptions object, which AppendValueParameter and the
                // insert and update paths reach through derived.StandardOptions.
                case GlobalOptionsProperty.StandardOptions_ForceDraft:
                    column = "StdOpt_ForceDraft";
                    break;
                case GlobalOptionsProperty.StandardOptions_RecordChangedWarning:
                    column = "StdOpt_RecChangeWarn";
                    break;
                // The member and column spellings differ only in case here: Unused_char against
                // unused_char. The quoted identifier in the SQL lists uses the lower-case column
                // spelling, which matters if the database treats quoted names as case-sensitive.
                case GlobalOptionsProperty.StandardOptions_Unused_char:
                    column = "StdOpt_unused_char";
                    break;
                case GlobalOptionsProperty.StandardOptions_UnusedOptions:
                    column = "StdOpt_UnusedOptions";
                    break;
                case GlobalOptionsProperty.StandardOptions_UseExtraMargin:
                    column = "StdOpt_UseExtraMrgn";
                    break;
                case GlobalOptionsProperty.StandardOptions_UseFastFileOpen:
                    column = "StdOpt_UseFast";
                    break;
            }
            // Returns null for any member without a case. The point-size and font fields are read
            // and written by this class but have no enum members here, so they cannot be looked up
            // or sorted on through this method.
            return column;
        }

        /// <summary>
        /// Returns the proper database column name for the given property.
        /// </summary>
        /// <param name="propertyName">The property to lookup in the database schema.</param>
        /// <returns>The proper database column name for the given property.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Stays null when no case below matches; that value is returned unchanged.
            string columnName = null;
            // The string switch compares exactly, so matching is case-sensitive: "guid" does not
            // hit the "Guid" case. A null propertyName matches no case and the method returns null
            // without throwing. The case labels must stay in step with the enum switch in
            // ColumnNameFromEnum.
            switch (propertyName)
            {
                // Each case label is the property name as spelled in the enum member, not the
                // column name. For example "AfterCollectionLetter" returns "AfterCollectionLttr",
                // and "DisplayBillDue" returns "DspyBillDue".
                case "AdditionalObsolDays":
                    columnName = "AdditionalObsolDays";
                    break;
                case "AfterBillDue":
                    columnName = "AfterBillDue";
                    break;
                case "AfterCallFrom":
                    columnName = "AfterCallFrom";
                    break;
                case "AfterCallTo":
                    columnName = "AfterCallTo";
                    break;
                case "AfterCheckToVendor":
                    columnName = "AfterCheckToVendor";
                    break;
                case "AfterCollectionLetter":
                    columnName = "AfterCollectionLttr";
                    break;
                case "AfterComment":
                    columnName = "AfterComment";
                    break;
                case "AfterCustCreditMemo":
                    columnName = "AfterCustCreditMemo";
                    break;
                case "AfterInvoiceDue":
                    columnName = "AfterInvoiceDue";
                    break;
                case "AfterInvoiceSent":
                    columnName = "AfterInvoiceSent";
                    break;
                case "AfterLetterFrom":
                    columnName = "AfterLetterFrom";
                    break;
                case "AfterLetterTo":
                    columnName = "AfterLetterTo";
                    break;
                case "AfterMeeting":
                    columnName = "AfterMeeting";
                    break;
                case "AfterOther":
                    columnName = "AfterOther";
                    break;
                case "AfterPaycheck":
                    columnName = "AfterPaycheck";
                    break;
                case "AfterPurchaseOrderExpiring":
                    columnName = "AfterPOExpiring";
                    break;
                case "AfterPurchaseOrderSent":
                    columnName = "AfterPOSent";
                    break;
                case "AfterQuoteExpiring":
                    columnName = "AfterQuoteExpiring";
                    break;
                case "AfterQuoteSent":
                    columnName = "AfterQuoteSent";
                    break;
                case "AfterReceipt":
                    columnName = "AfterReceipt";
                    break;
                case "AfterShipByDate":
                    columnName = "AfterShipByDate";
                    break;
                case "ByJournalByDateIndex":
                    columnName = "ByJournalByDateIndex";
                    break;
                case "Converted":
                    columnName = "Converted";
                    break;
                case "CreateBillDue":
                    columnName = "CreateBillDue";
                    break;
                case "CreateCheckToVendor":
                    columnName = "CreateCheckToVendor";
                    break;
                case "CreateCollectionLetter":
                    columnName = "CreateCollectionLttr";
                    break;
                case "CreateCustomerCreditMemo":
                    columnName = "CreateCustCreditMemo";
                    break;
                case "CreateInvoiceDue":
                    columnName = "CreateInvoiceDue";
                    break;
                case "CreateInvoiceSent":
                    columnName = "CreateInvoiceSent";
                    break;
                case "CreatePaycheck":
                    columnName = "CreatePaycheck";
                    break;
                case "CreatePurchaseOrderExpiring":
                    columnName = "CreatePOExpiring";
                    break;
                case "CreatePurchaseOrderSent":
                    columnName = "CreatePOSent";
                    break;
                case "CreateQuoteExpiring":
                    columnName = "CreateQuoteExpiring";
                    break;
                case "CreateQuoteSent":
                    columnName = "CreateQuoteSent";
                    break;
                case "CreateReceipt":
                    columnName = "CreateReceipt";
                    break;
                case "CreateShipByDate":
                    columnName = "CreateShipByDate";
                    break;
                case "DaysBillDue":
                    columnName = "DaysBillDue";
                    break;
                case "DaysCallFrom":
                    columnName = "DaysCallFrom";
                    break;
                case "DaysCallTo":
                    columnName = "DaysCallTo";
                    break;
                case "DaysCheckToVendor":
                    columnName = "DaysCheckToVendor";
                    break;
                case "DaysCollectionLetter":
                    columnName = "DaysCollectionLttr";
                    break;
                case "DaysComment":
                    columnName = "DaysComment";
                    break;
                case "DaysCustCreditMemo":
                    columnName = "DaysCustCreditMemo";
                    break;
                case "DaysInvoiceDue":
                    columnName = "DaysInvoiceDue";
                    break;
                case "DaysInvoiceSent":
                    columnName = "DaysInvoiceSent";
                    break;
                case "DaysLetterFrom":
                    columnName = "DaysLetterFrom";
                    break;
                case "DaysLetterTo":
                    columnName = "DaysLetterTo";
                    break;
                case "DaysMeeting":
                    columnName = "DaysMeeting";
                    break;
                case "DaysOther":
                    columnName = "DaysOther";
                    break;
                case "DaysPaycheck":
                    columnName = "DaysPaycheck";
                    break;
                case "DaysPurchaseOrderExpiring":
                    columnName = "DaysPOExpiring";
                    break;
                case "DaysPurchaseOrderSent":
                    columnName = "DaysPOSent";
                    break;
                case "DaysQuoteExpiring":
                    columnName = "DaysQuoteExpiring";
                    break;
                case "DaysQuoteSent":
                    columnName = "DaysQuoteSent";
                    break;
                case "DaysReceipt":
                    columnName = "DaysReceipt";
                    break;
                // The lookup key is spelled with a lower-case d, matching the enum member, so a
                // caller passing "DaysShipByDate" gets null. The returned column uses the
                // upper-case spelling.
                case "DaysShipBydate":
                    columnName = "DaysShipByDate";
                    break;
                case "DBN":
                    columnName = "DBN";
                    break;
                // The key must be spelled "DBNGUIdKey" exactly; the upper-case column spelling
                // "DBNGUIDKey" is not itself a key in this switch and would return null.
                case "DBNGUIdKey":
                    columnName = "DBNGUIDKey";
                    break;
                case "DisplayBillDue":
                    columnName = "DspyBillDue";
                    break;
                case "DisplayCallFrom":
                    columnName = "DspyCallFrom";
                    break;
                case "DisplayCallTo":
                    columnName = "DspyCallTo";
                    break;
                case "DisplayCheckToVendor":
                    columnName = "DspyCheckToVendor";
                    break;
                case "DisplayCollectionLetter":
                    columnName = "DspyCollectionLttr";
                    break;
                case "DisplayComment":
                    columnName = "DspyComment";
                    break;
                case "DisplayCustomerCreditMemo":
                    columnName = "DspyCustCreditMemo";
                    break;
                case "DisplayInvoiceDue":
                    columnName = "DspyInvoiceDue";
                    break;
                case "DisplayInvoiceSent":
                    columnName = "DspyInvoiceSent";
                    break;
                case "DisplayLetterFrom":
                    columnName = "DspyLetterFrom";
                    break;
                case "DisplayLetterTo":
                    columnName = "DspyLetterTo";
                    break;
                case "DisplayMeeting":
                    columnName = "DspyMeeting";
                    break;
                case "DisplayOther":
                    columnName = "DspyOther";
                    break;
                case "DisplayPaycheck":
                    columnName = "DspyPaycheck";
                    break;
                case "DisplayPurchaseOrderExpiring":
                    columnName = "DspyPOExpiring";
                    break;
                case "DisplayPurchaseOrderSent":
                    columnName = "DspyPOSent";
                    break;
                case "DisplayQuoteExpiring":
                    columnName = "DspyQuoteExpiring";
                    break;
                case "DisplayQuoteSent":
                    columnName = "DspyQuoteSent";
                    break;
                case "DisplayReceipt":
                    columnName = "DspyReceipt";
                    break;
                case "DisplayShipByDate":
                    columnName = "DspyShipByDate";
                    break;
                // The property name "Guid" returns the key column "GUID". A caller passing "GUID"
                // matches no case and receives null.
                case "Guid":
                    columnName = "GUID";
                    break;
                case "ForcePrintHistoricalLedger":
                    columnName = "HistLedgerFP";
                    break;
                case "IDNumber":
                    columnName = "IDNumber";
                    break;
                case "ForcePrintJournals":
                    columnName = "JournalsFP";
                    break;
                case "ForcePrintLedger":
                    columnName = "LedgerFP";
                    break;
                case "NoAutoDecimal":
                    columnName = "NoAutoDecimal";
                    break;
                case "NoAutoDecimalConverted":
                    columnName = "NoAutoDecimalConvrtd";
                    break;
                case "OldUseCompress":
                    columnName = "OldUseCompress";
                    break;
                case "OrganizationName":
                    columnName = "OrganizationName";
                    break;
                case "OriginalOutOfStockWarning":
                    columnName = "OrigOutOfStockWarn";
                    break;
                case "ZenvatoPartnerSecurityLevel":
                    columnName = "PTPartnerSecLevel";
                    break;
                case "Purge2ndYear":
                    columnName = "Purge2ndYear";
                    break;
                case "Registered":
                    columnName = "Registered";
                    break;
                case "RegistrationNumber":
                    columnName = "RegistrationNumber";
                    break;
                case "RegistrationVersion":
                    columnName = "RegistrationVersion";
                    break;
                // The name "Revision" returns the revision column. This is the only case where the
                // property name and the column name share no common part.
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
                case "ForcePrint1099":
                    columnName = "Ten99FP";
                    break;
                case "UseCount":
                    columnName = "UseCount";
                    break;
                case "UseExtraMargin":
                    columnName = "UseExtraMargin";
                    break;
                case "ForcePrintW2":
                    columnName = "W2FP";
                    break;
                case "StandardOptions_ForceDraft":
                    columnName = "StdOpt_ForceDraft";
                    break;
                case "StandardOptions_RecordChangedWarning":
                    columnName = "StdOpt_RecChangeWarn";
                    break;
                case "StandardOptions_Unused_char":
                    columnName = "StdOpt_unused_char";
                    break;
                case "StandardOptions_UnusedOptions":
                    columnName = "StdOpt_UnusedOptions";
                    break;
                case "StandardOptions_UseExtraMargin":
                    columnName = "StdOpt_UseExtraMrgn";
                    break;
                case "StandardOptions_UseFastFileOpen":
                    columnName = "StdOpt_UseFast";
                    break;
            }
            // Returns null for unknown names, including any names for the point sizes or fonts,
            // which have no case here.
            return columnName;
        }

        /// <summary>
        /// Appends the value parameter to the given command based on the
        /// column name and value of the given <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDHO"/>.
        /// </summary>
        /// <param name="command">The command to add the parameter to.</param>
        /// <param name="parameterName">The name of this parameter.</param>
        /// <param name="sortOrder">The desired column and the direction for sorting.</param>
        /// <param name="dho">The <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDHO"/> to pull the value from.</param>
        /// <returns>The parameter that was created and put into the command.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast throws InvalidCastException if dho is not a GlobalOptionsDHO, before any
            // parameter is created.
            GlobalOptionsDHO derived = (GlobalOptionsDHO) dho;
            // The parameter is created from the command before the switch runs. If the default
            // branch throws, this parameter has not been added to the command, so the command
            // keeps its earlier parameter list.
            IDbDataParameter parameter = command.CreateParameter();
            // Only the Property of the sort order chooses the branch; the sort direction is not
            // read. The value bound is the current value of that property on the given DHO.
            switch ((GlobalOptionsProperty) sortOrder.Property)
            {
                // Day counts are bound as DbType.UInt16. Other numeric columns use Int16
                // (ByJournalByDateIndex, Registered, UseCount), UInt16 (the Days members,
                // AdditionalObsolDays and the partner security level) or UInt32 (Revision); the
                // insert and update paths use the same DbTypes for these columns.
                case GlobalOptionsProperty.AdditionalObsolDays:
                    parameter.Value = derived.AdditionalObsolDays;
                    parameter.DbType = DbType.UInt16;
                    break;
                // Flag-style members are bound with DbType.Byte. The value assigned is the
                // property value as the DHO holds it; no conversion is applied here, unlike the
                // explicit casts used elsewhere for some numeric members.
                case GlobalOptionsProperty.AfterBillDue:
                    parameter.Value = derived.AfterBillDue;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterCallFrom:
                    parameter.Value = derived.AfterCallFrom;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterCallTo:
                    parameter.Value = derived.AfterCallTo;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterCheckToVendor:
                    parameter.Value = derived.AfterCheckToVendor;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterCollectionLetter:
                    parameter.Value = derived.AfterCollectionLetter;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterComment:
                    parameter.Value = derived.AfterComment;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterCustCreditMemo:
                    parameter.Value = derived.AfterCustCreditMemo;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterInvoiceDue:
                    parameter.Value = derived.AfterInvoiceDue;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterInvoiceSent:
                    parameter.Value = derived.AfterInvoiceSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterLetterFrom:
                    parameter.Value = derived.AfterLetterFrom;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterLetterTo:
                    parameter.Value = derived.AfterLetterTo;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterMeeting:
                    parameter.Value = derived.AfterMeeting;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterOther:
                    parameter.Value = derived.AfterOther;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterPaycheck:
                    parameter.Value = derived.AfterPaycheck;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterPurchaseOrderExpiring:
                    parameter.Value = derived.AfterPurchaseOrderExpiring;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterPurchaseOrderSent:
                    parameter.Value = derived.AfterPurchaseOrderSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterQuoteExpiring:
                    parameter.Value = derived.AfterQuoteExpiring;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterQuoteSent:
                    parameter.Value = derived.AfterQuoteSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterReceipt:
                    parameter.Value = derived.AfterReceipt;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.AfterShipByDate:
                    parameter.Value = derived.AfterShipByDate;
                    parameter.DbType = DbType.Byte;
                    break;
                // ByJournalByDateIndex is bound as Int16, the same DbType used when the insert and
                // update paths write this column, and it is read back with GetInt16.
                case GlobalOptionsProperty.ByJournalByDateIndex:
                    parameter.Value = derived.ByJournalByDateIndex;
                    parameter.DbType = DbType.Int16;
                    break;
                case GlobalOptionsProperty.Converted:
                    parameter.Value = derived.Converted;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateBillDue:
                    parameter.Value = derived.CreateBillDue;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateCheckToVendor:
                    parameter.Value = derived.CreateCheckToVendor;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateCollectionLetter:
                    parameter.Value = derived.CreateCollectionLetter;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateCustomerCreditMemo:
                    parameter.Value = derived.CreateCustomerCreditMemo;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateInvoiceDue:
                    parameter.Value = derived.CreateInvoiceDue;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateInvoiceSent:
                    parameter.Value = derived.CreateInvoiceSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreatePaycheck:
                    parameter.Value = derived.CreatePaycheck;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreatePurchaseOrderExpiring:
                    parameter.Value = derived.CreatePurchaseOrderExpiring;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreatePurchaseOrderSent:
                    parameter.Value = derived.CreatePurchaseOrderSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateQuoteExpiring:
                    parameter.Value = derived.CreateQuoteExpiring;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateQuoteSent:
                    parameter.Value = derived.CreateQuoteSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateReceipt:
                    parameter.Value = derived.CreateReceipt;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.CreateShipByDate:
                    parameter.Value = derived.CreateShipByDate;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DaysBillDue:
                    parameter.Value = derived.DaysBillDue;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysCallFrom:
                    parameter.Value = derived.DaysCallFrom;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysCallTo:
                    parameter.Value = derived.DaysCallTo;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysCheckToVendor:
                    parameter.Value = derived.DaysCheckToVendor;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysCollectionLetter:
                    parameter.Value = derived.DaysCollectionLetter;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysComment:
                    parameter.Value = derived.DaysComment;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysCustCreditMemo:
                    parameter.Value = derived.DaysCustCreditMemo;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysInvoiceDue:
                    parameter.Value = derived.DaysInvoiceDue;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysInvoiceSent:
                    parameter.Value = derived.DaysInvoiceSent;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysLetterFrom:
                    parameter.Value = derived.DaysLetterFrom;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysLetterTo:
                    parameter.Value = derived.DaysLetterTo;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysMeeting:
                    parameter.Value = derived.DaysMeeting;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysOther:
                    parameter.Value = derived.DaysOther;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysPaycheck:
                    parameter.Value = derived.DaysPaycheck;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysPurchaseOrderExpiring:
                    parameter.Value = derived.DaysPurchaseOrderExpiring;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysPurchaseOrderSent:
                    parameter.Value = derived.DaysPurchaseOrderSent;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysQuoteExpiring:
                    parameter.Value = derived.DaysQuoteExpiring;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysQuoteSent:
                    parameter.Value = derived.DaysQuoteSent;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysReceipt:
                    parameter.Value = derived.DaysReceipt;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.DaysShipBydate:
                    parameter.Value = derived.DaysShipBydate;
                    parameter.DbType = DbType.UInt16;
                    break;
                // String parameters set an explicit Size. DBN and IDNumber use 20,
                // OrganizationName 30, RegistrationNumber and RegistrationVersion 9, and
                // StdOpt_UnusedOptions 34. The insert and update paths pass these strings without
                // a size.
                case GlobalOptionsProperty.DBN:
                    parameter.Value = derived.DBN;
                    parameter.DbType = DbType.String;
                    parameter.Size = 20;
                    break;
                // The Guid is converted with ToByteArray, which yields 16 bytes, and bound as
                // Binary with Size 16 to match. The insert and update paths do not use this
                // conversion; they call AddGuidParameter instead.
                case GlobalOptionsProperty.DBNGUIdKey:
                    parameter.Value = derived.DBNGUIdKey.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case GlobalOptionsProperty.DisplayBillDue:
                    parameter.Value = derived.DisplayBillDue;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayCallFrom:
                    parameter.Value = derived.DisplayCallFrom;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayCallTo:
                    parameter.Value = derived.DisplayCallTo;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayCheckToVendor:
                    parameter.Value = derived.DisplayCheckToVendor;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayCollectionLetter:
                    parameter.Value = derived.DisplayCollectionLetter;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayComment:
                    parameter.Value = derived.DisplayComment;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayCustomerCreditMemo:
                    parameter.Value = derived.DisplayCustomerCreditMemo;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayInvoiceDue:
                    parameter.Value = derived.DisplayInvoiceDue;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayInvoiceSent:
                    parameter.Value = derived.DisplayInvoiceSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayLetterFrom:
                    parameter.Value = derived.DisplayLetterFrom;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayLetterTo:
                    parameter.Value = derived.DisplayLetterTo;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayMeeting:
                    parameter.Value = derived.DisplayMeeting;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayOther:
                    parameter.Value = derived.DisplayOther;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayPaycheck:
                    parameter.Value = derived.DisplayPaycheck;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayPurchaseOrderExpiring:
                    parameter.Value = derived.DisplayPurchaseOrderExpiring;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayPurchaseOrderSent:
                    parameter.Value = derived.DisplayPurchaseOrderSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayQuoteExpiring:
                    parameter.Value = derived.DisplayQuoteExpiring;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayQuoteSent:
                    parameter.Value = derived.DisplayQuoteSent;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayReceipt:
                    parameter.Value = derived.DisplayReceipt;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.DisplayShipByDate:
                    parameter.Value = derived.DisplayShipByDate;
                    parameter.DbType = DbType.Byte;
                    break;
                // The key Guid is bound the same way as DBNGUIdKey: a 16-byte array with
                // DbType.Binary and Size 16.
                case GlobalOptionsProperty.Guid:
                    parameter.Value = derived.Guid.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case GlobalOptionsProperty.ForcePrintHistoricalLedger:
                    parameter.Value = derived.ForcePrintHistoricalLedger;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.IDNumber:
                    parameter.Value = derived.IDNumber;
                    parameter.DbType = DbType.String;
                    parameter.Size = 20;
                    break;
                case GlobalOptionsProperty.ForcePrintJournals:
                    parameter.Value = derived.ForcePrintJournals;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.ForcePrintLedger:
                    parameter.Value = derived.ForcePrintLedger;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.NoAutoDecimal:
                    parameter.Value = derived.NoAutoDecimal;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.NoAutoDecimalConverted:
                    parameter.Value = derived.NoAutoDecimalConverted;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.OldUseCompress:
                    parameter.Value = derived.OldUseCompress;
                    parameter.DbType = DbType.Byte;
                    break;
                // OrganizationName is the longest string bound here, with Size 30.
                case GlobalOptionsProperty.OrganizationName:
                    parameter.Value = derived.OrganizationName;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case GlobalOptionsProperty.OriginalOutOfStockWarning:
                    parameter.Value = derived.OriginalOutOfStockWarning;
                    parameter.DbType = DbType.Byte;
                    break;
                // The partner security level is bound as UInt16, and the insert and update paths
                // also cast it to ushort.
                case GlobalOptionsProperty.ZenvatoPartnerSecurityLevel:
                    parameter.Value = derived.ZenvatoPartnerSecurityLevel;
                    parameter.DbType = DbType.UInt16;
                    break;
                case GlobalOptionsProperty.Purge2ndYear:
                    parameter.Value = derived.Purge2ndYear;
                    parameter.DbType = DbType.Byte;
                    break;
                // Registered is bound as Int16, while the insert path casts it to short before
                // binding, so both paths present the same DbType.
                case GlobalOptionsProperty.Registered:
                    parameter.Value = derived.Registered;
                    parameter.DbType = DbType.Int16;
                    break;
                // Registration number and registration version share the same Size of 9.
                case GlobalOptionsProperty.RegistrationNumber:
                    parameter.Value = derived.RegistrationNumber;
                    parameter.DbType = DbType.String;
                    parameter.Size = 9;
                    break;
                case GlobalOptionsProperty.RegistrationVersion:
                    parameter.Value = derived.RegistrationVersion;
                    parameter.DbType = DbType.String;
                    parameter.Size = 9;
                    break;
                // The revision is bound as UInt32 with its current value, not incremented. Only
                // the insert and update paths add one to the stored revision.
                case GlobalOptionsProperty.Revision:
                    parameter.Value = derived.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case GlobalOptionsProperty.ForcePrint1099:
                    parameter.Value = derived.ForcePrint1099;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.UseCount:
                    parameter.Value = derived.UseCount;
                    parameter.DbType = DbType.Int16;
                    break;
                case GlobalOptionsProperty.UseExtraMargin:
                    parameter.Value = derived.UseExtraMargin;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.ForcePrintW2:
                    parameter.Value = derived.ForcePrintW2;
                    parameter.DbType = DbType.Byte;
                    break;
                // The six StandardOptions members read from the nested StandardOptions object
                // rather than from the DHO itself, so that object must be non-null on the DHO
                // passed in.
                case GlobalOptionsProperty.StandardOptions_ForceDraft:
                    parameter.Value = derived.StandardOptions.ForceDraft;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.StandardOptions_RecordChangedWarning:
                    parameter.Value = derived.StandardOptions.RecordChangedWarning;
                    parameter.DbType = DbType.Byte;
                    break;
                // This value is bound as DbType.Byte without a cast, whereas the insert and update
                // paths cast it to byte before binding.
                case GlobalOptionsProperty.StandardOptions_Unused_char:
                    parameter.Value = derived.StandardOptions.Unused_char;
                    parameter.DbType = DbType.Byte;
                    break;
                // The only StandardOptions member bound as a string, with Size 34.
                case GlobalOptionsProperty.StandardOptions_UnusedOptions:
                    parameter.Value = derived.StandardOptions.UnusedOptions;
                    parameter.DbType = DbType.String;
                    parameter.Size = 34;
                    break;
                case GlobalOptionsProperty.StandardOptions_UseExtraMargin:
                    parameter.Value = derived.StandardOptions.UseExtraMargin;
                    parameter.DbType = DbType.Byte;
                    break;
                case GlobalOptionsProperty.StandardOptions_UseFastFileOpen:
                    parameter.Value = derived.StandardOptions.UseFastFileOpen;
                    parameter.DbType = DbType.Byte;
                    break;
                // Any member without a case, including a numeric value with no matching member,
                // throws InvalidCastException with the message "Unknown property given." This is
                // stricter than ColumnNameFromEnum, which returns null for the same values.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after the switch succeeds, so a name is never applied to a
            // parameter that ends up unused.
            parameter.ParameterName = parameterName;
            // Adding to the command makes the parameter take part when the command runs; the same
            // object is also returned so the caller can inspect or change it.
            command.Parameters.Add(parameter);
            // Returns the same parameter object that was just added to the command.
            return parameter;
        }

        /// <summary>
        /// Delete GlobalOptionsDHOs from the data store based on the given keys.
        /// </summary>
        /// <param name="keyCollection">Collection of key into datastore.</param>
        /// <param name="dbOperation">The operation context, such as the transaction, associated with this operation.</param>
        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            // Throws for every call, whatever keys or context are passed, including an empty
            // collection. No SQL is built and nothing is deleted.
            throw new InvalidOperationException("You cannot delete a GlobalOptions!");
        }

        /// <summary>
        /// Perform database actions to load a collection of <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDHO"/> DTOs using the
        /// given DataKeyCollection and sorted by the given EntitySortOrder.
        /// </summary>
        /// <param name="keys">Collection of keys in the form of <see cref="Sage.SBD.ACS.Framework.DataTypes.KeyInfoBase"/> objects.</param>
        /// <param name="dbOperation">The operation context, such as the transaction, associated with this operation.</param>
        /// <param name="order">The collection of properties to sort the results by.</param>
        /// <returns>List with all the objects found in the database.</returns>
        protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
        {
            // A collection with two or more keys is refused before any SQL is built. Zero or one
            // key passes on to the base. A null keys argument throws NullReferenceException here
            // when Count is read.
            if (keys.Count > 1)
            {
                // InvalidOperationException is used rather than an argument exception; callers
                // that load a list of keys must handle it.
                throw new InvalidOperationException(
                    "GlobalOptions cannot be used in a collection");
            }

            // The base does the actual loading. Because the WHERE helpers below add no key
            // condition, the result does not depend on which single key was passed.
            return base.LoadRangeInternal(keys, dbOperation, order);
        }

        #endregion

        #region SQL Command Building Utility functions

        /// <summary>
        /// Append beginning syntax of SQL WHERE clause to given string builder based on Key.
        /// </summary>
        /// <param name="sqlCmd">StringBuilder to append SQL.</param>
        /// <param name="keyInfo">Key for specific object. Used to determine if WHERE clause is needed.</param>
        protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
        {
            // The leading space separates WHERE from the SQL already in the builder. The keyInfo
            // argument is ignored, so every query gets the same clause, which with the current
            // filter reads " WHERE 1 = 1".
            sqlCmd.AppendFormat(" WHERE {0}", this.WhereFilter);
        }

        /// <summary>
        /// Appends an object key identifier to given SQL command using a specific format.
        /// </summary>
        /// <param name="sqlCmd">StringBuilder to append SQL.</param>
        /// <param name="isReusingCmd">Indicates "isReusingCmd flag"; used to create unique parameter name when creating parameters.</param>
        /// <param name="keyInfo">Key for specific object. </param>
        /// <param name="command">Command to use to append parameters; like RecID.</param>
        /// <param name="isFirstKey">Ref-Indicates "isFirstKey flag"; used to add delim.</param>
        protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo, IDbCommand command, ref bool isFirstKey)
        {
            // Appends no SQL and adds no parameter, so the key never restricts the query. It only
            // clears isFirstKey, the flag the caller passes by reference. AppendEndOfWhereClause
            // is empty as well, since nothing here leaves trailing text to trim.
            isFirstKey = false;
        }

        /// <summary>
        /// Append ending syntax of SQL WHERE clause to given string builder. Trim appropriately.
        /// </summary>
        /// <param name="sqlCmd">The SQL command the ending of the WHERE keyword for.</param>
        /// <param name="key">Key to use to determine proper SQL syntax.</param>
        protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
        {
        }

        /// <summary>
        /// Gets the columns that are part of the data key for this Data Layer.
        /// </summary>
        /// <param name="key">Key to use to determine key column names.</param>
        /// <returns>String array with only one element ("GUID").</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // Starts as null but is always replaced or the method throws, so callers never receive
            // null.
            string[] keyColumns = null;
            // Only KeyInfo<Guid> is accepted. A null key fails this type test and goes to the
            // error branch.
            if (key is KeyInfo<Guid>)
            {
                // GUID is the only key column, the same column the Guid property maps to in both
                // mapping switches.
                keyColumns = new string[] { "GUID" };
            }
            else
            {
                // The failure is logged before throwing, so the log records a bad key even if a
                // caller catches the exception.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for GlobalOptions");
                // The second argument is the parameter name "key", so the ArgumentException names
                // the offending parameter.
                throw new ArgumentException("Unknown key type", "key");
            }
            return keyColumns;
        }

        /// <summary>
        /// Fills a <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDHO"/> for the current result in the
        /// given data reader.
        /// </summary>
        /// <param name="groupNumber">Group number used to fill all properties for this DHO.</param>
        /// <param name="record">The IDataRecord to fill the results in.</param>
        /// <param name="baseDHO">The base instance of <see cref="Sage.SBD.ACS.Framework.DataAccess.EntityDHO"/> to fill.</param>
        /// <param name="currentColumn">Ref-Indicates the current column number; used to determine referenced column.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base runs first and advances currentColumn past its own columns, so the reads
            // below start at the first column of this class's list. This matches
            // SelectFieldsForGroup, which puts the base fields before its own.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            // Throws InvalidCastException if the base object is not a GlobalOptionsDHO; the base
            // columns have already been consumed by then.
            GlobalOptionsDHO dho = (GlobalOptionsDHO) baseDHO;

            // Only group 0 is supported, which matches SelectFieldsForGroup and the update
            // helpers; any other group throws below.
            if (groupNumber == 0)
            {
                // Every read increments currentColumn, so these lines must follow the exact order
                // of the group 0 select list. Offsets are counted from where the base stopped:
                // AdditionalObsolDays is offset 0, and in all 179 columns are read, ending at
                // offset 178.
                dho.AdditionalObsolDays = EntityDLO.GetUInt16(record, currentColumn++);
                // The twenty After flags occupy offsets 1 to 20. If the base consumed 3 columns,
                // AfterBillDue is read from index 4 and AfterShipByDate from index 23.
                dho.AfterBillDue = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterCallFrom = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterCallTo = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterCheckToVendor = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterCollectionLetter = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterComment = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterCustCreditMemo = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterInvoiceDue = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterInvoiceSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterLetterFrom = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterLetterTo = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterMeeting = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterOther = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterPaycheck = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterPurchaseOrderExpiring = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterPurchaseOrderSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterQuoteExpiring = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterQuoteSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterReceipt = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.AfterShipByDate = EntityDLO.GetBooleanByte(record, currentColumn++);
                // ByJournalByDateIndex is offset 21 and Converted offset 22.
                dho.ByJournalByDateIndex = EntityDLO.GetInt16(record, currentColumn++);
                dho.Converted = EntityDLO.GetBooleanByte(record, currentColumn++);
                // The thirteen Create flags take offsets 23 to 35, ending with CreateShipByDate.
                dho.CreateBillDue = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateCheckToVendor = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateCollectionLetter = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateCustomerCreditMemo = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateInvoiceDue = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateInvoiceSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreatePaycheck = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreatePurchaseOrderExpiring = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreatePurchaseOrderSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateQuoteExpiring = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateQuoteSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateReceipt = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.CreateShipByDate = EntityDLO.GetBooleanByte(record, currentColumn++);
                // The twenty Days values take offsets 36 to 55, read with GetUInt16 to match the
                // UInt16 DbType used when writing them.
                dho.DaysBillDue = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysCallFrom = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysCallTo = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysCheckToVendor = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysCollectionLetter = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysComment = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysCustCreditMemo = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysInvoiceDue = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysInvoiceSent = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysLetterFrom = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysLetterTo = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysMeeting = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysOther = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysPaycheck = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysPurchaseOrderExpiring = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysPurchaseOrderSent = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysQuoteExpiring = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysQuoteSent = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysReceipt = EntityDLO.GetUInt16(record, currentColumn++);
                dho.DaysShipBydate = EntityDLO.GetUInt16(record, currentColumn++);
                // DBN is offset 56 and DBNGUIdKey offset 57; the key is read with GetGuid,
                // matching the GetGuid read of the GUID column at offset 78.
                dho.DBN = EntityDLO.GetString(record, currentColumn++);
                dho.DBNGUIdKey = EntityDLO.GetGuid(record, currentColumn++);
                // The twenty Display flags take offsets 58 to 77, in the same option order as the
                // After and Days blocks.
                dho.DisplayBillDue = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayCallFrom = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayCallTo = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayCheckToVendor = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayCollectionLetter = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayComment = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayCustomerCreditMemo = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayInvoiceDue = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayInvoiceSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayLetterFrom = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayLetterTo = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayMeeting = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayOther = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayPaycheck = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayPurchaseOrderExpiring = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayPurchaseOrderSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayQuoteExpiring = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayQuoteSent = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayReceipt = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.DisplayShipByDate = EntityDLO.GetBooleanByte(record, currentColumn++);
                // GUID, the key column, sits at offset 78, in the middle of the list rather than
                // first, because the select list follows column names, not key order.
                dho.Guid = EntityDLO.GetGuid(record, currentColumn++);
                dho.ForcePrintHistoricalLedger = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.IDNumber = EntityDLO.GetString(record, currentColumn++);
                dho.ForcePrintJournals = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.ForcePrintLedger = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.NoAutoDecimal = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.NoAutoDecimalConverted = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.OldUseCompress = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.OrganizationName = EntityDLO.GetString(record, currentColumn++);
                dho.OriginalOutOfStockWarning = EntityDLO.GetBooleanByte(record, currentColumn++);
                
                // Five point sizes are read from PointSizes1 to PointSizes5 at offsets 88 to 92.
                // The loop writes into PointSize by index, so that array must already hold at
                // least five entries.
                for (int i = 0; i < 5; ++i)
                {
                    // Index i reads column PointSizes(i+1); for example i = 2 reads PointSizes3 at
                    // offset 90.
                    dho.PointSize[i] = EntityDLO.GetInt16(record, currentColumn++);
                }
                
                // Offsets 93 to 102 cover the partner security level, Purge2ndYear, Registered,
                // the two registration strings, the revision, Ten99FP, UseCount, UseExtraMargin
                // and W2FP.
                dho.ZenvatoPartnerSecurityLevel = EntityDLO.GetUInt16(record, currentColumn++);
                dho.Purge2ndYear = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.Registered = EntityDLO.GetInt16(record, currentColumn++);
                dho.RegistrationNumber = EntityDLO.GetString(record, currentColumn++);
                dho.RegistrationVersion = EntityDLO.GetString(record, currentColumn++);
                // The revision column is read into MyRevision.RevisionNumber, which the insert and
                // update paths read back when writing the incremented counter.
                dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
                dho.ForcePrint1099 = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.UseCount = EntityDLO.GetInt16(record, currentColumn++);
                dho.UseExtraMargin = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.ForcePrintW2 = EntityDLO.GetBooleanByte(record, currentColumn++);
                // The six StdOpt columns take offsets 103 to 108, in select-list order, which
                // differs from the order used by the mapping switches.
                dho.StandardOptions.RecordChangedWarning = EntityDLO.GetBooleanByte(record, currentColumn++);
                // This one is read with GetByte rather than GetBooleanByte, and the write paths
                // cast it to byte.
                dho.StandardOptions.Unused_char = EntityDLO.GetByte(record, currentColumn++);
                dho.StandardOptions.UseExtraMargin = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.StandardOptions.UseFastFileOpen = EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.StandardOptions.ForceDraft = EntityDLO.GetBooleanByte(record, currentColumn++);
                // StdOpt_UnusedOptions at offset 108 is the last of the standard options and the
                // only one read as a string.
                dho.StandardOptions.UnusedOptions = EntityDLO.GetString(record, currentColumn++);
                
                // Five fonts of fourteen columns each fill offsets 109 to 178. Font i, field j,
                // sits at 109 + 14 × i + j; for example Fonts[2].Weight is 109 + 28 + 4 = 141.
                for (int i = 0; i < 5; ++i)
                {
                    // The first five fields of each font are read as Int16, matching the
                    // DbType.Int16 used for StdFntN_Height to StdFntN_Weight when writing.
                    dho.Fonts[i].Height = EntityDLO.GetInt16(record, currentColumn++);
                    dho.Fonts[i].Width = EntityDLO.GetInt16(record, currentColumn++);
                    dho.Fonts[i].Escapement = EntityDLO.GetInt16(record, currentColumn++);
                    dho.Fonts[i].Orientation = EntityDLO.GetInt16(record, currentColumn++);
                    dho.Fonts[i].Weight = EntityDLO.GetInt16(record, currentColumn++);
                    // Italic, Underline and StrikeOut are read with GetBooleanByte, while the five
                    // fields after them are read with GetByte.
                    dho.Fonts[i].Italic = EntityDLO.GetBooleanByte(record, currentColumn++);
                    dho.Fonts[i].Underline = EntityDLO.GetBooleanByte(record, currentColumn++);
                    dho.Fonts[i].StrikeOut = EntityDLO.GetBooleanByte(record, currentColumn++);
                    // Charset through PitchAndFamily are raw bytes, and the write paths bind them
                    // as DbType.Byte.
                    dho.Fonts[i].Charset = EntityDLO.GetByte(record, currentColumn++);
                    dho.Fonts[i].OutPrecision = EntityDLO.GetByte(record, currentColumn++);
                    dho.Fonts[i].ClipPrecision = EntityDLO.GetByte(record, currentColumn++);
                    dho.Fonts[i].Quality = EntityDLO.GetByte(record, currentColumn++);
                    dho.Fonts[i].PitchAndFamily = EntityDLO.GetByte(record, currentColumn++);
                    // FaceName is the fourteenth and last column of each font, so for the fifth
                    // font it is offset 178, the last column of the group.
                    dho.Fonts[i].FaceName = EntityDLO.GetString(record, currentColumn++);
                }
                
                // Set after every property assignment above, so the object leaves this method
                // flagged unchanged whatever the setters above did.
                dho.IsUnchanged = true;
            }
            else
            {
                // Any group other than 0 throws ApplicationException naming the group and the
                // runtime type, after the base has already read its columns.
                throw new ApplicationException(string.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Returns the fields to select from the table for the given group.
        /// </summary>
        /// <param name="groupNumber">The group to select the proper columns for.</param>
        /// <returns>A string with one or more fields to select from the table.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The base fields come first. FillDHOFromReader calls its base first too, so the
            // columns and the reads stay in step.
            string fields = base.SelectFieldsForGroup(groupNumber);
            // Checks the base text for content. A null or empty base list adds no separator, and
            // concatenating a string onto null in C# gives just the appended text.
            if (fields != null && fields.Length > 0)
            {
                // Joins the base fields to this class's list; without it the last base field and
                // the first column here would run together.
                fields += ", ";
            }

            // Only group 0 has a column list; this matches FillDHOFromReader, which also reads
            // only group 0.
            if (groupNumber == 0)
            {
                // Identifiers are double-quoted, as in the update list. These 179 columns are read
                // in exactly this order by FillDHOFromReader, so adding, removing or moving one
                // here requires the same change there.
                fields +=
                    "\"AdditionalObsolDays\", \"AfterBillDue\", \"AfterCallFrom\", \"AfterCallTo\", "
                    + "\"AfterCheckToVendor\", \"AfterCollectionLttr\", \"AfterComment\", \"AfterCustCreditMemo\", "
                    + "\"AfterInvoiceDue\", \"AfterInvoiceSent\", \"AfterLetterFrom\", \"AfterLetterTo\", \"AfterMeeting\", "
                    + "\"AfterOther\", \"AfterPaycheck\", \"AfterPOExpiring\", \"AfterPOSent\", \"AfterQuoteExpiring\", "
                    + "\"AfterQuoteSent\", \"AfterReceipt\", \"AfterShipByDate\", \"ByJournalByDateIndex\", \"Converted\", "
                    + "\"CreateBillDue\", \"CreateCheckToVendor\", \"CreateCollectionLttr\", \"CreateCustCreditMemo\", "
                    + "\"CreateInvoiceDue\", \"CreateInvoiceSent\", \"CreatePaycheck\", \"CreatePOExpiring\", \"CreatePOSent\", "
                    + "\"CreateQuoteExpiring\", \"CreateQuoteSent\", \"CreateReceipt\", \"CreateShipByDate\", \"DaysBillDue\", "
                    + "\"DaysCallFrom\", \"DaysCallTo\", \"DaysCheckToVendor\", \"DaysCollectionLttr\", \"DaysComment\", "
                    + "\"DaysCustCreditMemo\", \"DaysInvoiceDue\", \"DaysInvoiceSent\", \"DaysLetterFrom\", \"DaysLetterTo\", "
                    + "\"DaysMeeting\", \"DaysOther\", \"DaysPaycheck\", \"DaysPOExpiring\", \"DaysPOSent\", \"DaysQuoteExpiring\", "
                    + "\"DaysQuoteSent\", \"DaysReceipt\", \"DaysShipByDate\", \"DBN\", \"DBNGUIDKey\", \"DspyBillDue\", "
                    + "\"DspyCallFrom\", \"DspyCallTo\", \"DspyCheckToVendor\", \"DspyCollectionLttr\", \"DspyComment\", "
                    + "\"DspyCustCreditMemo\", \"DspyInvoiceDue\", \"DspyInvoiceSent\", \"DspyLetterFrom\", \"DspyLetterTo\", "
                    + "\"DspyMeeting\", \"DspyOther\", \"DspyPaycheck\", \"DspyPOExpiring\", \"DspyPOSent\", \"DspyQuoteExpiring\", "
                    + "\"DspyQuoteSent\", \"DspyReceipt\", \"DspyShipByDate\", \"GUID\", \"HistLedgerFP\", \"IDNumber\", "
                    + "\"JournalsFP\", \"LedgerFP\", \"NoAutoDecimal\", \"NoAutoDecimalConvrtd\", \"OldUseCompress\", "
                    + "\"OrganizationName\", \"OrigOutOfStockWarn\", \"PointSizes1\", \"PointSizes2\", \"PointSizes3\", "
                    + "\"PointSizes4\", \"PointSizes5\", \"PTPartnerSecLevel\", \"Purge2ndYear\", \"Registered\", "
                    + "\"RegistrationNumber\", \"RegistrationVersion\", \"LastUpdateCounter\", \"Ten99FP\", \"UseCount\", "
                    + "\"UseExtraMargin\", \"W2FP\", \"StdOpt_RecChangeWarn\", \"StdOpt_unused_char\", "
                    + "\"StdOpt_UseExtraMrgn\", \"StdOpt_UseFast\", \"StdOpt_ForceDraft\", \"StdOpt_UnusedOptions\", "
                    + "\"StdFnt1_Height\", \"StdFnt1_Width\", \"StdFnt1_Escapement\", \"StdFnt1_Orientation\", "
                    + "\"StdFnt1_Weight\", \"StdFnt1_Italic\", \"StdFnt1_Underline\", \"StdFnt1_StrikeOut\", "
                    + "\"StdFnt1_CharSet\", \"StdFnt1_OutPrec\", \"StdFnt1_ClipPrec\", \"StdFnt1_Quality\", "
                    + "\"StdFnt1_PitchAndFmly\", \"StdFnt1_FaceName\", \"StdFnt2_Height\", \"StdFnt2_Width\", "
                    + "\"StdFnt2_Escapement\", \"StdFnt2_Orientation\", \"StdFnt2_Weight\", \"StdFnt2_Italic\", "
                    + "\"StdFnt2_Underline\", \"StdFnt2_StrikeOut\", \"StdFnt2_CharSet\", \"StdFnt2_OutPrec\", "
                    + "\"StdFnt2_ClipPrec\", \"StdFnt2_Quality\", \"StdFnt2_PitchAndFmly\", \"StdFnt2_FaceName\", "
                    + "\"StdFnt3_Height\", \"StdFnt3_Width\", \"StdFnt3_Escapement\", \"StdFnt3_Orientation\", "
                    + "\"StdFnt3_Weight\", \"StdFnt3_Italic\", \"StdFnt3_Underline\", \"StdFnt3_StrikeOut\", "
                    + "\"StdFnt3_CharSet\", \"StdFnt3_OutPrec\", \"StdFnt3_ClipPrec\", \"StdFnt3_Quality\", "
                    + "\"StdFnt3_PitchAndFmly\", \"StdFnt3_FaceName\", \"StdFnt4_Height\", \"StdFnt4_Width\", "
                    + "\"StdFnt4_Escapement\", \"StdFnt4_Orientation\", \"StdFnt4_Weight\", \"StdFnt4_Italic\", "
                    + "\"StdFnt4_Underline\", \"StdFnt4_StrikeOut\", \"StdFnt4_CharSet\", \"StdFnt4_OutPrec\", "
                    + "\"StdFnt4_ClipPrec\", \"StdFnt4_Quality\", \"StdFnt4_PitchAndFmly\", \"StdFnt4_FaceName\", "
                    + "\"StdFnt5_Height\", \"StdFnt5_Width\", \"StdFnt5_Escapement\", \"StdFnt5_Orientation\", "
                    + "\"StdFnt5_Weight\", \"StdFnt5_Italic\", \"StdFnt5_Underline\", \"StdFnt5_StrikeOut\", "
                    + "\"StdFnt5_CharSet\", \"StdFnt5_OutPrec\", \"StdFnt5_ClipPrec\", \"StdFnt5_Quality\", "
                    + "\"StdFnt5_PitchAndFmly\", \"StdFnt5_FaceName\"";
            }
            else
            {
                // Other groups throw ApplicationException with the same message format as
                // FillDHOFromReader and the update helpers.
                throw new ApplicationException(string.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            // With a base list of "A", the result begins "A, \"AdditionalObsolDays\",
            // \"AfterBillDue\"".
            return fields;
        }

        /// <summary>
        /// Adds the appropriate insert parameters for the given <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDHO"/>.
        /// </summary>
        /// <param name="baseDHO">The base instance of <see cref="Sage.SBD.ACS.Framework.DataAccess.EntityDHO"/> to use to add parameters.</param>
        /// <param name="command">Command to use to add parameters to.</param>
        /// <param name="dbOperation">The operation context, such as the transaction, associated with this operation.</param>
        /// <param name="isReusingCmd">Indicates "isReusingCmd flag"; used to create unique parameter name when creating parameters.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base parameters are added first, before any parameter for this class's columns.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            // Throws InvalidCastException when the object is not a GlobalOptionsDHO, after the
            // base parameters have already been added.
            GlobalOptionsDHO dho = (GlobalOptionsDHO) baseDHO;
            // The parameters are added in the same order, and with the same DbTypes, as in
            // AddUpdateCommandParametersForDHO. The value of parameter is overwritten by each call
            // and never read.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":JournalsFP", DbType.Byte, dho.ForcePrintJournals);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LedgerFP", DbType.Byte, dho.ForcePrintLedger);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":HistLedgerFP", DbType.Byte, dho.ForcePrintHistoricalLedger);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":W2FP", DbType.Byte, dho.ForcePrintW2);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Ten99FP", DbType.Byte, dho.ForcePrint1099);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":NoAutoDecimalConvrtd", DbType.Byte, dho.NoAutoDecimalConverted);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Converted", DbType.Byte, dho.Converted);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCallFrom", DbType.Byte, dho.DisplayCallFrom);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCallTo", DbType.Byte, dho.DisplayCallTo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyMeeting", DbType.Byte, dho.DisplayMeeting);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyLetterFrom", DbType.Byte, dho.DisplayLetterFrom);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyLetterTo", DbType.Byte, dho.DisplayLetterTo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyComment", DbType.Byte, dho.DisplayComment);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyOther", DbType.Byte, dho.DisplayOther);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyQuoteSent", DbType.Byte, dho.DisplayQuoteSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyQuoteExpiring", DbType.Byte, dho.DisplayQuoteExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyInvoiceSent", DbType.Byte, dho.DisplayInvoiceSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyInvoiceDue", DbType.Byte, dho.DisplayInvoiceDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCollectionLttr", DbType.Byte, dho.DisplayCollectionLetter);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyReceipt", DbType.Byte, dho.DisplayReceipt);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyPOSent", DbType.Byte, dho.DisplayPurchaseOrderSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyPOExpiring", DbType.Byte, dho.DisplayPurchaseOrderExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyBillDue", DbType.Byte, dho.DisplayBillDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCheckToVendor", DbType.Byte, dho.DisplayCheckToVendor);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyPaycheck", DbType.Byte, dho.DisplayPaycheck);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCallFrom", DbType.Byte, dho.AfterCallFrom);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCallTo", DbType.Byte, dho.AfterCallTo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterMeeting", DbType.Byte, dho.AfterMeeting);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterLetterFrom", DbType.Byte, dho.AfterLetterFrom);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterLetterTo", DbType.Byte, dho.AfterLetterTo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterComment", DbType.Byte, dho.AfterComment);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterOther", DbType.Byte, dho.AfterOther);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterQuoteSent", DbType.Byte, dho.AfterQuoteSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterQuoteExpiring", DbType.Byte, dho.AfterQuoteExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterInvoiceSent", DbType.Byte, dho.AfterInvoiceSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterInvoiceDue", DbType.Byte, dho.AfterInvoiceDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCollectionLttr", DbType.Byte, dho.AfterCollectionLetter);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterReceipt", DbType.Byte, dho.AfterReceipt);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterPOSent", DbType.Byte, dho.AfterPurchaseOrderSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterPOExpiring", DbType.Byte, dho.AfterPurchaseOrderExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterBillDue", DbType.Byte, dho.AfterBillDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCheckToVendor", DbType.Byte, dho.AfterCheckToVendor);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterPaycheck", DbType.Byte, dho.AfterPaycheck);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateQuoteSent", DbType.Byte, dho.CreateQuoteSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateQuoteExpiring", DbType.Byte, dho.CreateQuoteExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateInvoiceSent", DbType.Byte, dho.CreateInvoiceSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateInvoiceDue", DbType.Byte, dho.CreateInvoiceDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateCollectionLttr", DbType.Byte, dho.CreateCollectionLetter);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateReceipt", DbType.Byte, dho.CreateReceipt);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreatePOSent", DbType.Byte, dho.CreatePurchaseOrderSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreatePOExpiring", DbType.Byte, dho.CreatePurchaseOrderExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateBillDue", DbType.Byte, dho.CreateBillDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateCheckToVendor", DbType.Byte, dho.CreateCheckToVendor);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreatePaycheck", DbType.Byte, dho.CreatePaycheck);
            // Purge2ndYear, NoAutoDecimal, UseExtraMargin and OldUseCompress follow the
            // force-print, Display, After and Create flags, as in the update list.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Purge2ndYear", DbType.Byte, dho.Purge2ndYear);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":NoAutoDecimal", DbType.Byte, dho.NoAutoDecimal);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":UseExtraMargin", DbType.Byte, dho.UseExtraMargin);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldUseCompress", DbType.Byte, dho.OldUseCompress);
            // Writes five point-size parameters named :PointSizes1 to :PointSizes5, in the same
            // order FillDHOFromReader reads them.
            for (int index = 0; index < 5; ++index)
            {
                // The cast makes the boxed value a short to match DbType.Int16. For index 0 the
                // name is :PointSizes1.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PointSizes{0}", index + 1), DbType.Int16, (short) dho.PointSize[index]);
            }
            
            // Registration version comes before registration number here, the opposite of the
            // select list order; the parameter names identify the columns.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RegistrationVersion", DbType.String, dho.RegistrationVersion);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RegistrationNumber", DbType.String, dho.RegistrationNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_RecChangeWarn", DbType.Byte, dho.StandardOptions.RecordChangedWarning);
            // The cast makes the boxed value a byte to match DbType.Byte; FillDHOFromReader reads
            // this column with GetByte.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_unused_char", DbType.Byte, (byte) dho.StandardOptions.Unused_char);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_UseExtraMrgn", DbType.Byte, dho.StandardOptions.UseExtraMargin);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_UseFast", DbType.Byte, dho.StandardOptions.UseFastFileOpen);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_ForceDraft", DbType.Byte, dho.StandardOptions.ForceDraft);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_UnusedOptions", DbType.String, dho.StandardOptions.UnusedOptions);
            
            // Seventy font parameters are added, fourteen per font. For index 1 the names begin
            // :StdFnt2_Height, so index + 1 turns the zero-based index into the one-based column
            // number.
            for (int index = 0; index < 5; ++index)
            {
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Height", index + 1), DbType.Int16, dho.Fonts[index].Height);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Width", index + 1), DbType.Int16, dho.Fonts[index].Width);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Escapement", index + 1), DbType.Int16, dho.Fonts[index].Escapement);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Orientation", index + 1), DbType.Int16, dho.Fonts[index].Orientation);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Weight", index + 1), DbType.Int16, dho.Fonts[index].Weight);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Italic", index + 1), DbType.Byte, dho.Fonts[index].Italic);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Underline", index + 1), DbType.Byte, dho.Fonts[index].Underline);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_StrikeOut", index + 1), DbType.Byte, dho.Fonts[index].StrikeOut);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_CharSet", index + 1), DbType.Byte, dho.Fonts[index].Charset);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_OutPrec", index + 1), DbType.Byte, dho.Fonts[index].OutPrecision);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_ClipPrec", index + 1), DbType.Byte, dho.Fonts[index].ClipPrecision);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Quality", index + 1), DbType.Byte, dho.Fonts[index].Quality);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_PitchAndFmly", index + 1), DbType.Byte, dho.Fonts[index].PitchAndFamily);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_FaceName", index + 1), DbType.String, dho.Fonts[index].FaceName);
            }
            
            // The casts to short and ushort make each boxed value's type match the DbType given,
            // for Registered, UseCount and every Days column below.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Registered", DbType.Int16, (short) dho.Registered);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":UseCount", DbType.Int16, (short) dho.UseCount);
            // The Days values are written in the same order as the update list, starting with
            // DaysCallFrom and ending with DaysPaycheck.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCallFrom", DbType.UInt16, (ushort) dho.DaysCallFrom);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCallTo", DbType.UInt16, (ushort) dho.DaysCallTo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysMeeting", DbType.UInt16, (ushort) dho.DaysMeeting);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysLetterFrom", DbType.UInt16, (ushort) dho.DaysLetterFrom);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysLetterTo", DbType.UInt16, (ushort) dho.DaysLetterTo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysComment", DbType.UInt16, (ushort) dho.DaysComment);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysOther", DbType.UInt16, (ushort) dho.DaysOther);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysQuoteSent", DbType.UInt16, (ushort) dho.DaysQuoteSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysQuoteExpiring", DbType.UInt16, (ushort) dho.DaysQuoteExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysInvoiceSent", DbType.UInt16, (ushort) dho.DaysInvoiceSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysInvoiceDue", DbType.UInt16, (ushort) dho.DaysInvoiceDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCollectionLttr", DbType.UInt16, (ushort) dho.DaysCollectionLetter);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysReceipt", DbType.UInt16, (ushort) dho.DaysReceipt);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysPOSent", DbType.UInt16, (ushort) dho.DaysPurchaseOrderSent);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysPOExpiring", DbType.UInt16, (ushort) dho.DaysPurchaseOrderExpiring);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysBillDue", DbType.UInt16, (ushort) dho.DaysBillDue);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCheckToVendor", DbType.UInt16, (ushort) dho.DaysCheckToVendor);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysPaycheck", DbType.UInt16, (ushort) dho.DaysPaycheck);
            // The ship-by-date and customer-credit-memo options are added after the main Days
            // block, each as a Display, After, Create and Days group of four.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OrigOutOfStockWarn", DbType.Byte, dho.OriginalOutOfStockWarning);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OrganizationName", DbType.String, dho.OrganizationName);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyShipByDate", DbType.Byte, dho.DisplayShipByDate);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterShipByDate", DbType.Byte, dho.AfterShipByDate);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateShipByDate", DbType.Byte, dho.CreateShipByDate);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysShipByDate", DbType.UInt16, (ushort) dho.DaysShipBydate);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCustCreditMemo", DbType.Byte, dho.DisplayCustomerCreditMemo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCustCreditMemo", DbType.Byte, dho.AfterCustCreditMemo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateCustCreditMemo", DbType.Byte, dho.CreateCustomerCreditMemo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCustCreditMemo", DbType.UInt16, (ushort) dho.DaysCustCreditMemo);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IDNumber", DbType.String, dho.IDNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PTPartnerSecLevel", DbType.UInt16, (ushort) dho.ZenvatoPartnerSecurityLevel);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ByJournalByDateIndex", DbType.Int16, (short) dho.ByJournalByDateIndex);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AdditionalObsolDays", DbType.UInt16, (ushort) dho.AdditionalObsolDays);
            
            // Both GUID columns are bound through AddGuidParameter rather than the 16-byte binary
            // conversion used in AppendValueParameter.
            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
            // The new row stores one more than the in-memory revision; a DHO at revision 0 is
            // inserted with LastUpdateCounter 1. The in-memory number itself is not changed here.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
            // DBN is passed as a string with no explicit size, unlike AppendValueParameter, which
            // sets Size 20.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DBN", DbType.String, dho.DBN);
            // DBNGUIDKey is the last parameter added, matching its position at the end of the
            // update list.
            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":DBNGUIDKey", dho.DBNGUIdKey);
        }

        /// <summary>
        /// Adds the appropriate update parameters for the given <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDHO"/>.
        /// </summary>
        /// <param name="groupNumber">Group number used to create proper insert parameters.</param>
        /// <param name="baseDHO">The base instance of <see cref="Sage.SBD.ACS.Framework.DataAccess.EntityDHO"/> to add parameters for.</param>
        /// <param name="command">Command the parameters will be added to.</param>
        /// <param name="dbOperation">The operation context, such as the transaction, associated with this operation.</param>
        /// <param name="isReusingCmd">Indicates "isReusingCmd flag"; used to create unique parameter name when creating parameters.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base parameters come first, matching GetUpdateColumnsForGroup, which also puts
            // the base columns before its own, so the positional markers and parameters stay
            // aligned.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            GlobalOptionsDHO dho = (GlobalOptionsDHO) baseDHO;
            // Only group 0 adds parameters; other groups throw, but only after the base call above
            // has added its own.
            if (groupNumber == 0)
            {
                // The ? markers in GetUpdateColumnsForGroup are unnamed, so each parameter added
                // here is paired with a marker by its order. Inserting, removing or moving a line
                // here without the same change to that string shifts every later value into the
                // wrong column.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":JournalsFP", DbType.Byte, dho.ForcePrintJournals);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LedgerFP", DbType.Byte, dho.ForcePrintLedger);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":HistLedgerFP", DbType.Byte, dho.ForcePrintHistoricalLedger);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":W2FP", DbType.Byte, dho.ForcePrintW2);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Ten99FP", DbType.Byte, dho.ForcePrint1099);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":NoAutoDecimalConvrtd", DbType.Byte, dho.NoAutoDecimalConverted);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Converted", DbType.Byte, dho.Converted);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCallFrom", DbType.Byte, dho.DisplayCallFrom);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCallTo", DbType.Byte, dho.DisplayCallTo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyMeeting", DbType.Byte, dho.DisplayMeeting);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyLetterFrom", DbType.Byte, dho.DisplayLetterFrom);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyLetterTo", DbType.Byte, dho.DisplayLetterTo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyComment", DbType.Byte, dho.DisplayComment);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyOther", DbType.Byte, dho.DisplayOther);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyQuoteSent", DbType.Byte, dho.DisplayQuoteSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyQuoteExpiring", DbType.Byte, dho.DisplayQuoteExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyInvoiceSent", DbType.Byte, dho.DisplayInvoiceSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyInvoiceDue", DbType.Byte, dho.DisplayInvoiceDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCollectionLttr", DbType.Byte, dho.DisplayCollectionLetter);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyReceipt", DbType.Byte, dho.DisplayReceipt);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyPOSent", DbType.Byte, dho.DisplayPurchaseOrderSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyPOExpiring", DbType.Byte, dho.DisplayPurchaseOrderExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyBillDue", DbType.Byte, dho.DisplayBillDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCheckToVendor", DbType.Byte, dho.DisplayCheckToVendor);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyPaycheck", DbType.Byte, dho.DisplayPaycheck);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCallFrom", DbType.Byte, dho.AfterCallFrom);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCallTo", DbType.Byte, dho.AfterCallTo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterMeeting", DbType.Byte, dho.AfterMeeting);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterLetterFrom", DbType.Byte, dho.AfterLetterFrom);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterLetterTo", DbType.Byte, dho.AfterLetterTo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterComment", DbType.Byte, dho.AfterComment);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterOther", DbType.Byte, dho.AfterOther);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterQuoteSent", DbType.Byte, dho.AfterQuoteSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterQuoteExpiring", DbType.Byte, dho.AfterQuoteExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterInvoiceSent", DbType.Byte, dho.AfterInvoiceSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterInvoiceDue", DbType.Byte, dho.AfterInvoiceDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCollectionLttr", DbType.Byte, dho.AfterCollectionLetter);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterReceipt", DbType.Byte, dho.AfterReceipt);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterPOSent", DbType.Byte, dho.AfterPurchaseOrderSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterPOExpiring", DbType.Byte, dho.AfterPurchaseOrderExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterBillDue", DbType.Byte, dho.AfterBillDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCheckToVendor", DbType.Byte, dho.AfterCheckToVendor);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterPaycheck", DbType.Byte, dho.AfterPaycheck);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateQuoteSent", DbType.Byte, dho.CreateQuoteSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateQuoteExpiring", DbType.Byte, dho.CreateQuoteExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateInvoiceSent", DbType.Byte, dho.CreateInvoiceSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateInvoiceDue", DbType.Byte, dho.CreateInvoiceDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateCollectionLttr", DbType.Byte, dho.CreateCollectionLetter);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateReceipt", DbType.Byte, dho.CreateReceipt);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreatePOSent", DbType.Byte, dho.CreatePurchaseOrderSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreatePOExpiring", DbType.Byte, dho.CreatePurchaseOrderExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateBillDue", DbType.Byte, dho.CreateBillDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateCheckToVendor", DbType.Byte, dho.CreateCheckToVendor);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreatePaycheck", DbType.Byte, dho.CreatePaycheck);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Purge2ndYear", DbType.Byte, dho.Purge2ndYear);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":NoAutoDecimal", DbType.Byte, dho.NoAutoDecimal);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":UseExtraMargin", DbType.Byte, dho.UseExtraMargin);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldUseCompress", DbType.Byte, dho.OldUseCompress);
                // The point sizes fill markers 59 to 63 of this group's list.
                for (int index = 0; index < 5; ++index)
                {
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PointSizes{0}", index + 1), DbType.Int16, (short) dho.PointSize[index]);
                }
                
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RegistrationVersion", DbType.String, dho.RegistrationVersion);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RegistrationNumber", DbType.String, dho.RegistrationNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_RecChangeWarn", DbType.Byte, dho.StandardOptions.RecordChangedWarning);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_unused_char", DbType.Byte, (byte) dho.StandardOptions.Unused_char);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_UseExtraMrgn", DbType.Byte, dho.StandardOptions.UseExtraMargin);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_UseFast", DbType.Byte, dho.StandardOptions.UseFastFileOpen);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_ForceDraft", DbType.Byte, dho.StandardOptions.ForceDraft);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StdOpt_UnusedOptions", DbType.String, dho.StandardOptions.UnusedOptions);
                // The seventy font parameters fill markers 72 to 141; font index 0's Height is
                // marker 72, and font index 4's FaceName is marker 141.
                for (int index = 0; index < 5; ++index)
                {
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Height", index + 1), DbType.Int16, dho.Fonts[index].Height);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Width", index + 1), DbType.Int16, dho.Fonts[index].Width);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Escapement", index + 1), DbType.Int16, dho.Fonts[index].Escapement);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Orientation", index + 1), DbType.Int16, dho.Fonts[index].Orientation);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Weight", index + 1), DbType.Int16, dho.Fonts[index].Weight);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Italic", index + 1), DbType.Byte, dho.Fonts[index].Italic);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Underline", index + 1), DbType.Byte, dho.Fonts[index].Underline);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_StrikeOut", index + 1), DbType.Byte, dho.Fonts[index].StrikeOut);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_CharSet", index + 1), DbType.Byte, dho.Fonts[index].Charset);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_OutPrec", index + 1), DbType.Byte, dho.Fonts[index].OutPrecision);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_ClipPrec", index + 1), DbType.Byte, dho.Fonts[index].ClipPrecision);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_Quality", index + 1), DbType.Byte, dho.Fonts[index].Quality);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_PitchAndFmly", index + 1), DbType.Byte, dho.Fonts[index].PitchAndFamily);
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":StdFnt{0}_FaceName", index + 1), DbType.String, dho.Fonts[index].FaceName);
                }
                
                // Registered and UseCount fill markers 142 and 143, and the eighteen Days values
                // that follow fill 144 to 161.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Registered", DbType.Int16, (short) dho.Registered);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":UseCount", DbType.Int16, (short) dho.UseCount);
                // Each Days value is cast to ushort to match DbType.UInt16, the same as on the
                // insert path.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCallFrom", DbType.UInt16, (ushort) dho.DaysCallFrom);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCallTo", DbType.UInt16, (ushort) dho.DaysCallTo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysMeeting", DbType.UInt16, (ushort) dho.DaysMeeting);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysLetterFrom", DbType.UInt16, (ushort) dho.DaysLetterFrom);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysLetterTo", DbType.UInt16, (ushort) dho.DaysLetterTo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysComment", DbType.UInt16, (ushort) dho.DaysComment);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysOther", DbType.UInt16, (ushort) dho.DaysOther);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysQuoteSent", DbType.UInt16, (ushort) dho.DaysQuoteSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysQuoteExpiring", DbType.UInt16, (ushort) dho.DaysQuoteExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysInvoiceSent", DbType.UInt16, (ushort) dho.DaysInvoiceSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysInvoiceDue", DbType.UInt16, (ushort) dho.DaysInvoiceDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCollectionLttr", DbType.UInt16, (ushort) dho.DaysCollectionLetter);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysReceipt", DbType.UInt16, (ushort) dho.DaysReceipt);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysPOSent", DbType.UInt16, (ushort) dho.DaysPurchaseOrderSent);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysPOExpiring", DbType.UInt16, (ushort) dho.DaysPurchaseOrderExpiring);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysBillDue", DbType.UInt16, (ushort) dho.DaysBillDue);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCheckToVendor", DbType.UInt16, (ushort) dho.DaysCheckToVendor);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysPaycheck", DbType.UInt16, (ushort) dho.DaysPaycheck);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OrigOutOfStockWarn", DbType.Byte, dho.OriginalOutOfStockWarning);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OrganizationName", DbType.String, dho.OrganizationName);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyShipByDate", DbType.Byte, dho.DisplayShipByDate);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterShipByDate", DbType.Byte, dho.AfterShipByDate);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateShipByDate", DbType.Byte, dho.CreateShipByDate);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysShipByDate", DbType.UInt16, (ushort) dho.DaysShipBydate);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DspyCustCreditMemo", DbType.Byte, dho.DisplayCustomerCreditMemo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AfterCustCreditMemo", DbType.Byte, dho.AfterCustCreditMemo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CreateCustCreditMemo", DbType.Byte, dho.CreateCustomerCreditMemo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DaysCustCreditMemo", DbType.UInt16, (ushort) dho.DaysCustCreditMemo);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IDNumber", DbType.String, dho.IDNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PTPartnerSecLevel", DbType.UInt16, (ushort) dho.ZenvatoPartnerSecurityLevel);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ByJournalByDateIndex", DbType.Int16, (short) dho.ByJournalByDateIndex);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AdditionalObsolDays", DbType.UInt16, (ushort) dho.AdditionalObsolDays);
                
                // The update also rewrites the GUID key column from the DHO, at marker 176.
                parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
                // Unlike the insert path, the current revision is bound unchanged; the SQL text
                // adds one through "?+1". A DHO at revision 5 therefore stores 6, the same step
                // the insert path takes.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DBN", DbType.String, dho.DBN);
                parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":DBNGUIDKey", dho.DBNGUIdKey);
            }
            else
            {
                // Unsupported groups throw ApplicationException with the same message used by the
                // select and fill methods.
                throw new ApplicationException(string.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Get columns information that should be used for SQL update syntax; sans WHERE Clause.
        /// </summary>
        /// <param name="groupNumber">The group number to retrieve update columns for.</param>
        /// <returns>String containing columns and unnamed parameters, formatted for an update statement.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The base columns come first, the same order in which
            // AddUpdateCommandParametersForDHO adds the base parameters.
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            // A null or empty base list gets no separator; appending to a null string gives just
            // the appended text.
            if (columns != null && columns.Length > 0)
            {
                columns += ", ";
            }

            // Group 0 is the only group with update columns, matching the other group-based
            // methods.
            if (groupNumber == 0)
            {
                // Holds 179 assignments, one per column in the select list but in a different
                // order; the parameter order must follow this string, not the select list. The
                // revision assignment ?+1 increments the bound value inside the SQL, so the stored
                // counter is one more than the revision sent.
                columns +=
                    "\"JournalsFP\" = ?, \"LedgerFP\" = ?, \"HistLedgerFP\" = ?, \"W2FP\" = ?, "
                    + "\"Ten99FP\" = ?, \"NoAutoDecimalConvrtd\" = ?, \"Converted\" = ?, \"DspyCallFrom\" = ?, "
                    + "\"DspyCallTo\" = ?, \"DspyMeeting\" = ?, \"DspyLetterFrom\" = ?, \"DspyLetterTo\" = ?, "
                    + "\"DspyComment\" = ?, \"DspyOther\" = ?, \"DspyQuoteSent\" = ?, \"DspyQuoteExpiring\" = ?, "
                    + "\"DspyInvoiceSent\" = ?, \"DspyInvoiceDue\" = ?, \"DspyCollectionLttr\" = ?, \"DspyReceipt\" = ?, "
                    + "\"DspyPOSent\" = ?, \"DspyPOExpiring\" = ?, \"DspyBillDue\" = ?, \"DspyCheckToVendor\" = ?, "
                    + "\"DspyPaycheck\" = ?, \"AfterCallFrom\" = ?, \"AfterCallTo\" = ?, \"AfterMeeting\" = ?, "
                    + "\"AfterLetterFrom\" = ?, \"AfterLetterTo\" = ?, \"AfterComment\" = ?, \"AfterOther\" = ?, "
                    + "\"AfterQuoteSent\" = ?, \"AfterQuoteExpiring\" = ?, \"AfterInvoiceSent\" = ?, \"AfterInvoiceDue\" = ?, "
                    + "\"AfterCollectionLttr\" = ?, \"AfterReceipt\" = ?, \"AfterPOSent\" = ?, \"AfterPOExpiring\" = ?, "
                    + "\"AfterBillDue\" = ?, \"AfterCheckToVendor\" = ?, \"AfterPaycheck\" = ?, \"CreateQuoteSent\" = ?, "
                    + "\"CreateQuoteExpiring\" = ?, \"CreateInvoiceSent\" = ?, \"CreateInvoiceDue\" = ?, "
                    + "\"CreateCollectionLttr\" = ?, \"CreateReceipt\" = ?, \"CreatePOSent\" = ?, \"CreatePOExpiring\" = ?, "
                    + "\"CreateBillDue\" = ?, \"CreateCheckToVendor\" = ?, \"CreatePaycheck\" = ?, \"Purge2ndYear\" = ?, "
                    + "\"NoAutoDecimal\" = ?, \"UseExtraMargin\" = ?, \"OldUseCompress\" = ?, \"PointSizes1\" = ?, "
                    + "\"PointSizes2\" = ?, \"PointSizes3\" = ?, \"PointSizes4\" = ?, \"PointSizes5\" = ?, "
                    + "\"RegistrationVersion\" = ?, \"RegistrationNumber\" = ?, \"StdOpt_RecChangeWarn\" = ?, "
                    + "\"StdOpt_unused_char\" = ?, \"StdOpt_UseExtraMrgn\" = ?, \"StdOpt_UseFast\" = ?, "
                    + "\"StdOpt_ForceDraft\" = ?, \"StdOpt_UnusedOptions\" = ?, \"StdFnt1_Height\" = ?, "
                    + "\"StdFnt1_Width\" = ?, \"StdFnt1_Escapement\" = ?, \"StdFnt1_Orientation\" = ?, \"StdFnt1_Weight\" = ?, "
                    + "\"StdFnt1_Italic\" = ?, \"StdFnt1_Underline\" = ?, \"StdFnt1_StrikeOut\" = ?, \"StdFnt1_CharSet\" = ?, "
                    + "\"StdFnt1_OutPrec\" = ?, \"StdFnt1_ClipPrec\" = ?, \"StdFnt1_Quality\" = ?, "
                    + "\"StdFnt1_PitchAndFmly\" = ?, \"StdFnt1_FaceName\" = ?, \"StdFnt2_Height\" = ?, \"StdFnt2_Width\" = ?, "
                    + "\"StdFnt2_Escapement\" = ?, \"StdFnt2_Orientation\" = ?, \"StdFnt2_Weight\" = ?, "
                    + "\"StdFnt2_Italic\" = ?, \"StdFnt2_Underline\" = ?, \"StdFnt2_StrikeOut\" = ?, \"StdFnt2_CharSet\" = ?, "
                    + "\"StdFnt2_OutPrec\" = ?, \"StdFnt2_ClipPrec\" = ?, \"StdFnt2_Quality\" = ?, "
                    + "\"StdFnt2_PitchAndFmly\" = ?, \"StdFnt2_FaceName\" = ?, \"StdFnt3_Height\" = ?, \"StdFnt3_Width\" = ?, "
                    + "\"StdFnt3_Escapement\" = ?, \"StdFnt3_Orientation\" = ?, \"StdFnt3_Weight\" = ?, "
                    + "\"StdFnt3_Italic\" = ?, \"StdFnt3_Underline\" = ?, \"StdFnt3_StrikeOut\" = ?, \"StdFnt3_CharSet\" = ?, "
                    + "\"StdFnt3_OutPrec\" = ?, \"StdFnt3_ClipPrec\" = ?, \"StdFnt3_Quality\" = ?, "
                    + "\"StdFnt3_PitchAndFmly\" = ?, \"StdFnt3_FaceName\" = ?, \"StdFnt4_Height\" = ?, \"StdFnt4_Width\" = ?, "
                    + "\"StdFnt4_Escapement\" = ?, \"StdFnt4_Orientation\" = ?, \"StdFnt4_Weight\" = ?, "
                    + "\"StdFnt4_Italic\" = ?, \"StdFnt4_Underline\" = ?, \"StdFnt4_StrikeOut\" = ?, \"StdFnt4_CharSet\" = ?, "
                    + "\"StdFnt4_OutPrec\" = ?, \"StdFnt4_ClipPrec\" = ?, \"StdFnt4_Quality\" = ?, "
                    + "\"StdFnt4_PitchAndFmly\" = ?, \"StdFnt4_FaceName\" = ?, \"StdFnt5_Height\" = ?, \"StdFnt5_Width\" = ?, "
                    + "\"StdFnt5_Escapement\" = ?, \"StdFnt5_Orientation\" = ?, \"StdFnt5_Weight\" = ?, "
                    + "\"StdFnt5_Italic\" = ?, \"StdFnt5_Underline\" = ?, \"StdFnt5_StrikeOut\" = ?, \"StdFnt5_CharSet\" = ?, "
                    + "\"StdFnt5_OutPrec\" = ?, \"StdFnt5_ClipPrec\" = ?, \"StdFnt5_Quality\" = ?, "
                    + "\"StdFnt5_PitchAndFmly\" = ?, \"StdFnt5_FaceName\" = ?, \"Registered\" = ?, \"UseCount\" = ?, "
                    + "\"DaysCallFrom\" = ?, \"DaysCallTo\" = ?, \"DaysMeeting\" = ?, \"DaysLetterFrom\" = ?, "
                    + "\"DaysLetterTo\" = ?, \"DaysComment\" = ?, \"DaysOther\" = ?, \"DaysQuoteSent\" = ?, "
                    + "\"DaysQuoteExpiring\" = ?, \"DaysInvoiceSent\" = ?, \"DaysInvoiceDue\" = ?, \"DaysCollectionLttr\" = ?, "
                    + "\"DaysReceipt\" = ?, \"DaysPOSent\" = ?, \"DaysPOExpiring\" = ?, \"DaysBillDue\" = ?, "
                    + "\"DaysCheckToVendor\" = ?, \"DaysPaycheck\" = ?, \"OrigOutOfStockWarn\" = ?, "
                    + "\"OrganizationName\" = ?, \"DspyShipByDate\" = ?, \"AfterShipByDate\" = ?, \"CreateShipByDate\" = ?, "
                    + "\"DaysShipByDate\" = ?, \"DspyCustCreditMemo\" = ?, \"AfterCustCreditMemo\" = ?, "
                    + "\"CreateCustCreditMemo\" = ?, \"DaysCustCreditMemo\" = ?, \"IDNumber\" = ?, \"PTPartnerSecLevel\" = ?, "
                    + "\"ByJournalByDateIndex\" = ?, \"AdditionalObsolDays\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1, "
                    + "\"DBN\" = ?, \"DBNGUIDKey\" = ?";
            }
            else
            {
                // Other groups throw ApplicationException, so only group 0 ever produces an update
                // statement.
                throw new ApplicationException(string.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            // Returns the SET portion only; as the summary says, the WHERE clause is not part of
            // this string.
            return columns;
        }

        /// <summary>
        /// Get String that should be used for SQL WHERE clause; without the word WHERE in it.
        /// </summary>
        /// <returns>String containing filters for SQL query WHERE clause.</returns>
        protected override string GetWhereClause()
        {
            // Starts from the base class's clause, which may be null, empty or a real condition.
            string where = base.GetWhereClause();

            // This literal is a separate copy of WhereFilter's value; editing one does not change
            // the other.
            string filter = "1 = 1";
            // With no base clause the result is just the filter. Otherwise both parts are wrapped
            // in parentheses so an OR in the base clause cannot bind with the AND; for example a
            // base clause "A = 1" gives "(A = 1) AND (1 = 1)".
            if (where == null || where.Length == 0)
            {
                where = filter;
            }
            else
            {
                where = string.Format("({0}) AND ({1})", where, filter);
            }

            // Since 1 = 1 is always true, the combined clause selects the same rows as the base
            // clause alone.
            return where;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the Zenvato internal only instance of
        /// <see cref="Sage.Zenvato.DataAccess.GlobalOptionsDLO"/>
        /// for External consumption.
        /// </summary>
        public static GlobalOptionsDLO Instance
        {
            // Creates the object on first use and hands back the same object on every later call.
            get
            {
                // This first check skips the lock once the instance exists, so later calls take no
                // lock at all.
                if (s_DLO == null)
                {
                    // Only one thread at a time can enter the creating block, so two threads
                    // arriving together cannot both construct an instance.
                    lock (s_syncRoot)
                    {
                        // The second check is needed because another thread may have created the
                        // instance while this one waited for the lock; without it a second object
                        // would replace the first.
                        if (s_DLO == null)
                        {
                            // Calls the protected constructor, which code outside this class
                            // hierarchy cannot reach, so this is the place where outside callers
                            // get an instance.
                            s_DLO = new GlobalOptionsDLO();
                        }
                    }
                }

                // Returns the shared instance; after the first successful call it is never null.
                return s_DLO;
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Marked volatile so a thread that reads the field outside the lock sees the reference
        /// written inside the lock by another thread. It starts as null until the first Instance
        /// call.
        /// </summary>
        private static volatile GlobalOptionsDLO s_DLO = null;
        /// <summary>
        /// A private object used only as the lock target in Instance; code outside this class
        /// cannot lock on it.
        /// </summary>
        private static object s_syncRoot = new object();

        #endregion
    }
}
