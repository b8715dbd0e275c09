using System;
using System.Data;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using System.Data.Common;
using Sage.DALRONO.RALNONO.Framework;
using Sage.Collaboration.Common;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Performs persistence based upon the CheckDHO
    /// </summary>
    public abstract class CheckDLO : TransactionDLO
    {
        // The check's own property group, group 0.
        protected const int DefaultGroupNumber = 0;
        #region Protected Methods

        /// <summary>
        /// Represents the keys columns for the Check.
        /// </summary>
        /// <param name="key">Key to base the naming on.</param>
        /// <returns>Array of column names.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumnNames = null;

            switch (key)
            {
                // The five key parts map in order to these five columns; the order must match
                // GetKeyFromReader, which reads them at positions 0 to 4.
                case KeyInfo<ushort, JournalType, uint, uint, ushort> keyShadowOrig:
                    keyColumnNames = new string[] { "JrnlKey_Shadow", "JrnlKey_Journal", "JrnlKey_Per", "JrnlKey_TrxNumber", "JrnlKey_Partner" };
                    break;
                case KeyInfo<int> keyPostOrder:
                    // Only batch tables carry PostOrder, so this key fails against other tables.
                    keyColumnNames = new string[] { "PostOrder" }; // Post order only works on Batch tables.
                    break;
                case KeyInfo<Guid> keyJournalGUID:
                    keyColumnNames = new string[] { "JournalGUID" };
                    break;
                default:
                    // Any key type not listed is rejected after logging, rather than building a
                    // query with no key columns.
                    Log.Error(LogFile.LogCategory.Method, "Bad key type given for Check");
                    throw new ArgumentException("Unknown key type", nameof(key));
            }
            return keyColumnNames;
        }

        /// <summary>
        /// Extracts the appropriate keys from the reader and returns them packed in a key object.
        /// </summary>
        /// <param name="reader">Reader to extract ids from</param>
        /// <param name="keyInfoType">Key type to extract.</param>
        /// <returns>Key constructed from IDataRecord based upon a supplied keyType</returns>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader,
            KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            switch (keyInfoType)
            {
                // Reads positions 0 to 4 in the same order as the column names above; shadow and
                // partner are byte columns widened to ushort, and the period is a 16-bit column
                // widened to uint.
                case KeyInfo<ushort, JournalType, uint, uint, ushort> keyInfoShadowOrig:
                    ushort shadow = GetByte(reader, 0);
                    JournalType journal = (JournalType)GetUInt16(reader, 1);
		    uint per = GetUInt16(reader, 2);
                    uint trxNumber = GetUInt32(reader, 3);
                    ushort partner = GetByte(reader, 4);
                    key = new KeyInfo<ushort, JournalType, uint, uint, ushort>(shadow, journal, per, trxNumber, partner);
                    break;
                default:
                    // Other key types, such as JournalGUID or PostOrder, are read by the base
                    // class.
                    key = base.GetKeyFromReader(reader, keyInfoType);
                    break;
            }

            return key;
        }

        /// <summary>
        /// Extracts the columns from the reader and places them into the appropriate fields.
        /// </summary>
        /// <param name="groupNumber">Defines the set of columns to set.</param>
        /// <param name="record">Persisted data to fill into the DHO</param>
        /// <param name="baseDHO">Target DHO to manipulate.</param>
        /// <param name="currentColumn">Current column to start reading data from.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, 
            ref int currentColumn)
        {
            // The base transaction columns are read first and advance currentColumn, so the Check
            // columns start where they stop; this order must match SelectFieldsForGroup, which
            // adds the base columns before the Check ones.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            CheckDHO dho = (CheckDHO)baseDHO;

            switch (groupNumber)
            {
                case DefaultGroupNumber:
                    // Each read uses the next column, so this sequence must follow the column
                    // order in SelectFieldsForGroup exactly; moving a line or a column shifts
                    // every later value.
                    dho.CustVendRecNumber = GetUInt32(record, currentColumn++);
                    dho.EBP_Data.IsElectronicPayment = GetBooleanByte(record, currentColumn++);
                    dho.EBP_Data.DateSent = GetNullableDateTime(record, currentColumn++);
                    dho.EBP_Data.ElectronicId = GetString(record, currentColumn++);
                    dho.EBP_Data.FundingAccount = GetString(record, currentColumn++);
                    dho.MainAddress.Name = GetString(record, currentColumn++);
                    dho.MainAddress.Address1 = GetString(record, currentColumn++);
                    dho.MainAddress.Address2 = GetString(record, currentColumn++);
                    dho.MainAddress.City = GetString(record, currentColumn++);
                    dho.MainAddress.State = GetString(record, currentColumn++);
                    dho.MainAddress.Zip = GetString(record, currentColumn++);
                    dho.MainAddress.Country = GetString(record, currentColumn++);
                    dho.Memo = GetString(record, currentColumn++);
                    // Any nonzero value counts as true; on write the bool is sent as UInt16.
                    dho.PayCustOrRecVend = GetUInt16(record, currentColumn++) != 0;
                    dho.TotalInvoicePaid = GetDecimal(record, currentColumn++);
                    dho.IsPrepayment = GetBooleanByte(record, currentColumn++);
                    dho.TrxIsReadOnly = GetUInt16(record, currentColumn++);

                    // Marked unchanged after loading, so the values just filled do not count as
                    // edits.
                    dho.IsUnchanged = true;
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), this.GetType().Name));

            }
        }

        /// <summary>
        /// Represents the columns to be retrieved from the database, as comma separated column names, or column aliases if naming conflicts.
        /// </summary>
        /// <param name="groupNumber">Defines the groups of related columns that can be selected together.</param>
        /// <returns>Columns to select as joined by commas (whitespace is optional).  Return empty string "" for no columns.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string selectString = base.SelectFieldsForGroup(groupNumber);

            // The comma is added only when the base returned columns, so an empty base list does
            // not start with a comma.
            if ((selectString != null) && (selectString.Length > 0)) { selectString += ", "; }
            switch (groupNumber)
            {
                case DefaultGroupNumber:
                    // Order must match FillDHOFromReader; for example TrxName is the sixth Check
                    // column and fills MainAddress.Name. ElectronicPayment maps to
                    // IsElectronicPayment and AccountDescription maps to FundingAccount.
                    selectString += "\"CustVendRecNumber\", \"ElectronicPayment\", \"DateSent\", \"ElectronicID\", \"AccountDescription\", \"TrxName\", \"TrxAddress1\", \"TrxAddress2\", \"TrxCity\", \"TrxState\", \"TrxZIP\", \"TrxCountry\", \"Memo\", \"PayCustOrRecVend\", \"TotalInvoicePaid\", \"TrxIsPrepay\", \"TrxIsReadOnly\"";
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), this.GetType().Name));
            }

            return selectString;
        }

        /// <summary>
        /// Builds all the command parameters and adds them to the DbCommand object.
        /// </summary>
        /// <param name="baseDHO">Source DHO to extract parameters from.</param>
        /// <param name="command">Target command with set properties.</param>
        /// <param name="dbOperation">The database operation being used to preform the insert.</param>
        /// <param name="isReusingCmd">Hint whether the command will be reused.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
            DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Parameters are added in the order the insert SQL expects; the base transaction
            // parameters come first.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter pInsertParameter;
            CheckDHO dho = (CheckDHO)baseDHO;
            // Named parameters in a different order from the select list; these names must match
            // the insert column list built elsewhere.
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxIsPrepay", DbType.Byte, dho.IsPrepayment);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxIsReadOnly", DbType.UInt16, (ushort)dho.TrxIsReadOnly);
            pInsertParameter = AddParameter(command, isReusingCmd, ":Memo", DbType.String, dho.Memo);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxName", DbType.String, dho.MainAddress.Name);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxAddress1", DbType.String, dho.MainAddress.Address1);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxAddress2", DbType.String, dho.MainAddress.Address2);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxCity", DbType.String, dho.MainAddress.City);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxState", DbType.String, dho.MainAddress.State);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxZIP", DbType.String, dho.MainAddress.Zip);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TrxCountry", DbType.String, dho.MainAddress.Country);
            // Bool sent with DbType UInt16, matching the 16-bit column read back in
            // FillDHOFromReader.
            pInsertParameter = AddParameter(command, isReusingCmd, ":PayCustOrRecVend", DbType.UInt16, dho.PayCustOrRecVend);
            pInsertParameter = AddParameter(command, isReusingCmd, ":CustVendRecNumber", DbType.UInt32, dho.CustVendRecNumber);
            pInsertParameter = AddParameter(command, isReusingCmd, ":ElectronicPayment", DbType.Byte, dho.EBP_Data.IsElectronicPayment);
            pInsertParameter = AddParameter(command, isReusingCmd, ":DateSent", DbType.Date, dho.EBP_Data.DateSent);
            pInsertParameter = AddParameter(command, isReusingCmd, ":ElectronicID", DbType.String, dho.EBP_Data.ElectronicId);
            pInsertParameter = AddParameter(command, isReusingCmd, ":AccountDescription", DbType.String, dho.EBP_Data.FundingAccount);
            pInsertParameter = AddParameter(command, isReusingCmd, ":TotalInvoicePaid", DbType.Decimal, dho.TotalInvoicePaid);
            // The precision and scale apply only to the TotalInvoicePaid parameter, which is the
            // last one returned by AddParameter.
            pInsertParameter.Precision = 39;
            pInsertParameter.Scale = 19;
        }

        /// <summary>
        /// Builds all the command parameters and adds them to the DbCommand object.
        /// </summary>
        /// <param name="groupNumber">Defines the set of properties to added to the command object as parameters</param>
        /// <param name="baseDHO">Source DHO to extract parameters from.</param>
        /// <param name="command">Target command with set properties.</param>
        /// <param name="dbOperation">The database operation being used to preform the insert.</param>
        /// <param name="isReusingCmd">Hint whether the command will be reused.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, 
            IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters come first because the update column list places the base columns
            // first.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter pUpdateParameter;
            CheckDHO dho = (CheckDHO)baseDHO;

            switch (groupNumber)
            {
                case DefaultGroupNumber:
                    // The update SQL uses positional "?" markers, so this order must match
                    // GetUpdateColumnsForGroup term by term, not the parameter names.
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxIsPrepay", DbType.Byte, dho.IsPrepayment);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxIsReadOnly", DbType.UInt16, (ushort)dho.TrxIsReadOnly);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":Memo", DbType.String, dho.Memo);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxName", DbType.String, dho.MainAddress.Name);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxAddress1", DbType.String, dho.MainAddress.Address1);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxAddress2", DbType.String, dho.MainAddress.Address2);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxCity", DbType.String, dho.MainAddress.City);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxState", DbType.String, dho.MainAddress.State);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxZIP", DbType.String, dho.MainAddress.Zip);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TrxCountry", DbType.String, dho.MainAddress.Country);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":PayCustOrRecVend", DbType.UInt16, dho.PayCustOrRecVend);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":CustVendRecNumber", DbType.UInt32, dho.CustVendRecNumber);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":ElectronicPayment", DbType.Byte, dho.EBP_Data.IsElectronicPayment);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":DateSent", DbType.Date, dho.EBP_Data.DateSent);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":ElectronicID", DbType.String, dho.EBP_Data.ElectronicId);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":AccountDescription", DbType.String, dho.EBP_Data.FundingAccount);
                    pUpdateParameter = AddParameter(command, isReusingCmd, ":TotalInvoicePaid", DbType.Decimal, dho.TotalInvoicePaid);
                    // The precision and scale apply only to the TotalInvoicePaid parameter.
                    pUpdateParameter.Precision = 39;
                    pUpdateParameter.Scale = 19;
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Returns the list of columns that need to be part of the update command.
        /// </summary>
        /// <param name="groupNumber">Defines the set of columns to include in the DbCommand object</param>
        /// <returns>String containing the complete update SQL.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string updateString = base.GetUpdateColumnsForGroup(groupNumber);
            // The comma is added only after a non-empty base list, so the joined SET clause stays
            // valid.
            if (updateString != null && updateString.Length > 0) { updateString += ", "; };
            switch (groupNumber)
            {
                case DefaultGroupNumber:
                    // Seventeen positional markers in the same order as the update parameters;
                    // reordering either side alone binds values to the wrong columns.
                    updateString += "\"TrxIsPrepay\" = ?, \"TrxIsReadOnly\" = ?, \"Memo\" = ?, \"TrxName\" = ?, \"TrxAddress1\" = ?, \"TrxAddress2\" = ?, \"TrxCity\" = ?, \"TrxState\" = ?, \"TrxZIP\" = ?, \"TrxCountry\" = ?, \"PayCustOrRecVend\" = ?, \"CustVendRecNumber\" = ?, \"ElectronicPayment\" = ?, \"DateSent\" = ?, \"ElectronicID\" = ?, \"AccountDescription\" = ?, \"TotalInvoicePaid\" = ?";
                    break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), this.GetType().Name));
            }

            return updateString;
        }
        #endregion
    }
}
