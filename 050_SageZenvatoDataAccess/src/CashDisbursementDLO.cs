/*
 * Maps cash disbursement rows to and from CashDisbursementDHO objects. It builds on CheckDLO,
 * narrows it to rows whose JrnlKey_Journal column equals 2, and adds the CcStoredAcctRef and
 * PayMethodRecNum columns. Two parallel switches turn a property enum or a property name into a
 * column name, and AppendValueParameter turns one DHO property into a typed command parameter. The
 * select, fill, insert and update overrides each call the base first and then append the same two
 * columns in the same order, and they accept only group 0. DeleteChildrenOf collects the PostOrder
 * values of matching rows and passes them to CashDisbursementDetailDLO, and one lazily created
 * instance is shared through Instance.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Inherits all check handling and overrides only the filter, the column and parameter mapping,
    /// key handling, and the two extra columns.
    /// </summary>
    public class CashDisbursementDLO : CheckDLO
    {
        /// <summary>
        /// Lock object for Instance, so that only one thread can run the creation step at a time.
        /// </summary>
        private static object s_syncRoot = new Object();

        /// <summary>
        /// Marked volatile so that the unlocked null test in Instance reads the latest written
        /// reference rather than a cached one.
        /// </summary>
        private static volatile CashDisbursementDLO s_DLO = null;

        /// <summary>
        /// Protected, so code outside the class hierarchy gets the object only through Instance.
        /// </summary>
        protected CashDisbursementDLO()
        {

        }

        protected override string WhereFilter
        {
            get
            {
                // Produces the text "JrnlKey_Journal" = 2. The column name comes from
                // ColumnNameFromEnum and the ushort 2 formats as plain digits. The value is
                // written into the SQL text rather than sent as a parameter.
                return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.CashDisbursementProperty.JournalKeyJournal), (ushort)2);
            }
        }


        public override EntityDHO CreateDHO()
        {
            // Gives the base class an empty CashDisbursementDHO to fill, which is the type that
            // every cast in this class expects.
            return new CashDisbursementDHO();
        }

        /// <summary>
        /// Returns the database column for a CashDisbursementProperty value, or null for a value
        /// with no case. Several columns differ from their property names, for example Revision
        /// maps to LastUpdateCounter, LastSavedAt to LastPostedAt and LedgerKeyRecordNumber to
        /// CustVendId. This mapping must stay in step with ColumnNameFromProperty and
        /// AppendValueParameter.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            switch ((PropertyEnums.CashDisbursementProperty)value)
            {
                case PropertyEnums.CashDisbursementProperty.GLAcntNumber:
                    columnName = "GLAcntNumber";
                    break;
                case PropertyEnums.CashDisbursementProperty.IsBegBal:
                    columnName = "IsBegBal";
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalGUID:
                    columnName = "JournalGUID";
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyJournal:
                    columnName = "JrnlKey_Journal";
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyPartner:
                    columnName = "JrnlKey_Partner";
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyPeriod:
                    columnName = "JrnlKey_Per";
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyShadow:
                    columnName = "JrnlKey_Shadow";
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyTrxNumber:
                    columnName = "JrnlKey_TrxNumber";
                    break;
                case PropertyEnums.CashDisbursementProperty.LedgerKeyDate:
                    columnName = "TransactionDate";
                    break;
                case PropertyEnums.CashDisbursementProperty.LedgerKeyModule:
                    columnName = "Module";
                    break;
                case PropertyEnums.CashDisbursementProperty.LedgerKeyRecordNumber:
                    columnName = "CustVendId";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAmount:
                    columnName = "MainAmount";
                    break;
                case PropertyEnums.CashDisbursementProperty.PostOrder:
                    columnName = "PostOrder";
                    break;
                case PropertyEnums.CashDisbursementProperty.RecurNumber:
                    columnName = "RecurNumber";
                    break;
                case PropertyEnums.CashDisbursementProperty.Recurr2:
                    columnName = "Recurr2";
                    break;
                case PropertyEnums.CashDisbursementProperty.Reference:
                    columnName = "Reference";
                    break;
                case PropertyEnums.CashDisbursementProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case PropertyEnums.CashDisbursementProperty.SalesTaxCode:
                    columnName = "SalesTaxCode";
                    break;
                case PropertyEnums.CashDisbursementProperty.TrxIsPosted:
                    columnName = "TrxIsPosted";
                    break;
                case PropertyEnums.CashDisbursementProperty.TrxVoidedBy:
                    columnName = "TrxVoidedBy";
                    break;
                case PropertyEnums.CashDisbursementProperty.LastSavedAt:
                    columnName = "LastPostedAt";
                    break;
                case PropertyEnums.CashDisbursementProperty.ExtendedType:
                    columnName = "JrnlTypeEx";
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalEx:
                    columnName = "JournalEx";
                    break;
                case PropertyEnums.CashDisbursementProperty.Description:
                    columnName = "Description";
                    break;
                case PropertyEnums.CashDisbursementProperty.CustVendRecNumber:
                    columnName = "CustVendRecNumber";
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataIsElectronicPayment:
                    columnName = "ElectronicPayment";
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataDateSent:
                    columnName = "DateSent";
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataElectronicId:
                    columnName = "ElectronicID";
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataFundingAccount:
                    columnName = "AccountDescription";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressName:
                    columnName = "TrxName";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressAddress1:
                    columnName = "TrxAddress1";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressAddress2:
                    columnName = "TrxAddress2";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressCity:
                    columnName = "TrxCity";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressState:
                    columnName = "TrxState";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressZip:
                    columnName = "TrxZIP";
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressCountry:
                    columnName = "TrxCountry";
                    break;
                case PropertyEnums.CashDisbursementProperty.Memo:
                    columnName = "Memo";
                    break;
                case PropertyEnums.CashDisbursementProperty.PayCustOrRecVend:
                    columnName = "PayCustOrRecVend";
                    break;
                case PropertyEnums.CashDisbursementProperty.TotalInvoicePaid:
                    columnName = "TotalInvoicePaid";
                    break;
                case PropertyEnums.CashDisbursementProperty.IsPrepayment:
                    columnName = "TrxIsPrepay";
                    break;
                case PropertyEnums.CashDisbursementProperty.TrxIsReadOnly:
                    columnName = "TrxIsReadOnly";
                    break;
                case PropertyEnums.CashDisbursementProperty.CreditCardStoredAcctRef:
                    columnName = "CcStoredAcctRef";
                    break;
                case PropertyEnums.CashDisbursementProperty.PaymentMethodRecNum:
                    columnName = "PayMethodRecNum";
                    break;
                // An unlisted property falls through with columnName still null, so callers get
                // null rather than an exception.
                default:
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// Same mapping as ColumnNameFromEnum, keyed by property-name strings that use underscores.
        /// For example "MainAddress_Zip" gives "TrxZIP" and "JournalKey_Period" gives
        /// "JrnlKey_Per". A new column has to be added to both switches.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;

            // String switch cases match exactly and are case-sensitive, so "memo" returns null. A
            // null propertyName matches no case and also returns null.
            switch (propertyName)
            {
                case "GLAcntNumber": columnName = "GLAcntNumber"; break;
                case "IsBegBal": columnName = "IsBegBal"; break;
                case "JournalGUID": columnName = "JournalGUID"; break;
                case "JournalKey_Journal": columnName = "JrnlKey_Journal"; break;
                case "JournalKey_Partner": columnName = "JrnlKey_Partner"; break;
                case "JournalKey_Period": columnName = "JrnlKey_Per"; break;
                case "JournalKey_Shadow": columnName = "JrnlKey_Shadow"; break;
                case "JournalKey_TrxNumber": columnName = "JrnlKey_TrxNumber"; break;
                case "LedgerKey_Date": columnName = "TransactionDate"; break;
                case "LedgerKey_Module": columnName = "Module"; break;
                case "LedgerKey_RecordNumber": columnName = "CustVendId"; break;
                case "MainAmount": columnName = "MainAmount"; break;
                case "PostOrder": columnName = "PostOrder"; break;
                case "RecurNumber": columnName = "RecurNumber"; break;
                case "Recurr2": columnName = "Recurr2"; break;
                case "Reference": columnName = "Reference"; break;
                case "Revision": columnName = "LastUpdateCounter"; break;
                case "SalesTaxCode": columnName = "SalesTaxCode"; break;
                case "TrxIsPosted": columnName = "TrxIsPosted"; break;
                case "TrxVoidedBy": columnName = "TrxVoidedBy"; break;
                case "LastSavedAt": columnName = "LastPostedAt"; break;
                case "ExtendedType": columnName = "JrnlTypeEx"; break;
                case "JournalEx": columnName = "JournalEx"; break;
                case "Description": columnName = "Description"; break;
                case "CustVendRecNumber": columnName = "CustVendRecNumber"; break;
                case "EBP_Data_IsElectronicPayment": columnName = "ElectronicPayment"; break;
                case "EBP_Data_DateSent": columnName = "DateSent"; break;
                case "EBP_Data_ElectronicId": columnName = "ElectronicID"; break;
                case "EBP_Data_FundingAccount": columnName = "AccountDescription"; break;
                case "MainAddress_Name": columnName = "TrxName"; break;
                case "MainAddress_Address1": columnName = "TrxAddress1"; break;
                case "MainAddress_Address2": columnName = "TrxAddress2"; break;
                case "MainAddress_City": columnName = "TrxCity"; break;
                case "MainAddress_State": columnName = "TrxState"; break;
                case "MainAddress_Zip": columnName = "TrxZIP"; break;
                case "MainAddress_Country": columnName = "TrxCountry"; break;
                case "Memo": columnName = "Memo"; break;
                case "PayCustOrRecVend": columnName = "PayCustOrRecVend"; break;
                case "TotalInvoicePaid": columnName = "TotalInvoicePaid"; break;
                case "IsPrepayment": columnName = "TrxIsPrepay"; break;
                case "TrxIsReadOnly": columnName = "TrxIsReadOnly"; break;
                case "CreditCardStoredAcctRef": columnName = "CcStoredAcctRef"; break;
                case "PaymentMethodRecNum": columnName = "PayMethodRecNum"; break;
                default:
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// Creates one parameter whose value is the DHO property chosen by sortOrder.Property, with
        /// a matching DbType. String properties also get a Size, and the two amounts get a
        /// precision and scale. The parameter is named and added to the command only after the
        /// switch succeeds. The cast to CashDisbursementDHO throws if a DHO of another type is
        /// passed.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            CashDisbursementDHO cashDisbursementDHO = (CashDisbursementDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();
            switch ((PropertyEnums.CashDisbursementProperty)sortOrder.Property)
            {
                case PropertyEnums.CashDisbursementProperty.GLAcntNumber:
                    parameter.Value = cashDisbursementDHO.GLAcntNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementProperty.IsBegBal:
                    parameter.Value = cashDisbursementDHO.IsBegBal;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalGUID:
                    // Guid.ToByteArray gives the 16 bytes in .NET's own byte order, so the stored
                    // column holds that layout.
                    parameter.Value = cashDisbursementDHO.JournalGUID.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    // A Guid is sent as 16 raw bytes, which is why the Binary type is paired with a
                    // size of 16 here and for CreditCardStoredAcctRef.
                    parameter.Size = 16;
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyJournal:
                    // Journal is sent as UInt16, the same width that WhereFilter compares against
                    // and that GetKeyFromReader reads back.
                    parameter.Value = cashDisbursementDHO.JournalKey.Journal;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyPartner:
                    parameter.Value = cashDisbursementDHO.JournalKey.Partner;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyPeriod:
                    parameter.Value = cashDisbursementDHO.JournalKey.Period;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyShadow:
                    parameter.Value = cashDisbursementDHO.JournalKey.Shadow;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalKeyTrxNumber:
                    parameter.Value = cashDisbursementDHO.JournalKey.TrxNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementProperty.LedgerKeyDate:
                    // DbType.Date carries only the date part of the value.
                    parameter.Value = cashDisbursementDHO.LedgerKey.Date;
                    parameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.CashDisbursementProperty.LedgerKeyModule:
                    parameter.Value = cashDisbursementDHO.LedgerKey.Module;
                    parameter.DbType = DbType.String;
                    // Module is a one-character string column.
                    parameter.Size = 1;
                    break;
                case PropertyEnums.CashDisbursementProperty.LedgerKeyRecordNumber:
                    parameter.Value = cashDisbursementDHO.LedgerKey.RecordNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAmount:
                    parameter.Value = cashDisbursementDHO.MainAmount;
                    parameter.DbType = DbType.Decimal;
                    // Precision 39 with scale 19 allows 39 − 19 = 20 digits before the decimal
                    // point and 19 after it. TotalInvoicePaid uses the same settings.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.CashDisbursementProperty.PostOrder:
                    parameter.Value = cashDisbursementDHO.PostOrder;
                    parameter.DbType = DbType.Int32;
                    break;
                case PropertyEnums.CashDisbursementProperty.RecurNumber:
                    parameter.Value = cashDisbursementDHO.RecurNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementProperty.Recurr2:
                    parameter.Value = cashDisbursementDHO.Recurr2;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CashDisbursementProperty.Reference:
                    parameter.Value = cashDisbursementDHO.Reference;
                    parameter.DbType = DbType.String;
                    // The string sizes in this method give the column widths, here 20 characters
                    // for Reference.
                    parameter.Size = 20;
                    break;
                case PropertyEnums.CashDisbursementProperty.Revision:
                    parameter.Value = cashDisbursementDHO.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementProperty.SalesTaxCode:
                    parameter.Value = cashDisbursementDHO.SalesTaxCode;
                    parameter.DbType = DbType.String;
                    parameter.Size = 8;
                    break;
                case PropertyEnums.CashDisbursementProperty.TrxIsPosted:
                    parameter.Value = cashDisbursementDHO.TrxIsPosted;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CashDisbursementProperty.TrxVoidedBy:
                    parameter.Value = cashDisbursementDHO.TrxVoidedBy;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementProperty.LastSavedAt:
                    parameter.Value = cashDisbursementDHO.LastSavedAt;
                    parameter.DbType = DbType.DateTime;
                    break;
                case PropertyEnums.CashDisbursementProperty.ExtendedType:
                    parameter.Value = cashDisbursementDHO.ExtendedType;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementProperty.JournalEx:
                    parameter.Value = cashDisbursementDHO.JournalEx;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CashDisbursementProperty.Description:
                    parameter.Value = cashDisbursementDHO.Description;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case PropertyEnums.CashDisbursementProperty.CustVendRecNumber:
                    parameter.Value = cashDisbursementDHO.CustVendRecNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataIsElectronicPayment:
                    parameter.Value = cashDisbursementDHO.EBP_Data.IsElectronicPayment;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataDateSent:
                    parameter.Value = cashDisbursementDHO.EBP_Data.DateSent;
                    parameter.DbType = DbType.Date;
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataElectronicId:
                    parameter.Value = cashDisbursementDHO.EBP_Data.ElectronicId;
                    parameter.DbType = DbType.String;
                    parameter.Size = 10;
                    break;
                case PropertyEnums.CashDisbursementProperty.EbpDataFundingAccount:
                    parameter.Value = cashDisbursementDHO.EBP_Data.FundingAccount;
                    parameter.DbType = DbType.String;
                    parameter.Size = 21;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressName:
                    parameter.Value = cashDisbursementDHO.MainAddress.Name;
                    parameter.DbType = DbType.String;
                    // Name allows 39 characters, and each address line allows 50.
                    parameter.Size = 39;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressAddress1:
                    parameter.Value = cashDisbursementDHO.MainAddress.Address1;
                    parameter.DbType = DbType.String;
                    parameter.Size = 50;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressAddress2:
                    parameter.Value = cashDisbursementDHO.MainAddress.Address2;
                    parameter.DbType = DbType.String;
                    parameter.Size = 50;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressCity:
                    parameter.Value = cashDisbursementDHO.MainAddress.City;
                    parameter.DbType = DbType.String;
                    parameter.Size = 20;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressState:
                    parameter.Value = cashDisbursementDHO.MainAddress.State;
                    parameter.DbType = DbType.String;
                    parameter.Size = 2;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressZip:
                    parameter.Value = cashDisbursementDHO.MainAddress.Zip;
                    parameter.DbType = DbType.String;
                    parameter.Size = 12;
                    break;
                case PropertyEnums.CashDisbursementProperty.MainAddressCountry:
                    parameter.Value = cashDisbursementDHO.MainAddress.Country;
                    parameter.DbType = DbType.String;
                    parameter.Size = 15;
                    break;
                case PropertyEnums.CashDisbursementProperty.Memo:
                    parameter.Value = cashDisbursementDHO.Memo;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case PropertyEnums.CashDisbursementProperty.PayCustOrRecVend:
                    parameter.Value = cashDisbursementDHO.PayCustOrRecVend;
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CashDisbursementProperty.TotalInvoicePaid:
                    parameter.Value = cashDisbursementDHO.TotalInvoicePaid;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case PropertyEnums.CashDisbursementProperty.IsPrepayment:
                    parameter.Value = cashDisbursementDHO.IsPrepayment;
                    parameter.DbType = DbType.Byte;
                    break;
                case PropertyEnums.CashDisbursementProperty.TrxIsReadOnly:
                    parameter.Value = cashDisbursementDHO.TrxIsReadOnly;
                    // TrxIsReadOnly is sent as UInt16, although most other flags in this switch
                    // use Byte.
                    parameter.DbType = DbType.UInt16;
                    break;
                case PropertyEnums.CashDisbursementProperty.CreditCardStoredAcctRef:
                    parameter.Value = cashDisbursementDHO.CreditCardStoredAcctRef.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case PropertyEnums.CashDisbursementProperty.PaymentMethodRecNum:
                    parameter.Value = cashDisbursementDHO.PaymentMethodRecNum;
                    parameter.DbType = DbType.Int32;
                    break;
                default:
                    // A property with no case, such as one only the base class knows, throws here
                    // before any parameter is added to the command.
                    throw new InvalidCastException("Unknown property given.");
            }
            // Naming and adding happen only on the success path, so a failed call leaves the
            // command's parameter list unchanged.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Chooses the key columns by the runtime type of the key. The five-part journal key lists
        /// its columns in the same order as the KeyInfo type arguments, and GetKeyFromReader reads
        /// them at reader indexes 0 to 4 in that order. Changing the order here would misassign
        /// every field read back.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] colList = null;
            if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                colList = new string[] { "JrnlKey_Shadow", "JrnlKey_Journal", "JrnlKey_Per", "JrnlKey_TrxNumber", "JrnlKey_Partner" };
            }
            else if (key is KeyInfo<int>)
            {
                // A single int key means PostOrder. DeleteChildrenOf builds this same key type
                // from PostOrder values.
                colList = new string[] { "PostOrder" };
            }
            else if (key is KeyInfo<Guid>)
            {
                colList = new string[] { "JournalGUID" };
            }
            else
            {
                // Logged before throwing, so a bad key type leaves a trace in the data-access log
                // even if the exception is caught.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for CashDisbursement");
                throw new ArgumentException("Unknown key type", "key");
            }
            return colList;
        }

        /// <summary>
        /// Rebuilds a five-part journal key from the first five columns of the record. Any other
        /// key type is handled by the base class.
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;
            if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                // Shadow and partner are stored as bytes and widened to ushort. Period is stored
                // as UInt16 and widened to uint to fit the key's type arguments.
                ushort shadow = EntityDLO.GetByte(reader, 0);
                JournalType journal = (JournalType)EntityDLO.GetUInt16(reader, 1);
                uint period = EntityDLO.GetUInt16(reader, 2);
                uint transNumber = EntityDLO.GetUInt32(reader, 3);
                ushort partner = EntityDLO.GetByte(reader, 4);
                // The constructor argument order matches the column list in LookupKeyColumnNames:
                // shadow, journal, period, transaction number, partner.
                key = new KeyInfo<ushort, JournalType, uint, uint, ushort>(shadow, journal, period, transNumber, partner);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }

        /// <summary>
        /// The base reads its own columns first and moves currentColumn past them. Because
        /// currentColumn is passed by ref, the two extra columns are read right after. For example,
        /// if the base reads columns 0 to 24, CcStoredAcctRef is read at 25, PayMethodRecNum at 26,
        /// and currentColumn ends at 27. This order must match SelectFieldsForGroup.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            CashDisbursementDHO dho = (CashDisbursementDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    dho.CreditCardStoredAcctRef = EntityDLO.GetGuid(record, currentColumn++);
                    dho.PaymentMethodRecNum = EntityDLO.GetInt32(record, currentColumn++);
                    // The DHO is flagged unchanged only after every column for the group has been
                    // loaded.
                    dho.IsUnchanged = true;
                    break;

                default:
                    // Any group other than 0 throws, but only after the base has already filled
                    // its part of the DHO.
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Adds the two extra columns after the base select list. A separating comma is added only
        /// when the base list is non-empty. For example, a base list of "A", "B" becomes "A", "B",
        /// "CcStoredAcctRef", "PayMethodRecNum". If the base returns null, appending to null gives
        /// just the two columns.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string colList = base.SelectFieldsForGroup(groupNumber);
            if (colList != null && colList.Length > 0)
            {
                colList += ", ";
            }

            switch (groupNumber)
            {
                case 0:
                    colList += "\"CcStoredAcctRef\", \"PayMethodRecNum\"";
                    break;

                default:
                    // This group check must agree with the ones in FillDHOFromReader,
                    // AddUpdateCommandParametersForDHO and GetUpdateColumnsForGroup.
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return colList;
        }

        /// <summary>
        /// Adds the two extra insert parameters after those the base adds, in the order
        /// CcStoredAcctRef then PayMethodRecNum. Each group override follows that same order.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;

            CashDisbursementDHO dho = (CashDisbursementDHO)baseDHO;

            // The stored account reference goes through the Guid helper, while the payment method
            // record number is added as a plain Int32 parameter.
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":CcStoredAcctRef", dho.CreditCardStoredAcctRef);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PayMethodRecNum", DbType.Int32, dho.PaymentMethodRecNum);
        }

        /// <summary>
        /// Adds the values for the two columns that GetUpdateColumnsForGroup appends. Those columns
        /// use positional ? markers, so these parameters must be added after the base's and in the
        /// same order as the columns.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;

            CashDisbursementDHO dho = (CashDisbursementDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":CcStoredAcctRef", dho.CreditCardStoredAcctRef);
                    param = EntityDLO.AddParameter(command, isReusingCmd, ":PayMethodRecNum", DbType.Int32, dho.PaymentMethodRecNum);
                    break;

                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Appends two positional assignments to the base update list. A base list of "A" = ?
        /// becomes "A" = ?, "CcStoredAcctRef" = ?, "PayMethodRecNum" = ?, and a null or empty base
        /// list yields only the two new assignments.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string colList = base.GetUpdateColumnsForGroup(groupNumber);
            if (colList != null && colList.Length > 0)
            {
                colList += ", ";
            }

            switch (groupNumber)
            {
                case 0:
                    colList += "\"CcStoredAcctRef\" = ?, \"PayMethodRecNum\" = ?";
                    break;

                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return colList;
        }

        /// <summary>
        /// Returns 0 without touching the database when parentKeys is empty. Otherwise it selects
        /// the PostOrder of every row matching the parent keys, wraps each one in a
        /// KeyInfo&lt;int&gt;, and asks CashDisbursementDetailDLO to delete the details for those
        /// keys. The count returned covers only rows that the detail DLO reports.
        /// </summary>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int recordsDeleted = 0;
            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of CashDisbursement parents");

                List<KeyInfoBase> childKeys = new List<KeyInfoBase>();

                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    // The table name is formatted by DbManager, while the PostOrder column is
                    // quoted directly here.
                    sql.AppendFormat("SELECT \"PostOrder\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                    cmd.CommandType = System.Data.CommandType.Text;

                    KeyInfoBase lastKey = null;
                    bool firstKey = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastKey = key;
                        // The start of the where clause is written only while firstKey is still
                        // true. firstKey is passed by ref to AppendKeyToWhereClause on every pass,
                        // along with the command, so that helper can also add the key's
                        // parameters.
                        if (firstKey)
                        {
                            this.AppendStartOfWhereClause(sql, key);
                        }
                        AppendKeyToWhereClause(sql, false, key, cmd, ref firstKey);
                    }
                    // lastKey is the final parent key and cannot be null here, because the loop
                    // runs at least once when the list is non-empty.
                    AppendEndOfWhereClause(sql, lastKey);

                    cmd.CommandText = sql.ToString();
                    // The select is wrapped in the same pre- and post-execute hooks that the base
                    // uses for Select operations. The post-execute hook runs after the reader is
                    // disposed.
                    this.PreExecuteCommand(EntityDLO.DbOperationType.Select, null, 0, dbOperation, cmd);
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // PostOrder is the only selected column, so it sits at index 0 of each
                            // row.
                            KeyInfo<int> key = new KeyInfo<int>(EntityDLO.GetInt32(reader, 0));
                            childKeys.Add(key);
                        }
                    }

                    this.PostExecuteCommand(EntityDLO.DbOperationType.Select, null, 0, dbOperation, cmd);
                }

                // With no matching rows, the detail DLO is not called at all.
                if (childKeys.Count > 0)
                {
                    // the details have no DLO of their own; their parent deletes them,
                    // so pass this class type so the details get deleted correctly
                    recordsDeleted += CashDisbursementDetailDLO.Instance.DeleteForParents(this.GetType(), childKeys, dbOperation);
                }
            }
            // The count is the total from the detail deletion, or 0 if nothing matched.
            return recordsDeleted;
        }

        /// <summary>
        /// Retrieves the single instance of CashDisbursementDLO
        /// </summary>
        public static CashDisbursementDLO Instance
        {
            // Double-checked creation: the outer test skips the lock once the object exists. The
            // inner test, run under the lock, stops a second thread that was waiting on the lock
            // from creating another instance.
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new CashDisbursementDLO();
                    }
                }
                return s_DLO;
            }
        }
    }
}
