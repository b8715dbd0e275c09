/*
 * Maps purchase invoice records between PurchaseInvoiceDHO objects and database rows, as a
 * singleton layered on AccountingInvoiceDLO. Reads are restricted by WhereFilter, and property
 * enums or property names are turned into column names by two parallel switch tables. Each
 * override first lets the base class contribute its part of the SELECT list, reader columns or
 * command parameters, then adds this level's three columns: Comment, ReturnAuthorization and
 * WaitingForBill. Key columns, key reading and child deletion share one column order and one
 * PostOrder key, so the methods that name columns and the methods that read or bind them by
 * position must change together.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Provides an interface to store and retrieve PurchaseInvoiceDHO objects to and from the system database.
    /// </summary>    
    public class PurchaseInvoiceDLO : AccountingInvoiceDLO
    {
        #region Private/Internal Members
        /// <summary>
        /// Private object used to control access to singleton creation.
        /// </summary>
        private static object s_syncRoot = new Object();

        /// <summary>
        /// Private singleton instance reference.
        /// </summary>
        private static volatile PurchaseInvoiceDLO s_DLO;
        #endregion

        #region Public Members
        /// <summary>
        /// Protected default constructor to force enforcment of singleton pattern.
        /// </summary>
        protected PurchaseInvoiceDLO()
        {
        }

        /// <summary>
        /// Filter used for all read/select based operations.
        /// </summary>
        protected override string WhereFilter
        {
            // Rebuilt on every read; both column names come from ColumnNameFromEnum, so renaming
            // those columns there also changes this filter.
            get
            { 
                // Produces text of the form "JrnlKey_Journal" = n AND "JrnlTypeEx" = m, with
                // quoted column names and the two enum values cast to unsigned integers so they
                // appear as bare numeric literals. Only purchase journal rows whose extended type
                // is XJTUnused pass, which keeps other journal kinds stored in the same table out
                // of every read.
                return String.Format("\"{0}\" = {1} AND \"{2}\" = {3}",
                                     ColumnNameFromEnum( PropertyEnums.PurchaseInvoiceProperty.JournalJournal ),      (UInt16)JournalType.Purchase,
                                     ColumnNameFromEnum( PropertyEnums.PurchaseInvoiceProperty.ExtendedType ),(UInt32)JournalTypesEx.XJTUnused );
            }
        }

        /// <summary>
        /// Creates a new (empty) PurchaseInvoiceDHO.
        /// </summary>    
        public override EntityDHO CreateDHO()
        {
            // Gives the base class an empty object of the concrete type, so its fill and key logic
            // can work on EntityDHO while FillDHOFromReader and AppendValueParameter can cast back
            // to PurchaseInvoiceDHO.
            return new PurchaseInvoiceDHO();
        }

        /// <summary>
        /// Returns the SQL column name that corresponds to the given PurchaseInvoiceProperty.
        /// </summary>
        /// <param name="value"><see cref="PropertyEnums.PurchaseInvoiceProperty" /> to get.</param>
        /// <returns>Column name to use in a SQL query</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null when the property matches no case below, so callers get null rather than
            // an exception for a property that has no column here.
            string s = null;

            // The incoming Enum is cast to PurchaseInvoiceProperty, so this table only maps values
            // of that enum; each case maps one property to exactly one column.
            switch ((PropertyEnums.PurchaseInvoiceProperty)value)
            {
                // Many entries map to a column of the same name; the cases below flag only the
                // names that differ, and those are the ones easiest to get wrong when adding a
                // property.
                case PropertyEnums.PurchaseInvoiceProperty.GLAccountNo:
                    s = "GLAcntNumber";
                    break;

                // IsBegBalance is stored in the shortened column IsBegBal.
                case PropertyEnums.PurchaseInvoiceProperty.IsBegBalance:
                    s = "IsBegBal";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalGUID:
                    s = "JournalGUID";
                    break;

                // The five JournalKey parts all live in columns prefixed JrnlKey_, the same names
                // LookupKeyColumnNames lists for the composite key.
                case PropertyEnums.PurchaseInvoiceProperty.JournalJournal:
                    s = "JrnlKey_Journal";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalPartner:
                    s = "JrnlKey_Partner";
                    break;

                // Period is abbreviated to JrnlKey_Per in the table.
                case PropertyEnums.PurchaseInvoiceProperty.JournalPeriod:
                    s = "JrnlKey_Per";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalShadow:
                    s = "JrnlKey_Shadow";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalTrxNumber:
                    s = "JrnlKey_TrxNumber";
                    break;

                // TransactionDate, Module and LegacyVendorID are the parts that
                // AppendValueParameter reads from LedgerKey, stored here as TransactionDate,
                // Module and CustVendId.
                case PropertyEnums.PurchaseInvoiceProperty.TransactionDate:
                    s = "TransactionDate";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Module:
                    s = "Module";
                    break;

                // LegacyVendorID is held in CustVendId, the same column ColumnNameFromProperty
                // reaches through the name LedgerKey_RecordNumber.
                case PropertyEnums.PurchaseInvoiceProperty.LegacyVendorID:
                    s = "CustVendId";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.MainAmount:
                    s = "MainAmount";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.PostOrder:
                    s = "PostOrder";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.RecurNo:
                    s = "RecurNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Recurr2:
                    s = "Recurr2";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Reference:
                    s = "Reference";
                    break;

                // Revision is stored as LastUpdateCounter, not under its own name.
                case PropertyEnums.PurchaseInvoiceProperty.Revision:
                    s = "LastUpdateCounter";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.SalesTaxCode:
                    s = "SalesTaxCode";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.TrxIsPosted:
                    s = "TrxIsPosted";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.TrxVoidedBy:
                    s = "TrxVoidedBy";
                    break;

                // LastSavedAt maps to the LastPostedAt column; it is also the only value
                // AppendValueParameter binds as DateTime rather than Date, so its time of day is
                // kept.
                case PropertyEnums.PurchaseInvoiceProperty.LastSavedAt:
                    s = "LastPostedAt";
                    break;

                // ExtendedType is stored in JrnlTypeEx, the second column tested by WhereFilter.
                case PropertyEnums.PurchaseInvoiceProperty.ExtendedType:
                    s = "JrnlTypeEx";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalEx:
                    s = "JournalEx";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Description:
                    s = "Description";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.AmountPaid:
                    s = "AmountPaid";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.AppName:
                    s = "AppName";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Comment2:
                    s = "Comment2";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.CompletedDate:
                    s = "CompletedDate";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.CustomerInvoiceNo:
                    s = "CustomerInvoiceNo";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.CustomerSONo:
                    s = "CustomerSONo";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.DiscountAmount:
                    s = "DiscountAmount";
                    break;

                // The enum value is spelled Discountdate, but the column is DiscountDate with a
                // capital D.
                case PropertyEnums.PurchaseInvoiceProperty.Discountdate:
                    s = "DiscountDate";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.DropShipRecordNumber:
                    s = "DropShipRecordNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.HasPartner:
                    s = "HasPartner";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.INV_POSOOrderNumber:
                    s = "INV_POSOOrderNumber";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.IsDropShip:
                    s = "IsDropShip";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.LastActivityDate:
                    s = "LastActivityDate";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.LastUsedDistNumber:
                    s = "LastUsedDistNumber";
                    break;

                // The MainAddress parts are stored with a Trx prefix, so MainAddress_Name becomes
                // TrxName and MainAddress_Zip becomes TrxZIP.
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Name:
                    s = "TrxName";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Address1:
                    s = "TrxAddress1";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Address2:
                    s = "TrxAddress2";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_City:
                    s = "TrxCity";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_State:
                    s = "TrxState";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Zip:
                    s = "TrxZIP";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Country:
                    s = "TrxCountry";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.PrintCommentAtEnd:
                    s = "PrintCommentAtEnd";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.PurchOrder:
                    s = "PurchOrder";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipByDate:
                    s = "ShipByDate";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipDate:
                    s = "ShipDate";
                    break;

                // The ShipTo parts drop the underscore, so ShipTo_Name becomes ShipToName and
                // ShipTo_Zip becomes ShipToZIP.
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Name:
                    s = "ShipToName";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Address1:
                    s = "ShipToAddress1";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Address2:
                    s = "ShipToAddress2";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_City:
                    s = "ShipToCity";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_State:
                    s = "ShipToState";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Zip:
                    s = "ShipToZIP";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Country:
                    s = "ShipToCountry";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipVia:
                    s = "ShipVia";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.TermsDescription:
                    s = "TermsDescription";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.DateDue:
                    s = "DateDue";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.AmountDue:
                    s = "AmountDue";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Comment:
                    s = "Comment";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ReturnAuthorization:
                    s = "ReturnAuthorization";
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.WaitingForBill:
                    s = "WaitingForBill";
                    break;
            }

            // Null here means the property has no column at this level.
            return s;
        }

        /// <summary>
        /// Returns the SQL column name that corresponds to the given PurchaseInvoiceProperty.
        /// </summary>
        /// <param name="propertyName">Property to get.</param>
        /// <returns>Column name to use in a SQL query</returns>
        public override string ColumnNameFromProperty(String propertyName)
        {
            // Null is returned for any name that no case matches. A null propertyName also matches
            // no case and falls through to the same result.
            string s = null;

            // Matching is exact and case sensitive. The keys are DHO property paths, not enum
            // names, so this table must be kept in step with ColumnNameFromEnum by hand when a
            // column is added or renamed.
            switch (propertyName)
            {
                case "GLAcntNumber":
                    s = "GLAcntNumber";
                    break;

                case "IsBegBal":
                    s = "IsBegBal";
                    break;

                case "JournalGUID":
                    s = "JournalGUID";
                    break;

                // The journal key is addressed as JournalKey_Journal here, while the enum calls it
                // JournalJournal; both reach JrnlKey_Journal.
                case "JournalKey_Journal":
                    s = "JrnlKey_Journal";
                    break;

                case "JournalKey_Partner":
                    s = "JrnlKey_Partner";
                    break;

                case "JournalKey_Period":
                    s = "JrnlKey_Per";
                    break;

                case "JournalKey_Shadow":
                    s = "JrnlKey_Shadow";
                    break;

                case "JournalKey_TrxNumber":
                    s = "JrnlKey_TrxNumber";
                    break;

                // LedgerKey_Date, LedgerKey_Module and LedgerKey_RecordNumber are the property
                // paths for the ledger key parts, mapping to TransactionDate, Module and
                // CustVendId.
                case "LedgerKey_Date":
                    s = "TransactionDate";
                    break;

                case "LedgerKey_Module":
                    s = "Module";
                    break;

                // LedgerKey_RecordNumber is the same CustVendId column that the enum table reaches
                // through LegacyVendorID.
                case "LedgerKey_RecordNumber":
                    s = "CustVendId";
                    break;

                case "MainAmount":
                    s = "MainAmount";
                    break;

                case "PostOrder":
                    s = "PostOrder";
                    break;

                case "RecurNumber":
                    s = "RecurNumber";
                    break;

                case "Recurr2":
                    s = "Recurr2";
                    break;

                case "Reference":
                    s = "Reference";
                    break;

                // Revision is stored in LastUpdateCounter, as in the enum table.
                case "Revision":
                    s = "LastUpdateCounter";
                    break;

                case "SalesTaxCode":
                    s = "SalesTaxCode";
                    break;

                case "TrxIsPosted":
                    s = "TrxIsPosted";
                    break;

                case "TrxVoidedBy":
                    s = "TrxVoidedBy";
                    break;

                // LastSavedAt lands in LastPostedAt, matching the enum mapping.
                case "LastSavedAt":
                    s = "LastPostedAt";
                    break;

                case "ExtendedType":
                    s = "JrnlTypeEx";
                    break;

                case "JournalEx":
                    s = "JournalEx";
                    break;

                case "Description":
                    s = "Description";
                    break;

                case "AmountPaid":
                    s = "AmountPaid";
                    break;

                case "AppName":
                    s = "AppName";
                    break;

                case "Comment2":
                    s = "Comment2";
                    break;

                case "CompletedDate":
                    s = "CompletedDate";
                    break;

                case "CustomerInvoiceNo":
                    s = "CustomerInvoiceNo";
                    break;

                case "CustomerSONo":
                    s = "CustomerSONo";
                    break;

                case "DiscountAmount":
                    s = "DiscountAmount";
                    break;

                // The key keeps the lowercase d of the DHO property, while the column is
                // DiscountDate.
                case "Discountdate":
                    s = "DiscountDate";
                    break;

                case "DropShipRecordNumber":
                    s = "DropShipRecordNumber";
                    break;

                case "HasPartner":
                    s = "HasPartner";
                    break;

                case "INV_POSOOrderNumber":
                    s = "INV_POSOOrderNumber";
                    break;

                case "IsDropShip":
                    s = "IsDropShip";
                    break;

                case "LastActivityDate":
                    s = "LastActivityDate";
                    break;

                case "LastUsedDistNumber":
                    s = "LastUsedDistNumber";
                    break;

                // MainAddress_* property paths turn into Trx* columns, as in the enum table.
                case "MainAddress_Name":
                    s = "TrxName";
                    break;

                case "MainAddress_Address1":
                    s = "TrxAddress1";
                    break;

                case "MainAddress_Address2":
                    s = "TrxAddress2";
                    break;

                case "MainAddress_City":
                    s = "TrxCity";
                    break;

                case "MainAddress_State":
                    s = "TrxState";
                    break;

                case "MainAddress_Zip":
                    s = "TrxZIP";
                    break;

                case "MainAddress_Country":
                    s = "TrxCountry";
                    break;

                case "PrintCommentAtEnd":
                    s = "PrintCommentAtEnd";
                    break;

                case "PurchOrder":
                    s = "PurchOrder";
                    break;

                case "ShipByDate":
                    s = "ShipByDate";
                    break;

                case "ShipDate":
                    s = "ShipDate";
                    break;

                // ShipTo_* property paths lose their underscore in the column names.
                case "ShipTo_Name":
                    s = "ShipToName";
                    break;

                case "ShipTo_Address1":
                    s = "ShipToAddress1";
                    break;

                case "ShipTo_Address2":
                    s = "ShipToAddress2";
                    break;

                case "ShipTo_City":
                    s = "ShipToCity";
                    break;

                case "ShipTo_State":
                    s = "ShipToState";
                    break;

                case "ShipTo_Zip":
                    s = "ShipToZIP";
                    break;

                case "ShipTo_Country":
                    s = "ShipToCountry";
                    break;

                case "ShipVia":
                    s = "ShipVia";
                    break;

                case "TermsDescription":
                    s = "TermsDescription";
                    break;

                case "DateDue":
                    s = "DateDue";
                    break;

                case "AmountDue":
                    s = "AmountDue";
                    break;

                case "Comment":
                    s = "Comment";
                    break;

                case "ReturnAuthorization":
                    s = "ReturnAuthorization";
                    break;

                case "WaitingForBill":
                    s = "WaitingForBill";
                    break;
            }

            // Callers building SQL from a property name get null here for anything not listed
            // above.
            return s;
        }

        /// <summary>
        /// Appends a value parameter to the given command. This method is intended to be called by the OBQE to help append properties to the SQL.
        /// </summary>
        /// <param name="command">
        ///     Command to append the parameter to.
        /// </param>
        /// <param name="parameterName">
        ///     Name of the parameter to append.
        /// </param>
        /// <param name="sortOrder">
        ///     Holds the property we want to sort by.
        /// </param>
        /// <param name="dho">
        ///     The DHO to obtain the value from (may be null)
        /// </param>        
        protected override IDbDataParameter AppendValueParameter(IDbCommand command,
                                                                 String parameterName,
                                                                 PropertySortOrder sortOrder,
                                                                 EntityDHO dho)
        {
            // The cast assumes the base class hands over objects created by CreateDHO. Every case
            // below reads a property of invDHO, so a valid PurchaseInvoiceDHO is needed for any
            // property handled here.
            PurchaseInvoiceDHO invDHO = (PurchaseInvoiceDHO)dho;

            // The parameter is created from the command itself, so its concrete type matches the
            // provider of that command.
            IDbDataParameter valueParameter = command.CreateParameter();
            
            // Each case copies one DHO value into the parameter and sets a DbType, plus Size for
            // strings and Precision and Scale for decimals. Names are left until after the switch,
            // so every case only has to describe the value.
            switch ((PropertyEnums.PurchaseInvoiceProperty)sortOrder.Property)
            {
                // Integer, byte and unsigned types below are chosen per column; a byte-typed flag
                // such as IsBegBal is bound as Byte, not Boolean.
                case PropertyEnums.PurchaseInvoiceProperty.GLAccountNo:
                    valueParameter.Value      = invDHO.GLAcntNumber;
                    valueParameter.DbType     = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.IsBegBalance:
                    valueParameter.Value      = invDHO.IsBegBal;
                    valueParameter.DbType     = DbType.Byte;
                    break;

                // A Guid is bound as its 16-byte array form with Size 16. Comparisons against
                // JournalGUID therefore need the same byte layout that Guid.ToByteArray produces.
                case PropertyEnums.PurchaseInvoiceProperty.JournalGUID:
                    valueParameter.Value      = invDHO.JournalGUID.ToByteArray();
                    valueParameter.DbType     = DbType.Binary;
                    valueParameter.Size       = 16;
                    break;

                // The journal key parts are bound as Byte, UInt16 and UInt32. These are the same
                // widths GetKeyFromReader reads back: Shadow and Partner as Byte, Journal and
                // Period as UInt16, TrxNumber as UInt32.
                case PropertyEnums.PurchaseInvoiceProperty.JournalJournal:
                    valueParameter.Value      = invDHO.JournalKey.Journal;
                    valueParameter.DbType     = DbType.UInt16;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalPartner:
                    valueParameter.Value      = invDHO.JournalKey.Partner;
                    valueParameter.DbType     = DbType.Byte;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalPeriod:
                    valueParameter.Value      = invDHO.JournalKey.Period;
                    valueParameter.DbType     = DbType.UInt16;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.JournalShadow:
                    valueParameter.Value      = invDHO.JournalKey.Shadow;
                    valueParameter.DbType     = DbType.Byte;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.JournalTrxNumber:
                    valueParameter.Value      = invDHO.JournalKey.TrxNumber;
                    valueParameter.DbType     = DbType.UInt32;
                    break;

                // TransactionDate is bound as Date, so only the date part is meant to take part in
                // the comparison.
                case PropertyEnums.PurchaseInvoiceProperty.TransactionDate:
                    valueParameter.Value      = invDHO.LedgerKey.Date;
                    valueParameter.DbType     = DbType.Date;
                    break;

                // Module is a one-character string.
                case PropertyEnums.PurchaseInvoiceProperty.Module:
                    valueParameter.Value      = invDHO.LedgerKey.Module;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 1;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.LegacyVendorID:
                    valueParameter.Value          = invDHO.LedgerKey.RecordNumber;
                    valueParameter.DbType         = DbType.UInt32;
                    break;
                    
                // Money values are bound with precision 39 and scale 19, which leaves 20 digits
                // before the point and 19 after. AmountPaid and DiscountAmount below use the same
                // settings.
                case PropertyEnums.PurchaseInvoiceProperty.MainAmount:
                    valueParameter.Value      = invDHO.MainAmount;
                    valueParameter.DbType     = DbType.Decimal;
                    valueParameter.Precision  = 39;
                    valueParameter.Scale      = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.PostOrder:
                    valueParameter.Value      = invDHO.PostOrder;
                    valueParameter.DbType     = DbType.Int32;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.RecurNo:
                    valueParameter.Value      = invDHO.RecurNumber;
                    valueParameter.DbType     = DbType.UInt32;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Recurr2:
                    valueParameter.Value      = invDHO.Recurr2;	
                    valueParameter.DbType     = DbType.UInt16;
                    break;

                // String parameters carry an explicit Size. Reference, CustomerInvoiceNo,
                // CustomerSONo, PurchOrder, ShipVia and ReturnAuthorization each use 20,
                // Description 30, AppName 14, and Comment and Comment2 2000.
                case PropertyEnums.PurchaseInvoiceProperty.Reference:
                    valueParameter.Value      = invDHO.Reference;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Revision:
                    valueParameter.Value      = invDHO.Revision;
                    valueParameter.DbType     = DbType.UInt32;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.SalesTaxCode:
                    valueParameter.Value      = invDHO.SalesTaxCode;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 8;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.TrxIsPosted:
                    valueParameter.Value      = invDHO.TrxIsPosted;
                    valueParameter.DbType     = DbType.Byte;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.TrxVoidedBy:
                    valueParameter.Value      = invDHO.TrxVoidedBy;
                    valueParameter.DbType     = DbType.UInt32;
                    break;

                // LastSavedAt is the one value bound as DateTime; the other date fields below use
                // Date.
                case PropertyEnums.PurchaseInvoiceProperty.LastSavedAt:
                    valueParameter.Value      = invDHO.LastSavedAt;
                    valueParameter.DbType     = DbType.DateTime;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ExtendedType:
                    valueParameter.Value      = invDHO.ExtendedType;
                    valueParameter.DbType     = DbType.UInt32;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.JournalEx:
                    valueParameter.Value      = invDHO.JournalEx;
                    valueParameter.DbType     = DbType.UInt16;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Description:
                    valueParameter.Value      = invDHO.Description;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 30;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.AmountPaid:
                    valueParameter.Value      = invDHO.AmountPaid;
                    valueParameter.DbType     = DbType.Decimal;
                    valueParameter.Precision  = 39;
                    valueParameter.Scale      = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.AppName:
                    valueParameter.Value      = invDHO.AppName;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 14;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Comment2:
                    valueParameter.Value      = invDHO.Comment2;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 2000;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.CompletedDate:
                    valueParameter.Value      = invDHO.CompletedDate;
                    valueParameter.DbType     = DbType.Date;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.CustomerInvoiceNo:
                    valueParameter.Value      = invDHO.CustomerInvoiceNo;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.CustomerSONo:
                    valueParameter.Value      = invDHO.CustomerSONo;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.DiscountAmount:
                    valueParameter.Value      = invDHO.DiscountAmount;
                    valueParameter.DbType     = DbType.Decimal;
                    valueParameter.Precision  = 39;
                    valueParameter.Scale      = 19;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Discountdate:
                    valueParameter.Value      = invDHO.Discountdate;
                    valueParameter.DbType     = DbType.Date;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.DropShipRecordNumber:
                    valueParameter.Value      = invDHO.DropShipRecordNumber;
                    valueParameter.DbType     = DbType.UInt32;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.HasPartner:
                    valueParameter.Value      = invDHO.HasPartner;
                    valueParameter.DbType     = DbType.Byte;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.INV_POSOOrderNumber:
                    valueParameter.Value      = invDHO.INV_POSOOrderNumber;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.IsDropShip:
                    valueParameter.Value      = invDHO.IsDropShip;
                    valueParameter.DbType     = DbType.Byte;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.LastActivityDate:
                    valueParameter.Value      = invDHO.LastActivityDate;
                    valueParameter.DbType     = DbType.Date;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.LastUsedDistNumber:
                    valueParameter.Value      = invDHO.LastUsedDistNumber;
                    valueParameter.DbType     = DbType.UInt16;
                    break;
                    
                // Name is sized 39, Address1 and Address2 50, City 20, State 2, Zip 12 and Country
                // 15. The ShipTo cases repeat exactly these sizes.
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Name:
                        valueParameter.Value      = invDHO.MainAddress.Name;
                        valueParameter.DbType     = DbType.String;
                        valueParameter.Size       = 39;
                        break;
                      
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Address1:
                    valueParameter.Value      = invDHO.MainAddress.Address1;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 50;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Address2:
                    valueParameter.Value      = invDHO.MainAddress.Address2;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 50;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_City:
                    valueParameter.Value      = invDHO.MainAddress.City;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_State:
                    valueParameter.Value      = invDHO.MainAddress.State;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 2;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Zip:
                    valueParameter.Value      = invDHO.MainAddress.Zip;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 12;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.MainAddress_Country:
                    valueParameter.Value      = invDHO.MainAddress.Country;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 15;
                    break;
 
                case PropertyEnums.PurchaseInvoiceProperty.PrintCommentAtEnd:
                    valueParameter.Value      = invDHO.PrintCommentAtEnd;
                    valueParameter.DbType     = DbType.Byte;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.PurchOrder:
                    valueParameter.Value      = invDHO.PurchOrder;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipByDate:
                    valueParameter.Value      = invDHO.ShipByDate;
                    valueParameter.DbType     = DbType.Date;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ShipDate:
                    valueParameter.Value      = invDHO.ShipDate;
                    valueParameter.DbType     = DbType.Date;
                    break;
                    
                // The ShipTo parts use the same sizes as the matching MainAddress parts, so both
                // address blocks accept values of equal length.
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Name:
                    valueParameter.Value      = invDHO.ShipTo.Name;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 39;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Address1:
                    valueParameter.Value      = invDHO.ShipTo.Address1;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 50;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Address2:
                    valueParameter.Value      = invDHO.ShipTo.Address2;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 50;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_City:
                    valueParameter.Value      = invDHO.ShipTo.City;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_State:
                    valueParameter.Value      = invDHO.ShipTo.State;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 2;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Zip:
                    valueParameter.Value      = invDHO.ShipTo.Zip;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 12;
                    break;
                    
                case PropertyEnums.PurchaseInvoiceProperty.ShipTo_Country:
                    valueParameter.Value      = invDHO.ShipTo.Country;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 15;
                    break;

               case PropertyEnums.PurchaseInvoiceProperty.ShipVia:
                    valueParameter.Value      = invDHO.ShipVia;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.TermsDescription:
                    valueParameter.Value      = invDHO.TermsDescription;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 39;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.DateDue:
                    valueParameter.Value      = invDHO.DateDue;
                    valueParameter.DbType     = DbType.Date;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.Comment:
                    valueParameter.Value      = invDHO.Comment;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 2000;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.ReturnAuthorization:
                    valueParameter.Value      = invDHO.ReturnAuthorization;
                    valueParameter.DbType     = DbType.String;
                    valueParameter.Size       = 20;
                    break;

                case PropertyEnums.PurchaseInvoiceProperty.WaitingForBill:
                    valueParameter.Value      = invDHO.WaitingForBill;
                    valueParameter.DbType     = DbType.Byte;
                    break;

                // Any sort property without a case here ends the call with InvalidCastException,
                // before a name is set or anything is added to the command.
                default:
                    throw new InvalidCastException("Unknown property given.");
             }
            // The name is set only after a case has filled in value and type, so a thrown default
            // leaves the command untouched.
            valueParameter.ParameterName = parameterName;
            // The parameter is both attached to the command and returned, so the caller can refer
            // to it in the SQL it is assembling.
            command.Parameters.Add(valueParameter);
            return valueParameter;
        }

        #region DLO Overrides
        /// <summary>
        /// Gets the SQL column names that make up a key of the given key type.
        /// </summary>
        /// <param value="key">
        ///     Information about how to find the column names associated with the given key
        /// </param>
        /// <returns>
        ///     An array of column names for use in a WHERE clause
        /// </returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // The concrete generic KeyInfo type decides which column list is returned. Each list
            // must match, in count and order, what GetKeyFromReader and the base class expect for
            // the same key type.
            string[] columnNames = null;
            // The five-part journal key columns are listed as Shadow, Journal, Period, TrxNumber,
            // Partner. GetKeyFromReader reads ordinals 0 to 4 in exactly this order, so reordering
            // here breaks key reading.
            if (key is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                columnNames = new string[] {
                                            "JrnlKey_Shadow",
                                            "JrnlKey_Journal",
                                            "JrnlKey_Per",
                                            "JrnlKey_TrxNumber",
                                            "JrnlKey_Partner",
                                           };
            }
            else if (key is KeyInfo<Int32>)
            {
                //OBQE will use list as provided, which is useful for qualifying the columns.
                columnNames = new string[] {
                                            "PostOrder",
                                           };
            }
            else if (key is KeyInfo<Guid>)
            {
                // A Guid key looks rows up by JournalGUID alone, the same column
                // AppendValueParameter binds as a 16-byte binary.
                columnNames = new string[] {
                                            "JournalGUID",
                                           };
            }
            else
            {
                // Any other key type is logged and rejected with ArgumentException naming the key
                // parameter, so callers must pass one of the three key shapes above.
                Log.Error(LogFile.LogCategory.Fatal, "Bad key type given for PurchaseInvoice");
                throw new ArgumentException("Unknown key type", "key");
            }
            return columnNames;
        }

        /// <summary>
        /// Gets a KeyInfo object based on the type of key given.
        /// </summary>
        /// <param name="reader">
        ///     The data reader to extract the information from
        /// </param>
        /// <param name="keyInfoType">
        ///     Information about how to extract a key from the data reader
        /// </param>
        /// <returns>
        ///     The key extracted from the data reader
        /// </returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase theKey = null;

            // Only the five-part journal key is read here; PostOrder and Guid keys are left to the
            // base implementation.
            if (keyInfoType is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                // Ordinals 0 to 4 follow the column order from LookupKeyColumnNames: 0 Shadow, 1
                // Journal, 2 Period, 3 TrxNumber, 4 Partner. Shadow is read as a byte and widened
                // to UInt16 for the key.
                UInt16 shadow     = EntityDLO.GetByte(reader, 0);
                JournalType jType = (JournalType)EntityDLO.GetUInt16(reader, 1);
                // Period is read as a UInt16 and widened into the UInt32 slot of the key, so a
                // stored period of 12 becomes the UInt32 value 12.
                UInt32 period     = EntityDLO.GetUInt16(reader, 2);
                UInt32 trxNumber  = EntityDLO.GetUInt32(reader, 3);
                UInt16 partner    = EntityDLO.GetByte(reader, 4);
                theKey = new KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>(shadow, jType, period, trxNumber, partner);
            }            
            else
            {
                // Delegating here keeps key types that this class does not read itself working
                // through the base class.
                theKey = base.GetKeyFromReader(reader, keyInfoType);
            }
            return theKey;
        }

        /// <summary>
        /// Fills a DHO with data extracted from a data reader.
        /// </summary>
        /// <param name="groupNumber">
        ///     Numeric identifier of the group of columns to extract 
        /// </param>        
        /// <param name="record">
        ///     The reader to extract the information from.
        /// </param>
        /// <param name="baseDHO">
        ///     The DHO to populate from the data reader.
        /// </param>
        /// <param name="currentColumn">
        ///     Holds the index of the last column read, will be increment to the current column at the end of this method.
        /// </param>        
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn past them. The
            // reads below therefore start where the base stopped; if the base consumed columns 0
            // to 9, Comment is read from column 10.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            PurchaseInvoiceDHO invDHO = (PurchaseInvoiceDHO)baseDHO;

            // Only group 0 is known. Any other group throws below, though the base class has
            // already filled its part by then.
            if (groupNumber == 0)
            {
                // These three reads follow the order SelectFieldsForGroup adds the columns,
                // Comment, ReturnAuthorization, WaitingForBill. Each read advances currentColumn
                // by one, so the caller gets the index just past WaitingForBill.
                invDHO.Comment                  = EntityDLO.GetString(record,           currentColumn++);
                invDHO.ReturnAuthorization      = EntityDLO.GetString(record,           currentColumn++);
                invDHO.WaitingForBill           = EntityDLO.GetByte(record,             currentColumn++);             
      
                // Set last, after every column has been copied, so the freshly loaded object
                // starts in the unchanged state.
                invDHO.IsUnchanged              = true;              
            }
            else
            {
                // An unknown group ends the fill with ApplicationException naming the group number
                // and the runtime class.
                throw new ApplicationException((String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }
        }

        /// <summary>
        /// Combines the columns from this DLO level as given by the group number with the selects made by the super classes.
        /// </summary>
        /// <param name="groupNumber">
        ///     Numeric identifier of the group of columns to select. 
        /// </param>        
        /// <returns>
        ///     Combined columns names as a string to use in a SELECT list.
        /// </returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The base SELECT list comes first, matching FillDHOFromReader, which reads the base
            // columns before this level's.
            string retVal = base.SelectFieldsForGroup(groupNumber);

            // A separator is added only when the base list has text. When the base returns null or
            // empty, += on a null string still yields just the text added below, with no leading
            // comma.
            if ((retVal != null) && (retVal.Length > 0))
            {
                retVal += ", ";
            }

            if (groupNumber == 0)
            {
                // Column order here is the order FillDHOFromReader reads them. If the base returns
                // "A, B", the result is "A, B, "Comment", "ReturnAuthorization",
                // "WaitingForBill"".
                retVal += "\"Comment\", \"ReturnAuthorization\", \"WaitingForBill\"";
                       
            }
            else
            {
                // Any group other than 0 throws rather than returning a partial list.
                throw new ApplicationException((String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }
            return retVal;
        }

        #region Insert
        /// <summary>
        /// Adds specific parameters to the insert command for this DLO level.
        /// </summary>
        /// <param name="baseDHO">
        ///     DHO to obtain the values from.
        /// </param>
        /// <param name="command">
        ///     The command to add the parameters to.
        /// </param>
        /// <param name="dbOperation">
        ///     The database context for this operation.
        /// </param>
        /// <param name="isReusingCmd">
        ///     True if reusing the command, so the parameters may already exist on the command.
        /// </param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters are added first, so this level's parameters always follow them on
            // the command.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            //All of these parameters are sequential, so don't need to save them
            IDbDataParameter param;

            // The order WaitingForBill, Comment, ReturnAuthorization is the same order
            // AddUpdateCommandParametersForDHO uses.
            PurchaseInvoiceDHO invDHO = (PurchaseInvoiceDHO)baseDHO;

            // PurchaseInvoice group
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WaitingForBill",          DbType.Byte,    (Byte)invDHO.WaitingForBill);            
            
            //Invoice group
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment",                DbType.String,  invDHO.Comment);
            // The isReusingCmd flag is passed straight to EntityDLO.AddParameter, which receives
            // it for every parameter added here.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ReturnAuthorization",    DbType.String,  invDHO.ReturnAuthorization);           
        }
        #endregion

        #region Update

        /// <summary>
        /// Appends to this DLO level any parameters required to execute an UPDATE command.
        /// If the base class extends this class then it should append its parameters to this method.
        /// </summary>
        /// <param name="groupNumber">
        ///     Numeric identifier of the group of columns to update
        /// </param>
        /// <param name="baseDHO">
        ///     The DHO to obtain the index from.
        /// </param>
        /// <param name="command">
        ///     The command object into the which the parameters will be appended
        /// </param>
        /// <param name="dbOperation">
        ///     The database context for this operation.
        /// </param>
        /// <param name="isReusingCmd">
        ///     True if reusing the command, so the parameters may already exist on the command.
        /// </param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // As with insert, base parameters come first, and this level's follow in order.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            //All of these parameters are sequential, so don't need to save them
            IDbDataParameter param;

            PurchaseInvoiceDHO invDHO = (PurchaseInvoiceDHO)baseDHO;

            // Group 0 is the only group this level can bind. The base class has already added its
            // parameters before this check runs.
            if (groupNumber == 0)
            {
                // PurchaseInvoice group
                param = EntityDLO.AddParameter(command, isReusingCmd, ":WaitingForBill",      DbType.Byte,    (Byte)invDHO.WaitingForBill);

                //Invoice group
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment",                DbType.String,  invDHO.Comment);
                // The statement text from GetUpdateColumnsForGroup uses positional "?" markers, so
                // the order of these three additions is what ties each value to its column:
                // WaitingForBill, then Comment, then ReturnAuthorization.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ReturnAuthorization",    DbType.String,  invDHO.ReturnAuthorization);                
            }
            else
            {
                throw new ApplicationException((String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }
        }

        /// <summary>
        /// Returns the SQL column names for the UPDATE command, which corresponds to a particular column group.
        /// </summary>
        /// <param name="groupNumber">
        ///     The column group to obtain names for.
        /// </param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The base SET list comes first, matching the base parameters that
            // AddUpdateCommandParametersForDHO adds before its own.
            string retVal = base.GetUpdateColumnsForGroup(groupNumber);

            // Same null or empty handling as SelectFieldsForGroup: a comma is inserted only after
            // existing text.
            if ((retVal != null) && (retVal.Length > 0))
            {
                retVal += ", ";
            }

            if (groupNumber == 0)
            {
                // The three "?" markers are positional and appear in the same order as the
                // parameters added for group 0. Reordering either list without the other writes
                // values into the wrong columns.
                retVal += "\"WaitingForBill\" = ?, \"Comment\" = ?, \"ReturnAuthorization\" = ?";

            }
            else
            {
                // An unknown group throws here, just as it does when parameters are added.
                throw new ApplicationException((String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name)));
            }

            return retVal;
        }
        #endregion

        /// <summary>
        /// Deletes the children of purchase invoices
        /// </summary>
        /// <param name="parentKeys">
        ///     Given a list of the parent keys, delete all of the children with those keys.
        /// </param>
        /// <param name="dbOperation">
        ///     Database context for the operation.
        /// </param>
        /// <returns>
        /// The number of children deleted, not including the grand-children.
        /// </returns>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // Stays 0 when there are no parents or no matching rows, so the method then returns 0
            // without calling the detail DLO.
            int rowsAffected = 0;

            // An empty parent list skips the query entirely, and no command is created.
            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.Fatal, "Deleting children of PurchaseInvoice parents");

                //First, get the post orders in a list so we can pass those on to the detail DLO
                List<KeyInfoBase> childKeys = new List<KeyInfoBase>();

                // The command is created from dbOperation, so the lookup runs in the same context
                // as the delete that follows, and it is disposed once the reader is done.
                using (IDbCommand selectCmd = dbOperation.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    // Only PostOrder is selected, the value the detail rows are looked up by, read
                    // into KeyInfo<Int32> keys below.
                    sql.AppendFormat("SELECT \"PostOrder\" FROM {0}", DbManager.Instance.FormatTableName(TableName));
                    selectCmd.CommandType = CommandType.Text;
                    KeyInfoBase key = null;

                    // firstColumn starts true so the WHERE clause opening is written before the
                    // first key. It is passed by ref to AppendKeyToWhereClause, which can
                    // therefore change it for the keys that follow.
                    bool      firstColumn         = true;
                    foreach (KeyInfoBase item in parentKeys)
                    {
                        key = item;
                        // The opening is written only while firstColumn is still true, ahead of
                        // the first key appended.
                        if (firstColumn)
                        {
                            AppendStartOfWhereClause(sql, item);
                        }
                        // Each parent key adds its condition and parameters to the same selectCmd,
                        // so all parents are matched in one SELECT.
                        AppendKeyToWhereClause(sql, false, item, selectCmd, ref firstColumn);
                    }
                    // key holds the last parent in the list when the clause is closed; with at
                    // least one parent guaranteed by the Count check, it is never null here.
                    AppendEndOfWhereClause(sql, key);
                    selectCmd.CommandText = sql.ToString();

                    // PreExecuteCommand and PostExecuteCommand bracket the select with the Select
                    // operation type and the dbOperation context.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, selectCmd);
                    using (IDataReader postOrderReader = selectCmd.ExecuteReader())
                    {
                        while (postOrderReader.Read())
                        {
                            // One KeyInfo<Int32> per returned PostOrder, the same key shape
                            // LookupKeyColumnNames maps to the PostOrder column.
                            KeyInfo<Int32> childKey = new KeyInfo<Int32>(EntityDLO.GetInt32(postOrderReader, 0));
                            childKeys.Add(childKey);
                        }
                    }
                    // Called after the reader's using block has ended, so the reader is closed
                    // before the post step runs.
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, selectCmd);
                }

                //Now, delete the detail rows of those post orders
                if (childKeys.Count > 0)
                {
                    // This class's runtime type and the collected PostOrder keys are handed to
                    // PurchaseInvoiceDetailDLO.Instance.DeleteForParents, and the count it returns
                    // is the whole result of this method.
                    rowsAffected += PurchaseInvoiceDetailDLO.Instance.DeleteForParents(GetType(), childKeys, dbOperation);
                }
            }

            // Reports only what DeleteForParents returned; the lookup select adds nothing to the
            // count.
            return rowsAffected;
        }
        #endregion //DLO Overrides

        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the singleton instance for this class
        /// </summary>
        public new static PurchaseInvoiceDLO Instance
        {
            get
            {
                // The first check skips the lock once the instance exists, so later reads cost
                // only a volatile read.
                if (s_DLO == null)
                {
                    // The lock on s_syncRoot lets only one thread at a time enter creation.
                    lock (s_syncRoot)
                    {
                        // Rechecked inside the lock because another thread may have created the
                        // instance while this one waited. Without it, two threads arriving
                        // together could each construct one.
                        if (s_DLO == null)
                        {
                            s_DLO = new PurchaseInvoiceDLO();
                        }
                    }
                }
                // s_DLO is volatile, so a thread that skips the lock still reads the reference
                // that the creating thread stored.
                return s_DLO;
            }
        }

        #endregion Public Properties
    }
}
