/*
 * Maps rows of the SagePDSIDMap table (RecordNumber, PDSID, S50JournalID, CheckState) to and from
 * SagePDSIDMapDHO objects, supplying the table name, keys, SQL fragments and command parameters to
 * the ZenvatoDLO base through overrides. Column lists and the values bound for them have to stay
 * in step: SelectFieldsForGroup with FillDHOFromReader, and GetUpdateColumnsForGroup with
 * AddUpdateCommandParametersForDHO followed by AddUpdateWhereParametersForDHO. An insert binds
 * RecordNumber as an output parameter that PostExecuteCommand copies into the DHO afterwards. Rows
 * can be looked up by RecordNumber or by PDSID, and only property group 0 is accepted by the
 * group-checking overrides.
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
    public class SagePDSIDMapDLO : ZenvatoDLO
    {
        /// <summary>
        /// Lazily created single instance; volatile so that the unlocked check in Instance never
        /// sees a partly constructed object.
        /// </summary>
        static volatile SagePDSIDMapDLO s_DLO;
        
        /// <summary>
        /// Protected, so instances are obtained through the Instance property.
        /// </summary>
        protected SagePDSIDMapDLO()
        {
        }
        
        public override string TableName
        { 
            get 
            {
                return "SagePDSIDMap"; 
            }
        }

        public override string PrimaryKeyColumnNames
        { 
            get 
            {
                // RecordNumber alone is the primary key; PDSID is a second lookup column, accepted
                // by LookupKeyColumnNames.
                return "RecordNumber"; 
            }
        }

        public override EntityDHO CreateDHO()
        {
            return new SagePDSIDMapDHO();
        }

        /// <summary>
        /// Reads column 0 as an int, so the reader must have RecordNumber as its first column.
        /// </summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            int recordNumber = GetInt32(reader, 0);
            return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(recordNumber);
        }
        
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for enum values that match no case below.
            string columnName = null;
            
            switch ((PropertyEnums.SagePDSIDMapProperty)value)
            {
                case PropertyEnums.SagePDSIDMapProperty.RecordNumber: columnName = "RecordNumber"; break;
                case PropertyEnums.SagePDSIDMapProperty.PDSID: columnName = "PDSID"; break;
                case PropertyEnums.SagePDSIDMapProperty.S50JournalID: columnName = "S50JournalID"; break;
                case PropertyEnums.SagePDSIDMapProperty.CheckState: columnName = "CheckState"; break;
            }
            
            return columnName;
        }
        
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            
            // Exact, case-sensitive match; any other name returns null.
            switch (propertyName)
            {
                case "RecordNumber": columnName = "RecordNumber"; break;
                case "PDSID": columnName = "PDSID"; break;
                case "S50JournalID": columnName = "S50JournalID"; break;
                case "CheckState": columnName = "CheckState"; break;
            }
            
            return columnName;
        }

        /// <summary>
        /// Creates one parameter holding the current value of the property chosen by
        /// sortOrder.Property, types it for that column, names it and adds it to the command, then
        /// returns it.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
            PropertySortOrder sortOrder, EntityDHO dho)
        {
            SagePDSIDMapDHO theDHO = (SagePDSIDMapDHO) dho;
            IDbDataParameter param = command.CreateParameter();
            
            switch ((PropertyEnums.SagePDSIDMapProperty) sortOrder.Property)
            {
                case PropertyEnums.SagePDSIDMapProperty.RecordNumber:
                    param.Value = theDHO.RecordNumber;
                    param.DbType = System.Data.DbType.Int32;
                    break;
                
                
                case PropertyEnums.SagePDSIDMapProperty.PDSID:
                    // Guids are sent as their 16-byte array form, matching the Size of 16 set
                    // below.
                    param.Value = theDHO.PDSID.ToByteArray();
                    param.DbType = System.Data.DbType.Binary;
                    param.Size = 16;
                    break;
                
                
                case PropertyEnums.SagePDSIDMapProperty.S50JournalID:
                    param.Value = theDHO.S50JournalID.ToByteArray();
                    param.DbType = System.Data.DbType.Binary;
                    param.Size = 16;
                    break;
                
                
                case PropertyEnums.SagePDSIDMapProperty.CheckState:
                    // CheckState is a short and is bound as Int16, the same type used on insert
                    // and update.
                    param.Value = theDHO.CheckState;
                    param.DbType = System.Data.DbType.Int16;
                    break;
                
                
                default:
                    // An unmapped property throws before anything is added to the command.
                    throw new InvalidCastException("Unknown property given.");
            }
            
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            
            return param;
        }
        
        /// <summary>
        /// Picks the WHERE columns from the key's runtime type: KeyInfo&lt;int&gt; looks up by
        /// RecordNumber and KeyInfo&lt;Guid&gt; by PDSID; any other type is logged and rejected
        /// with ArgumentException.
        /// </summary>
        protected override string[] LookupKeyColumnNames(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key)
        {
            string[] columnNames;
            
            if (key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>)
            {
                columnNames = new string[1];
                columnNames[0] = "RecordNumber";
            }
            else if (key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>)
            {
                columnNames = new string[1];
                columnNames[0] = "PDSID";
            }
            else 
            {
                Log.Error(LogFile.LogCategory.DataAccess,
                    "Bad key type given for SagePDSIDMap");
                throw new ArgumentException("Unknown key type", "key");
            }
            
            return columnNames;
        }
        
        /// <summary>
        /// After a group 0 insert of a newly added DHO, copies the RecordNumber that the database
        /// assigned into the DHO, which also changes the DHO's Key from 0 to the new number.
        /// </summary>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation,
            EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == EntityDLO.DbOperationType.Insert && groupNumber == 0)
            {
                SagePDSIDMapDHO theDHO = (SagePDSIDMapDHO) dho;
                if (theDHO.IsAdded)
                {
                    // Index 0 is taken to be the :RecordNumber output parameter, which holds only
                    // while the base insert step adds no parameters ahead of it.
                    IDbDataParameter keyColumnParam = command.Parameters[0] as IDbDataParameter;
                    if (keyColumnParam != null)
                    {
                        // For example, a returned value of 17 sets RecordNumber, and so the key,
                        // to 17; a DBNull value would make Convert.ToInt32 throw
                        // InvalidCastException.
                        theDHO.RecordNumber = Convert.ToInt32(keyColumnParam.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Reads four columns after the ones the base consumed, in SelectFieldsForGroup order; if
        /// the base reads none, columns 0 to 3 give RecordNumber, PDSID, S50JournalID and
        /// CheckState, and currentColumn ends at 4.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            
                SagePDSIDMapDHO theDHO = (SagePDSIDMapDHO) baseDHO;
            
            if (groupNumber == 0)
            {
                theDHO.RecordNumber = GetInt32(record, currentColumn++);
                // The setter stores the loaded Guid directly, so the getter's
                // generate-on-first-read path does not replace a loaded value.
                theDHO.PDSID = GetGuid(record, currentColumn++);
                theDHO.S50JournalID = GetGuid(record, currentColumn++);
                theDHO.CheckState = GetInt16(record, currentColumn++);
                
                // Set after the four setters run, so the freshly filled object is flagged
                // unchanged.
                theDHO.IsUnchanged = true;
            }
             else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string sqlFromColumnSubclause = base.SelectFieldsForGroup(groupNumber);
            
            // The ", " separator is added only when the base returned columns of its own; an empty
            // or null base result gives just the four columns below.
            if (sqlFromColumnSubclause != null && sqlFromColumnSubclause.Length > 0)
            {
                sqlFromColumnSubclause += ", ";
            }
            
            if (groupNumber == 0)
            {
                // Same order as FillDHOFromReader reads them.
                sqlFromColumnSubclause += "\"RecordNumber\", \"PDSID\", \"S50JournalID\", \"CheckState\"";
            }
            
            else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
                
            return sqlFromColumnSubclause;
        }

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            
            IDbDataParameter param;
            
            SagePDSIDMapDHO theDHO = (SagePDSIDMapDHO) baseDHO;
            
            
            // Output parameter with a placeholder value of 0; the database supplies the number,
            // and PostExecuteCommand reads it back from index 0, so this must stay the first
            // parameter added here.
            param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.Int32, 0);
            param.Direction = ParameterDirection.Output;
            
            
            // Reading PDSID and S50JournalID here creates their Guids if they were never set, so
            // every inserted row gets values in both columns.
            param = AddGuidParameter(command, isReusingCmd, ":PDSID", theDHO.PDSID);
            
            param = AddGuidParameter(command, isReusingCmd, ":S50JournalID", theDHO.S50JournalID);
            
            param = AddParameter(command, isReusingCmd, ":CheckState", DbType.Int16, theDHO.CheckState);
        }
        
        /// <summary>
        /// Adds PDSID, S50JournalID and CheckState in the order of the ? markers from
        /// GetUpdateColumnsForGroup; RecordNumber is left out because it identifies the row.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
                base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            
            IDbDataParameter param;
            
            SagePDSIDMapDHO theDHO = (SagePDSIDMapDHO) baseDHO;
            
            if (groupNumber == 0)
            {
                param = AddGuidParameter(command, isReusingCmd, ":PDSID", theDHO.PDSID);
                
                param = AddGuidParameter(command, isReusingCmd, ":S50JournalID", theDHO.S50JournalID);
                
                param = AddParameter(command, isReusingCmd, ":CheckState", DbType.Int16, theDHO.CheckState);
            }
            else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
        }
        
        /// <summary>
        /// Binds the "RecordNumber" = ? marker of GetWhereClause; with no group check, it does this
        /// for any group number.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            
            IDbDataParameter param;
            
            SagePDSIDMapDHO theDHO = (SagePDSIDMapDHO) baseDHO;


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
                // The ? markers bind by position, so this order must match the order of the
                // parameters added in AddUpdateCommandParametersForDHO.
                sqlFromColumnSubclause += "\"PDSID\" = ?, \"S50JournalID\" = ?, \"CheckState\" = ?";
            }
            
            else throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                groupNumber.ToString(), this.GetType().Name));
                
            return sqlFromColumnSubclause;
        }
        
        /// <summary>
        /// Combines any base condition with the key test; a base result of X gives (X) AND
        /// ("RecordNumber" = ?), and an empty base result gives the key test alone.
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

        public static SagePDSIDMapDLO Instance
        {
            get
            {
            	// Double-checked locking: the outer check avoids the lock once the instance
            	// exists, and the inner check keeps two racing threads from each creating an
            	// instance.
            	if (s_DLO == null)
            	{
            		lock (s_syncRoot)
            		{
            			if (s_DLO == null)
            			{
            				s_DLO = new SagePDSIDMapDLO();
            			}
            		}
            	}
                
                return s_DLO;
            }
        }

        /// <summary>
        /// Lock object for Instance, set by a static initializer before Instance can run.
        /// </summary>
        private static object s_syncRoot = new object();
    }
}
