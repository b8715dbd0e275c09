/*
 * Reads and writes paycheck rows, limited to rows whose journal key is the payroll journal type,
 * as PaycheckDHO objects for the TransactionDLO framework, through one shared instance created on
 * first use. The read, insert and update paths each add a fixed group-0 list of 76 paycheck
 * columns after the base class's own columns. Values are read and parameters are added by
 * position, so the name order in SelectFieldsForGroup and GetUpdateColumnsForGroup must match the
 * order used by FillDHOFromReader and the two parameter builders. Property enums and property-name
 * strings are translated to column names, and AppendValueParameter builds one typed parameter for
 * a single property. Deleting collects the PostOrder values of the chosen paychecks and hands them
 * to PaycheckDetailDLO, and a separate query lists distinct employee ids from JrnlHdr for a month
 * and year.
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
    /// Data layer for Paycheck.  
    ///	Programmers involved with data layer work to make modifications in this class.
    /// </summary>
    public class PaycheckDLO : TransactionDLO
    {
        #region Singleton Access

        /// <summary>
        /// The shared instance, created on the first read of Instance. It is volatile so that a
        /// thread reading it outside the lock sees the fully built object once another thread has
        /// stored it.
        /// </summary>
        private static volatile PaycheckDLO s_DLO;
        /// <summary>
        /// A private lock object that serializes only the first creation of s_DLO; no code outside
        /// this class can lock on it.
        /// </summary>
        private static object s_syncRoot = new Object();

        /// <summary>
        /// Gets an instance of the PaycheckDLO class.
        /// </summary>
        public static PaycheckDLO Instance
        {
            get
            {
                // First check, without the lock: once the instance exists, every later call
                // returns it without taking the lock.
                if (null == s_DLO)
                {
                    lock (s_syncRoot)
                    {
                        // Second check, inside the lock: if two threads both passed the outer
                        // check, the one that enters second finds the instance already set and
                        // does not build another.
                        if (null == s_DLO)
                        {
                            s_DLO = new PaycheckDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the PaycheckDLO class.
        /// </summary>
        protected PaycheckDLO()
            : base()
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Implements the WhereFilter property.
        /// </summary>
        protected override string WhereFilter
        {
            // Builds a filter of the form "JrnlKey_Journal" = n. The column name comes from
            // ColumnNameFromEnum, and n is the Payroll member of JournalType written as its
            // unsigned 16-bit number, so only payroll journal rows count as paychecks. A change to
            // the JournalKey_Journal mapping would change this filter with it.
            get { return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.PaycheckProperty.JournalKey_Journal), (ushort)JournalType.Payroll); }
        }

        /// <summary>
        /// Implements CreateDHO for character translator support.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            // Returns a new, empty PaycheckDHO. FillDHOFromReader, AppendValueParameter and the
            // insert and update builders all cast the EntityDHO they receive to PaycheckDHO, so
            // DHOs handled here have to be of this type.
            return new PaycheckDHO();
        }

        /// <summary>
        /// Implements ColumnNameFromEnum to find the database table column name for the property given.
        /// </summary>
        /// <param name="value">PaycheckProperty value to translate into a column name.</param>
        public override String ColumnNameFromEnum(Enum value)
        {
            // Stays null for any value that no case matches, so an unmapped property yields null
            // rather than an exception.
            String result = null;

            // The incoming Enum is unboxed as a PaycheckProperty before matching. Most columns
            // share the member's name, and the cases whose names differ are noted below.
            switch ((PropertyEnums.PaycheckProperty)value)
            {
                case PropertyEnums.PaycheckProperty.GLAcntNumber:
                    result = "GLAcntNumber";
                    break;

                case PropertyEnums.PaycheckProperty.IsBegBal:
                    result = "IsBegBal";
                    break;

                case PropertyEnums.PaycheckProperty.JournalGUID:
                    result = "JournalGUID";
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Journal:
                    // Journal key parts use the shorter JrnlKey_ prefix in the table, and
                    // JournalKey_Per maps to JrnlKey_Per. These names must stay the same as the
                    // ones LookupKeyColumnNames returns for the five-part key.
                    result = "JrnlKey_Journal";
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Partner:
                    result = "JrnlKey_Partner";
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Per:
                    result = "JrnlKey_Per";
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Shadow:
                    result = "JrnlKey_Shadow";
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_TrxNumber:
                    result = "JrnlKey_TrxNumber";
                    break;

                case PropertyEnums.PaycheckProperty.LedgerKey_Date:
                    // The ledger key is stored under different column names: its date in
                    // TransactionDate and its record number in CustVendId, the same column that
                    // GetUniqueEmployeeNumListForThisMonthAndYear reads.
                    result = "TransactionDate";
                    break;

                case PropertyEnums.PaycheckProperty.LedgerKey_Module:
                    result = "Module";
                    break;

                case PropertyEnums.PaycheckProperty.LedgerKey_RecordNumber:
                    result = "CustVendId";
                    break;

                case PropertyEnums.PaycheckProperty.MainAmount:
                    result = "MainAmount";
                    break;

                case PropertyEnums.PaycheckProperty.PostOrder:
                    result = "PostOrder";
                    break;

                case PropertyEnums.PaycheckProperty.RecurNumber:
                    result = "RecurNumber";
                    break;

                case PropertyEnums.PaycheckProperty.Recurr2:
                    result = "Recurr2";
                    break;

                case PropertyEnums.PaycheckProperty.Reference:
                    result = "Reference";
                    break;

                case PropertyEnums.PaycheckProperty.Revision:
                    // Revision is stored in the LastUpdateCounter column.
                    result = "LastUpdateCounter";
                    break;

                case PropertyEnums.PaycheckProperty.SalesTaxCode:
                    result = "SalesTaxCode";
                    break;

                case PropertyEnums.PaycheckProperty.TrxIsPosted:
                    result = "TrxIsPosted";
                    break;

                case PropertyEnums.PaycheckProperty.TrxVoidedBy:
                    result = "TrxVoidedBy";
                    break;

                case PropertyEnums.PaycheckProperty.LastSavedAt:
                    // LastSavedAt is stored in LastPostedAt, and the next case puts ExtendedType
                    // in JrnlTypeEx.
                    result = "LastPostedAt";
                    break;

                case PropertyEnums.PaycheckProperty.ExtendedType:
                    result = "JrnlTypeEx";
                    break;

                case PropertyEnums.PaycheckProperty.JournalEx:
                    result = "JournalEx";
                    break;

                case PropertyEnums.PaycheckProperty.Description:
                    result = "Description";
                    break;

                case PropertyEnums.PaycheckProperty.Comment:
                    result = "Comment";
                    break;

                case PropertyEnums.PaycheckProperty.DirDepCmpnyAcctNumb:
                    result = "DirDepCmpnyAcctNumb";
                    break;

                case PropertyEnums.PaycheckProperty.DirDepCmpnyRtngNumb:
                    result = "DirDepCmpnyRtngNumb";
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_IsElectronicPayment:
                    // The EBP_Data members map to ElectronicPayment, DateSent, ElectronicID and
                    // AccountDescription, so the funding account lives in a column named
                    // AccountDescription.
                    result = "ElectronicPayment";
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_DateSent:
                    result = "DateSent";
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_ElectronicId:
                    result = "ElectronicID";
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_FundingAccount:
                    result = "AccountDescription";
                    break;

                case PropertyEnums.PaycheckProperty.EmpRecordNumber:
                    result = "EmpRecordNumber";
                    break;

                case PropertyEnums.PaycheckProperty.EndOfPayPeriod:
                    result = "EndOfPayPeriod";
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Name:
                    // Address parts are stored with a Trx prefix, and Zip becomes the upper-case
                    // TrxZIP.
                    result = "TrxName";
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Address1:
                    result = "TrxAddress1";
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Address2:
                    result = "TrxAddress2";
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_City:
                    result = "TrxCity";
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_State:
                    result = "TrxState";
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Zip:
                    result = "TrxZIP";
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Country:
                    result = "TrxCountry";
                    break;

                case PropertyEnums.PaycheckProperty.Memo:
                    result = "Memo";
                    break;

                case PropertyEnums.PaycheckProperty.PayMethod:
                    result = "PayMethod";
                    break;

                case PropertyEnums.PaycheckProperty.Weeksworked:
                    // The enum member is spelled Weeksworked and the column is WeeksWorked.
                    result = "WeeksWorked";
                    break;

                case PropertyEnums.PaycheckProperty.CannotBePurged:
                    result = "CannotBePurged";
                    break;

                case PropertyEnums.PaycheckProperty.HasPartner:
                    result = "HasPartner";
                    break;

                case PropertyEnums.PaycheckProperty.ReadOnly:
                    // ReadOnly, DirectDepositCheck and ManualCheck map to TrxIsReadOnly,
                    // UseDirectDeposit and IsManualPayrollCheck.
                    result = "TrxIsReadOnly";
                    break;

                case PropertyEnums.PaycheckProperty.DirectDepositCheck:
                    result = "UseDirectDeposit";
                    break;

                case PropertyEnums.PaycheckProperty.ManualCheck:
                    result = "IsManualPayrollCheck";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Implements ColumnNameFromProperty to find the database table column 
        /// name for the C# property name given.
        /// </summary>
        /// <param name="propertyName">Property name in the formal ACS framework property format. This
        ///		property is not the same as localization names.</param>
        public override String ColumnNameFromProperty(String propertyName)
        {
            // Gives the same column names as ColumnNameFromEnum but matches the property name as a
            // string. The match is case-sensitive, as for any C# string switch, and an unknown
            // name returns null. A new property needs a case here as well as in the enum switch.
            String result = null;

            switch (propertyName)
            {
                case "GLAcntNumber":
                    result = "GLAcntNumber";
                    break;

                case "IsBegBal":
                    result = "IsBegBal";
                    break;

                case "JournalGUID":
                    result = "JournalGUID";
                    break;

                case "JournalKey_Journal":
                    result = "JrnlKey_Journal";
                    break;

                case "JournalKey_Partner":
                    result = "JrnlKey_Partner";
                    break;

                // The string case is JournalKey_Period, while the enum member is JournalKey_Per.
                // Both resolve to JrnlKey_Per.
                case "JournalKey_Period":
                    result = "JrnlKey_Per";
                    break;

                case "JournalKey_Shadow":
                    result = "JrnlKey_Shadow";
                    break;

                case "JournalKey_TrxNumber":
                    result = "JrnlKey_TrxNumber";
                    break;

                case "LedgerKey_Date":
                    result = "TransactionDate";
                    break;

                case "LedgerKey_Module":
                    result = "Module";
                    break;

                case "LedgerKey_RecordNumber":
                    result = "CustVendId";
                    break;

                case "MainAmount":
                    result = "MainAmount";
                    break;

                case "PostOrder":
                    result = "PostOrder";
                    break;

                case "RecurNumber":
                    result = "RecurNumber";
                    break;

                case "Recurr2":
                    result = "Recurr2";
                    break;

                case "Reference":
                    result = "Reference";
                    break;

                case "Revision":
                    result = "LastUpdateCounter";
                    break;

                case "SalesTaxCode":
                    result = "SalesTaxCode";
                    break;

                case "TrxIsPosted":
                    result = "TrxIsPosted";
                    break;

                case "TrxVoidedBy":
                    result = "TrxVoidedBy";
                    break;

                case "LastSavedAt":
                    result = "LastPostedAt";
                    break;

                case "ExtendedType":
                    result = "JrnlTypeEx";
                    break;

                case "JournalEx":
                    result = "JournalEx";
                    break;

                case "Description":
                    result = "Description";
                    break;

                case "Comment":
                    result = "Comment";
                    break;

                case "DirDepCmpnyAcctNumb":
                    result = "DirDepCmpnyAcctNumb";
                    break;

                case "DirDepCmpnyRtngNumb":
                    result = "DirDepCmpnyRtngNumb";
                    break;

                case "EBP_Data_IsElectronicPayment":
                    result = "ElectronicPayment";
                    break;

                case "EBP_Data_DateSent":
                    result = "DateSent";
                    break;

                case "EBP_Data_ElectronicId":
                    result = "ElectronicID";
                    break;

                case "EBP_Data_FundingAccount":
                    result = "AccountDescription";
                    break;

                case "EmpRecordNumber":
                    result = "EmpRecordNumber";
                    break;

                case "EndOfPayPeriod":
                    result = "EndOfPayPeriod";
                    break;

                case "MainAddress_Name":
                    result = "TrxName";
                    break;

                case "MainAddress_Address1":
                    result = "TrxAddress1";
                    break;

                case "MainAddress_Address2":
                    result = "TrxAddress2";
                    break;

                case "MainAddress_City":
                    result = "TrxCity";
                    break;

                case "MainAddress_State":
                    result = "TrxState";
                    break;

                case "MainAddress_Zip":
                    result = "TrxZIP";
                    break;

                case "MainAddress_Country":
                    result = "TrxCountry";
                    break;

                case "Memo":
                    result = "Memo";
                    break;

                case "PayMethod":
                    result = "PayMethod";
                    break;

                // Matches only the lower-case spelling Weeksworked, so passing WeeksWorked with a
                // capital W returns null.
                case "Weeksworked":
                    result = "WeeksWorked";
                    break;

                case "CannotBePurged":
                    result = "CannotBePurged";
                    break;

                case "HasPartner":
                    result = "HasPartner";
                    break;

                case "ReadOnly":
                    result = "TrxIsReadOnly";
                    break;

                case "DirectDepositCheck":
                    result = "UseDirectDeposit";
                    break;

                case "ManualCheck":
                    result = "IsManualPayrollCheck";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Implements AppendValueParameter locating the column for the properties.
        /// </summary>
        /// <param name="command">The database command to which a value parameter is appended.</param>
        /// <param name="parameterName">Name to give the new parameter for the column.</param>
        /// <param name="sortOrder">Property sort order that describes the column to create a parameter.</param>
        /// <param name="dho">Paycheck DHO the value should be gotten from.</param>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Throws InvalidCastException if the DHO is not a PaycheckDHO, the same exception type
            // the default case uses for an unknown property.
            PaycheckDHO paycheckDHO = (PaycheckDHO)dho;

            // The parameter is created from the command but added to it only after the switch has
            // set its value and type. An unknown property therefore throws before the command's
            // parameter list changes.
            IDbDataParameter paramValue = command.CreateParameter();
            // sortOrder.Property is treated as a PaycheckProperty. Each case copies one DHO value,
            // sets the DbType, and sets Size for strings or Precision and Scale for decimals.
            // Flags such as IsBegBal and TrxIsPosted are sent as Byte.
            switch ((PropertyEnums.PaycheckProperty)sortOrder.Property)
            {
                case PropertyEnums.PaycheckProperty.GLAcntNumber:
                    paramValue.Value = paycheckDHO.GLAcntNumber;
                    paramValue.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PaycheckProperty.IsBegBal:
                    paramValue.Value = paycheckDHO.IsBegBal;
                    paramValue.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PaycheckProperty.JournalGUID:
                    // A GUID is sent with a Binary DbType and a size of 16, the byte length of a
                    // Guid.
                    paramValue.Value = paycheckDHO.JournalGUID.ToByteArray();
                    paramValue.DbType = DbType.Binary;
                    paramValue.Size = 16;
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Journal:
                    // The five key parts use the widths GetKeyFromReader reads back: Byte for
                    // shadow and partner, UInt16 for journal and period, and UInt32 for the
                    // transaction number.
                    paramValue.Value = paycheckDHO.JournalKey.Journal;
                    paramValue.DbType = DbType.UInt16;
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Partner:
                    paramValue.Value = paycheckDHO.JournalKey.Partner;
                    paramValue.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Per:
                    paramValue.Value = paycheckDHO.JournalKey.Period;
                    paramValue.DbType = DbType.UInt16;
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_Shadow:
                    paramValue.Value = paycheckDHO.JournalKey.Shadow;
                    paramValue.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PaycheckProperty.JournalKey_TrxNumber:
                    paramValue.Value = paycheckDHO.JournalKey.TrxNumber;
                    paramValue.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PaycheckProperty.LedgerKey_Date:
                    paramValue.Value = paycheckDHO.LedgerKey.Date;
                    paramValue.DbType = DbType.Date;
                    break;

                case PropertyEnums.PaycheckProperty.LedgerKey_Module:
                    paramValue.Value = paycheckDHO.LedgerKey.Module;
                    paramValue.DbType = DbType.String;
                    // Module is a one-character string column, so Size is 1.
                    paramValue.Size = 1;
                    break;

                case PropertyEnums.PaycheckProperty.LedgerKey_RecordNumber:
                    paramValue.Value = paycheckDHO.LedgerKey.RecordNumber;
                    paramValue.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PaycheckProperty.MainAmount:
                    paramValue.Value = paycheckDHO.MainAmount;
                    // Precision 39 and Scale 19 are also set on every decimal parameter the insert
                    // and update builders add, PRHours and distribution amounts included.
                    paramValue.DbType = DbType.Decimal;
                    paramValue.Precision = 39;  //Pervasive.Data.SqlClient.PsqlParameter.DefaultPrecision
                    paramValue.Scale = 19;      //Pervasive.Data.SqlClient.PsqlParameter.DefaultScale;
                    break;

                case PropertyEnums.PaycheckProperty.PostOrder:
                    paramValue.Value = paycheckDHO.PostOrder;
                    paramValue.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PaycheckProperty.RecurNumber:
                    paramValue.Value = paycheckDHO.RecurNumber;
                    paramValue.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PaycheckProperty.Recurr2:
                    paramValue.Value = paycheckDHO.Recurr2;
                    paramValue.DbType = DbType.UInt16;
                    break;

                case PropertyEnums.PaycheckProperty.Reference:
                    // String sizes are fixed widths per column, for example 20 for Reference, 8
                    // for SalesTaxCode and 2000 for Comment. The code here sets them on the
                    // parameter and does not compare them with the length of the DHO value.
                    paramValue.Value = paycheckDHO.Reference;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 20;
                    break;

                case PropertyEnums.PaycheckProperty.Revision:
                    paramValue.Value = paycheckDHO.Revision;
                    paramValue.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PaycheckProperty.SalesTaxCode:
                    paramValue.Value = paycheckDHO.SalesTaxCode;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 8;
                    break;

                case PropertyEnums.PaycheckProperty.TrxIsPosted:
                    paramValue.Value = paycheckDHO.TrxIsPosted;
                    paramValue.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PaycheckProperty.TrxVoidedBy:
                    paramValue.Value = paycheckDHO.TrxVoidedBy;
                    paramValue.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PaycheckProperty.LastSavedAt:
                    paramValue.Value = paycheckDHO.LastSavedAt;
                    paramValue.DbType = DbType.DateTime;
                    break;

                case PropertyEnums.PaycheckProperty.ExtendedType:
                    paramValue.Value = paycheckDHO.ExtendedType;
                    paramValue.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PaycheckProperty.JournalEx:
                    paramValue.Value = paycheckDHO.JournalEx;
                    paramValue.DbType = DbType.UInt16;
                    break;

                case PropertyEnums.PaycheckProperty.Description:
                    paramValue.Value = paycheckDHO.Description;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 30;
                    break;

                case PropertyEnums.PaycheckProperty.Comment:
                    paramValue.Value = paycheckDHO.Comment;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 2000;
                    break;

                case PropertyEnums.PaycheckProperty.DirDepCmpnyAcctNumb:
                    paramValue.Value = paycheckDHO.DirDepCmpnyAcctNumb;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 48;
                    break;

                case PropertyEnums.PaycheckProperty.DirDepCmpnyRtngNumb:
                    paramValue.Value = paycheckDHO.DirDepCmpnyRtngNumb;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 24;
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_IsElectronicPayment:
                    // These values come from the DHO's nested EBP_Data member, which is why their
                    // enum names carry the EBP_Data_ prefix. DateSent is typed as Date, with no
                    // time part.
                    paramValue.Value = paycheckDHO.EBP_Data.IsElectronicPayment;
                    paramValue.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_DateSent:
                    paramValue.Value = paycheckDHO.EBP_Data.DateSent;
                    paramValue.DbType = DbType.Date;
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_ElectronicId:
                    paramValue.Value = paycheckDHO.EBP_Data.ElectronicId;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 10;
                    break;

                case PropertyEnums.PaycheckProperty.EBP_Data_FundingAccount:
                    paramValue.Value = paycheckDHO.EBP_Data.FundingAccount;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 21;
                    break;

                case PropertyEnums.PaycheckProperty.EmpRecordNumber:
                    paramValue.Value = paycheckDHO.EmpRecordNumber;
                    paramValue.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PaycheckProperty.EndOfPayPeriod:
                    paramValue.Value = paycheckDHO.EndOfPayPeriod;
                    paramValue.DbType = DbType.Date;
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Name:
                    // Address sizes are 39 for the name, 50 for each address line, 20 for the
                    // city, 2 for the state, 12 for the ZIP and 15 for the country.
                    paramValue.Value = paycheckDHO.MainAddress.Name;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 39;
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Address1:
                    paramValue.Value = paycheckDHO.MainAddress.Address1;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 50;
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Address2:
                    paramValue.Value = paycheckDHO.MainAddress.Address2;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 50;
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_City:
                    paramValue.Value = paycheckDHO.MainAddress.City;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 20;
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_State:
                    paramValue.Value = paycheckDHO.MainAddress.State;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 2;
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Zip:
                    paramValue.Value = paycheckDHO.MainAddress.Zip;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 12;
                    break;

                case PropertyEnums.PaycheckProperty.MainAddress_Country:
                    paramValue.Value = paycheckDHO.MainAddress.Country;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 15;
                    break;

                case PropertyEnums.PaycheckProperty.Memo:
                    paramValue.Value = paycheckDHO.Memo;
                    paramValue.DbType = DbType.String;
                    paramValue.Size = 30;
                    break;

                case PropertyEnums.PaycheckProperty.PayMethod:
                    paramValue.Value = paycheckDHO.PayMethod;
                    paramValue.DbType = DbType.UInt16;
                    break;

                case PropertyEnums.PaycheckProperty.Weeksworked:
                    paramValue.Value = paycheckDHO.Weeksworked;
                    paramValue.DbType = DbType.Int16;
                    break;

                case PropertyEnums.PaycheckProperty.CannotBePurged:
                    paramValue.Value = paycheckDHO.CannotBePurged;
                    paramValue.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PaycheckProperty.HasPartner:
                    paramValue.Value = paycheckDHO.HasPartner;
                    paramValue.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PaycheckProperty.ReadOnly:
                    // ReadOnly is sent as UInt16 and DirectDepositCheck as UInt32. These are the
                    // widths FillDHOFromReader reads before turning any non-zero value into true.
                    paramValue.Value = paycheckDHO.ReadOnly;
                    paramValue.DbType = DbType.UInt16;
                    break;

                case PropertyEnums.PaycheckProperty.DirectDepositCheck:
                    paramValue.Value = paycheckDHO.DirectDepositCheck;
                    paramValue.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PaycheckProperty.ManualCheck:
                    paramValue.Value = paycheckDHO.ManualCheck;
                    paramValue.DbType = DbType.Byte;
                    break;

                default:
                    // Any PaycheckProperty without a case above ends here. The parameter is then
                    // never named or added, so the command is left without it.
                    throw new InvalidCastException("Unknown property given.");
            }
            // The name is applied once, after the switch, for every case. The parameter is then
            // attached to the command and also returned to the caller.
            paramValue.ParameterName = parameterName;
            command.Parameters.Add(paramValue);

            return paramValue;
        }

        /// <summary>
        /// Lookup the correct key columns for the given key type.
        /// </summary>
        /// <param name="key">KeyInfoBase the where clause is being generated for.</param>
        /// <returns>Array of key column names for the given where clause key.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumnNames = null;

            // The five-part key's columns are listed in the order of its type arguments: shadow,
            // journal, period, transaction number and partner. GetKeyFromReader reads reader
            // ordinals 0 to 4 in this same order.
            if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                keyColumnNames = new string[] { "JrnlKey_Shadow", "JrnlKey_Journal", "JrnlKey_Per", "JrnlKey_TrxNumber", "JrnlKey_Partner" };
            }
            else if (key is KeyInfo<int>)
            {
                // A single int key is a PostOrder value. DeleteChildrenOf builds KeyInfo<int> keys
                // from this column when it deletes detail rows.
                keyColumnNames = new string[] { "PostOrder" };
            }
            else if (key is KeyInfo<Guid>)
            {
                // A Guid key selects by the JournalGUID column, which AppendValueParameter sends
                // as 16 binary bytes.
                keyColumnNames = new string[] { "JournalGUID" };
            }
            else
            {
                // Any other key type is logged under the DataAccess category and then rejected
                // with an ArgumentException that names the key parameter.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for Paycheck");
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyColumnNames;
        }


        /// <summary>
        /// Gets the key columns from the returned columns (column 0 is not part of the key... That's
        /// always the database ID that should be loaded into the IdentityHash.)
        /// 
        /// Paycheck is a special key case, overriden from base.
        /// </summary>
        /// <param name="reader">Data reader to get key from.</param>
        /// <param name="keyInfoType">key class type that will be created from the data reader</param>
        /// <returns>KeyInfoBase</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            // Only the five-part journal key is read here; every other key type is built by the
            // base class.
            if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>)
            {
                // Shadow and partner are read as bytes and widened to ushort, and period is read
                // as UInt16 and widened to uint, matching the widths AppendValueParameter writes.
                // For example, a row holding 0, the payroll journal number, 3, 1024 and 0 at
                // ordinals 0 to 4 gives a key with those five values in that order.
                ushort shadow = GetByte(reader, 0);
                // The stored number is cast straight to JournalType, so it is accepted even if it
                // names no defined member.
                JournalType journal = (JournalType)GetUInt16(reader, 1);
                uint period = GetUInt16(reader, 2);
                uint trxNumber = GetUInt32(reader, 3);
                ushort partner = GetByte(reader, 4);
                key = new KeyInfo<ushort, JournalType, uint, uint, ushort>(shadow, journal, period, trxNumber, partner);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }

            return key;
        }

        /// <summary>
        /// Fills the DHO from the reader for Paycheck.
        /// </summary>
        /// <param name="groupNumber">The group for this reader is being created.</param>
        /// <param name="record">The record to load the DHO with.</param>
        /// <param name="baseDHO">The DHO object to fill with the reader data.</param>
        /// <param name="currentColumn">The current column for index location of the record.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its columns first and moves currentColumn past them by
            // reference. The reads below therefore start where the group-0 list from
            // SelectFieldsForGroup begins, after the base fields.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            PaycheckDHO paycheckDHO = (PaycheckDHO)baseDHO;

            // Group 0 is the only group; any other number throws, as it does in
            // SelectFieldsForGroup and the update builders.
            if (groupNumber == 0)
            {
                // Each read uses currentColumn++, so columns must arrive in exactly the order
                // SelectFieldsForGroup writes them. Adding or removing a name there without the
                // same change here shifts every later value into the wrong field.
                paycheckDHO.Comment = GetString(record, currentColumn++);
                paycheckDHO.DirDepCmpnyAcctNumb = GetString(record, currentColumn++);
                paycheckDHO.DirDepCmpnyRtngNumb = GetString(record, currentColumn++);
                // Four distribution slots take eight consecutive columns each. Slot i in
                // DirectDepositDistData reads the columns with suffix i + 1, so slot 0 reads
                // IsDDDistLocked1 through AllocationMethod1, and the loop moves currentColumn
                // forward by 32 in all.
                for(int i = 0; i < 4; i ++)
                {
                    // The locked flag and transaction code are read unsigned and cast to int and
                    // short. The insert and update builders cast them back to uint and ushort.
                    paycheckDHO.DirectDepositDistData[i].DDDistLocked = (int)GetUInt32(record, currentColumn++);
                    paycheckDHO.DirectDepositDistData[i].DDDistTransactionCode = (short)GetUInt16(record, currentColumn++);
                    paycheckDHO.DirectDepositDistData[i].DDDistAccountNumber = GetString(record, currentColumn++);
                    paycheckDHO.DirectDepositDistData[i].DDDistRoutingNumber = GetString(record, currentColumn++);
                    paycheckDHO.DirectDepositDistData[i].DDDistGUID = GetGuid(record, currentColumn++);
                    paycheckDHO.DirectDepositDistData[i].DDDistAmtPercentToDistribute = GetDecimal(record, currentColumn++);
                    paycheckDHO.DirectDepositDistData[i].DDDistAmount = GetDecimal(record, currentColumn++);
                    paycheckDHO.DirectDepositDistData[i].DDDistAllocationMethod = GetUInt32(record, currentColumn++);
                }
                paycheckDHO.EBP_Data.IsElectronicPayment = GetBooleanByte(record, currentColumn++);
                paycheckDHO.EBP_Data.DateSent = GetNullableDateTime(record, currentColumn++);
                paycheckDHO.EBP_Data.ElectronicId = GetString(record, currentColumn++);
                paycheckDHO.EBP_Data.FundingAccount = GetString(record, currentColumn++);
                // EmpRecordNumber is read as a signed Int32 and cast to uint, and the write paths
                // cast it back to int. In the default unchecked context a stored -1 therefore
                // reads back as 4294967295 and is written again as -1.
                paycheckDHO.EmpRecordNumber = (uint) GetInt32(record, currentColumn++);
                paycheckDHO.EndOfPayPeriod = GetNullableDateTime(record, currentColumn++);
                paycheckDHO.MainAddress.Name = GetString(record, currentColumn++);
                paycheckDHO.MainAddress.Address1 = GetString(record, currentColumn++);
                paycheckDHO.MainAddress.Address2 = GetString(record, currentColumn++);
                paycheckDHO.MainAddress.City = GetString(record, currentColumn++);
                paycheckDHO.MainAddress.State = GetString(record, currentColumn++);
                paycheckDHO.MainAddress.Zip = GetString(record, currentColumn++);
                paycheckDHO.MainAddress.Country = GetString(record, currentColumn++);
                paycheckDHO.Memo = GetString(record, currentColumn++);
                // PayMethod is stored as UInt16 and cast directly to PayMethodTypes.
                paycheckDHO.PayMethod = (PayMethodTypes)GetUInt16(record, currentColumn++);
                // Twenty PRHours columns fill PRHours[0] to PRHours[19], so column PRHours1 goes
                // into index 0 and PRHours20 into index 19.
                for (int i = 0; i < 20; i++)
                {
                    paycheckDHO.PRHours[i] = GetDecimal(record, currentColumn++);
                }
                paycheckDHO.Weeksworked = GetInt16(record, currentColumn++);
                paycheckDHO.CannotBePurged = GetBooleanByte(record, currentColumn++);
                paycheckDHO.HasPartner = GetBooleanByte(record, currentColumn++);
                // ReadOnly and DirectDepositCheck are stored as integers and become true for any
                // non-zero value, so a stored 2 reads back as true.
                paycheckDHO.ReadOnly = (GetUInt16(record, currentColumn++) != 0);
                paycheckDHO.DirectDepositCheck = GetUInt32(record, currentColumn++) != 0;
                paycheckDHO.ManualCheck = GetBooleanByte(record, currentColumn++);
                // Set after every field is loaded, so the freshly read DHO is marked unchanged
                // whatever the assignments above did to that flag.
                paycheckDHO.IsUnchanged = true;
            }
            else
            {
                // An unsupported group fails with a message that holds the group number and the
                // runtime class name.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }


        /// <summary>
        /// Returns the select string of column names to reads from the database for paycheck based on the group number.
        /// </summary>
        /// <param name="groupNumber">Group to request columns.</param>
        /// <returns>String containting the comma seperated list of column names to read.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Starts from the base class's column list. A separating comma is added only when that
            // list is non-empty, so an empty base list gives no leading comma.
            string selectFields = base.SelectFieldsForGroup(groupNumber);

            if (!string.IsNullOrEmpty(selectFields))
            {
                selectFields += ", ";
            }

            // The group check comes after the base call, so an unsupported group still reaches the
            // base method before this method throws.
            if (groupNumber == 0)
            {
                // Every fragment ends with a comma and a space except the final one, so the list
                // has no trailing separator. Column names are double-quoted, and their order must
                // match FillDHOFromReader read for read.
                selectFields += "\"Comment\", \"DirDepCmpnyAcctNumb\", \"DirDepCmpnyRtngNumb\", ";
                for(int i = 1; i <= 4; i ++)
                {
                    // For i = 2 this appends IsDDDistLocked2, TransactionCode2, AccountNumber2,
                    // RoutingNumber2, DrctDpstGUID2, AmtPctToDistribute2, Amount2 and
                    // AllocationMethod2, each quoted. That is eight columns per slot and 32 across
                    // the four slots.
                    selectFields += string.Format("\"IsDDDistLocked{0}\", \"TransactionCode{0}\", \"AccountNumber{0}\", \"RoutingNumber{0}\", \"DrctDpstGUID{0}\", \"AmtPctToDistribute{0}\", \"Amount{0}\", \"AllocationMethod{0}\", ", i);
                }

                selectFields += "\"ElectronicPayment\", \"DateSent\", \"ElectronicID\", \"AccountDescription\", \"EmpRecordNumber\", "
                    + "\"EndOfPayPeriod\", \"TrxName\", \"TrxAddress1\", \"TrxAddress2\", \"TrxCity\", \"TrxState\", \"TrxZIP\", \"TrxCountry\", "
                    + "\"Memo\", \"PayMethod\", ";
                for (int j = 1; j <= 20; j ++)
                {
                    // Appends PRHours1 through PRHours20, each quoted and followed by a separator.
                    selectFields += string.Format("\"PRHours{0}\", ", j.ToString());
                }
                // Group 0 adds 76 columns in all: 3 header fields, 32 distribution fields, 15
                // payment, employee, address and pay-method fields, 20 PRHours and these final 6.
                selectFields += "\"WeeksWorked\", \"CannotBePurged\", \"HasPartner\", \"TrxIsReadOnly\", \"UseDirectDeposit\", \"IsManualPayrollCheck\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return selectFields;
        }


        /// <summary>
        /// Creates the INSERT command parameters for the paycheck custom DHO.
        /// </summary>
        /// <param name="baseDHO">DHO to create the parameters from.</param>
        /// <param name="command">Database command to add parameters to.</param>
        /// <param name="dbOperation">DbOperationContext required to create the database command.</param>
        /// <param name="isReusingCmd">True if command is being reused for the next row.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters are added first, so the paycheck parameters follow them in the
            // command's parameter order.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            // parameterValue matters only after the decimal parameters, where Precision 39 and
            // Scale 19 are set on the returned parameter. Every other result is replaced by the
            // next call.
            IDbDataParameter parameterValue;
            PaycheckDHO paycheckDHO = (PaycheckDHO)baseDHO;

            // Unlike the update builder, this method adds its parameters without checking a group
            // number. The order is the same as in AddUpdateCommandParametersForDHO, and
            // isReusingCmd is passed unchanged to every AddParameter and AddGuidParameter call.
            parameterValue = AddParameter(command, isReusingCmd, ":CannotBePurged", DbType.Byte, paycheckDHO.CannotBePurged);
            // EmpRecordNumber is cast to int to fit the Int32 column that FillDHOFromReader reads.
            parameterValue = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, (int)paycheckDHO.EmpRecordNumber);
            parameterValue = AddParameter(command, isReusingCmd, ":HasPartner", DbType.Byte, paycheckDHO.HasPartner);
            // ReadOnly is passed as the DHO value with a UInt16 type, the same type
            // AppendValueParameter uses for it.
            parameterValue = AddParameter(command, isReusingCmd, ":TrxIsReadOnly", DbType.UInt16, paycheckDHO.ReadOnly);
            parameterValue = AddParameter(command, isReusingCmd, ":Memo", DbType.String, paycheckDHO.Memo);
            parameterValue = AddParameter(command, isReusingCmd, ":TrxName", DbType.String, paycheckDHO.MainAddress.Name);
            parameterValue = AddParameter(command, isReusingCmd, ":TrxAddress1", DbType.String, paycheckDHO.MainAddress.Address1);
            parameterValue = AddParameter(command, isReusingCmd, ":TrxAddress2", DbType.String, paycheckDHO.MainAddress.Address2);
            parameterValue = AddParameter(command, isReusingCmd, ":TrxCity", DbType.String, paycheckDHO.MainAddress.City);
            parameterValue = AddParameter(command, isReusingCmd, ":TrxState", DbType.String, paycheckDHO.MainAddress.State);
            parameterValue = AddParameter(command, isReusingCmd, ":TrxZIP", DbType.String, paycheckDHO.MainAddress.Zip);
            parameterValue = AddParameter(command, isReusingCmd, ":TrxCountry", DbType.String, paycheckDHO.MainAddress.Country);
            parameterValue = AddParameter(command, isReusingCmd, ":ElectronicPayment", DbType.Byte, paycheckDHO.EBP_Data.IsElectronicPayment);
            parameterValue = AddParameter(command, isReusingCmd, ":DateSent", DbType.Date, paycheckDHO.EBP_Data.DateSent);
            parameterValue = AddParameter(command, isReusingCmd, ":ElectronicID", DbType.String, paycheckDHO.EBP_Data.ElectronicId);
            parameterValue = AddParameter(command, isReusingCmd, ":AccountDescription", DbType.String, paycheckDHO.EBP_Data.FundingAccount);
            parameterValue = AddParameter(command, isReusingCmd, ":EndOfPayPeriod", DbType.Date, paycheckDHO.EndOfPayPeriod);
            parameterValue = AddParameter(command, isReusingCmd, ":WeeksWorked", DbType.Int16, paycheckDHO.Weeksworked);
            // PRHours[i - 1] supplies :PRHours{i}, so index 0 goes to :PRHours1 and index 19 to
            // :PRHours20.
            for (int i = 1; i <= 20; i++)
            {
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":PRHours{0}", i), DbType.Decimal, paycheckDHO.PRHours[i - 1]);
                parameterValue.Precision = 39;
                parameterValue.Scale = 19;
            }
            parameterValue = AddParameter(command, isReusingCmd, ":Comment", DbType.String, paycheckDHO.Comment);
            parameterValue = AddParameter(command, isReusingCmd, ":UseDirectDeposit", DbType.UInt32, paycheckDHO.DirectDepositCheck);
            parameterValue = AddParameter(command, isReusingCmd, ":DirDepCmpnyAcctNumb", DbType.String, paycheckDHO.DirDepCmpnyAcctNumb);
            parameterValue = AddParameter(command, isReusingCmd, ":DirDepCmpnyRtngNumb", DbType.String, paycheckDHO.DirDepCmpnyRtngNumb);
            // Each of the four slots adds eight parameters in the order of that slot's columns in
            // SelectFieldsForGroup. The signed locked flag and transaction code are cast to uint
            // and ushort for their unsigned DbTypes, and the GUID goes through AddGuidParameter
            // instead of AddParameter.
            for (int i = 1; i <= 4; i++)
            {
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":IsDDDistLocked{0}", i), DbType.UInt32, (uint)paycheckDHO.DirectDepositDistData[i-1].DDDistLocked);
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":TransactionCode{0}", i), DbType.UInt16, (ushort)paycheckDHO.DirectDepositDistData[i - 1].DDDistTransactionCode);
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":AccountNumber{0}", i), DbType.String, paycheckDHO.DirectDepositDistData[i - 1].DDDistAccountNumber);
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":RoutingNumber{0}", i), DbType.String, paycheckDHO.DirectDepositDistData[i - 1].DDDistRoutingNumber);
                parameterValue = AddGuidParameter(command, isReusingCmd, String.Format(":DrctDpstGUID{0}", i), paycheckDHO.DirectDepositDistData[i - 1].DDDistGUID);
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":AmtPctToDistribute{0}", i), DbType.Decimal, paycheckDHO.DirectDepositDistData[i - 1].DDDistAmtPercentToDistribute);
                parameterValue.Precision = 39;
                parameterValue.Scale = 19;
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":Amount{0}", i), DbType.Decimal, paycheckDHO.DirectDepositDistData[i - 1].DDDistAmount);
                parameterValue.Precision = 39;
                parameterValue.Scale = 19;
                parameterValue = AddParameter(command, isReusingCmd, String.Format(":AllocationMethod{0}", i), DbType.UInt32, paycheckDHO.DirectDepositDistData[i - 1].DDDistAllocationMethod);
            }
            // PayMethod is cast to ushort, the width FillDHOFromReader reads it with.
            parameterValue = AddParameter(command, isReusingCmd, ":PayMethod", DbType.UInt16, (ushort)paycheckDHO.PayMethod);
            parameterValue = AddParameter(command, isReusingCmd, ":IsManualPayrollCheck", DbType.Byte, paycheckDHO.ManualCheck);
        }


        /// <summary>
        /// Creates the UPDATE command parameters for the paycheck custom DHO.
        /// </summary>
        /// <param name="groupNumber">Group of the database row to create parameters for.</param>
        /// <param name="baseDHO">The DHO to create parameters for.</param>
        /// <param name="command">Database command to add the parameters to.</param>
        /// <param name="dbOperation">DbOperationContext to create the command.</param>
        /// <param name="isReusingCmd">True if the command is being reused for the next row.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base adds its parameters before the paycheck ones. Because the SET clause uses
            // positional ? markers, the combined order must match the column order that
            // GetUpdateColumnsForGroup produces.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameterValue;
            PaycheckDHO paycheckDHO = (PaycheckDHO)baseDHO;

            // Group 0 is the only supported group; any other number throws after the base
            // parameters have already been added to the command.
            if (groupNumber == 0)
            {
                // From here the parameter order mirrors the SET list in GetUpdateColumnsForGroup
                // one to one, from CannotBePurged first to IsManualPayrollCheck last, 76
                // parameters in all.
                parameterValue = AddParameter(command, isReusingCmd, ":CannotBePurged", DbType.Byte, paycheckDHO.CannotBePurged);
                parameterValue = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, (int)paycheckDHO.EmpRecordNumber);
                parameterValue = AddParameter(command, isReusingCmd, ":HasPartner", DbType.Byte, paycheckDHO.HasPartner);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxIsReadOnly", DbType.UInt16, paycheckDHO.ReadOnly);
                parameterValue = AddParameter(command, isReusingCmd, ":Memo", DbType.String, paycheckDHO.Memo);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxName", DbType.String, paycheckDHO.MainAddress.Name);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxAddress1", DbType.String, paycheckDHO.MainAddress.Address1);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxAddress2", DbType.String, paycheckDHO.MainAddress.Address2);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxCity", DbType.String, paycheckDHO.MainAddress.City);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxState", DbType.String, paycheckDHO.MainAddress.State);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxZIP", DbType.String, paycheckDHO.MainAddress.Zip);
                parameterValue = AddParameter(command, isReusingCmd, ":TrxCountry", DbType.String, paycheckDHO.MainAddress.Country);
                parameterValue = AddParameter(command, isReusingCmd, ":ElectronicPayment", DbType.Byte, paycheckDHO.EBP_Data.IsElectronicPayment);
                parameterValue = AddParameter(command, isReusingCmd, ":DateSent", DbType.Date, paycheckDHO.EBP_Data.DateSent);
                parameterValue = AddParameter(command, isReusingCmd, ":ElectronicID", DbType.String, paycheckDHO.EBP_Data.ElectronicId);
                parameterValue = AddParameter(command, isReusingCmd, ":AccountDescription", DbType.String, paycheckDHO.EBP_Data.FundingAccount);
                parameterValue = AddParameter(command, isReusingCmd, ":EndOfPayPeriod", DbType.Date, paycheckDHO.EndOfPayPeriod);
                parameterValue = AddParameter(command, isReusingCmd, ":WeeksWorked", DbType.Int16, paycheckDHO.Weeksworked);
                // The hours parameters get the same Precision 39 and Scale 19 as in the insert
                // path.
                for (int i = 1; i <= 20; i++)
                {
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":PRHours{0}", i), DbType.Decimal, paycheckDHO.PRHours[i-1]);
                    parameterValue.Precision = 39;
                    parameterValue.Scale = 19;
                }
                parameterValue = AddParameter(command, isReusingCmd, ":Comment", DbType.String, paycheckDHO.Comment);
                parameterValue = AddParameter(command, isReusingCmd, ":UseDirectDeposit", DbType.UInt32, paycheckDHO.DirectDepositCheck);
                parameterValue = AddParameter(command, isReusingCmd, ":DirDepCmpnyAcctNumb", DbType.String, paycheckDHO.DirDepCmpnyAcctNumb);
                parameterValue = AddParameter(command, isReusingCmd, ":DirDepCmpnyRtngNumb", DbType.String, paycheckDHO.DirDepCmpnyRtngNumb);
                // The four distribution slots add eight parameters each, in the slot order of the
                // SET list, with the same casts and the same GUID helper as the insert path.
                for (int i = 1; i <= 4; i++)
                {
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":IsDDDistLocked{0}", i), DbType.UInt32, (uint)paycheckDHO.DirectDepositDistData[i - 1].DDDistLocked);
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":TransactionCode{0}", i), DbType.UInt16, (ushort)paycheckDHO.DirectDepositDistData[i - 1].DDDistTransactionCode);
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":AccountNumber{0}", i), DbType.String, paycheckDHO.DirectDepositDistData[i - 1].DDDistAccountNumber);
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":RoutingNumber{0}", i), DbType.String, paycheckDHO.DirectDepositDistData[i - 1].DDDistRoutingNumber);
                    parameterValue = AddGuidParameter(command, isReusingCmd, String.Format(":DrctDpstGUID{0}", i), paycheckDHO.DirectDepositDistData[i - 1].DDDistGUID);
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":AmtPctToDistribute{0}", i), DbType.Decimal, paycheckDHO.DirectDepositDistData[i - 1].DDDistAmtPercentToDistribute);
                    parameterValue.Precision = 39;
                    parameterValue.Scale = 19;
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":Amount{0}", i), DbType.Decimal, paycheckDHO.DirectDepositDistData[i - 1].DDDistAmount);
                    parameterValue.Precision = 39;
                    parameterValue.Scale = 19;
                    parameterValue = AddParameter(command, isReusingCmd, String.Format(":AllocationMethod{0}", i), DbType.UInt32, paycheckDHO.DirectDepositDistData[i - 1].DDDistAllocationMethod);
                }
                parameterValue = AddParameter(command, isReusingCmd, ":PayMethod", DbType.UInt16, (ushort)paycheckDHO.PayMethod);
                parameterValue = AddParameter(command, isReusingCmd, ":IsManualPayrollCheck", DbType.Byte, paycheckDHO.ManualCheck);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Returns the UPDATE segment of the SQL command for a given group for Paycheck.
        /// </summary>
        /// <param name="groupNumber">Group of the UPDATE string contents to return.</param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // Despite its name, selectFields holds SET assignments here. It starts with the base
            // class's assignments and gets a separating comma only if those are non-empty.
            string selectFields = base.GetUpdateColumnsForGroup(groupNumber);

            if (!string.IsNullOrEmpty(selectFields))
            {
                selectFields += ", ";
            }
            // Each column is paired with a ? marker, 76 in all: 18 before the hours, 20 PRHours, 4
            // single fields, 32 for the four distribution slots, then PayMethod and
            // IsManualPayrollCheck. A column added here needs a parameter at the same position in
            // AddUpdateCommandParametersForDHO.
            if (groupNumber == 0)
            {
                selectFields += "\"CannotBePurged\" = ?, \"EmpRecordNumber\" = ?, \"HasPartner\" = ?, \"TrxIsReadOnly\" = ?, "
                                + "\"Memo\" = ?, \"TrxName\" = ?, \"TrxAddress1\" = ?, \"TrxAddress2\" = ?, \"TrxCity\" = ?, "
                                + "\"TrxState\" = ?, \"TrxZIP\" = ?, \"TrxCountry\" = ?, \"ElectronicPayment\" = ?, \"DateSent\" = ?, "
                                + "\"ElectronicID\" = ?, \"AccountDescription\" = ?, \"EndOfPayPeriod\" = ?, \"WeeksWorked\" = ?, "
                                + "\"PRHours1\" = ?, \"PRHours2\" = ?, \"PRHours3\" = ?, \"PRHours4\" = ?, \"PRHours5\" = ?, \"PRHours6\" = ?, "
                                + "\"PRHours7\" = ?, \"PRHours8\" = ?, \"PRHours9\" = ?, \"PRHours10\" = ?, \"PRHours11\" = ?, \"PRHours12\" = ?, "
                                + "\"PRHours13\" = ?, \"PRHours14\" = ?, \"PRHours15\" = ?, \"PRHours16\" = ?, \"PRHours17\" = ?, \"PRHours18\" = ?, "
                                + "\"PRHours19\" = ?, \"PRHours20\" = ?, \"Comment\" = ?, \"UseDirectDeposit\" = ?, \"DirDepCmpnyAcctNumb\" = ?, "
                                + "\"DirDepCmpnyRtngNumb\" = ?, "
                                + "\"IsDDDistLocked1\" = ?, \"TransactionCode1\" = ?, \"AccountNumber1\" = ?, \"RoutingNumber1\" = ?, \"DrctDpstGUID1\" = ?, "
                                + "\"AmtPctToDistribute1\" = ?, \"Amount1\" = ?, \"AllocationMethod1\" = ?, " 
                                + "\"IsDDDistLocked2\" = ?, \"TransactionCode2\" = ?, \"AccountNumber2\" = ?, \"RoutingNumber2\" = ?, \"DrctDpstGUID2\" = ?, "
                                + "\"AmtPctToDistribute2\" = ?, \"Amount2\" = ?, \"AllocationMethod2\" = ?, "
                                + "\"IsDDDistLocked3\" = ?, \"TransactionCode3\" = ?, \"AccountNumber3\" = ?, \"RoutingNumber3\" = ?, \"DrctDpstGUID3\" = ?, "
                                + "\"AmtPctToDistribute3\" = ?, \"Amount3\" = ?, \"AllocationMethod3\" = ?, "
                                + "\"IsDDDistLocked4\" = ?, \"TransactionCode4\" = ?, \"AccountNumber4\" = ?, \"RoutingNumber4\" = ?, \"DrctDpstGUID4\" = ?, "
                                + "\"AmtPctToDistribute4\" = ?, \"Amount4\" = ?, \"AllocationMethod4\" = ?, "
                                + "\"PayMethod\" = ?, \"IsManualPayrollCheck\" = ?";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return selectFields;
        }


        /// <summary>
        /// Deletes children of the selected Header parents for PaycheckDHO.
        /// </summary>
        /// <param name="parentKeys">List of parent keys.</param>
        /// <param name="dbOperation">Database operation context.</param>
        /// <returns>Integer of the number of children rows deleted.</returns>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // Counts only the detail rows reported by PaycheckDetailDLO; this method itself
            // deletes no paycheck rows.
            int deleteCount = 0;
            // An empty key list returns 0 without creating a command, while a null list throws
            // when Count is read.
            if (parentKeys.Count > 0)
            {
                // Retrieve postorder children of the pay check that would be deleted 
                // so that the paycheck detail can be deleted based on postorder key.
                Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of Paycheck parents");
                List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
                // The command is disposed at the end of this block, after its reader has been read
                // through and closed.
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder sb = new StringBuilder();
                    // Selects only the PostOrder column from this DLO's table, with the table name
                    // formatted by DbManager.
                    sb.AppendFormat("SELECT \"PostOrder\" FROM {0}",
                                    DbManager.Instance.FormatTableName(TableName));
                    command.CommandType = CommandType.Text;
                    // After the loop lastParentKey holds the final key in the list, and
                    // AppendEndOfWhereClause uses it to close the clause.
                    KeyInfoBase lastParentKey = null;
                    bool isFirstKey = true;
                    foreach (KeyInfoBase key in parentKeys)
                    {
                        lastParentKey = key;
                        // The opening of the WHERE clause is written only while isFirstKey is
                        // true. isFirstKey is passed by reference to AppendKeyToWhereClause, which
                        // can change it between iterations.
                        if (isFirstKey)
                        {
                            AppendStartOfWhereClause(sb, key);
                        }
                        // Each parent key adds its conditions and parameters to the same command,
                        // with false passed as the second argument for every key.
                        AppendKeyToWhereClause(sb, false, key, command, ref isFirstKey);
                    }
                    AppendEndOfWhereClause(sb, lastParentKey);
                    command.CommandText = sb.ToString();

                    // PreExecuteCommand and PostExecuteCommand wrap the read and are given the
                    // Delete operation type, even though this command only selects.
                    PreExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each PostOrder value becomes a KeyInfo<int>, the key type that
                            // LookupKeyColumnNames maps to PostOrder. Values are added as read, so
                            // repeats are kept.
                            KeyInfo<int> keyObj = new KeyInfo<int>(GetInt32(reader, 0));
                            childKeys.Add(keyObj);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);
                }
                // PaycheckDetailDLO is called only when at least one PostOrder was found, and it
                // receives this DLO's runtime type as the parent type.
                if (childKeys.Count > 0)
                {
                    deleteCount += PaycheckDetailDLO.Instance.DeleteForParents(this.GetType(), childKeys, dbOperation);
                }
            }
            return deleteCount;
        }
        #endregion

        /// <summary>
        /// Get all unique employee ids from JrnlHdr and Paycheck tables for the month and year given
        /// </summary>
        /// <param name="transactionDateMonth">Transaction data month</param>
        /// <param name="transactionDateYear">Transaction data year</param>
        /// <returns>Employee id list</returns>
        public List<int> GetUniqueEmployeeNumListForThisMonthAndYear(int transactionDateMonth, int transactionDateYear)
        {
            List<int> list = new List<int>();

            // Reads JrnlHdr directly rather than the table behind this DLO. Fixed journal and
            // extended-type numbers, TrxVoidedBy = 0 and CustVendId > 0 narrow the rows, and
            // DISTINCT returns each id once.
            string selectSql ="SELECT DISTINCT CustVendId from \"JrnlHdr\" WHERE \"JrnlKey_Journal\" = 5 AND \"JournalEx\" = 13 AND \"TrxVoidedBy\" = 0  AND CustVendId > 0 AND DATEPART(year,TransactionDate) = ? " +
                                 "AND DATEPART(month,TransactionDate) = ?";

            // The operation context is disposed when this block ends, after the reader inside it
            // has been closed.
            using (DbOperationContext dbOp = GetDbOperationContext(true))
            {
                IDbCommand cmd = dbOp.CreateCommand(selectSql);

                // The two ? markers are positional: the year is compared first and the month
                // second, so paramYear is added before paramMonth. Neither parameter gets a name
                // or a DbType, and each carries a plain int value.
                IDbDataParameter paramYear = cmd.CreateParameter();
                paramYear.Value = transactionDateYear;

                IDbDataParameter paramMonth = cmd.CreateParameter();
                paramMonth.Value = transactionDateMonth;

                cmd.Parameters.Add(paramYear);
                cmd.Parameters.Add(paramMonth);

                using (IDataReader dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Each CustVendId is read as an Int32 from ordinal 0.
                        list.Add(dataReader.GetInt32(0));
                    }    
                }

            }
            // When no rows match, the returned list is empty rather than null.
            return list;
        }

    }
}
