/*
 * Maps purchase-order records between PurchaseOrderDHO objects and database rows. It extends the
 * order layer by only four columns: GoodThruDate, AmountPaid, Comment and Comment2. Each override
 * first lets the base class handle the shared order columns and parameters, then appends these
 * four. Because of that, the column order in the select list must match the read order in
 * FillDHOFromReader, and the update SET order must match the parameter order. Property enums and
 * property-name strings are translated to physical column names. Deleting children collects the
 * PostOrder keys of the matching orders and hands them to the detail layer. A single shared
 * instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data layer object (DLO) for a PurchaseOrder object.
    /// </summary>
    public class PurchaseOrderDLO : OrderDLO
    {
        /// ****************************** Public Methods *****************************
        #region Public Methods			
        #region Misc Methods
        //Singleton method
        public static PurchaseOrderDLO Instance
        {
            get
            {
                // Double-checked locking: the first check skips the lock on every call after the
                // instance exists, so the common path costs only a volatile read.
                if (s_DLO == null)
                {
                    // Only one thread at a time can get past here, so two threads racing on the
                    // first call cannot both construct an instance.
                    lock (s_syncRoot)
                    {
                        // The check is repeated inside the lock because another thread may have
                        // created the instance while this one waited. Without it, a second object
                        // could replace the first.
                        if (s_DLO == null)
                        {
                            s_DLO = new PurchaseOrderDLO();
                        }
                    }
                }
                // Every caller gets the same object, so this class must not hold per-call state in
                // instance fields.
                return s_DLO;
            }
        }

        /// <summary>
        /// Factory used by the generic load path, so rows read by this layer are filled into
        /// PurchaseOrderDHO objects. The casts in the overrides below rely on this type.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new PurchaseOrderDHO();
        }
        #endregion

        #endregion

        ///**************************** Protected Properties ***************************
        #region Protected Properties
        /// <summary>
        /// Used to filter out all records that should not be included in this DataSet
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                // Produces a filter of the form "JrnlKey_Journal" = N, where N is the ushort value
                // of JournalType.PurchaseOrders. The column name comes from ColumnNameFromEnum, so
                // renaming that mapping changes this filter too. The value is inlined as a number
                // rather than bound as a parameter.
                return string.Format("\"{0}\" = {1}",
                    ColumnNameFromEnum(PropertyEnums.PurchaseOrderProperty.JournalKey_Journal),
                    (ushort)JournalType.PurchaseOrders);
            }
        }
        #endregion

        /// ************************* Protected Instance Methods ************************
        #region Protected Instance Methods

        protected override void AddInsertCommandParametersForDHO(
            EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base class adds the parameters for the shared order columns first; the four
            // purchase-order values are appended after them.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            // The cast throws InvalidCastException if any other DHO type is passed; CreateDHO is
            // what makes the DHOs handled here PurchaseOrderDHO instances.
            PurchaseOrderDHO dho = (PurchaseOrderDHO)baseDHO;
            IDbDataParameter param;
            // param is reassigned by each call. It is kept only so that precision and scale can be
            // set on the decimal parameter just after it is created.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":GoodThruDate",
                DbType.Date, dho.GoodThruDate);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AmountPaid",
                DbType.Decimal, dho.AmountPaid);
            // Precision 39 and scale 19 are set on AmountPaid, the same values
            // AppendValueParameter uses for the other amounts in this class.
            param.Precision = 39;
            param.Scale = 19;
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment",
                DbType.String, dho.Comment);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment2",
                DbType.String, dho.Comment2);
        }

        /// <summary>
        /// Update parameters for one column group. Only group 0 is supported here, and its values
        /// line up with the SET list from GetUpdateColumnsForGroup.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
            EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base call runs before the group check, so for an unsupported group the base
            // class has already been asked for its parameters when the exception below is thrown.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            PurchaseOrderDHO dho = (PurchaseOrderDHO)baseDHO;
            IDbDataParameter param;
            // The update SQL uses bare "?" markers, so these values are matched by position. They
            // must stay in the order GoodThruDate, AmountPaid, Comment, Comment2, which is the
            // order GetUpdateColumnsForGroup writes them.
            if (groupNumber == 0)
            {
                param = EntityDLO.AddParameter(command, isReusingCmd, ":GoodThruDate",
                    DbType.Date, dho.GoodThruDate);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":AmountPaid",
                    DbType.Decimal, dho.AmountPaid);
                param.Precision = 39;
                param.Scale = 19;
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment",
                    DbType.String, dho.Comment);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment2",
                    DbType.String, dho.Comment2);
                // Any group number other than 0 falls through to the exception, so a new group
                // requires changes here and in the select, fill and update-column overrides alike.
                return;
            }
            else
                throw new ApplicationException(String.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
        }

        /// <summary>
        /// Translates a property enum value into its physical column name. Most names pass through
        /// unchanged, but several are renamed in the table. A value that matches no case leaves
        /// colName null, and that null is returned.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string colName = null;
            // The incoming Enum is cast to PurchaseOrderProperty, so each case compares against
            // that enum's members only.
            switch ((PropertyEnums.PurchaseOrderProperty)value)
            {
                // The enum member GLAccountNumber maps to the abbreviated column GLAcntNumber.
                case PropertyEnums.PurchaseOrderProperty.GLAccountNumber:
                    colName = "GLAcntNumber";
                    break;
                case PropertyEnums.PurchaseOrderProperty.IsBegBal:
                    colName = "IsBegBal";
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalGUID:
                    colName = "JournalGUID";
                    break;
                // This mapping is also used by WhereFilter to build the journal-type filter.
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Journal:
                    colName = "JrnlKey_Journal";
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Partner:
                    colName = "JrnlKey_Partner";
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Per:
                    colName = "JrnlKey_Per";
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Shadow:
                    colName = "JrnlKey_Shadow";
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_TrxNumber:
                    colName = "JrnlKey_TrxNumber";
                    break;
                // The ledger key parts are stored under unrelated names: the date in
                // TransactionDate, the module in Module, and the record number in CustVendId.
                case PropertyEnums.PurchaseOrderProperty.LedgerKey_Date:
                    colName = "TransactionDate";
                    break;
                case PropertyEnums.PurchaseOrderProperty.LedgerKey_Module:
                    colName = "Module";
                    break;
                case PropertyEnums.PurchaseOrderProperty.LedgerKey_RecordNumber:
                    colName = "CustVendId";
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAmount:
                    colName = "MainAmount";
                    break;
                case PropertyEnums.PurchaseOrderProperty.PostOrder:
                    colName = "PostOrder";
                    break;
                case PropertyEnums.PurchaseOrderProperty.RecurNumber:
                    colName = "RecurNumber";
                    break;
                case PropertyEnums.PurchaseOrderProperty.Recurr2:
                    colName = "Recurr2";
                    break;
                case PropertyEnums.PurchaseOrderProperty.Reference:
                    colName = "Reference";
                    break;
                // Revision is stored in LastUpdateCounter.
                case PropertyEnums.PurchaseOrderProperty.Revision:
                    colName = "LastUpdateCounter";
                    break;
                case PropertyEnums.PurchaseOrderProperty.SalesTaxCode:
                    colName = "SalesTaxCode";
                    break;
                case PropertyEnums.PurchaseOrderProperty.TrxIsPosted:
                    colName = "TrxIsPosted";
                    break;
                case PropertyEnums.PurchaseOrderProperty.TrxVoidedBy:
                    colName = "TrxVoidedBy";
                    break;
                // LastSavedAt is stored in LastPostedAt.
                case PropertyEnums.PurchaseOrderProperty.LastSavedAt:
                    colName = "LastPostedAt";
                    break;
                // ExtendedType maps to JrnlTypeEx.
                case PropertyEnums.PurchaseOrderProperty.ExtendedType:
                    colName = "JrnlTypeEx";
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalEx:
                    colName = "JournalEx";
                    break;
                case PropertyEnums.PurchaseOrderProperty.Description:
                    colName = "Description";
                    break;
                case PropertyEnums.PurchaseOrderProperty.DiscountAmount:
                    colName = "DiscountAmount";
                    break;
                case PropertyEnums.PurchaseOrderProperty.Discountdate:
                    colName = "DiscountDate";
                    break;
                case PropertyEnums.PurchaseOrderProperty.DropShipRecordNumber:
                    colName = "DropShipRecordNumber";
                    break;
                case PropertyEnums.PurchaseOrderProperty.IsDropShip:
                    colName = "IsDropShip";
                    break;
                case PropertyEnums.PurchaseOrderProperty.LastUsedDistNumber:
                    colName = "LastUsedDistNumber";
                    break;
                // The main address fields are stored with a Trx prefix, and Zip becomes upper-case
                // ZIP. The ShipTo fields below drop the underscore and upper-case ZIP the same
                // way.
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Name:
                    colName = "TrxName";
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Address1:
                    colName = "TrxAddress1";
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Address2:
                    colName = "TrxAddress2";
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_City:
                    colName = "TrxCity";
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_State:
                    colName = "TrxState";
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Zip:
                    colName = "TrxZIP";
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Country:
                    colName = "TrxCountry";
                    break;
                case PropertyEnums.PurchaseOrderProperty.POSOisClosed:
                    colName = "POSOisClosed";
                    break;
                case PropertyEnums.PurchaseOrderProperty.PrintCommentAtEnd:
                    colName = "PrintCommentAtEnd";
                    break;
                case PropertyEnums.PurchaseOrderProperty.PurchOrder:
                    colName = "PurchOrder";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipByDate:
                    colName = "ShipByDate";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipDate:
                    colName = "ShipDate";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Name:
                    colName = "ShipToName";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Address1:
                    colName = "ShipToAddress1";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Address2:
                    colName = "ShipToAddress2";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_City:
                    colName = "ShipToCity";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_State:
                    colName = "ShipToState";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Zip:
                    colName = "ShipToZIP";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Country:
                    colName = "ShipToCountry";
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipVia:
                    colName = "ShipVia";
                    break;
                case PropertyEnums.PurchaseOrderProperty.TermsDescription:
                    colName = "TermsDescription";
                    break;
                case PropertyEnums.PurchaseOrderProperty.GoodThruDate:
                    colName = "GoodThruDate";
                    break;
                case PropertyEnums.PurchaseOrderProperty.Comment:
                    colName = "Comment";
                    break;
                case PropertyEnums.PurchaseOrderProperty.Comment2:
                    colName = "Comment2";
                    break;
                case PropertyEnums.PurchaseOrderProperty.AmountPaid: 
                    colName = "AmountPaid";
                    break;
            }
            // Null here means the enum value has no column in this table; callers get no exception
            // from this method.
            return colName;
        }

        /// <summary>
        /// String counterpart of ColumnNameFromEnum. The keys are property names, not enum member
        /// names, so a few differ. "JournalKey_Period" maps to JrnlKey_Per, while the enum member
        /// is JournalKey_Per. The GL account key is "GLAcntNumber", not "GLAccountNumber".
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string colName = null;
            // A C# switch on a string compares exactly, case included. For example, "Discountdate"
            // matches but "DiscountDate" falls through and returns null.
            switch (propertyName)
            {
                case "GLAcntNumber":
                    colName = "GLAcntNumber";
                    break;
                case "IsBegBal":
                    colName = "IsBegBal";
                    break;
                case "JournalGUID":
                    colName = "JournalGUID";
                    break;
                case "JournalKey_Journal":
                    colName = "JrnlKey_Journal";
                    break;
                case "JournalKey_Partner":
                    colName = "JrnlKey_Partner";
                    break;
                // Only the spelled-out "JournalKey_Period" is accepted here; passing
                // "JournalKey_Per" returns null.
                case "JournalKey_Period":
                    colName = "JrnlKey_Per";
                    break;
                case "JournalKey_Shadow":
                    colName = "JrnlKey_Shadow";
                    break;
                case "JournalKey_TrxNumber":
                    colName = "JrnlKey_TrxNumber";
                    break;
                case "LedgerKey_Date":
                    colName = "TransactionDate";
                    break;
                case "LedgerKey_Module":
                    colName = "Module";
                    break;
                case "LedgerKey_RecordNumber":
                    colName = "CustVendId";
                    break;
                case "MainAmount":
                    colName = "MainAmount";
                    break;
                case "PostOrder":
                    colName = "PostOrder";
                    break;
                case "RecurNumber":
                    colName = "RecurNumber";
                    break;
                case "Recurr2":
                    colName = "Recurr2";
                    break;
                case "Reference":
                    colName = "Reference";
                    break;
                case "Revision":
                    colName = "LastUpdateCounter";
                    break;
                case "SalesTaxCode":
                    colName = "SalesTaxCode";
                    break;
                case "TrxIsPosted":
                    colName = "TrxIsPosted";
                    break;
                case "TrxVoidedBy":
                    colName = "TrxVoidedBy";
                    break;
                case "LastSavedAt":
                    colName = "LastPostedAt";
                    break;
                case "ExtendedType":
                    colName = "JrnlTypeEx";
                    break;
                case "JournalEx":
                    colName = "JournalEx";
                    break;
                case "Description":
                    colName = "Description";
                    break;
                case "DiscountAmount":
                    colName = "DiscountAmount";
                    break;
                // The key keeps the lowercase d of the DHO property name, while the column it
                // returns uses DiscountDate.
                case "Discountdate":
                    colName = "DiscountDate";
                    break;
                case "DropShipRecordNumber":
                    colName = "DropShipRecordNumber";
                    break;
                case "IsDropShip":
                    colName = "IsDropShip";
                    break;
                case "LastUsedDistNumber":
                    colName = "LastUsedDistNumber";
                    break;
                case "MainAddress_Name":
                    colName = "TrxName";
                    break;
                case "MainAddress_Address1":
                    colName = "TrxAddress1";
                    break;
                case "MainAddress_Address2":
                    colName = "TrxAddress2";
                    break;
                case "MainAddress_City":
                    colName = "TrxCity";
                    break;
                case "MainAddress_State":
                    colName = "TrxState";
                    break;
                case "MainAddress_Zip":
                    colName = "TrxZIP";
                    break;
                case "MainAddress_Country":
                    colName = "TrxCountry";
                    break;
                case "POSOisClosed":
                    colName = "POSOisClosed";
                    break;
                case "PrintCommentAtEnd":
                    colName = "PrintCommentAtEnd";
                    break;
                case "PurchOrder":
                    colName = "PurchOrder";
                    break;
                case "ShipByDate":
                    colName = "ShipByDate";
                    break;
                case "ShipDate":
                    colName = "ShipDate";
                    break;
                case "ShipTo_Name":
                    colName = "ShipToName";
                    break;
                case "ShipTo_Address1":
                    colName = "ShipToAddress1";
                    break;
                case "ShipTo_Address2":
                    colName = "ShipToAddress2";
                    break;
                case "ShipTo_City":
                    colName = "ShipToCity";
                    break;
                case "ShipTo_State":
                    colName = "ShipToState";
                    break;
                case "ShipTo_Zip":
                    colName = "ShipToZIP";
                    break;
                case "ShipTo_Country":
                    colName = "ShipToCountry";
                    break;
                case "ShipVia":
                    colName = "ShipVia";
                    break;
                case "TermsDescription":
                    colName = "TermsDescription";
                    break;
                case "GoodThruDate":
                    colName = "GoodThruDate";
                    break;
                case "Comment":
                    colName = "Comment";
                    break;
                case "Comment2":
                    colName = "Comment2";
                    break;
                case "AmountPaid":
                    colName = "AmountPaid";
                    break;
            }
            // An unknown or null property name yields null rather than an exception.
            return colName;
        }

        /// <summary>
        /// Builds a typed parameter that carries the current value of one property from the DHO,
        /// chosen by sortOrder.Property. The parameter is named, added to the command and returned
        /// so the caller can refer to it.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command,
            string parameterName, PropertySortOrder sortOrder,
            EntityDHO dho)
        {
            // The cast throws InvalidCastException if the DHO is not a PurchaseOrderDHO.
            PurchaseOrderDHO newDHO = (PurchaseOrderDHO)dho;
            // The parameter comes from the command itself, so it has the provider-specific type
            // that command expects.
            IDbDataParameter param = command.CreateParameter();
            // Each case sets the value and DbType. String columns also get a Size, and decimal
            // columns get precision 39 and scale 19, so the parameter matches the column
            // definition.
            switch ((PropertyEnums.PurchaseOrderProperty)sortOrder.Property)
            {
                case PropertyEnums.PurchaseOrderProperty.GLAccountNumber:
                    param.Value = newDHO.GLAcntNumber;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.IsBegBal:
                    param.Value = newDHO.IsBegBal;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalGUID:
                    // The Guid is sent as its 16-byte array form, which is why the binary
                    // parameter has Size 16.
                    param.Value = newDHO.JournalGUID.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Journal:
                    // The five parts of JournalKey are exposed as separate sortable properties,
                    // each with its own width: UInt16 for journal and period, Byte for partner and
                    // shadow, UInt32 for the transaction number.
                    param.Value = newDHO.JournalKey.Journal;
                    param.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Partner:
                    param.Value = newDHO.JournalKey.Partner;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Per:
                    param.Value = newDHO.JournalKey.Period;
                    param.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_Shadow:
                    param.Value = newDHO.JournalKey.Shadow;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalKey_TrxNumber:
                    param.Value = newDHO.JournalKey.TrxNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.LedgerKey_Date:
                    param.Value = newDHO.LedgerKey.Date;
                    param.DbType = DbType.Date;
                    break;
                case PropertyEnums.PurchaseOrderProperty.LedgerKey_Module:
                    param.Value = newDHO.LedgerKey.Module;
                    param.DbType = DbType.String;
                    // Module is a one-character string column.
                    param.Size = 1;
                    break;
                case PropertyEnums.PurchaseOrderProperty.LedgerKey_RecordNumber:
                    param.Value = newDHO.LedgerKey.RecordNumber;
                    param.DbType = DbType.UInt32;
                    break;
                // Decimal amounts get precision 39 and scale 19, the same values used for
                // AmountPaid in the insert and update parameters.
                case PropertyEnums.PurchaseOrderProperty.MainAmount:
                    param.Value = newDHO.MainAmount;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.PurchaseOrderProperty.PostOrder:
                    param.Value = newDHO.PostOrder;
                    param.DbType = DbType.Int32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.RecurNumber:
                    param.Value = newDHO.RecurNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.Recurr2:
                    param.Value = newDHO.Recurr2;
                    param.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.PurchaseOrderProperty.Reference:
                    param.Value = newDHO.Reference;
                    param.DbType = DbType.String;
                    param.Size = 20;
                    break;
                case PropertyEnums.PurchaseOrderProperty.Revision:
                    param.Value = newDHO.Revision;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.SalesTaxCode:
                    param.Value = newDHO.SalesTaxCode;
                    param.DbType = DbType.String;
                    param.Size = 8;
                    break;
                case PropertyEnums.PurchaseOrderProperty.TrxIsPosted:
                    param.Value = newDHO.TrxIsPosted;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.PurchaseOrderProperty.TrxVoidedBy:
                    param.Value = newDHO.TrxVoidedBy;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.LastSavedAt:
                    param.Value = newDHO.LastSavedAt;
                    param.DbType = DbType.DateTime;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ExtendedType:
                    param.Value = newDHO.ExtendedType;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.JournalEx:
                    param.Value = newDHO.JournalEx;
                    param.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.PurchaseOrderProperty.Description:
                    param.Value = newDHO.Description;
                    param.DbType = DbType.String;
                    param.Size = 30;
                    break;
                case PropertyEnums.PurchaseOrderProperty.DiscountAmount:
                    param.Value = newDHO.DiscountAmount;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                case PropertyEnums.PurchaseOrderProperty.Discountdate:
                    param.Value = newDHO.Discountdate;
                    param.DbType = DbType.Date;
                    break;
                case PropertyEnums.PurchaseOrderProperty.DropShipRecordNumber:
                    param.Value = newDHO.DropShipRecordNumber;
                    param.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.PurchaseOrderProperty.IsDropShip:
                    param.Value = newDHO.IsDropShip;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.PurchaseOrderProperty.LastUsedDistNumber:
                    param.Value = newDHO.LastUsedDistNumber;
                    param.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Name:
                    // Address parts come from the nested MainAddress and ShipTo objects. The sizes
                    // are the same for both: 39 for the name, 50 for each address line, 20 for
                    // city, 2 for state, 12 for ZIP and 15 for country.
                    param.Value = newDHO.MainAddress.Name;
                    param.DbType = DbType.String;
                    param.Size = 39;
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Address1:
                    param.Value = newDHO.MainAddress.Address1;
                    param.DbType = DbType.String;
                    param.Size = 50;
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Address2:
                    param.Value = newDHO.MainAddress.Address2;
                    param.DbType = DbType.String;
                    param.Size = 50;
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_City:
                    param.Value = newDHO.MainAddress.City;
                    param.DbType = DbType.String;
                    param.Size = 20;
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_State:
                    param.Value = newDHO.MainAddress.State;
                    param.DbType = DbType.String;
                    param.Size = 2;
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Zip:
                    param.Value = newDHO.MainAddress.Zip;
                    param.DbType = DbType.String;
                    param.Size = 12;
                    break;
                case PropertyEnums.PurchaseOrderProperty.MainAddress_Country:
                    param.Value = newDHO.MainAddress.Country;
                    param.DbType = DbType.String;
                    param.Size = 15;
                    break;
                case PropertyEnums.PurchaseOrderProperty.POSOisClosed:
                    param.Value = newDHO.POSOisClosed;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.PurchaseOrderProperty.PrintCommentAtEnd:
                    param.Value = newDHO.PrintCommentAtEnd;
                    param.DbType = DbType.Byte;
                    break;
                case PropertyEnums.PurchaseOrderProperty.PurchOrder:
                    param.Value = newDHO.PurchOrder;
                    param.DbType = DbType.String;
                    param.Size = 20;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipByDate:
                    param.Value = newDHO.ShipByDate;
                    param.DbType = DbType.Date;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipDate:
                    param.Value = newDHO.ShipDate;
                    param.DbType = DbType.Date;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Name:
                    param.Value = newDHO.ShipTo.Name;
                    param.DbType = DbType.String;
                    param.Size = 39;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Address1:
                    param.Value = newDHO.ShipTo.Address1;
                    param.DbType = DbType.String;
                    param.Size = 50;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Address2:
                    param.Value = newDHO.ShipTo.Address2;
                    param.DbType = DbType.String;
                    param.Size = 50;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_City:
                    param.Value = newDHO.ShipTo.City;
                    param.DbType = DbType.String;
                    param.Size = 20;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_State:
                    param.Value = newDHO.ShipTo.State;
                    param.DbType = DbType.String;
                    param.Size = 2;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Zip:
                    param.Value = newDHO.ShipTo.Zip;
                    param.DbType = DbType.String;
                    param.Size = 12;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipTo_Country:
                    param.Value = newDHO.ShipTo.Country;
                    param.DbType = DbType.String;
                    param.Size = 15;
                    break;
                case PropertyEnums.PurchaseOrderProperty.ShipVia:
                    param.Value = newDHO.ShipVia;
                    param.DbType = DbType.String;
                    param.Size = 20;
                    break;
                case PropertyEnums.PurchaseOrderProperty.TermsDescription:
                    param.Value = newDHO.TermsDescription;
                    param.DbType = DbType.String;
                    param.Size = 39;
                    break;
                case PropertyEnums.PurchaseOrderProperty.GoodThruDate:
                    param.Value = newDHO.GoodThruDate;
                    param.DbType = DbType.Date;
                    break;
                case PropertyEnums.PurchaseOrderProperty.Comment:
                    param.Value = newDHO.Comment;
                    param.DbType = DbType.String;
                    // Both comment columns take up to 2000 characters.
                    param.Size = 2000;
                    break;
                case PropertyEnums.PurchaseOrderProperty.Comment2:
                    param.Value = newDHO.Comment2;
                    param.DbType = DbType.String;
                    param.Size = 2000;
                    break;
                case PropertyEnums.PurchaseOrderProperty.AmountPaid:
                    param.Value = newDHO.AmountPaid;
                    param.DbType = DbType.Decimal;
                    param.Precision = 39;
                    param.Scale = 19;
                    break;
                // A property with no case here raises InvalidCastException instead of producing an
                // untyped parameter.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            // The name is set only after the switch, so an unknown property throws before anything
            // is added to the command.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Returns the column names that make up each key shape this table supports. Each key shape
        /// is matched by its exact generic KeyInfo type.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumns = null;

            // The five-part journal key is matched here. The column order Shadow, Journal, Per,
            // TrxNumber, Partner is the same order GetKeyFromReader reads from ordinals 0 to 4, so
            // the two must change together.
            if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                keyColumns = new string[] {
                    "JrnlKey_Shadow",
                    "JrnlKey_Journal",
                    "JrnlKey_Per",
                    "JrnlKey_TrxNumber",
                    "JrnlKey_Partner",
                };
            }
            else if (key is KeyInfo<int>)
            {
                // A single int key is looked up by PostOrder. DeleteChildrenOf builds keys of this
                // shape from the PostOrder values it selects.
                keyColumns = new string[] {
                    "PostOrder",
                };
            }
            else if (key is KeyInfo<Guid>)
            {
                // A Guid key is looked up by the JournalGUID column, which is stored as 16 bytes.
                keyColumns = new string[] {
                    "JournalGUID",
                };
            }
            else
            {
                // Any other key type is logged and rejected with an ArgumentException naming the
                // key parameter, so an unsupported key never reaches SQL.
                Log.Error(LogFile.LogCategory.DataLayerObject, "Bad key type given for PurchaseOrder");
                throw new ArgumentException("Unknown key type", "key");
            }
            return keyColumns;
        }

        /// <summary>
        /// Rebuilds a key from a row whose leading columns are the key columns. The five-part
        /// journal key is read here; every other key type is left to the base class.
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase newKey = null;

            if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                // Ordinals 0 to 4 follow the column order from LookupKeyColumnNames. Shadow and
                // partner are stored as bytes and widened to ushort for the key.
                ushort shadow = EntityDLO.GetByte(reader, 0);
                JournalType journal = (JournalType)EntityDLO.GetUInt16(reader, 1);
                // Period is read as a 16-bit value and widened into the uint slot of the key type.
                uint period = EntityDLO.GetUInt16(reader, 2);
                uint trxNum = EntityDLO.GetUInt32(reader, 3);
                ushort partner = EntityDLO.GetByte(reader, 4);

                newKey = new KeyInfo<ushort, JournalType, uint, uint, ushort>(
                    shadow, journal, period, trxNum, partner);
            }
            else
                newKey = base.GetKeyFromReader(reader, keyInfoType);
            // newKey is either the five-part key built above or whatever the base class returned.
            return newKey;
        }

        /// <summary>
        /// Fills the DHO from one row. currentColumn is shared with the base class and advanced
        /// past each column read, so the reads here continue where the base class stopped.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber,
            IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads the shared order columns first. The four columns below must
            // come right after them in the select list, which SelectFieldsForGroup ensures by
            // appending them last.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            PurchaseOrderDHO dho = (PurchaseOrderDHO)baseDHO;

            if (groupNumber == 0)
            {
                // The read order GoodThruDate, Comment, Comment2, AmountPaid matches the select
                // order. Each post-increment moves the cursor one column, so after this block
                // currentColumn is four past the base columns.
                dho.GoodThruDate = EntityDLO.GetNullableDateTime(record, currentColumn++);
                dho.Comment = EntityDLO.GetString(record, currentColumn++);
                dho.Comment2 = EntityDLO.GetString(record, currentColumn++);
                dho.AmountPaid = EntityDLO.GetDecimal(record, currentColumn++);
                // The DHO is marked unchanged once all columns are loaded, so the values just read
                // are not treated as pending edits.
                dho.IsUnchanged = true;
            }
            else
                throw new ApplicationException(string.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(),
                    this.GetType().Name));
        }

        /// <summary>
        /// Builds the select list for a column group by appending the four purchase-order columns
        /// to the base list. For example, a base result of "A", "B" becomes "A", "B",
        /// "GoodThruDate", "Comment", "Comment2", "AmountPaid".
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fields = base.SelectFieldsForGroup(groupNumber);
            // The separator is added only when the base list is not empty, so an empty base list
            // gives no leading comma.
            if (!String.IsNullOrEmpty(fields))
                fields += ", ";

            if (groupNumber == 0)
            {
                // Column names are double-quoted identifiers. Their order here fixes the order
                // FillDHOFromReader must read them in.
                fields +=
                    @"""GoodThruDate"", " +
                    @"""Comment"", " +
                    @"""Comment2"", " +
                    @"""AmountPaid""";
            }
            else
                throw new ApplicationException(string.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(),
                    this.GetType().Name));
            // For a group other than 0 the exception above is thrown instead, so only group 0 ever
            // returns here.
            return fields;
        }

        /// <summary>
        /// Builds the SET list for an update of a column group, with base assignments first and
        /// then the four columns here.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The base assignments come first, matching the base parameters that
            // AddUpdateCommandParametersForDHO adds before its own.
            string fields = base.GetUpdateColumnsForGroup(groupNumber);
            if (!String.IsNullOrEmpty(fields))
                fields += ", ";

            if (groupNumber == 0)
            {
                // This order (GoodThruDate, AmountPaid, Comment, Comment2) differs from the select
                // order. It must match the parameter order in AddUpdateCommandParametersForDHO,
                // because the "?" markers are bound by position.
                fields +=
                    @"""GoodThruDate"" = ?, " +
                    @"""AmountPaid"" = ?, " +
                    @"""Comment"" = ?, " +
                    @"""Comment2"" = ?";
            }
            else
                throw new ApplicationException(string.Format(
                    "Group {0} is not supported by {1}.", groupNumber.ToString(),
                    this.GetType().Name));
            return fields;
        }

        /// <summary>
        /// Deletes the detail rows that belong to the purchase orders matching parentKeys. It
        /// returns the count reported by the detail layer; the order rows themselves are not
        /// deleted here.
        /// </summary>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int numDeleted = 0;
            // An empty key list returns 0 without running any query. This also guarantees that key
            // is set before AppendEndOfWhereClause runs.
            if (parentKeys.Count != 0)
            {
                Log.Debug(LogFile.LogCategory.DataLayerObject, "Deleting children of PurchaseOrder parents");
                // Collects each matching order's PostOrder value as a KeyInfo<int>, the key shape
                // the detail layer is given as parent keys.
                List<KeyInfoBase> extendedKeys = new List<KeyInfoBase>();

                // The command comes from dbOperation, so it runs within the same operation context
                // as the caller's other work; the using block disposes it.
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    // Only PostOrder is selected, so the reader below reads column 0 as an int.
                    sql.AppendFormat(@"SELECT ""PostOrder"" FROM {0}",
                        DbManager.Instance.FormatTableName(TableName));

                    command.CommandType = CommandType.Text;

                    //
                    // Build where clause to return children keys
                    //
                    KeyInfoBase key = null;
                    // filterNeeded is passed by reference to AppendKeyToWhereClause, which can
                    // clear or set it. The start of the where clause is written only while it is
                    // true.
                    bool filterNeeded = true;
                    // Every parent key is added to the one where clause, and any of its values
                    // that become parameters go onto this command, so one query finds the children
                    // of all parents.
                    foreach (KeyInfoBase currentKey in parentKeys)
                    {
                        key = currentKey;
                        if (filterNeeded)
                            AppendStartOfWhereClause(sql, currentKey);
                        // The false argument and the shared command are passed for every key, so
                        // all keys add to the same SQL and the same parameter collection.
                        AppendKeyToWhereClause(sql, false, currentKey, command, ref filterNeeded);
                    }
                    // The clause is closed using the last key from the loop. It is not null here
                    // because the list was checked to be non-empty.
                    AppendEndOfWhereClause(sql, key);

                    command.CommandText = sql.ToString();

                    // PreExecuteCommand and PostExecuteCommand wrap the select, passing the
                    // operation type, context and command.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    using (IDataReader records = command.ExecuteReader())
                    {
                        while (records.Read())
                        {
                            // Each row becomes one int key built from PostOrder, the column
                            // LookupKeyColumnNames uses for KeyInfo<int>.
                            KeyInfo<int> orderKey = new KeyInfo<int>(EntityDLO.GetInt32(records, 0));
                            extendedKeys.Add(orderKey);
                        }
                    }
                    // Runs after the reader has been disposed, so the reader is closed when the
                    // post-execute step runs.
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                }

                // If no orders matched, the detail layer is not called and the result stays 0.
                if (extendedKeys.Count != 0)
                {
                    // Delete PurchaseOrderDetail
                    numDeleted += PurchaseOrderDetailDLO.Instance.DeleteForParents(
                        this.GetType(), extendedKeys, dbOperation);
                }
            }
            // The result is 0 for an empty key list or when no orders match; otherwise it is
            // whatever DeleteForParents returned.
            return numDeleted;
        }

        #endregion

        ///**************************** Protected Variables ****************************
        #region Protected Variables
        static private volatile PurchaseOrderDLO s_DLO;
        #endregion

        ///**************************** Private Methods ********************************
        #region Private Methods
        private static object s_syncRoot = new object(); //required for singleton

        /// <summary>
        /// The protected constructor stops other classes from calling new, except subclasses, so
        /// callers go through Instance.
        /// </summary>
        protected PurchaseOrderDLO() { }
        #endregion
    }
}
