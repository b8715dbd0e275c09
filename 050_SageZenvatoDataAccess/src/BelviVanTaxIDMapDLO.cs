/*
 * Maps rows of the BelviVanTaxIDMap table (RecordNumber, BelviVanTaxID, SalesTaxID, IsTaxCode) to
 * and from BelviVanTaxIDMapDHO objects, supplying the table name, keys, SQL fragments and command
 * parameters to the ZenvatoDLO base through overrides. Column lists and the values bound for them
 * have to stay in step: SelectFieldsForGroup with FillDHOFromReader, and GetUpdateColumnsForGroup
 * with AddUpdateCommandParametersForDHO followed by AddUpdateWhereParametersForDHO. An insert
 * binds RecordNumber as an output parameter, and PostExecuteCommand copies it into the DHO
 * afterwards. FillDHOFromReader, SelectFieldsForGroup, GetUpdateColumnsForGroup and
 * AddUpdateCommandParametersForDHO throw ApplicationException for any group other than 0.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
 using Sage.DALRONO.RALNONO.Framework.DataTypes;
 using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data access object for the BelviVanTaxIDMap table, keyed by the RecordNumber column and
    /// reached through the Instance singleton.
    /// </summary>
    public class BelviVanTaxIDMapDLO : ZenvatoDLO
    {
        /// <summary>
        /// Lazily created single instance, marked volatile so that a thread which sees it non-null
        /// in the unlocked first check of Instance also sees a fully constructed object.
        /// </summary>
        static volatile BelviVanTaxIDMapDLO s_DLO;
        
        /// <summary>
        /// Protected, so outside code gets the object from the Instance property and cannot
        /// construct it directly.
        /// </summary>
        protected BelviVanTaxIDMapDLO()
        {
        }
        
        public override string TableName
        { 
            get 
            {
                return "BelviVanTaxIDMap"; 
            }
        }

        public override string PrimaryKeyColumnNames
        { 
            get 
            {
                // RecordNumber alone is the primary key; the BelviVanTaxID and IsTaxCode pair is a
                // second lookup key, accepted only by LookupKeyColumnNames.
                return "RecordNumber"; 
            }
        }

        public override EntityDHO CreateDHO()
        {
            return new BelviVanTaxIDMapDHO();
        }

        /// <summary>
        /// Reads the key from column 0 as an int, so the reader passed in must have RecordNumber as
        /// its first column.
        /// </summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            int recordNumber = GetInt32(reader, 0);
            return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(recordNumber);
        }
        
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any enum value not matched below, so the caller gets null rather than
            // an exception.
            string columnName = null;
            
            switch ((PropertyEnums.BelviVanTaxIDMapProperty)value)
            {
                case PropertyEnums.BelviVanTaxIDMapProperty.RecordNumber: columnName = "RecordNumber"; break;
                case PropertyEnums.BelviVanTaxIDMapProperty.BelviVanTaxID: columnName = "BelviVanTaxID"; break;
                case PropertyEnums.BelviVanTaxIDMapProperty.SalesTaxID: columnName = "SalesTaxID"; break;
                case PropertyEnums.BelviVanTaxIDMapProperty.IsTaxCode: columnName = "IsTaxCode"; break;
            }
            
            return columnName;
        }
        
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            
            // The match is exact and case-sensitive; for example "recordNumber" matches no case
            // and returns null.
            switch (propertyName)
            {
                case "RecordNumber": columnName = "RecordNumber"; break;
                case "BelviVanTaxID": columnName = "BelviVanTaxID"; break;
                case "SalesTaxID": columnName = "SalesTaxID"; break;
                case "IsTaxCode": columnName = "IsTaxCode"; break;
            }
            
            return columnName;
        }

        /// <summary>
        /// Creates one parameter that holds the current value of the property chosen by
        /// sortOrder.Property, gives it the database type of that column, names it and adds it to
        /// the command; the parameter it returns is the one just added.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            BelviVanTaxIDMapDHO theDHO = (BelviVanTaxIDMapDHO) dho;
            IDbDataParameter param = command.CreateParameter();
            
            switch ((PropertyEnums.BelviVanTaxIDMapProperty) sortOrder.Property)
            {
                case PropertyEnums.BelviVanTaxIDMapProperty.RecordNumber:
                    param.Value = theDHO.RecordNumber;
                    param.DbType = System.Data.DbType.Int32;
                    break;
                
                
                case PropertyEnums.BelviVanTaxIDMapProperty.BelviVanTaxID:
                    param.Value = theDHO.BelviVanTaxID.ToByteArray();
                    // The Guid columns are bound as Binary with a size of 16, which matches the 16
                    // bytes of a Guid.
                    param.DbType = System.Data.DbType.Binary;
                    param.Size = 16;
                    break;
                
                
                case PropertyEnums.BelviVanTaxIDMapProperty.SalesTaxID:
                    param.Value = theDHO.SalesTaxID.ToByteArray();
                    param.DbType = System.Data.DbType.Binary;
                    param.Size = 16;
                    break;
                
                
                // IsTaxCode is bound as DbType.Byte, the same type the insert and update
                // parameters use for this column.
                case PropertyEnums.BelviVanTaxIDMapProperty.IsTaxCode:
                    param.Value = theDHO.IsTaxCode;
                    param.DbType = System.Data.DbType.Byte;
                    break;
                
                
                // Reached for any property outside the four mapped here; the exception is thrown
                // before the parameter is named or added, so the command is left unchanged.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            
            // The name is set and the parameter added only after a property matched in the switch
            // above.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            
            return param;
        }
        
        /// <summary>
        /// A Guid plus Boolean key looks up by BelviVanTaxID and IsTaxCode, and an int key looks up
        /// by RecordNumber; any other key type is logged and rejected.
        /// </summary>
        protected override string[] LookupKeyColumnNames(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key)
        {
            string[] columnNames;
            
            if (key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid,Boolean>)
            {
                columnNames = new string[2];
                columnNames[0] = "BelviVanTaxID";
                columnNames[1] = "IsTaxCode";
            }
            else if (key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>)
            {
                columnNames = new string[1];
                columnNames[0] = "RecordNumber";
            }
            else 
            {
                Log.Error(LogFile.LogCategory.DataAccess,
                    "Bad key type given for BelviVanTaxIDMap");
                // The error is logged before the throw, so the log keeps it even when a caller
                // catches the exception.
                throw new ArgumentException("Unknown key type", "key");
            }
            
            return columnNames;
        }
        
        /// <summary>
        /// Builds a composite key from the current row when a Guid plus Boolean key is asked for;
        /// every other key type, KeyInfo&lt;int&gt; included, is read by the base implementation.
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase GetKeyFromReader(IDataRecord reader, Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfoType)
        {
            Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key = null;
            
            // A composite key is read from columns 0 and 1, so the selected columns must be
            // BelviVanTaxID and then IsTaxCode.
            if (keyInfoType is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid,Boolean>)
            {
                Guid belviVanTaxID = GetGuid(reader, 0);
                bool isTaxCode = GetBooleanByte(reader, 1);
                
                key = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid,Boolean>(belviVanTaxID,isTaxCode);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }
        
        /// <summary>
        /// After a group 0 insert of a newly added DHO, copies the RecordNumber that the database
        /// assigned out of the output parameter and into the DHO, so later updates, whose WHERE
        /// clause tests RecordNumber, reach the new row.
        /// </summary>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation,
            EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == EntityDLO.DbOperationType.Insert && groupNumber == 0)
            {
                BelviVanTaxIDMapDHO theDHO = (BelviVanTaxIDMapDHO) dho;
                if (theDHO.IsAdded)
                {
                    // Index 0 is taken to be the :RecordNumber output parameter, which holds only
                    // while the base insert step adds no parameters ahead of it; an entry that is
                    // not an IDbDataParameter leaves RecordNumber unchanged.
                    IDbDataParameter keyColumnParam = command.Parameters[0] as IDbDataParameter;
                    if (keyColumnParam != null)
                    {
                        // Convert.ToInt32 accepts whatever numeric type the provider returns, so a
                        // returned 42 sets RecordNumber to 42; a DBNull value would throw
                        // InvalidCastException here.
                        theDHO.RecordNumber = Convert.ToInt32(keyColumnParam.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The base reads its own columns first and moves currentColumn past them; this override
        /// then reads four columns in the order SelectFieldsForGroup lists them. For example, if
        /// the base reads none, RecordNumber comes from column 0, BelviVanTaxID from 1, SalesTaxID
        /// from 2 and IsTaxCode from 3, and currentColumn ends at 4.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            
                BelviVanTaxIDMapDHO theDHO = (BelviVanTaxIDMapDHO) baseDHO;
            
            if (groupNumber == 0)
            {
                theDHO.RecordNumber = GetInt32(record, currentColumn++);
                theDHO.BelviVanTaxID = GetGuid(record, currentColumn++);
                theDHO.SalesTaxID = GetGuid(record, currentColumn++);
                theDHO.IsTaxCode = GetBooleanByte(record, currentColumn++);
                
                // Set after all four assignments, so the object reports itself unchanged even
                // though its setters just ran.
                theDHO.IsUnchanged = true;
            }
             else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string sqlFromColumnSubclause = base.SelectFieldsForGroup(groupNumber);
            
            // The ", " separator is added only when the base already returned columns; for example
            // a base result of "X" becomes "X", "RecordNumber", and so on, while an empty base
            // result gives the four columns alone.
            if (sqlFromColumnSubclause != null && sqlFromColumnSubclause.Length > 0)
            {
                sqlFromColumnSubclause += ", ";
            }
            
            if (groupNumber == 0)
            {
                // Quoted identifiers, listed in the exact order that FillDHOFromReader reads them.
                sqlFromColumnSubclause += "\"RecordNumber\", \"BelviVanTaxID\", \"SalesTaxID\", \"IsTaxCode\"";
            }
            
            else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
                
            return sqlFromColumnSubclause;
        }

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            
            IDbDataParameter param;
            
            BelviVanTaxIDMapDHO theDHO = (BelviVanTaxIDMapDHO) baseDHO;
            
            
            // RecordNumber is an output parameter with a placeholder value of 0; the database
            // supplies the real number and PostExecuteCommand copies it back. It must stay the
            // first parameter added here, because PostExecuteCommand reads index 0.
            param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            
            
            param = AddGuidParameter(command, isReusingCmd, ":BelviVanTaxID", theDHO.BelviVanTaxID);
            
            param = AddGuidParameter(command, isReusingCmd, ":SalesTaxID", theDHO.SalesTaxID);
            
            param = AddParameter(command, isReusingCmd, ":IsTaxCode", DbType.Byte, theDHO.IsTaxCode);
        }
        
        /// <summary>
        /// Binds values in the order of the ? markers from GetUpdateColumnsForGroup: BelviVanTaxID,
        /// SalesTaxID, IsTaxCode. RecordNumber is not set because it identifies the row.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
                base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            
            IDbDataParameter param;
            
            BelviVanTaxIDMapDHO theDHO = (BelviVanTaxIDMapDHO) baseDHO;
            
            if (groupNumber == 0)
            {
                param = AddGuidParameter(command, isReusingCmd, ":BelviVanTaxID", theDHO.BelviVanTaxID);
                
                param = AddGuidParameter(command, isReusingCmd, ":SalesTaxID", theDHO.SalesTaxID);
                
                param = AddParameter(command, isReusingCmd, ":IsTaxCode", DbType.Byte, theDHO.IsTaxCode);
            }
            else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
        }
        
        /// <summary>
        /// Binds the value for the "RecordNumber" = ? marker from GetWhereClause; this method has
        /// no group check, so it adds the marker for any group number.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            
            IDbDataParameter param;
            
            BelviVanTaxIDMapDHO theDHO = (BelviVanTaxIDMapDHO) baseDHO;


            param = AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, theDHO.RecordNumber);
        }

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string sqlFromColumnSubclause = base.GetUpdateColumnsForGroup(groupNumber);
            
            if (sqlFromColumnSubclause != null && sqlFromColumnSubclause.Length > 0)
            {
                sqlFromColumnSubclause += ", ";
            }
            
            if (groupNumber == 0)
            {
                // The ? markers bind by position, so these three columns must keep the order in
                // which AddUpdateCommandParametersForDHO adds values; reordering either side would
                // write values into the wrong columns.
                sqlFromColumnSubclause += "\"BelviVanTaxID\" = ?, \"SalesTaxID\" = ?, \"IsTaxCode\" = ?";
            }
            
            else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
                
            return sqlFromColumnSubclause;
        }
        
        /// <summary>
        /// Combines any base condition with the key test. For example, a base result of X gives (X)
        /// AND ("RecordNumber" = ?), and a null or empty base result gives the key test alone.
        /// </summary>
        protected override string GetWhereClause()
        {
            string whereClauseSubclause = base.GetWhereClause();
            
            string keyColumnWhereClause = "\"RecordNumber\" = ?";
            
            // Add the key column where clause to the base where clause.
            if (whereClauseSubclause == null || whereClauseSubclause.Length == 0)
            {
                whereClauseSubclause = keyColumnWhereClause;
            }
            else
            {
                whereClauseSubclause = String.Format("({0}) AND ({1})",
                    whereClauseSubclause, keyColumnWhereClause);
            }
            
            return whereClauseSubclause;
        }

        public static BelviVanTaxIDMapDLO Instance
        {
            get
            {
            	// Double-checked locking: this unlocked check skips the lock once the instance
            	// exists, and the check inside the lock stops two threads that both saw null from
            	// each creating an instance.
            	if (s_DLO == null)
            	{
            		lock (s_syncRoot)
            		{
            			if (s_DLO == null)
            			{
            				s_DLO = new BelviVanTaxIDMapDLO();
            			}
            		}
            	}
                
                return s_DLO;
            }
        }

        /// <summary>
        /// Lock object for Instance; as a static initializer it is set before the Instance property
        /// can run.
        /// </summary>
        private static object s_syncRoot = new object();
    }
}
