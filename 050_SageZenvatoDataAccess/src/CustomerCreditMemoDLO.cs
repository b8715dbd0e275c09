/*
 * Maps customer credit memo records between database rows and CustomerCreditMemoDHO objects,
 * building on the load and save flow inherited from SalesInvoiceDLO and narrowing the rows it
 * reads with its own journal filter. Callers reach one shared instance through Instance. The base
 * class calls the overrides here to turn property enums and property-name strings into column
 * names, to build typed command parameters from a DHO, to pick key columns and rebuild keys from a
 * reader row, and to fill loaded DHOs. The key column order in LookupKeyColumnNames must match the
 * reader ordinals that GetKeyFromReader uses. DeleteChildrenOf collects the PostOrder values of
 * the parent rows and passes them to the detail DLO, which deletes the matching detail records.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Inherits its statements and fill logic from SalesInvoiceDLO and overrides the mapping hooks
    /// with CustomerCreditMemoProperty values. WhereFilter compares JrnlKey_Journal with
    /// (ushort)JournalType.Sales and JrnlTypeEx with 2, and both column names come from
    /// ColumnNameFromEnum, so renaming either column there changes the filter too.
    /// </summary>
    public class CustomerCreditMemoDLO : SalesInvoiceDLO
    {
        //Filter to only load CustomerCredit Memos
        protected override string WhereFilter => string.Format("\"{0}\" = {1} AND \"{2}\" = {3}",
                        ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JournalKey_Journal),
                        (ushort)JournalType.Sales,
                        ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JrnlTypeEx),
                        2u);

        //Backdoor to constructor to disable singleton enforcement
        protected CustomerCreditMemoDLO()
        {
        }

        /// <summary>
        /// Creates the single shared instance the first time it is read. The outer null test lets
        /// every later call return without taking the lock. The inner test is needed because two
        /// threads can both see null, and then one of them waits on s_syncRoot while the other
        /// builds the instance. s_DLO is declared volatile, so the unlocked outer read observes the
        /// assignment made inside the lock.
        /// </summary>
        public static CustomerCreditMemoDLO Instance
        {
            get
            {
                //Double-checked locking
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        // Checked again under the lock because another thread may have assigned
                        // s_DLO between the outer test and acquiring s_syncRoot. Without this
                        // second test, that thread's instance would be replaced.
                        if (s_DLO == null)
                        {
                            // Uses the protected constructor. Code that creates instances
                            // directly, including subclasses, gets objects that are separate from
                            // the one Instance returns.
                            s_DLO = new CustomerCreditMemoDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }


        /// <summary>
        /// Supplies the empty object that the base class fills when loading. AppendValueParameter
        /// and FillDHOFromReader both cast their EntityDHO argument to CustomerCreditMemoDHO, so
        /// objects of any other type make those casts throw InvalidCastException.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new CustomerCreditMemoDHO();
        }

        /// <summary>
        /// Returns the database column for a CustomerCreditMemoProperty value. Most members map to
        /// a column of the same name, but several are abbreviated or prefixed, for example
        /// GLAccountNumber gives "GLAcntNumber" and Name gives "TrxName". A value with no case
        /// leaves columnName null. WhereFilter, LookupKeyColumnNames and DeleteChildrenOf build SQL
        /// from the result, so the properties they use must keep a case here.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            // The Enum argument is cast to CustomerCreditMemoProperty before matching, so callers
            // are expected to pass members of that enum.
            switch ((PropertyEnums.CustomerCreditMemoProperty)value)
            {
                case PropertyEnums.CustomerCreditMemoProperty.GLAccountNumber:
                    // The same column spellings appear in ColumnNameFromProperty. Changing a
                    // column here without changing it there makes the two lookups return different
                    // columns for one field.
                    columnName = "GLAcntNumber";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.IsBeginningBalance:
                    columnName = "IsBegBal";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalGUID:
                    columnName = "JournalGUID";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Journal:
                    columnName = "JrnlKey_Journal";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Partner:
                    columnName = "JrnlKey_Partner";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Period:
                    // Period is stored in the abbreviated column "JrnlKey_Per", unlike the other
                    // four journal key parts, which keep their full suffixes.
                    columnName = "JrnlKey_Per";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Shadow:
                    columnName = "JrnlKey_Shadow";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_TrxNumber:
                    columnName = "JrnlKey_TrxNumber";
                    break;
                // TransactionDate, Module and CustomerVendorId hold the three parts of the DHO's
                // LedgerKey. AppendValueParameter reads them from LedgerKey.Date, LedgerKey.Module
                // and LedgerKey.RecordNumber.
                case PropertyEnums.CustomerCreditMemoProperty.TransactionDate:
                    columnName = "TransactionDate";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Module:
                    columnName = "Module";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CustomerVendorId:
                    columnName = "CustVendId";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.MainAmount:
                    columnName = "MainAmount";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.RecurNumber:
                    columnName = "RecurNumber";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Recurr2:
                    columnName = "Recurr2";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Reference:
                    columnName = "Reference";
                    break;
                // The LastUpdateCounter column carries the DHO's Revision value, as bound in
                // AppendValueParameter.
                case PropertyEnums.CustomerCreditMemoProperty.LastUpdateCounter:
                    columnName = "LastUpdateCounter";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.SalesTaxCode:
                    columnName = "SalesTaxCode";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.TrxIsPosted:
                    columnName = "TrxIsPosted";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.TrxVoidedBy:
                    columnName = "TrxVoidedBy";
                    break;
                // The LastPostedAt column carries the DHO's LastSavedAt value, bound as DateTime
                // rather than Date.
                case PropertyEnums.CustomerCreditMemoProperty.LastPostedAt:
                    columnName = "LastPostedAt";
                    break;
                // JrnlTypeEx holds the DHO's ExtendedType. WhereFilter requires it to equal 2 for
                // a row to load through this class.
                case PropertyEnums.CustomerCreditMemoProperty.JrnlTypeEx:
                    columnName = "JrnlTypeEx";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalEx:
                    columnName = "JournalEx";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Description:
                    columnName = "Description";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.AmountPaid:
                    columnName = "AmountPaid";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.AppName:
                    columnName = "AppName";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Comment2:
                    columnName = "Comment2";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CompletedDate:
                    columnName = "CompletedDate";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CustomerInvoiceNo:
                    columnName = "CustomerInvoiceNo";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CustomerSONo:
                    columnName = "CustomerSONo";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DiscountAmount:
                    columnName = "DiscountAmount";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DiscountDate:
                    columnName = "DiscountDate";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DropShipRecordNumber:
                    columnName = "DropShipRecordNumber";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.HasPartner:
                    columnName = "HasPartner";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.INV_POSOOrderNumber:
                    columnName = "INV_POSOOrderNumber";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.IsDropShip:
                    columnName = "IsDropShip";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.LastActivityDate:
                    columnName = "LastActivityDate";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.LastUsedDistributionNumber:
                    // The column drops "ribution" from the member name. ColumnNameFromProperty
                    // reaches the same column through the DHO property spelling
                    // "LastUsedDistNumber".
                    columnName = "LastUsedDistNumber";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Name:
                    // Name through Country are the main address parts and map to columns with a
                    // "Trx" prefix, for example City gives "TrxCity". Zip becomes the upper-case
                    // "TrxZIP".
                    columnName = "TrxName";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Address1:
                    columnName = "TrxAddress1";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Address2:
                    columnName = "TrxAddress2";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.City:
                    columnName = "TrxCity";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.State:
                    columnName = "TrxState";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Zip:
                    columnName = "TrxZIP";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Country:
                    columnName = "TrxCountry";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.PrintCommentAtEnd:
                    columnName = "PrintCommentAtEnd";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.PurchOrder:
                    columnName = "PurchOrder";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipByDate:
                    columnName = "ShipByDate";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipDate:
                    columnName = "ShipDate";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Name:
                    // The ShipTo_ members map to columns that drop the underscore, for example
                    // ShipTo_Zip gives "ShipToZIP".
                    columnName = "ShipToName";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Address1:
                    columnName = "ShipToAddress1";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Address2:
                    columnName = "ShipToAddress2";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_City:
                    columnName = "ShipToCity";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_State:
                    columnName = "ShipToState";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Zip:
                    columnName = "ShipToZIP";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Country:
                    columnName = "ShipToCountry";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipVia:
                    columnName = "ShipVia";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.TermsDescription:
                    columnName = "TermsDescription";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DateDue:
                    columnName = "DateDue";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.AmountDue:
                    columnName = "AmountDue";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Comment:
                    columnName = "Comment";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Comment3:
                    columnName = "Comment3";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.EmpRecordNumber:
                    columnName = "EmpRecordNumber";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.QuoteIDForSales:
                    columnName = "QuoteIDForSales";
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ReturnAuthorization:
                    columnName = "ReturnAuthorization";
                    break;
            }
            // The result is null whenever no case matched.
            return columnName;
        }

        /// <summary>
        /// Performs the same column lookup, keyed by the DHO property path as a string rather than
        /// by enum. For example, "LedgerKey_Date" gives "TransactionDate", "Revision" gives
        /// "LastUpdateCounter" and "MainAddress_City" gives "TrxCity". The switch compares strings
        /// exactly, including case, so a key must use the DHO's own spelling, as with
        /// "Discountdate". Any name without a case returns null.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            switch (propertyName)
            {
                // Some keys are already the column name, such as GLAcntNumber, IsBegBal and
                // LastUsedDistNumber. These are the spellings of the DHO properties that
                // AppendValueParameter reads.
                case "GLAcntNumber":
                    columnName = "GLAcntNumber";
                    break;
                case "IsBegBal":
                    columnName = "IsBegBal";
                    break;
                case "JournalGUID":
                    columnName = "JournalGUID";
                    break;
                case "JournalKey_Journal":
                    columnName = "JrnlKey_Journal";
                    break;
                case "JournalKey_Partner":
                    columnName = "JrnlKey_Partner";
                    break;
                case "JournalKey_Period":
                    columnName = "JrnlKey_Per";
                    break;
                case "JournalKey_Shadow":
                    columnName = "JrnlKey_Shadow";
                    break;
                case "JournalKey_TrxNumber":
                    columnName = "JrnlKey_TrxNumber";
                    break;
                // The three LedgerKey parts map to the columns that ColumnNameFromEnum gives for
                // TransactionDate, Module and CustomerVendorId.
                case "LedgerKey_Date":
                    columnName = "TransactionDate";
                    break;
                case "LedgerKey_Module":
                    columnName = "Module";
                    break;
                case "LedgerKey_RecordNumber":
                    columnName = "CustVendId";
                    break;
                case "MainAmount":
                    columnName = "MainAmount";
                    break;
                case "PostOrder":
                    columnName = "PostOrder";
                    break;
                case "RecurNumber":
                    columnName = "RecurNumber";
                    break;
                case "Recurr2":
                    columnName = "Recurr2";
                    break;
                case "Reference":
                    columnName = "Reference";
                    break;
                // The DHO's Revision property is stored in LastUpdateCounter, the same column as
                // the LastUpdateCounter enum member.
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
                case "SalesTaxCode":
                    columnName = "SalesTaxCode";
                    break;
                case "TrxIsPosted":
                    columnName = "TrxIsPosted";
                    break;
                case "TrxVoidedBy":
                    columnName = "TrxVoidedBy";
                    break;
                // The DHO property LastSavedAt is stored in the LastPostedAt column.
                case "LastSavedAt":
                    columnName = "LastPostedAt";
                    break;
                // ExtendedType is stored in JrnlTypeEx, the column that WhereFilter tests.
                case "ExtendedType":
                    columnName = "JrnlTypeEx";
                    break;
                case "JournalEx":
                    columnName = "JournalEx";
                    break;
                case "Description":
                    columnName = "Description";
                    break;
                case "AmountPaid":
                    columnName = "AmountPaid";
                    break;
                case "AppName":
                    columnName = "AppName";
                    break;
                case "Comment2":
                    columnName = "Comment2";
                    break;
                case "CompletedDate":
                    columnName = "CompletedDate";
                    break;
                case "CustomerInvoiceNo":
                    columnName = "CustomerInvoiceNo";
                    break;
                case "CustomerSONo":
                    columnName = "CustomerSONo";
                    break;
                case "DiscountAmount":
                    columnName = "DiscountAmount";
                    break;
                case "Discountdate":
                    columnName = "DiscountDate";
                    break;
                case "DropShipRecordNumber":
                    columnName = "DropShipRecordNumber";
                    break;
                case "HasPartner":
                    columnName = "HasPartner";
                    break;
                case "INV_POSOOrderNumber":
                    columnName = "INV_POSOOrderNumber";
                    break;
                case "IsDropShip":
                    columnName = "IsDropShip";
                    break;
                case "LastActivityDate":
                    columnName = "LastActivityDate";
                    break;
                case "LastUsedDistNumber":
                    columnName = "LastUsedDistNumber";
                    break;
                // Each MainAddress_ path maps to its Trx-prefixed column, matching the Name
                // through Country cases of ColumnNameFromEnum.
                case "MainAddress_Name":
                    columnName = "TrxName";
                    break;
                case "MainAddress_Address1":
                    columnName = "TrxAddress1";
                    break;
                case "MainAddress_Address2":
                    columnName = "TrxAddress2";
                    break;
                case "MainAddress_City":
                    columnName = "TrxCity";
                    break;
                case "MainAddress_State":
                    columnName = "TrxState";
                    break;
                case "MainAddress_Zip":
                    columnName = "TrxZIP";
                    break;
                case "MainAddress_Country":
                    columnName = "TrxCountry";
                    break;
                case "PrintCommentAtEnd":
                    columnName = "PrintCommentAtEnd";
                    break;
                case "PurchOrder":
                    columnName = "PurchOrder";
                    break;
                case "ShipByDate":
                    columnName = "ShipByDate";
                    break;
                case "ShipDate":
                    columnName = "ShipDate";
                    break;
                case "ShipTo_Name":
                    columnName = "ShipToName";
                    break;
                case "ShipTo_Address1":
                    columnName = "ShipToAddress1";
                    break;
                case "ShipTo_Address2":
                    columnName = "ShipToAddress2";
                    break;
                case "ShipTo_City":
                    columnName = "ShipToCity";
                    break;
                case "ShipTo_State":
                    columnName = "ShipToState";
                    break;
                case "ShipTo_Zip":
                    columnName = "ShipToZIP";
                    break;
                case "ShipTo_Country":
                    columnName = "ShipToCountry";
                    break;
                case "ShipVia":
                    columnName = "ShipVia";
                    break;
                case "TermsDescription":
                    columnName = "TermsDescription";
                    break;
                case "DateDue":
                    columnName = "DateDue";
                    break;
                case "AmountDue":
                    columnName = "AmountDue";
                    break;
                case "Comment":
                    columnName = "Comment";
                    break;
                case "Comment3":
                    columnName = "Comment3";
                    break;
                case "EmpRecordNumber":
                    columnName = "EmpRecordNumber";
                    break;
                case "QuoteIDForSales":
                    columnName = "QuoteIDForSales";
                    break;
                case "ReturnAuthorization":
                    columnName = "ReturnAuthorization";
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// Builds one typed parameter holding the DHO's current value for the property in
        /// sortOrder.Property. It sets the DbType and, for strings and decimals, the size or the
        /// precision and scale, then names the parameter, adds it to command and returns it. The
        /// dho must be a CustomerCreditMemoDHO or the first cast throws. A property with no case
        /// throws InvalidCastException from the default branch.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The cast runs before CreateParameter, so a DHO of the wrong type fails before
            // anything is created.
            CustomerCreditMemoDHO creditMemoDHO = (CustomerCreditMemoDHO)dho;
            // Get new parameter
            IDbDataParameter value = command.CreateParameter();
            // Get the value of the specified property
            switch ((PropertyEnums.CustomerCreditMemoProperty)sortOrder.Property)
            {
                case PropertyEnums.CustomerCreditMemoProperty.GLAccountNumber:
                    value.Value = creditMemoDHO.GLAcntNumber;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.IsBeginningBalance:
                    value.Value = creditMemoDHO.IsBegBal;
                    value.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalGUID:
                    // The GUID value is sent as its 16 bytes (Binary, size 16), as AddGuidParameter
                    // stores it.
                    value.Value = creditMemoDHO.JournalGUID.ToByteArray();
                    // Binary with Size 16 matches the length that Guid.ToByteArray always returns.
                    value.DbType = DbType.Binary;
                    value.Size = 16;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Journal:
                    value.Value = creditMemoDHO.JournalKey.Journal;
                    // The journal part is bound as UInt16, the same width WhereFilter uses when it
                    // casts JournalType.Sales to ushort.
                    value.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Partner:
                    value.Value = creditMemoDHO.JournalKey.Partner;
                    value.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Period:
                    value.Value = creditMemoDHO.JournalKey.Period;
                    value.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_Shadow:
                    value.Value = creditMemoDHO.JournalKey.Shadow;
                    value.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalKey_TrxNumber:
                    value.Value = creditMemoDHO.JournalKey.TrxNumber;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.TransactionDate:
                    // TransactionDate is bound from LedgerKey.Date with DbType.Date, as are
                    // CompletedDate, DiscountDate, LastActivityDate, ShipByDate, ShipDate and
                    // DateDue below.
                    value.Value = creditMemoDHO.LedgerKey.Date;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Module:
                    value.Value = creditMemoDHO.LedgerKey.Module;
                    value.DbType = DbType.String;
                    // Module is a one-character string parameter taken from LedgerKey.Module.
                    value.Size = 1;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CustomerVendorId:
                    // CustomerVendorId is bound from LedgerKey.RecordNumber as UInt32.
                    value.Value = creditMemoDHO.LedgerKey.RecordNumber;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.MainAmount:
                    value.Value = creditMemoDHO.MainAmount;
                    value.DbType = DbType.Decimal;
                    // MainAmount, AmountPaid and DiscountAmount all use precision 39 and scale 19.
                    // Keep the three cases in step if the column definition changes.
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.PostOrder:
                    value.Value = creditMemoDHO.PostOrder;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.RecurNumber:
                    value.Value = creditMemoDHO.RecurNumber;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Recurr2:
                    value.Value = creditMemoDHO.Recurr2;
                    value.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Reference:
                    value.Value = creditMemoDHO.Reference;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.LastUpdateCounter:
                    // The LastUpdateCounter property is bound from the DHO's Revision value.
                    value.Value = creditMemoDHO.Revision;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.SalesTaxCode:
                    value.Value = creditMemoDHO.SalesTaxCode;
                    value.DbType = DbType.String;
                    value.Size = 8;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.TrxIsPosted:
                    value.Value = creditMemoDHO.TrxIsPosted;
                    value.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.TrxVoidedBy:
                    value.Value = creditMemoDHO.TrxVoidedBy;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.LastPostedAt:
                    // The LastPostedAt property takes its value from LastSavedAt and, unlike the
                    // date fields, keeps the time part through DbType.DateTime.
                    value.Value = creditMemoDHO.LastSavedAt;
                    value.DbType = DbType.DateTime;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JrnlTypeEx:
                    // JrnlTypeEx is bound from ExtendedType as UInt32.
                    value.Value = creditMemoDHO.ExtendedType;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.JournalEx:
                    value.Value = creditMemoDHO.JournalEx;
                    value.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Description:
                    value.Value = creditMemoDHO.Description;
                    value.DbType = DbType.String;
                    value.Size = 30;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.AmountPaid:
                    value.Value = creditMemoDHO.AmountPaid;
                    value.DbType = DbType.Decimal;
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.AppName:
                    value.Value = creditMemoDHO.AppName;
                    value.DbType = DbType.String;
                    value.Size = 14;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Comment2:
                    value.Value = creditMemoDHO.Comment2;
                    value.DbType = DbType.String;
                    value.Size = 2000;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CompletedDate:
                    value.Value = creditMemoDHO.CompletedDate;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CustomerInvoiceNo:
                    value.Value = creditMemoDHO.CustomerInvoiceNo;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.CustomerSONo:
                    value.Value = creditMemoDHO.CustomerSONo;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DiscountAmount:
                    value.Value = creditMemoDHO.DiscountAmount;
                    value.DbType = DbType.Decimal;
                    value.Precision = 39;
                    value.Scale = 19;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DiscountDate:
                    // The DHO property is spelled Discountdate, the same spelling
                    // ColumnNameFromProperty uses as its key.
                    value.Value = creditMemoDHO.Discountdate;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DropShipRecordNumber:
                    value.Value = creditMemoDHO.DropShipRecordNumber;
                    value.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.HasPartner:
                    value.Value = creditMemoDHO.HasPartner;
                    value.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.INV_POSOOrderNumber:
                    value.Value = creditMemoDHO.INV_POSOOrderNumber;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.IsDropShip:
                    value.Value = creditMemoDHO.IsDropShip;
                    value.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.LastActivityDate:
                    value.Value = creditMemoDHO.LastActivityDate;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.LastUsedDistributionNumber:
                    value.Value = creditMemoDHO.LastUsedDistNumber;
                    value.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Name:
                    // Name through Country read from MainAddress, and ShipTo_Name through
                    // ShipTo_Country below read from ShipTo. Both use the same sizes: 39 for the
                    // name, 50 for each address line, 20 for the city, 2 for the state, 12 for the
                    // zip and 15 for the country.
                    value.Value = creditMemoDHO.MainAddress.Name;
                    value.DbType = DbType.String;
                    value.Size = 39;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Address1:
                    value.Value = creditMemoDHO.MainAddress.Address1;
                    value.DbType = DbType.String;
                    value.Size = 50;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Address2:
                    value.Value = creditMemoDHO.MainAddress.Address2;
                    value.DbType = DbType.String;
                    value.Size = 50;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.City:
                    value.Value = creditMemoDHO.MainAddress.City;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.State:
                    value.Value = creditMemoDHO.MainAddress.State;
                    value.DbType = DbType.String;
                    value.Size = 2;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Zip:
                    value.Value = creditMemoDHO.MainAddress.Zip;
                    value.DbType = DbType.String;
                    value.Size = 12;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Country:
                    value.Value = creditMemoDHO.MainAddress.Country;
                    value.DbType = DbType.String;
                    value.Size = 15;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.PrintCommentAtEnd:
                    value.Value = creditMemoDHO.PrintCommentAtEnd;
                    value.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.PurchOrder:
                    value.Value = creditMemoDHO.PurchOrder;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipByDate:
                    value.Value = creditMemoDHO.ShipByDate;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipDate:
                    value.Value = creditMemoDHO.ShipDate;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Name:
                    value.Value = creditMemoDHO.ShipTo.Name;
                    value.DbType = DbType.String;
                    value.Size = 39;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Address1:
                    value.Value = creditMemoDHO.ShipTo.Address1;
                    value.DbType = DbType.String;
                    value.Size = 50;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Address2:
                    value.Value = creditMemoDHO.ShipTo.Address2;
                    value.DbType = DbType.String;
                    value.Size = 50;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_City:
                    value.Value = creditMemoDHO.ShipTo.City;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_State:
                    value.Value = creditMemoDHO.ShipTo.State;
                    value.DbType = DbType.String;
                    value.Size = 2;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Zip:
                    value.Value = creditMemoDHO.ShipTo.Zip;
                    value.DbType = DbType.String;
                    value.Size = 12;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipTo_Country:
                    value.Value = creditMemoDHO.ShipTo.Country;
                    value.DbType = DbType.String;
                    value.Size = 15;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ShipVia:
                    value.Value = creditMemoDHO.ShipVia;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.TermsDescription:
                    value.Value = creditMemoDHO.TermsDescription;
                    value.DbType = DbType.String;
                    value.Size = 39;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.DateDue:
                    value.Value = creditMemoDHO.DateDue;
                    value.DbType = DbType.Date;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Comment:
                    value.Value = creditMemoDHO.Comment;
                    value.DbType = DbType.String;
                    value.Size = 2000;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.Comment3:
                    value.Value = creditMemoDHO.Comment3;
                    value.DbType = DbType.String;
                    // The size is written as 40 * 4, which evaluates to 160.
                    value.Size = 40 * 4;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.EmpRecordNumber:
                    value.Value = creditMemoDHO.EmpRecordNumber;
                    value.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.QuoteIDForSales:
                    value.Value = creditMemoDHO.QuoteIDForSales;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                case PropertyEnums.CustomerCreditMemoProperty.ReturnAuthorization:
                    value.Value = creditMemoDHO.ReturnAuthorization;
                    value.DbType = DbType.String;
                    value.Size = 20;
                    break;
                default:
                    // The exception type here is InvalidCastException, even though the failure is
                    // an unmatched property rather than a failed cast.
                    throw new InvalidCastException("Unknown property given.");
            }
            // Finish-up
            value.ParameterName = parameterName;
            // The parameter joins command only after the switch succeeds, so a throwing case
            // leaves the command's parameter list as it was.
            command.Parameters.Add(value);
            return value;

        }

        #region LookupKeyColumnNames

        /// <summary>
        /// Chooses the columns that a key is matched against. The five-part journal key maps to
        /// Shadow, Journal, Period, TrxNumber and Partner in that order, and GetKeyFromReader reads
        /// those columns back as ordinals 0 to 4. KeyInfo&lt;int&gt; maps to PostOrder and
        /// KeyInfo&lt;Guid&gt; maps to JournalGUID. Any other key type is logged and rejected with
        /// ArgumentException. Each name comes from ColumnNameFromEnum, so the columns follow any
        /// renaming there.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columnNames = null;
            // The test matches only this exact set of type arguments. A KeyInfo with different
            // arguments falls through to the error branch.
            if (key is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                columnNames = new string[] 
                {
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JournalKey_Shadow),
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JournalKey_Journal),
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JournalKey_Period),
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JournalKey_TrxNumber),
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JournalKey_Partner)
                };
            }
            else if (key is KeyInfo<int>)
            {
                columnNames = new string[] 
                { 
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.PostOrder)  
                };
            }
            else if (key is KeyInfo<Guid>)
            {
                columnNames = new string[] { 
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.JournalGUID)  
                };
            }
            else
            {
                // The error is logged under the Database category before the throw, so the
                // rejected key leaves a record even if the caller catches the exception.
                Log.Error(LogFile.LogCategory.Database, "Bad key type given for CustomerCreditMemo");
                throw new ArgumentException("Unknown key type", "key");
            }
            return columnNames;
        }

        #endregion

        #region ObtainKeyFromReader

        /// <summary>
        /// Rebuilds a key from the current reader row. For the five-part journal key, Shadow and
        /// Partner are read as bytes and widened to UInt16, Journal is read as UInt16 and cast to
        /// JournalType, Period is read as UInt16 and widened to UInt32, and TrxNumber is read as
        /// UInt32. These ordinals assume the row lists the key columns first, in
        /// LookupKeyColumnNames order. All other key types are handled by the base class.
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;
            if (keyInfoType is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                UInt16 shadow = EntityDLO.GetByte(reader, 0);
                JournalType journal = (JournalType)EntityDLO.GetUInt16(reader, 1);
                // The column is read as UInt16, matching the UInt16 parameter in
                // AppendValueParameter, but stored in a UInt32 key slot. For example, a stored 12
                // becomes 12u.
                UInt32 period = EntityDLO.GetUInt16(reader, 2);
                UInt32 trxNumber = EntityDLO.GetUInt32(reader, 3);
                UInt16 partner = EntityDLO.GetByte(reader, 4);
                key = new KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>(
                    shadow, journal, period, trxNumber, partner);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }

        #endregion

        #region FillDHOFromReader

        /// <summary>
        /// Lets the base class read its columns first, starting at currentColumn, which it advances
        /// by ref. Then it handles the group. For group 0 it sets IsUnchanged after the base has
        /// finished assigning values. Any other group throws ApplicationException, but only after
        /// the base read has already run and moved currentColumn.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            CustomerCreditMemoDHO dho = (CustomerCreditMemoDHO)baseDHO;
            if (groupNumber == 0)
            {
                dho.IsUnchanged = true;
            }
            else
            {
                // The message names the runtime class, for example "Group 1 is not supported by
                // CustomerCreditMemoDLO.", so a subclass reports its own name.
                throw new ApplicationException(
                    string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        #endregion

        #region SelectFieldsForGroup

        /// <summary>
        /// Specify which fields from completely-fetched journal
        /// should be retrieved during a fetch operation.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Returns the base field list unchanged for every group. FillDHOFromReader still
            // accepts only group 0.
            string fields = base.SelectFieldsForGroup(groupNumber);
            return fields;
        }

        #endregion

        #region AddInsertCommandParametersForDHO

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Adds no parameters of its own for inserts; the base class supplies all of them.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
        }

        #endregion

        #region AddUpdateCommandParametersForDHO

        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Update parameters for every group come entirely from the base class.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
        }

        #endregion

        #region GetUpdateColumnsForGroup

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The update column list is the base list with nothing added, so the fields written
            // match those of SalesInvoiceDLO.
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            return columns;
        }

        #endregion

        #region DeleteChildrenOf

        /// <summary>
        /// Delete the detail records linked to the specified parent records.
        /// </summary>
        /// <param name="parentKeys">The list of parent journal keys to search on</param>
        /// <param name="dbOperation">The database operation currently being executed</param>
        /// <returns>The total number of records deleted</returns>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // The count covers only the detail rows that CustomerCreditMemoDetailDLO removes; the
            // parent rows themselves are not deleted here. It stays 0 when parentKeys is empty or
            // when the query returns no PostOrder values.
            int recordsDeleted = 0;

            // Only need to proceed if we have valid parent keys to search on
            if (parentKeys.Count != 0)
            {
                Log.Debug(LogFile.LogCategory.Database, "Deleting children of CustomerCreditMemo parents");
                // We need to get the journal key of all the child records that will be deleted about to call their .DeleteForParentJournals()
                // For this we can get the postorder of all those detail records for the specified Journals, Then create a new KeyInfo for
                // the CustomerCreditMemoDetail.
                List<KeyInfoBase> detailParentKeys = new List<KeyInfoBase>();
                // Holds the last key seen in the loop so the WHERE clause can be closed with it.
                // The Count check above ensures the loop runs at least once, so this is never null
                // when AppendEndOfWhereClause is called.
                KeyInfoBase keyInfo = null;

                // Prepare the command object
                StringBuilder cmdText = new StringBuilder();
                // Produces text such as SELECT "PostOrder" FROM followed by the table name that
                // DbManager formats. The key conditions are appended to the same builder.
                cmdText.AppendFormat(
                    "SELECT \"{0}\" FROM {1}",
                    ColumnNameFromEnum(PropertyEnums.CustomerCreditMemoProperty.PostOrder),
                    DbManager.Instance.FormatTableName(TableName));
                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    // Starts true so the first key opens the WHERE clause. AppendKeyToWhereClause
                    // can change it through ref, and AppendStartOfWhereClause runs before the next
                    // key only while it is true.
                    bool shouldIncludeJoin = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        keyInfo = key;
                        if (shouldIncludeJoin)
                        {
                            AppendStartOfWhereClause(cmdText, key);
                        }
                        AppendKeyToWhereClause(cmdText, false, key, cmd, ref shouldIncludeJoin);
                    }
                    AppendEndOfWhereClause(cmdText, keyInfo);
                    // Assigned after every key has been appended, so the command text and the
                    // parameters that AppendKeyToWhereClause adds to cmd describe the same
                    // statement.
                    cmd.CommandText = cmdText.ToString();

                    // Now execute the command
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd);
                    // The reader sits inside its own using block, so it is closed before
                    // PostExecuteCommand runs on the same command.
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        // Column 0 of each row is PostOrder. It is wrapped as KeyInfo<int>, the
                        // key shape that LookupKeyColumnNames maps to PostOrder.
                        while (reader.Read())
                        {
                            // Get the journal key of the detail record
                            KeyInfo<int> newKey = new KeyInfo<int>(
                                EntityDLO.GetInt32(reader, 0));
                            // Add the journal key to our collection
                            detailParentKeys.Add(newKey);
                        }
                    }
                    // Runs after the reader is disposed and before the command is disposed,
                    // pairing with PreExecuteCommand for the same Select operation.
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmd);
                }

                // Now delete any detail records for these dho keys
                if (detailParentKeys.Count != 0)
                {
                    // Passes this.GetType(), so a subclass instance passes its own type instead of
                    // CustomerCreditMemoDLO. The delete runs in the same dbOperation as the select
                    // above.
                    recordsDeleted += CustomerCreditMemoDetailDLO.Instance.DeleteForParents(this.GetType(), detailParentKeys, dbOperation);
                }
            }
            // Returns the running total, which is still 0 when no detail delete was made.
            return recordsDeleted;
        }


        #endregion

        /// <summary>
        /// Holds the instance that Instance creates. It is volatile because Instance reads it
        /// outside the lock.
        /// </summary>
        private static volatile CustomerCreditMemoDLO s_DLO = null;
        /// <summary>
        /// The private lock object that Instance uses for its inner null check and assignment.
        /// </summary>
        private static object s_syncRoot = new object();

        /// <summary>
        /// Returns an empty string in place of the value inherited from the base class.
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
                return "";
            }
        }
    }
}
