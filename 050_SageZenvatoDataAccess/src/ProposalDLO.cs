/*
 * Maps proposal entities onto rows of a shared journal table by overriding the OrderDLO hooks. It
 * supplies a fixed WHERE filter and translates ProposalProperty values and property-name strings
 * to column names. It builds typed query parameters from a ProposalDHO. Seven proposal-only
 * columns are layered on top of the base class in the select, fill, insert and update steps; each
 * step calls the base first and appends these columns, so their column orders must stay aligned,
 * and only group 0 is accepted. Deleting proposals first looks up the PostOrder of each matching
 * header, then hands those keys to ProposalDetailDLO.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Proposal records are stored in the Journal Entry Formatted Table.  
    /// They are like Invoices except that they do not Post and do not have distributions.
    /// This class is a simple derivation of OrderDLO.
    /// </summary>
    public class ProposalDLO : OrderDLO
    {
        #region Singleton
        /// <summary>
        /// Holds the lazily created shared instance. It is volatile so that a thread whose unlocked
        /// check in Instance sees a non-null reference reads the fully published object rather than
        /// a stale value.
        /// </summary>
        private static volatile ProposalDLO s_DLO;
        /// <summary>
        /// A private lock object used only by Instance. Outside code cannot take this lock, so it
        /// cannot hold up creation of the singleton.
        /// </summary>
        private static object s_syncRoot = new Object();
        #endregion

        #region Constructor (protected)

        /// <summary>
        /// Protected constructor enforces Singleton pattern.
        /// </summary>
        protected ProposalDLO()
            : base()
        {
        }
        #endregion

        #region Properties (Public)

        /// <summary>
        /// Gets the single instance of this class.
        /// </summary>
        public static ProposalDLO Instance
        {
            get
            {
                // This is double-checked locking. The unlocked test keeps every call after the
                // first free of locking; only callers that find no instance yet contend for the
                // lock.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        // The test is repeated inside the lock because another thread may have
                        // created the instance between the first test and acquiring the lock.
                        // Without it, two instances could be built and one would overwrite the
                        // other.
                        if (s_DLO == null)
                        {
                            s_DLO = new ProposalDLO();
                        }
                    }
                }
                // After the first call, every caller gets the same object, so any state kept on
                // the instance by this class or its base is shared across the process.
                return s_DLO;
            }
        }
        #endregion

        #region Properties (Protected)

        /// <summary>
        /// Gets specific criteria (WHERE clause) to retrieve records of this same type
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                // The filter is built through ColumnNameFromEnum, so it follows the mapping below.
                // With that mapping it yields "JrnlKey_Journal" = 11 AND "JrnlTypeEx" = 8. Both
                // values are written into the text as literals rather than bound as parameters,
                // and both column names are double-quoted so their case is kept.
                return string.Format("\"{0}\" = {1} AND \"{2}\" = {3}",
                      ColumnNameFromEnum(PropertyEnums.ProposalProperty.JournalKey_Journal),
                      (UInt16)11,
                      ColumnNameFromEnum(PropertyEnums.ProposalProperty.ExtendedType),
                      (UInt32)8);
            }
        }

        #endregion

        #region Methods (CRUD Public)
        
        /// <summary>
        /// Create a Basic DHO with default properties set
        /// </summary>
        /// <returns></returns>
        public override EntityDHO CreateDHO()
        {
            // Returns a new ProposalDHO on each call. AppendValueParameter, FillDHOFromReader and
            // both Add...ParametersForDHO methods cast the DHO they receive to ProposalDHO, so
            // DHOs handled by this class need to be of that type.
            return new Sage.Zenvato.DataAccess.ProposalDHO();
        }
        #endregion

        #region Methods (CRUD Support)

        /// <summary>
        /// Convert an Enum value from PropertyEnums.ProposalProperty to a SQL column name.
        /// </summary>
        public override string ColumnNameFromEnum(System.Enum value)
        {
            // The value stays null for any enum value that has no case below. Callers get null,
            // not an exception, for a property this table does not map.
            string columnName = null;

            // The argument is cast to ProposalProperty before the lookup. Several property names
            // differ from their stored columns: LedgerKey_RecordNumber maps to CustVendId,
            // Revision to LastUpdateCounter, and LastSavedAt to LastPostedAt. Keep every case
            // identical to its twin in ColumnNameFromProperty.
            switch ((PropertyEnums.ProposalProperty)value)
            {
                case PropertyEnums.ProposalProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;
                case PropertyEnums.ProposalProperty.IsBegBal:
                    columnName = "IsBegBal";
                    break;
                case PropertyEnums.ProposalProperty.JournalGUID:
                    columnName = "JournalGUID";
                    break;
                // The journal key parts map to JrnlKey_* columns. The period is abbreviated to
                // JrnlKey_Per, the same spelling that LookupKeyColumnNames uses for the key
                // lookup.
                case PropertyEnums.ProposalProperty.JournalKey_Journal:
                    columnName = "JrnlKey_Journal";
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_Partner:
                    columnName = "JrnlKey_Partner";
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_Period:
                    columnName = "JrnlKey_Per";
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_Shadow:
                    columnName = "JrnlKey_Shadow";
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_TrxNumber:
                    columnName = "JrnlKey_TrxNumber";
                    break;
                // None of the three ledger key parts maps to a column of its own name: Date goes
                // to TransactionDate, Module to Module and RecordNumber to CustVendId.
                case PropertyEnums.ProposalProperty.LedgerKey_Date:
                    columnName = "TransactionDate";
                    break;
                case PropertyEnums.ProposalProperty.LedgerKey_Module:
                    columnName = "Module";
                    break;
                case PropertyEnums.ProposalProperty.LedgerKey_RecordNumber:
                    columnName = "CustVendId";
                    break;
                case PropertyEnums.ProposalProperty.MainAmount:
                    columnName = "MainAmount";
                    break;
                case PropertyEnums.ProposalProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case PropertyEnums.ProposalProperty.RecurNumber:
                    columnName = "RecurNumber";
                    break;
                case PropertyEnums.ProposalProperty.Recurr2:
                    columnName = "Recurr2";
                    break;
                case PropertyEnums.ProposalProperty.Reference:
                    columnName = "Reference";
                    break;
                case PropertyEnums.ProposalProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case PropertyEnums.ProposalProperty.SalesTaxCode:
                    columnName = "SalesTaxCode";
                    break;
                case PropertyEnums.ProposalProperty.TrxIsPosted:
                    columnName = "TrxIsPosted";
                    break;
                case PropertyEnums.ProposalProperty.TrxVoidedBy:
                    columnName = "TrxVoidedBy";
                    break;
                case PropertyEnums.ProposalProperty.LastSavedAt:
                    columnName = "LastPostedAt";
                    break;
                // ExtendedType resolves to JrnlTypeEx. That is one of the two columns WhereFilter
                // compares against a fixed value, so changing this name changes the filter too.
                case PropertyEnums.ProposalProperty.ExtendedType:
                    columnName = "JrnlTypeEx";
                    break;
                case PropertyEnums.ProposalProperty.JournalEx:
                    columnName = "JournalEx";
                    break;
                case PropertyEnums.ProposalProperty.Description:
                    columnName = "Description";
                    break;
                case PropertyEnums.ProposalProperty.DiscountAmount:
                    columnName = "DiscountAmount";
                    break;
                // The enum member is spelled Discountdate with a lowercase d, while the column is
                // DiscountDate.
                case PropertyEnums.ProposalProperty.Discountdate:
                    columnName = "DiscountDate";
                    break;
                case PropertyEnums.ProposalProperty.DropShipRecordNumber:
                    columnName = "DropShipRecordNumber";
                    break;
                case PropertyEnums.ProposalProperty.IsDropShip:
                    columnName = "IsDropShip";
                    break;
                case PropertyEnums.ProposalProperty.LastUsedDistNumber:
                    columnName = "LastUsedDistNumber";
                    break;
                // Main address parts are stored in Trx-prefixed columns (TrxName, TrxAddress1,
                // TrxZIP and so on). Ship-to parts below use a ShipTo prefix with the underscore
                // dropped.
                case PropertyEnums.ProposalProperty.MainAddress_Name:
                    columnName = "TrxName";
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Address1:
                    columnName = "TrxAddress1";
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Address2:
                    columnName = "TrxAddress2";
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_City:
                    columnName = "TrxCity";
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_State:
                    columnName = "TrxState";
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Zip:
                    columnName = "TrxZIP";
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Country:
                    columnName = "TrxCountry";
                    break;
                case PropertyEnums.ProposalProperty.POSOisClosed:
                    columnName = "POSOisClosed";
                    break;
                case PropertyEnums.ProposalProperty.PrintCommentAtEnd:
                    columnName = "PrintCommentAtEnd";
                    break;
                case PropertyEnums.ProposalProperty.PurchOrder:
                    columnName = "PurchOrder";
                    break;
                case PropertyEnums.ProposalProperty.ShipByDate:
                    columnName = "ShipByDate";
                    break;
                case PropertyEnums.ProposalProperty.ShipDate:
                    columnName = "ShipDate";
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Name:
                    columnName = "ShipToName";
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Address1:
                    columnName = "ShipToAddress1";
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Address2:
                    columnName = "ShipToAddress2";
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_City:
                    columnName = "ShipToCity";
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_State:
                    columnName = "ShipToState";
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Zip:
                    columnName = "ShipToZIP";
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Country:
                    columnName = "ShipToCountry";
                    break;
                case PropertyEnums.ProposalProperty.ShipVia:
                    columnName = "ShipVia";
                    break;
                case PropertyEnums.ProposalProperty.TermsDescription:
                    columnName = "TermsDescription";
                    break;
                // From here on come the seven proposal-only columns. SelectFieldsForGroup,
                // FillDHOFromReader, GetUpdateColumnsForGroup and the insert and update parameter
                // methods handle these columns on top of what the base class does.
                case PropertyEnums.ProposalProperty.ProposalAccepted:
                    columnName = "ProposalAccepted";
                    break;
                case PropertyEnums.ProposalProperty.DateDue:
                    columnName = "DateDue";
                    break;
                case PropertyEnums.ProposalProperty.EmpRecordNumber:
                    columnName = "EmpRecordNumber";
                    break;
                case PropertyEnums.ProposalProperty.Comment:
                    columnName = "Comment";
                    break;
                case PropertyEnums.ProposalProperty.Comment2:
                    columnName = "Comment2";
                    break;
                case PropertyEnums.ProposalProperty.GoodThruDate:
                    columnName = "GoodThruDate";
                    break;
                case PropertyEnums.ProposalProperty.Comment3:
                    columnName = "Comment3";
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// Convert a property name to a column name.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Null is returned for any name without a case. A null propertyName also returns null,
            // because a C# switch on a null string matches no case label.
            string columnName = null;

            // Matching is exact and case-sensitive, and the keys are the ProposalProperty member
            // names. For example, "Discountdate" finds DiscountDate, but "DiscountDate" returns
            // null. This table repeats ColumnNameFromEnum entry by entry, so an added or renamed
            // column must be changed in both places, or the two lookups will disagree for the same
            // property.
            switch (propertyName)
            {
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
                // As in the enum mapping, Revision resolves to LastUpdateCounter, not to a column
                // named Revision.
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
                // LastSavedAt maps to LastPostedAt here as well, matching the enum table.
                case "LastSavedAt":
                    columnName = "LastPostedAt";
                    break;
                case "ExtendedType":
                    columnName = "JrnlTypeEx";
                    break;
                case "JournalEx":
                    columnName = "JournalEx";
                    break;
                case "Description":
                    columnName = "Description";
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
                case "IsDropShip":
                    columnName = "IsDropShip";
                    break;
                case "LastUsedDistNumber":
                    columnName = "LastUsedDistNumber";
                    break;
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
                case "POSOisClosed":
                    columnName = "POSOisClosed";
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
                case "ProposalAccepted":
                    columnName = "ProposalAccepted";
                    break;
                case "DateDue":
                    columnName = "DateDue";
                    break;
                case "EmpRecordNumber":
                    columnName = "EmpRecordNumber";
                    break;
                case "Comment":
                    columnName = "Comment";
                    break;
                case "Comment2":
                    columnName = "Comment2";
                    break;
                case "GoodThruDate":
                    columnName = "GoodThruDate";
                    break;
                case "Comment3":
                    columnName = "Comment3";
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// Append a named parameter to a query.  The parameter will be filled in from the
        /// matching property of the DHO.
        /// </summary>
        /// <param name="command">The connection command to which the value will be added</param>
        /// <param name="parameterName">The name of the parameter</param>
        /// <param name="sortOrder">The sort order that specifies the property and value</param>
        /// <param name="dho">The DHO from which the value of the parameter will be taken.</param>
        /// <returns>The parameter</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
                                  PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The DHO is cast first, so a DHO of another type fails with InvalidCastException
            // before any parameter exists.
            ProposalDHO dhoLocal = (ProposalDHO)dho;
            // The parameter is created from the command but is attached to it only after the
            // switch succeeds. An unknown property therefore throws while the parameter is still
            // unattached.
            IDbDataParameter parameter = command.CreateParameter();

            // Each case copies one DHO value and sets its DbType. String and binary values also
            // get a Size, and decimals get Precision and Scale. These are the column widths this
            // code declares; a value longer than its Size is the provider's concern.
            switch ((PropertyEnums.ProposalProperty)sortOrder.Property)
            {
                case PropertyEnums.ProposalProperty.GLAcntNumber:
                    parameter.Value = dhoLocal.GLAcntNumber;
                    parameter.DbType = System.Data.DbType.Int32;
                    break;
                case PropertyEnums.ProposalProperty.IsBegBal:
                    parameter.Value = dhoLocal.IsBegBal;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.JournalGUID:
                    // The Guid is sent in its 16-byte array form with a fixed size of 16, so
                    // JournalGUID is bound as raw binary rather than as text.
                    parameter.Value = dhoLocal.JournalGUID.ToByteArray();
                    parameter.DbType = System.Data.DbType.Binary;
                    parameter.Size = 16;
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_Journal:
                    // The composite journal key is bound one part at a time, each with its own
                    // type: Journal and Period as UInt16, Partner and Shadow as Byte, and
                    // TrxNumber as UInt32.
                    parameter.Value = dhoLocal.JournalKey.Journal;
                    parameter.DbType = System.Data.DbType.UInt16;
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_Partner:
                    parameter.Value = dhoLocal.JournalKey.Partner;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_Period:
                    parameter.Value = dhoLocal.JournalKey.Period;
                    parameter.DbType = System.Data.DbType.UInt16;
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_Shadow:
                    parameter.Value = dhoLocal.JournalKey.Shadow;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.JournalKey_TrxNumber:
                    parameter.Value = dhoLocal.JournalKey.TrxNumber;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                case PropertyEnums.ProposalProperty.LedgerKey_Date:
                    parameter.Value = dhoLocal.LedgerKey.Date;
                    parameter.DbType = System.Data.DbType.Date;
                    break;
                case PropertyEnums.ProposalProperty.LedgerKey_Module:
                    // Module is bound as a one-character string, the smallest string size declared
                    // in this switch.
                    parameter.Value = dhoLocal.LedgerKey.Module;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 1;
                    break;
                case PropertyEnums.ProposalProperty.LedgerKey_RecordNumber:
                    parameter.Value = dhoLocal.LedgerKey.RecordNumber;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                case PropertyEnums.ProposalProperty.MainAmount:
                    // Both money amounts, MainAmount and DiscountAmount, use precision 39 and
                    // scale 19.
                    parameter.Value = dhoLocal.MainAmount;
                    parameter.DbType = System.Data.DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.ProposalProperty.PostOrder:
                    parameter.Value = dhoLocal.PostOrder;
                    parameter.DbType = System.Data.DbType.Int32;
                    break;
                case PropertyEnums.ProposalProperty.RecurNumber:
                    parameter.Value = dhoLocal.RecurNumber;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                case PropertyEnums.ProposalProperty.Recurr2:
                    parameter.Value = dhoLocal.Recurr2;
                    parameter.DbType = System.Data.DbType.UInt16;
                    break;
                case PropertyEnums.ProposalProperty.Reference:
                    parameter.Value = dhoLocal.Reference;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case PropertyEnums.ProposalProperty.Revision:
                    // The DHO's Revision is bound against the LastUpdateCounter column, following
                    // the name mapping above.
                    parameter.Value = dhoLocal.Revision;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                case PropertyEnums.ProposalProperty.SalesTaxCode:
                    parameter.Value = dhoLocal.SalesTaxCode;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 8;
                    break;
                case PropertyEnums.ProposalProperty.TrxIsPosted:
                    parameter.Value = dhoLocal.TrxIsPosted;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.TrxVoidedBy:
                    parameter.Value = dhoLocal.TrxVoidedBy;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                case PropertyEnums.ProposalProperty.LastSavedAt:
                    // LastSavedAt is bound as a full DateTime. All the other date properties in
                    // this switch use DbType.Date.
                    parameter.Value = dhoLocal.LastSavedAt;
                    parameter.DbType = System.Data.DbType.DateTime;
                    break;
                case PropertyEnums.ProposalProperty.ExtendedType:
                    parameter.Value = dhoLocal.ExtendedType;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                case PropertyEnums.ProposalProperty.JournalEx:
                    parameter.Value = dhoLocal.JournalEx;
                    parameter.DbType = System.Data.DbType.UInt16;
                    break;
                case PropertyEnums.ProposalProperty.Description:
                    parameter.Value = dhoLocal.Description;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 30;
                    break;
                case PropertyEnums.ProposalProperty.DiscountAmount:
                    parameter.Value = dhoLocal.DiscountAmount;
                    parameter.DbType = System.Data.DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.ProposalProperty.Discountdate:
                    parameter.Value = dhoLocal.Discountdate;
                    parameter.DbType = System.Data.DbType.Date;
                    break;
                case PropertyEnums.ProposalProperty.DropShipRecordNumber:
                    parameter.Value = dhoLocal.DropShipRecordNumber;
                    parameter.DbType = System.Data.DbType.UInt32;
                    break;
                case PropertyEnums.ProposalProperty.IsDropShip:
                    parameter.Value = dhoLocal.IsDropShip;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.LastUsedDistNumber:
                    parameter.Value = dhoLocal.LastUsedDistNumber;
                    parameter.DbType = System.Data.DbType.UInt16;
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Name:
                    // Name-style strings (MainAddress.Name, ShipTo.Name, TermsDescription) use
                    // size 39. Address lines use 50, city 20, state 2, zip 12 and country 15, and
                    // the ship-to cases repeat the same widths.
                    parameter.Value = dhoLocal.MainAddress.Name;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 39;
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Address1:
                    parameter.Value = dhoLocal.MainAddress.Address1;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 50;
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Address2:
                    parameter.Value = dhoLocal.MainAddress.Address2;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 50;
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_City:
                    parameter.Value = dhoLocal.MainAddress.City;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_State:
                    parameter.Value = dhoLocal.MainAddress.State;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 2;
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Zip:
                    parameter.Value = dhoLocal.MainAddress.Zip;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 12;
                    break;
                case PropertyEnums.ProposalProperty.MainAddress_Country:
                    parameter.Value = dhoLocal.MainAddress.Country;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 15;
                    break;
                case PropertyEnums.ProposalProperty.POSOisClosed:
                    parameter.Value = dhoLocal.POSOisClosed;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.PrintCommentAtEnd:
                    parameter.Value = dhoLocal.PrintCommentAtEnd;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.PurchOrder:
                    parameter.Value = dhoLocal.PurchOrder;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case PropertyEnums.ProposalProperty.ShipByDate:
                    parameter.Value = dhoLocal.ShipByDate;
                    parameter.DbType = System.Data.DbType.Date;
                    break;
                case PropertyEnums.ProposalProperty.ShipDate:
                    parameter.Value = dhoLocal.ShipDate;
                    parameter.DbType = System.Data.DbType.Date;
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Name:
                    parameter.Value = dhoLocal.ShipTo.Name;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 39;
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Address1:
                    parameter.Value = dhoLocal.ShipTo.Address1;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 50;
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Address2:
                    parameter.Value = dhoLocal.ShipTo.Address2;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 50;
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_City:
                    parameter.Value = dhoLocal.ShipTo.City;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_State:
                    parameter.Value = dhoLocal.ShipTo.State;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 2;
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Zip:
                    parameter.Value = dhoLocal.ShipTo.Zip;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 12;
                    break;
                case PropertyEnums.ProposalProperty.ShipTo_Country:
                    parameter.Value = dhoLocal.ShipTo.Country;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 15;
                    break;
                case PropertyEnums.ProposalProperty.ShipVia:
                    parameter.Value = dhoLocal.ShipVia;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 20;
                    break;
                case PropertyEnums.ProposalProperty.TermsDescription:
                    parameter.Value = dhoLocal.TermsDescription;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 39;
                    break;
                case PropertyEnums.ProposalProperty.ProposalAccepted:
                    parameter.Value = dhoLocal.ProposalAccepted;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;
                case PropertyEnums.ProposalProperty.DateDue:
                    parameter.Value = dhoLocal.DateDue;
                    parameter.DbType = System.Data.DbType.Date;
                    break;
                case PropertyEnums.ProposalProperty.EmpRecordNumber:
                    parameter.Value = dhoLocal.EmpRecordNumber;
                    parameter.DbType = System.Data.DbType.Int32;
                    break;
                case PropertyEnums.ProposalProperty.Comment:
                    // Comment and Comment2 allow 2000 characters each, while Comment3 is declared
                    // with 160.
                    parameter.Value = dhoLocal.Comment;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 2000;
                    break;
                case PropertyEnums.ProposalProperty.Comment2:
                    parameter.Value = dhoLocal.Comment2;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 2000;
                    break;
                case PropertyEnums.ProposalProperty.GoodThruDate:
                    parameter.Value = dhoLocal.GoodThruDate;
                    parameter.DbType = System.Data.DbType.Date;
                    break;
                case PropertyEnums.ProposalProperty.Comment3:
                    parameter.Value = dhoLocal.Comment3;
                    parameter.DbType = System.Data.DbType.String;
                    parameter.Size = 160;
                    break;
                default:
                    // Any property without a case ends here, including one defined for another
                    // entity's property enum with a value outside these cases. This throws instead
                    // of adding a parameter with no value or type.
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after the value and type are in place, so the returned
            // parameter is complete and already in the command's collection.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Get the key column names for lookup
        /// </summary>
        /// <param name="key">The KeyInfo object.</param>
        /// <returns>The primary key names for specified keyInfo type</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumns = null;

            // The five-part journal key maps to the five JrnlKey columns in the order Shadow,
            // Journal, Period, TrxNumber, Partner. GetKeyFromReader reads ordinals 0 to 4 in this
            // same order, so the two lists must change together.
            if (key is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                keyColumns = new string[] { 
                   "JrnlKey_Shadow",
                   "JrnlKey_Journal",
                   "JrnlKey_Per",
                   "JrnlKey_TrxNumber",
                   "JrnlKey_Partner"
                };
            }
            else if (key is KeyInfo<int>)
            {
                // An int key is treated as a PostOrder value. DeleteChildrenOf uses the same key
                // type to collect proposal header keys.
                keyColumns = new string[] { "PostOrder" };
            }
            else if (key is KeyInfo<Guid>)
            {
                // A Guid key looks up by JournalGUID, which AppendValueParameter binds as a
                // 16-byte array.
                keyColumns = new string[] { "JournalGUID" };
            }
            else
            {
                // Any other key type is logged and rejected. No branch returns null, so a caller
                // either gets a column list or an ArgumentException naming the key parameter.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for Proposal");
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyColumns;
        }

        /// <summary>
        /// Retrieve the key from the reader and return it in a new KeyInfo object.
        /// </summary>
        /// <param name="reader">The database command from which to retrieve the key.</param>
        /// <param name="keyInfoType">The type of key. This is one of the generic KeyInfo<> objects
        /// and is used to determine which columns to pull from the query results</param>
        /// <returns>A new KeyInfo object of the same type representing the key in the database</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;
            // Only the five-part journal key is decoded here. PostOrder and Guid keys fall through
            // to the base class.
            if (keyInfoType is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
            {
                // Ordinals 0 to 4 follow the column order from LookupKeyColumnNames. Shadow and
                // partner are read as bytes and widened to UInt16, and the period is read as
                // UInt16 and widened to UInt32 to fit the KeyInfo type arguments. For example, a
                // row holding 0, 5, 3, 42, 1 yields shadow 0, journal (JournalType)5, period 3,
                // transaction 42 and partner 1.
                UInt16 shadow = EntityDLO.GetByte(reader, 0);
                // The raw UInt16 is cast to JournalType without a range check, so a value with no
                // named member still produces a key.
                JournalType journal = (JournalType)EntityDLO.GetUInt16(reader, 1);
                UInt32 period = EntityDLO.GetUInt16(reader, 2);
                UInt32 trxNumber = EntityDLO.GetUInt32(reader, 3);
                UInt16 partner = EntityDLO.GetByte(reader, 4);
                key = new KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>(shadow, journal, period, trxNumber, partner);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }

            return key;
        }

        /// <summary>
        /// Fill the DHO with data from the reader
        /// </summary>
        /// <param name="groupNumber">The group number to fill</param>
        /// <param name="record">The data reader at the record level</param>
        /// <param name="baseDHO">The DHO to fill</param>
        /// <param name="currentColumn">The current column being read from the reader</param>
        protected override void FillDHOFromReader(int groupNumber, System.Data.IDataRecord record,
                                  EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and moves currentColumn past them. The
            // reads below therefore start at the first column after the base columns.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            ProposalDHO dho = (ProposalDHO)baseDHO;

            // For group 0, the seven reads must follow the exact column order that
            // SelectFieldsForGroup emits. Each read post-increments currentColumn, so when this
            // returns the caller's position sits just after Comment3.
            if (groupNumber == 0)
            {
                dho.ProposalAccepted = GetByte(record, currentColumn++);
                dho.DateDue = GetNullableDateTime(record, currentColumn++);
                // EmpRecordNumber is read as a signed Int32 and stored as UInt32. The insert and
                // update methods cast it back to int and bind it as DbType.Int32.
                dho.EmpRecordNumber = (UInt32)GetInt32(record, currentColumn++);
                dho.Comment = GetString(record, currentColumn++);
                dho.Comment2 = GetString(record, currentColumn++);
                dho.GoodThruDate = GetNullableDateTime(record, currentColumn++);
                dho.Comment3 = GetString(record, currentColumn++);
                // The DHO is marked unchanged only after every proposal column has been set, so a
                // freshly loaded proposal starts out unmodified even though the setters above ran.
                dho.IsUnchanged = true;
            }
            else
            {
                // Other groups throw here. By this point the base class has already read its
                // columns for that group and moved currentColumn.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                      groupNumber.ToString(),
                      this.GetType().Name));
            }
        }

        /// <summary>
        /// Appends the field names of the given group to the select fields of the base class.
        /// </summary>
        /// <param name="groupNumber">The group number whose fields to select</param>
        /// <returns>Comma-separated string of field names. Does not include leading comma or space</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The proposal columns are appended after the base class's columns. This gives them
            // the same positions FillDHOFromReader expects to find them in.
            string selectFields = base.SelectFieldsForGroup(groupNumber);

            // A separator is added only when the base returned text. If the base list is null or
            // empty, the result has no leading comma, for example just "ProposalAccepted", ... on
            // its own.
            if (selectFields != null && selectFields.Length > 0)
            {
                selectFields += ", ";
            }

            if (groupNumber == 0)
            {
                // These names are double-quoted to keep their case. They must stay in the order
                // FillDHOFromReader reads them: ProposalAccepted, DateDue, EmpRecordNumber,
                // Comment, Comment2, GoodThruDate, Comment3.
                selectFields += "\"ProposalAccepted\", \"DateDue\", \"EmpRecordNumber\", \"Comment\", \"Comment2\", \"GoodThruDate\", \"Comment3\"";
            }
            else
            {
                // An unsupported group throws here rather than returning the base list alone.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                      groupNumber.ToString(),
                      this.GetType().Name));
            }


            return selectFields;
        }

        /// <summary>
        /// Add all parameters of the command that are specific to the DHO.
        /// </summary>
        /// <param name="baseDHO">The DHO from which to extract the parameters</param>
        /// <param name="command">The command to which to add the parameters</param>
        /// <param name="dbOperation">The database operation object that keeps track of the connection and transaction</param>
        /// <param name="isReusingCmd">True if the command already exists, in which case the parameter is only added not
        /// created.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
                                 IDbCommand command,
                                 DbOperationContext dbOperation,
                                 bool isReusingCmd)
        {
            IDbDataParameter param;
            // The base class's parameters are added first, so these seven follow them in the
            // command.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            // The cast fails with InvalidCastException for a DHO of another type. Below,
            // EmpRecordNumber is bound through an int cast and ProposalAccepted through a byte
            // cast, the same DbTypes AppendValueParameter uses for these columns.
            ProposalDHO dho = (ProposalDHO)baseDHO;

            //The passed in parameter names must exactly match the field names below (including whether or
            //not the names are case sensitive
            param = EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, (int)dho.EmpRecordNumber);
            // Both dates are bound with DbType.Date, the same type AppendValueParameter and
            // FillDHOFromReader use for them.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":DateDue", DbType.Date, dho.DateDue);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":GoodThruDate", DbType.Date, dho.GoodThruDate);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment", DbType.String, dho.Comment);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment2", DbType.String, dho.Comment2);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment3", DbType.String, dho.Comment3);
            // ProposalAccepted is cast to byte to match DbType.Byte, just as FillDHOFromReader
            // reads it back with GetByte.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":ProposalAccepted", DbType.Byte, (byte)dho.ProposalAccepted);
        }

        /// <summary>
        /// Add all parameters of the command that are specific to the DHO.
        /// </summary>
        /// <param name="groupNumber">The group number whose parameters to add</param>
        /// <param name="baseDHO">The DHO from which to extract the parameters</param>
        /// <param name="command">The command to which to add the parameters</param>
        /// <param name="dbOperation">The database operation object that keeps track of the connection and transaction</param>
        /// <param name="isReusingCmd">True if the command already exists, in which case the parameter is only added not
        /// created.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
                                 EntityDHO baseDHO,
                                 IDbCommand command,
                                 DbOperationContext dbOperation,
                                 bool isReusingCmd)
        {
            IDbDataParameter param;

            // The base parameters come first, matching the base SET assignments that
            // GetUpdateColumnsForGroup places before the proposal columns.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            ProposalDHO dho = (ProposalDHO)baseDHO;

            // For group 0, the parameters are added in this order: EmpRecordNumber, DateDue,
            // GoodThruDate, Comment, Comment2, Comment3, ProposalAccepted. That is the order of
            // the ? markers in GetUpdateColumnsForGroup. Positional markers bind by order, not by
            // name, so moving a line here without moving its assignment there would write values
            // into the wrong columns.
            if (groupNumber == 0)
            {
                //The passed in parameter names must exactly match the field names below (including whether or
                //not the names are case sensitive
                param = EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, (int)dho.EmpRecordNumber);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":DateDue", DbType.Date, dho.DateDue);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":GoodThruDate", DbType.Date, dho.GoodThruDate);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment", DbType.String, dho.Comment);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment2", DbType.String, dho.Comment2);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment3", DbType.String, dho.Comment3);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":ProposalAccepted", DbType.Byte, (byte)dho.ProposalAccepted);
            }
            else
            {
                // Other groups throw after the base parameters for that group have already been
                // added to the command.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                      groupNumber.ToString(),
                      this.GetType().Name));
            }
        }

        /// <summary>
        /// Converts the group sortOrder into an updateable query string that can be used as the SET clause of an SQL UPDATE statement.
        /// </summary>
        /// <param name="groupNumber">The group number whose sort order to create</param>
        /// <returns>set clause</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The clause starts from the base SET list, and the proposal assignments are appended
            // after it. Their ? markers therefore come after the base markers, matching
            // AddUpdateCommandParametersForDHO adding its parameters after the base ones.
            string setClause = base.GetUpdateColumnsForGroup(groupNumber);

            //write sort order attributes in a string
            if (!string.IsNullOrEmpty(setClause))
            {
                // A comma is added only when the base clause is non-empty. For example, a base
                // clause "A" = ? becomes "A" = ?, "EmpRecordNumber" = ?, and so on.
                setClause += ", ";
            }

            if (groupNumber == 0)
            {
                // The seven assignments below must keep the same order as the group 0 parameters
                // added in AddUpdateCommandParametersForDHO.
                setClause +=
                "\"EmpRecordNumber\" = ?, \"DateDue\" = ?, \"GoodThruDate\" = ?, \"Comment\" = ?, \"Comment2\" = ?, \"Comment3\" = ?, \"ProposalAccepted\" = ?";
            }
            else
            {
                // Unsupported groups throw rather than return the base clause alone, the same way
                // the select and fill methods behave.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                      groupNumber.ToString(),
                      this.GetType().Name));
            }

            return setClause;
        }

        /// <summary>
        /// Delete proposal detail when Proposal is deleted. For Proposal
        /// the entity is not a child of a parent record and therefore the basic
        /// code would attempt to delete detail for all Proposals since all Proposal
        /// header records have the same LedgerKey.
        /// </summary>
        /// <param name="parentKeys">list of PostOrders</param>
        /// <param name="dbOperation">database operation object</param>
        /// <returns>The number of records deleted</returns>
        public override int DeleteChildrenOf(System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // The result stays 0 when no parent keys are given, or when no proposal header matches
            // them.
            int returnValue = 0;

            // An empty key list skips all database work; no command is created and nothing is
            // deleted.
            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of Proposal parents");

                // This collects the PostOrder of each matched header row. These values become the
                // parent keys passed to the detail delete.
                List<KeyInfoBase> headerKeys = new List<KeyInfoBase>();
                // The command is created from dbOperation and disposed by this using block, before
                // the detail delete runs.
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    // STEP 1 - Get the PostOrder for all proposal records to be deleted
                    StringBuilder commandText = new StringBuilder();

                    // The table name goes through DbManager's FormatTableName, while PostOrder is
                    // written as a double-quoted column. The WHERE clause is appended below from
                    // the parent keys.
                    commandText.AppendFormat("SELECT \"PostOrder\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));

                    command.CommandType = CommandType.Text;
                    // Keeps the last key seen so AppendEndOfWhereClause receives a key of the type
                    // used to build the clause. It stays null only when the loop does not run,
                    // which the count check above prevents.
                    KeyInfoBase keyValueType = null;
                    bool firstColumn = true;
                    foreach (KeyInfoBase keys in parentKeys)
                    {
                        keyValueType = keys;
                        // AppendStartOfWhereClause runs while firstColumn is still true.
                        // firstColumn is passed by ref to AppendKeyToWhereClause, which can change
                        // it for the keys that follow.
                        if (firstColumn)
                        {
                            AppendStartOfWhereClause(commandText, keys);
                        }
                        // Each parent key adds its condition to the text. The helper also receives
                        // the command, so key values can be attached to it as parameters.
                        AppendKeyToWhereClause(commandText, false, keys, command, ref firstColumn);
                    }
                    AppendEndOfWhereClause(commandText, keyValueType);

                    // query to get all children of parents
                    command.CommandText = commandText.ToString();
                    // PreExecuteCommand and PostExecuteCommand bracket the select, marked as
                    // DbOperationType.Select with no DHO and 0.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);

                    // The reader is disposed before PostExecuteCommand runs and before the command
                    // itself is disposed.
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Column 0 is PostOrder, read as Int32 and wrapped in KeyInfo<Int32>.
                            // LookupKeyColumnNames maps this key type to the PostOrder column.
                            KeyInfo<Int32> key =
                                new KeyInfo<Int32>(EntityDLO.GetInt32(reader, 0));
                            headerKeys.Add(key);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                }

                // When no header matched, the detail delete is skipped and the result stays 0.
                if (headerKeys.Count > 0)
                {
                    // The PostOrder keys are passed along with this class's runtime type. The
                    // returned count is added to the result, so the result counts what
                    // DeleteForParents reports; this method deletes no header rows itself.
                    returnValue += ProposalDetailDLO.Instance.DeleteForParents(this.GetType(), headerKeys, dbOperation);
                }
            }

            return returnValue;
        }

        #endregion
    }
}
