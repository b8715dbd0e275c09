using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Microsoft.VisualBasic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// The database logic layer handles all data access for the PRDefaults DHO, converting
    /// back and forth between database related types (like dbnull and strings), to simpler
    /// types, and the data details are hidden from the layers above.
    /// </summary>
    /// <remarks>
    /// This DLO is a singleton class.  Only a single object of this class
    /// can exist at one time when the program is running.  Multuple instances of this
    /// class are not allowed.
    /// </remarks>
    public class PRDefaultsDLO : ZenvatoDLO
    {

        #region Access table and columns

        /// <summary>
        /// The name of the database table that holds the PRDefaults record.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "General_PR";
            }
        }

        /// <summary>
        /// Implements method to return the column names that will be checked for
        /// staleness
        /// </summary>
        /// <returns>Column name to check for staleness</returns>
        public override string RevisionColumnNames
        {
            get
            {
                return "LastUpdateCounter";
            }
        }

        #endregion //Query related

        #region Class Specific Where Filter

        /// <summary>
        /// The filter restricting the records to the payroll module
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                // Module 3 marks the payroll row in the shared defaults table.
                return ("AcctgModule = 3");
            }
        }
        #endregion Class Specific Where Filter

        #region Create and Delete Methods

        /// <summary>
        /// Returns an empty PRDefaults.
        /// </summary>
        /// <returns>Empty PRDefaults DHO, cannot return null</returns>
        public override EntityDHO CreateDHO()
        {
            return new PRDefaultsDHO();
        }
        #endregion Create and Delete Methods

        #region Overriden Functions

        /// <summary>
        /// Gets the column name that corresponds to a custom enum.
        /// </summary>
        /// <param name="value">The enum value whose column name is to be determined</param>
        /// <returns>
        /// A <see cref="string"/> containing the column name for the specified enum
        /// value if a column name exists, or null otherwise.       
        /// </returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;

            // Properties without a single matching column, such as the array fields, return null.
            switch ((PropertyEnums.PRDefaultsProperty)value)
            {
                case PropertyEnums.PRDefaultsProperty.AccountingModule:
                    columnName = "AcctgModule";
                    break;

                case PropertyEnums.PRDefaultsProperty.CashAccount:
                    columnName = "CashAcnt";
                    break;

                case PropertyEnums.PRDefaultsProperty.Guid:
                    columnName = "GUID";
                    break;

                case PropertyEnums.PRDefaultsProperty.NameOrder:
                    columnName = "NameOrder";
                    break;

                case PropertyEnums.PRDefaultsProperty.NextCheck:
                    columnName = "NextCheck";
                    break;

                case PropertyEnums.PRDefaultsProperty.PRWizBookmark:
                    columnName = "PRWizBookmark";
                    break;

                case PropertyEnums.PRDefaultsProperty.PRWizHighBookmark:
                    columnName = "PRWizHighBookmark";
                    break;

                case PropertyEnums.PRDefaultsProperty.ReclassificationRequired:
                    columnName = "ReclassificationReq";
                    break;

                case PropertyEnums.PRDefaultsProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
            }

            return (columnName);
        }

        /// <summary>
        /// Gets the name of the database column associated with a given property.
        /// </summary>
        /// <param name="propertyName">The name of the property whose column is to be found</param>
        /// <returns>
        /// A <see cref="string"/> containing the database column name, or null if no 
        /// associated column is found.
        /// </returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "AccountingModule":
                    return ("AcctgModule");

                case "CashAccount":
                    return ("CashAcnt");

                case "Guid":
                    return ("GUID");

                case "NameOrder":
                    return ("NameOrder");

                case "NextCheck":
                    return ("NextCheck");

                case "PRWizBookmark":
                    return ("PRWizBookmark");

                case "PRWizHighBookmark":
                    return ("PRWizHighBookmark");

                case "ReclassificationRequired":
                    return ("ReclassificationReq");

                case "Revision":
                    return ("LastUpdateCounter");

            }
            return (null);
        }



        /// <summary>
        /// Model the ending of the where clause used in loadCollection
        /// </summary>
        /// <param name="command">The command to operate on</param>
        /// <param name="parameterName"></param>
        /// <param name="sortOrder">The sort order starting on</param>
        /// <param name="dho">The data handling object, used to generate strings based on the sort</param>
        /// <returns>The parameter that was added onto the end of the from statement</returns>
        /// <exception cref="InvalidCastException">Thrown for unknown property types</exception>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            PRDefaultsDHO selfDHO = (PRDefaultsDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();
            // Only the listed scalar properties can be sorted on; arrays such as the deduction
            // order and descriptions have no case and fall to the exception.
            switch ((PropertyEnums.PRDefaultsProperty)sortOrder.Property)
            {
                case PropertyEnums.PRDefaultsProperty.AccountingModule:
                    parameter.Value = selfDHO.AccountingModule;
                    parameter.DbType = DbType.UInt16;
                    break;

                case PropertyEnums.PRDefaultsProperty.CashAccount:
                    parameter.Value = selfDHO.CashAccount;
                    parameter.DbType = DbType.UInt32;
                    break;

                case PropertyEnums.PRDefaultsProperty.Guid:
                    parameter.Value = selfDHO.Guid.ToByteArray();
                    // The GUID is sent as a 16 byte value.
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;

                case PropertyEnums.PRDefaultsProperty.NameOrder:
                    parameter.Value = selfDHO.NameOrder;
                    parameter.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PRDefaultsProperty.NextCheck:
                    parameter.Value = selfDHO.NextCheck;
                    parameter.DbType = DbType.String;
                    // The check number is held as text of up to 20 characters, not as a number.
                    parameter.Size = 20;
                    break;

                case PropertyEnums.PRDefaultsProperty.PRWizBookmark:
                    parameter.Value = selfDHO.PRWizBookmark;
                    parameter.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PRDefaultsProperty.PRWizHighBookmark:
                    parameter.Value = selfDHO.PRWizHighBookmark;
                    parameter.DbType = DbType.Int32;
                    break;

                case PropertyEnums.PRDefaultsProperty.ReclassificationRequired:
                    parameter.Value = selfDHO.ReclassificationRequired;
                    parameter.DbType = DbType.Byte;
                    break;

                case PropertyEnums.PRDefaultsProperty.Revision:
                    parameter.Value = selfDHO.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;

                default:
                    throw new System.InvalidCastException("Unknown property given.");
            }
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return (parameter);
        }

        /// <summary>
        /// Deletes one or more keys from the database
        /// </summary>
        /// <param name="keyCollection">The keys to remove</param>
        /// <param name="dbOperation">The database operation context</param>
        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            // Cannot delete a PRDefaults
            throw new System.InvalidOperationException("You cannot delete a PRDefaults!");
        }

        /// <summary>
        /// Overwritten to ensure that PRDefaults only load 1 record.
        /// </summary>
        /// <param name="keys">The keys to load</param>
        /// <param name="dbOperation">The database operation context</param>
        /// <param name="order">The order to load in</param>
        /// <returns>ZenvatoData objects that were found</returns>
        protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
        {
            // PRDefaults can NEVER be loaded in a collection!
            if (1 < keys.Count)
            {
                // Loading more than one key is refused because only one row matches the module
                // filter; zero or one key falls through to the base load.
                throw new InvalidOperationException("PRDefaults cannot be used in a collection");
            }
            return (base.LoadRangeInternal(keys, dbOperation, order));
        }


        /// <summary>
        /// Implemenation of method to start the where clause of a sql
        /// statement with the class specific filter.
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <param name="keyInfo"></param>
        protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
        {
            // Every query starts from the payroll module filter, so a keyed load still returns
            // only the single payroll row.
            sqlCmd.AppendFormat(" WHERE {0}", WhereFilter);
        }

        /// <summary>
        /// Protected method to handle adding in a key into the where
        /// clause of a sql statement (the sort of joins used for an IN clause)
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <param name="isReusingCmd"></param>
        /// <param name="keyInfo"></param>
        /// <param name="command"></param>
        /// <param name="isFirstKey"></param>
        protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo, 
            IDbCommand command, ref bool isFirstKey)
        {
            // Only one payroll defaults row exists, so no key condition is appended; the row is
            // selected by the module filter alone, and clearing isFirstKey keeps the base logic
            // from treating a later key as the first one.
            isFirstKey = false;   // Can only be one PRDefaults record!
        }

        /// <summary>
        /// Protected method to handle adding onto the end of a sql statement
        /// that deals with the where clause.
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <param name="key"></param>
        protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
        {
            // No key - make sure we don't add junk!
        }
        
        /// <summary>
        /// Implemenation of method to return what the key columns are
        /// for this ACCESS query based on the type of KeyInfo given.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyToReturn = null;
            // A UInt16 key looks up the row by module number and a Guid key by its GUID column;
            // any other key type is logged and rejected.
            if (key is KeyInfo<UInt16>)
            {
                keyToReturn = new string[] { 
                    "AcctgModule"
                    };
            }
            else if (key is KeyInfo<System.Guid>)
            {
                keyToReturn = new string[] { 
                    "GUID"
                    };
            }
            else
            {
                Log.Error(LogFile.LogCategory.DataLayer, "Bad key type given for PRDefaults");
                throw new ArgumentException("Unknown key type", "key");
            }
            return keyToReturn;
        }

        /// <summary>
        /// This function fills the data record from a query
        /// into a DHO
        /// </summary>
        /// <param name="groupNumber">Determines which set of columns to load</param>
        /// <param name="record">The record that was found from the query</param>
        /// <param name="baseDHO">The DHO to fill with data</param>
        /// <param name="currentColumn">Current column working with</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn past them, so
            // the offsets below start after whatever SelectFieldsForGroup in the base returned.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            PRDefaultsDHO workDHO = (PRDefaultsDHO)baseDHO;
            // Figure out which fields to load based on the group number we are
            // currently processing.
            if (groupNumber == 0)
            {
                // Each read advances currentColumn by one; the loop bounds of 5, 10, 81 and 10
                // must match the column counts in SelectFieldsForGroup or every later field is
                // read from the wrong column.
                workDHO.AccountingModule = GetUInt16(record, currentColumn++);
                workDHO.CashAccount = Convert.ToUInt32(GetUInt32(record, currentColumn++));
                for (int i = 0; i < 5; ++i)
                {
                    workDHO.CustomFields[i].Label = GetString(record, currentColumn++);
                    workDHO.CustomFields[i].Enabled = GetBooleanByte(record, currentColumn++);
                }
                for (int i = 0; i < 10; ++i)
                {
                    workDHO.EmployeeStatusDescriptions[i] = GetString(record, currentColumn++);
                }
                workDHO.Guid = GetGuid(record, currentColumn++);
                workDHO.NameOrder = GetInt32(record, currentColumn++);
                workDHO.NextCheck = GetString(record, currentColumn++);
                for (int i = 0; i < 81; ++i)
                {
                    workDHO.PRDeductAddOrder[i] = GetInt16(record, currentColumn++);
                }
                workDHO.PRWizBookmark = GetInt32(record, currentColumn++);
                workDHO.PRWizHighBookmark = GetInt32(record, currentColumn++);
                workDHO.ReclassificationRequired = GetBooleanByte(record, currentColumn++);
                for (int i = 0; i < 10; ++i)
                {
                    workDHO.ReviewRatingDescriptions[i] = GetString(record, currentColumn++);
                }
                // The revision read here is the value later sent with the update, where the SQL
                // adds one to it.
                workDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                // Marking the record unchanged after filling keeps the loaded values from being
                // treated as user edits.
                workDHO.IsUnchanged = true;
                return;
            }
            // Only group 0 exists for this record; any other group number is an error.
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }

        /// <summary>
        /// This method returns the columns in part of the select SQL to search
        /// for the data.
        /// </summary>
        /// <param name="groupNumber">Determines which set of columns to return
        /// </param>
        /// <returns>columnString, string of columns - cannot return an empty string</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string columnString = base.SelectFieldsForGroup(groupNumber);
            if ((null != columnString) && (0 != columnString.Length))
            {
                columnString += ", ";
            }
            if (groupNumber == 0)
            {
                // The reader in FillDHOFromReader consumes columns strictly by position, so this
                // list must keep the same order and counts: 2, then 5 name and enabled pairs, 10
                // status descriptions, 3, 81 deduction slots, 3, 10 rating descriptions and the
                // counter last.
                columnString += "\"AcctgModule\", \"CashAcnt\", " +
                                "\"CustomFieldName1\", \"CustomFieldEnabled1\", " +
                                "\"CustomFieldName2\", \"CustomFieldEnabled2\", " +
                                "\"CustomFieldName3\", \"CustomFieldEnabled3\", " +
                                "\"CustomFieldName4\", \"CustomFieldEnabled4\", " +
                                "\"CustomFieldName5\", \"CustomFieldEnabled5\", " +
                                "\"EmployeeStatusDesc0\", \"EmployeeStatusDesc1\", \"EmployeeStatusDesc2\", \"EmployeeStatusDesc3\", \"EmployeeStatusDesc4\", \"EmployeeStatusDesc5\", \"EmployeeStatusDesc6\", \"EmployeeStatusDesc7\", \"EmployeeStatusDesc8\", \"EmployeeStatusDesc9\", " +
                                "\"GUID\", " +
                                "\"NameOrder\", \"NextCheck\", " +
                                "\"PRDeductAddOrder0\", \"PRDeductAddOrder1\", \"PRDeductAddOrder2\", \"PRDeductAddOrder3\", \"PRDeductAddOrder4\", \"PRDeductAddOrder5\", \"PRDeductAddOrder6\", \"PRDeductAddOrder7\", \"PRDeductAddOrder8\", \"PRDeductAddOrder9\", \"PRDeductAddOrder10\", \"PRDeductAddOrder11\", \"PRDeductAddOrder12\", \"PRDeductAddOrder13\", \"PRDeductAddOrder14\", \"PRDeductAddOrder15\", \"PRDeductAddOrder16\", \"PRDeductAddOrder17\", \"PRDeductAddOrder18\", \"PRDeductAddOrder19\", \"PRDeductAddOrder20\", \"PRDeductAddOrder21\", \"PRDeductAddOrder22\", \"PRDeductAddOrder23\", \"PRDeductAddOrder24\", \"PRDeductAddOrder25\", \"PRDeductAddOrder26\", \"PRDeductAddOrder27\", \"PRDeductAddOrder28\", \"PRDeductAddOrder29\", \"PRDeductAddOrder30\", \"PRDeductAddOrder31\", \"PRDeductAddOrder32\", \"PRDeductAddOrder33\", \"PRDeductAddOrder34\", \"PRDeductAddOrder35\", \"PRDeductAddOrder36\", \"PRDeductAddOrder37\", \"PRDeductAddOrder38\", \"PRDeductAddOrder39\", \"PRDeductAddOrder40\", \"PRDeductAddOrder41\", \"PRDeductAddOrder42\", \"PRDeductAddOrder43\", \"PRDeductAddOrder44\", \"PRDeductAddOrder45\", \"PRDeductAddOrder46\", \"PRDeductAddOrder47\", \"PRDeductAddOrder48\", \"PRDeductAddOrder49\", \"PRDeductAddOrder50\", \"PRDeductAddOrder51\", \"PRDeductAddOrder52\", \"PRDeductAddOrder53\", \"PRDeductAddOrder54\", \"PRDeductAddOrder55\", \"PRDeductAddOrder56\", \"PRDeductAddOrder57\", \"PRDeductAddOrder58\", \"PRDeductAddOrder59\", \"PRDeductAddOrder60\", \"PRDeductAddOrder61\", \"PRDeductAddOrder62\", \"PRDeductAddOrder63\", \"PRDeductAddOrder64\", \"PRDeductAddOrder65\", \"PRDeductAddOrder66\", \"PRDeductAddOrder67\", \"PRDeductAddOrder68\", \"PRDeductAddOrder69\", \"PRDeductAddOrder70\", \"PRDeductAddOrder71\", \"PRDeductAddOrder72\", \"PRDeductAddOrder73\", \"PRDeductAddOrder74\", \"PRDeductAddOrder75\", \"PRDeductAddOrder76\", \"PRDeductAddOrder77\", \"PRDeductAddOrder78\", \"PRDeductAddOrder79\", \"PRDeductAddOrder80\", " +
                                "\"PRWizBookmark\", \"PRWizHighBookmark\", \"ReclassificationReq\", \"ReviewRatingDesc0\", \"ReviewRatingDesc1\", \"ReviewRatingDesc2\", \"ReviewRatingDesc3\", \"ReviewRatingDesc4\", \"ReviewRatingDesc5\", \"ReviewRatingDesc6\", \"ReviewRatingDesc7\", \"ReviewRatingDesc8\", \"ReviewRatingDesc9\", " +
                                "\"LastUpdateCounter\"";
                return columnString;
            }
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }

        /// <summary>
        /// Implemenation of method to add command for handling
        /// parameters for queries since Access is different on use
        /// of parameters
        /// </summary>
        /// <param name="baseDHO"></param>
        /// <param name="command"></param>
        /// <param name="dbOperation"></param>
        /// <param name="isReusingCmd"></param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
            DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Call upward for base parameters
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            // Add in the parameters
            IDbDataParameter parameter;
            PRDefaultsDHO workDHO = (PRDefaultsDHO)baseDHO;
            // As with the update, the order of parameters here has to follow the column order the
            // base insert statement expects, since markers are positional.
            parameter = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, workDHO.AccountingModule);
            parameter = AddGuidParameter(command, isReusingCmd, ":GUID", workDHO.Guid);
            // The insert writes the counter already advanced: a record loaded at revision 4 is
            // stored with 5, matching what the update clause does in SQL with "?+1".
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, workDHO.MyRevision.RevisionNumber + 1);
            parameter = AddParameter(command, isReusingCmd, ":CashAcnt", DbType.UInt32, workDHO.CashAccount);
            parameter = AddParameter(command, isReusingCmd, ":NextCheck", DbType.String, workDHO.NextCheck);
            // Names are numbered from 1 while the CustomFields array is indexed from 0, so field i
            // is stored at index i - 1.
            for (int i = 1; i <= 5; ++i)
            {
                parameter = AddParameter(command, isReusingCmd, string.Format(":CustomFieldName{0}", i), DbType.String, workDHO.CustomFields[i - 1].Label);
                parameter = AddParameter(command, isReusingCmd, string.Format(":CustomFieldEnabled{0}", i), DbType.Byte, workDHO.CustomFields[i - 1].Enabled);
            }
            parameter = AddParameter(command, isReusingCmd, ":NameOrder", DbType.Int32, workDHO.NameOrder);
            parameter = AddParameter(command, isReusingCmd, ":PRWizHighBookmark", DbType.Int32, workDHO.PRWizHighBookmark);
            parameter = AddParameter(command, isReusingCmd, ":PRWizBookmark", DbType.Int32, workDHO.PRWizBookmark);
            for (int i = 0; i <= 80; ++i)
            {
                parameter = AddParameter(command, isReusingCmd, string.Format(":PRDeductAddOrder{0}", i), DbType.Int16, workDHO.PRDeductAddOrder[i]);
            }
            parameter = AddParameter(command, isReusingCmd, ":ReclassificationReq", DbType.Byte, workDHO.ReclassificationRequired);
            for (int i = 0; i <= 9; ++i)
            {
                parameter = AddParameter(command, isReusingCmd, string.Format(":EmployeeStatusDesc{0}", i), DbType.String, workDHO.EmployeeStatusDescriptions[i]);
            }
            for (int i = 0; i <= 9; ++i)
            {
                parameter = AddParameter(command, isReusingCmd, string.Format(":ReviewRatingDesc{0}", i), DbType.String, workDHO.ReviewRatingDescriptions[i]);
            }
       }

        /// <summary>
        /// Implemenation of method to add command for handling
        /// parameters for queries since Access is different on use
        /// of parameters
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <param name="baseDHO"></param>
        /// <param name="command"></param>
        /// <param name="dbOperation"></param>
        /// <param name="isReusingCmd"></param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
            EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Call upward for base parameters
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            // Add in the parameters
            IDbDataParameter parameter;
            PRDefaultsDHO workDHO = (PRDefaultsDHO)baseDHO;

            // Figure out which fields to save based on the group number we are
            // currently processing.
            if (groupNumber == 0)
            {
                // The parameters are positional "?" markers, so they must be added in exactly the
                // order of the column list built in GetUpdateColumnsForGroup; reordering either
                // side without the other silently writes values into the wrong columns.
                parameter = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, workDHO.AccountingModule);
                parameter = AddGuidParameter(command, isReusingCmd, ":GUID", workDHO.Guid);
                // The update sends the unincremented revision because the SET clause adds one
                // itself ("LastUpdateCounter" = ?+1); adding one here as well would skip a
                // revision, so a record loaded at 4 would be saved as 6.
                parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, workDHO.MyRevision.RevisionNumber);
                parameter = AddParameter(command, isReusingCmd, ":CashAcnt", DbType.UInt32, workDHO.CashAccount);
                parameter = AddParameter(command, isReusingCmd, ":NextCheck", DbType.String, workDHO.NextCheck);
                // Column names run 1 to 5 while CustomFields is indexed 0 to 4.
                for (int i = 1; i <= 5; ++i)
                {
                    parameter = AddParameter(command, isReusingCmd, string.Format(":CustomFieldName{0}", i), DbType.String, workDHO.CustomFields[i - 1].Label);
                    parameter = AddParameter(command, isReusingCmd, string.Format(":CustomFieldEnabled{0}", i), DbType.Byte, workDHO.CustomFields[i - 1].Enabled);
                }
                parameter = AddParameter(command, isReusingCmd, ":NameOrder", DbType.Int32, workDHO.NameOrder);
                parameter = AddParameter(command, isReusingCmd, ":PRWizHighBookmark", DbType.Int32, workDHO.PRWizHighBookmark);
                parameter = AddParameter(command, isReusingCmd, ":PRWizBookmark", DbType.Int32, workDHO.PRWizBookmark);
                for (int i = 0; i <= 80; ++i)
                {
                    parameter = AddParameter(command, isReusingCmd, string.Format(":PRDeductAddOrder{0}", i), DbType.Int16, workDHO.PRDeductAddOrder[i]);
                }
                parameter = AddParameter(command, isReusingCmd, ":ReclassificationReq", DbType.Byte, workDHO.ReclassificationRequired);
                for (int i = 0; i <= 9; ++i)
                {
                    parameter = AddParameter(command, isReusingCmd, string.Format(":EmployeeStatusDesc{0}", i), DbType.String, workDHO.EmployeeStatusDescriptions[i]);
                }
                for (int i = 0; i <= 9; ++i)
                {
                    parameter = AddParameter(command, isReusingCmd, string.Format(":ReviewRatingDesc{0}", i), DbType.String, workDHO.ReviewRatingDescriptions[i]);
                }
                return;
            }
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }

        /// <summary>
        /// Implemenation of method to return the columns to update for a group
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <returns></returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string returnColumns = base.GetUpdateColumnsForGroup(groupNumber);
            if ((null != returnColumns) && (0 != returnColumns.Length))
            {
                returnColumns += ", ";
            }
            // Figure out which fields to save based on the group number we are
            // currently processing.
            if (groupNumber == 0)
            {
                // This text must list columns in the same order as
                // AddUpdateCommandParametersForDHO adds its parameters: 5 fixed columns, 5 name
                // and enabled pairs, 3 more, 81 deduction slots, 1 flag, then 10 and 10
                // descriptions, 120 markers in all.
                returnColumns += "\"AcctgModule\" = ?, " +
                                 "\"GUID\" = ?, " +
                                 "\"LastUpdateCounter\" = ?+1, " +
                                 "\"CashAcnt\" = ?, " +
                                 "\"NextCheck\" = ?, " +
                                 "\"CustomFieldName1\" = ?, \"CustomFieldEnabled1\" = ?, " +
                                 "\"CustomFieldName2\" = ?, \"CustomFieldEnabled2\" = ?, " +
                                 "\"CustomFieldName3\" = ?, \"CustomFieldEnabled3\" = ?, " +
                                 "\"CustomFieldName4\" = ?, \"CustomFieldEnabled4\" = ?, " +
                                 "\"CustomFieldName5\" = ?, \"CustomFieldEnabled5\" = ?, " +
                                 "\"NameOrder\" = ?, " +
                                 "\"PRWizHighBookmark\" = ?, \"PRWizBookmark\" = ?, " +
                                 "\"PRDeductAddOrder0\" = ?, \"PRDeductAddOrder1\" = ?, \"PRDeductAddOrder2\" = ?, \"PRDeductAddOrder3\" = ?, \"PRDeductAddOrder4\" = ?, \"PRDeductAddOrder5\" = ?, \"PRDeductAddOrder6\" = ?, \"PRDeductAddOrder7\" = ?, \"PRDeductAddOrder8\" = ?, \"PRDeductAddOrder9\" = ?, \"PRDeductAddOrder10\" = ?, \"PRDeductAddOrder11\" = ?, \"PRDeductAddOrder12\" = ?, \"PRDeductAddOrder13\" = ?, \"PRDeductAddOrder14\" = ?, \"PRDeductAddOrder15\" = ?, \"PRDeductAddOrder16\" = ?, \"PRDeductAddOrder17\" = ?, \"PRDeductAddOrder18\" = ?, \"PRDeductAddOrder19\" = ?, \"PRDeductAddOrder20\" = ?, \"PRDeductAddOrder21\" = ?, \"PRDeductAddOrder22\" = ?, \"PRDeductAddOrder23\" = ?, \"PRDeductAddOrder24\" = ?, \"PRDeductAddOrder25\" = ?, \"PRDeductAddOrder26\" = ?, \"PRDeductAddOrder27\" = ?, \"PRDeductAddOrder28\" = ?, \"PRDeductAddOrder29\" = ?, \"PRDeductAddOrder30\" = ?, \"PRDeductAddOrder31\" = ?, \"PRDeductAddOrder32\" = ?, \"PRDeductAddOrder33\" = ?, \"PRDeductAddOrder34\" = ?, \"PRDeductAddOrder35\" = ?, \"PRDeductAddOrder36\" = ?, \"PRDeductAddOrder37\" = ?, \"PRDeductAddOrder38\" = ?, \"PRDeductAddOrder39\" = ?, \"PRDeductAddOrder40\" = ?, \"PRDeductAddOrder41\" = ?, \"PRDeductAddOrder42\" = ?, \"PRDeductAddOrder43\" = ?, \"PRDeductAddOrder44\" = ?, \"PRDeductAddOrder45\" = ?, \"PRDeductAddOrder46\" = ?, \"PRDeductAddOrder47\" = ?, \"PRDeductAddOrder48\" = ?, \"PRDeductAddOrder49\" = ?, \"PRDeductAddOrder50\" = ?, \"PRDeductAddOrder51\" = ?, \"PRDeductAddOrder52\" = ?, \"PRDeductAddOrder53\" = ?, \"PRDeductAddOrder54\" = ?, \"PRDeductAddOrder55\" = ?, \"PRDeductAddOrder56\" = ?, \"PRDeductAddOrder57\" = ?, \"PRDeductAddOrder58\" = ?, \"PRDeductAddOrder59\" = ?, \"PRDeductAddOrder60\" = ?, \"PRDeductAddOrder61\" = ?, \"PRDeductAddOrder62\" = ?, \"PRDeductAddOrder63\" = ?, \"PRDeductAddOrder64\" = ?, \"PRDeductAddOrder65\" = ?, \"PRDeductAddOrder66\" = ?, \"PRDeductAddOrder67\" = ?, \"PRDeductAddOrder68\" = ?, \"PRDeductAddOrder69\" = ?, \"PRDeductAddOrder70\" = ?, \"PRDeductAddOrder71\" = ?, \"PRDeductAddOrder72\" = ?, \"PRDeductAddOrder73\" = ?, \"PRDeductAddOrder74\" = ?, \"PRDeductAddOrder75\" = ?, \"PRDeductAddOrder76\" = ?, \"PRDeductAddOrder77\" = ?, \"PRDeductAddOrder78\" = ?, \"PRDeductAddOrder79\" = ?, \"PRDeductAddOrder80\" = ?, " +
                                 "\"ReclassificationReq\" = ?, " +
                                 "\"EmployeeStatusDesc0\" = ?, \"EmployeeStatusDesc1\" = ?, \"EmployeeStatusDesc2\" = ?, \"EmployeeStatusDesc3\" = ?, \"EmployeeStatusDesc4\" = ?, \"EmployeeStatusDesc5\" = ?, \"EmployeeStatusDesc6\" = ?, \"EmployeeStatusDesc7\" = ?, \"EmployeeStatusDesc8\" = ?, \"EmployeeStatusDesc9\" = ?, " +
                                 "\"ReviewRatingDesc0\" = ?, \"ReviewRatingDesc1\" = ?, \"ReviewRatingDesc2\" = ?, \"ReviewRatingDesc3\" = ?, \"ReviewRatingDesc4\" = ?, \"ReviewRatingDesc5\" = ?, \"ReviewRatingDesc6\" = ?, \"ReviewRatingDesc7\" = ?, \"ReviewRatingDesc8\" = ?, \"ReviewRatingDesc9\" = ?";
                return returnColumns;
            }
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }

        /// <summary>
        /// Create the 'where' clause from the user defined query.  The query is initialized already.
        /// </summary>
        /// <returns>The WHERE clause parsed out of the user defined query, or defaults to the WHERE clause provided for the DHO</returns>
        protected override string GetWhereClause()
        {
            string tmpWhereClause = base.GetWhereClause();
            // This repeats the WhereFilter value; the two must be kept equal.
            string whereFilter = "AcctgModule = 3";

            // With no user query, the module filter alone becomes the clause; otherwise both are
            // wrapped in parentheses so an OR in the user query cannot escape the filter.
            if (tmpWhereClause == null || tmpWhereClause.Length == 0)
            {
                tmpWhereClause = whereFilter;
            }
            else
            {
                tmpWhereClause = string.Format("({0}) AND ({1})", tmpWhereClause, whereFilter);
            }

            return tmpWhereClause;
        }

        #endregion //Overriden Functions

        #region Singleton Pattern for PRDefaultsDLO to keep one data handling for each DHO


        /// <summary>
        /// The one and only instance of the PRDefaultsDLO.  Any access to this class goes through here.
        /// </summary>
        public static PRDefaultsDLO Instance
        {
            get
            {
                // Add in a multithread lock because the app server allows multthreads!
                if (null == s_DLO)
                {
                    lock (s_syncRoot)
                    {
                        if (null == s_DLO)
                        {
                            s_DLO = new PRDefaultsDLO();
                        }
                    }
                }
                return (s_DLO);
            }
        }

        /// <summary>
        /// Object used for thread locking.
        /// </summary>
        static private object s_syncRoot = new Object();
        
        /// <summary>
        /// Private singleton member. 
        /// </summary>
        private static volatile PRDefaultsDLO s_DLO;

        /// <summary>
        /// Protected constructor. 
        /// </summary>
        protected PRDefaultsDLO()
        {
        } 

        #endregion Singleton Pattern for PRDefaultsDLO to keep one data handling for each DHO

    } // end of PRDefaultsDLO class

} // end of namespace Sage.ZenvaTo.DataAccess
