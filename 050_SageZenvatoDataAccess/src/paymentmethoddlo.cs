/*
 * Maps rows of the PaymentMethod table to PaymentMethodDHO objects for the data-access framework.
 * It supplies the table, key and revision column names, translates property enums and names to
 * columns, builds the SELECT field list, UPDATE SET list and WHERE clause, and binds typed
 * parameters for them. Reads fill the DHO in the column order that SelectFieldsForGroup lists.
 * Inserts bind RecordNumber as an output parameter, which PostExecuteCommand copies back into the
 * DHO. Most group-aware methods accept only group 0 and throw for any other; one shared instance
 * is handed out by Instance.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Data;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    public class PaymentMethodDLO : ZenvatoDLO
    {
        /// <summary>
        /// Lock object that guards the one-time creation of s_DLO in Instance.
        /// </summary>
        static object s_syncRoot = new object();          
        /// <summary>
        /// Volatile, so threads that read s_DLO outside the lock in Instance see the assignment
        /// made inside it.
        /// </summary>
        static volatile PaymentMethodDLO s_DLO = null;
        
        /// <summary>
        /// Protected, so outside callers get the shared object through Instance rather than
        /// constructing their own.
        /// </summary>
        protected PaymentMethodDLO()
            : base()
        {            
        }
        
        public override string TableName
        {
            get
            {
                return "PaymentMethod";
            }
        }
        
        /// <summary>
        /// The primary key is composite, and its column names are quoted. Their order matches
        /// GetKeyFromReader, which reads the first key column as an int and the second as a Guid.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get
            {
                return "\"RecordNumber\", \"PaymentMethodKey\"";
            }
        }
        
        /// <summary>
        /// The Revision property maps to this column in both ColumnNameFromEnum and
        /// ColumnNameFromProperty.
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
                return "LastUpdateCounter";
            }
        }

        /// <summary>
        /// Factory that gives the framework an empty PaymentMethodDHO to fill from a reader or to
        /// use for a new row.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new PaymentMethodDHO();
        }

        /// <summary>
        /// Reads reader column 0 as an int and column 1 as a Guid and pairs them into a composite
        /// key, so the reader must have those two key columns first.
        /// </summary>
        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            int key1 = EntityDLO.GetInt32(reader, 0);
            Guid key2 = EntityDLO.GetGuid(reader, 1);
            return new KeyInfo<int,Guid>(key1, key2);
        }
        
        
        /// <summary>
        /// Maps a property enum to its column name. Only Revision differs, mapping to
        /// LastUpdateCounter. An enum value with no case falls through and returns null.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string result = null;
            switch ((PropertyEnums.PaymentMethodProperty)value) 
            {
            
                case PropertyEnums.PaymentMethodProperty.RecordNumber:
                    result = "RecordNumber";
                    break;
                
                case PropertyEnums.PaymentMethodProperty.PaymentMethodKey:
                    result = "PaymentMethodKey";
                    break;
                
                case PropertyEnums.PaymentMethodProperty.AreaKey:
                    result = "AreaKey";
                    break;
                
                case PropertyEnums.PaymentMethodProperty.PaymentMethodIndex:
                    result = "PaymentMethodIndex";
                    break;
                
                case PropertyEnums.PaymentMethodProperty.PaymentMethodDesc:
                    result = "PaymentMethodDesc";
                    break;
                
                case PropertyEnums.PaymentMethodProperty.Revision:
                    result = "LastUpdateCounter";
                    break;
                
            }
            return result;
        }
        
        /// <summary>
        /// Same mapping as ColumnNameFromEnum, keyed by the property name string. The match is
        /// case-sensitive, and an unknown or null name returns null.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string result = null;
            switch (propertyName) 
            {
            
                case "RecordNumber":
                    result = "RecordNumber";
                    break;
                
                case "PaymentMethodKey":
                    result = "PaymentMethodKey";
                    break;
                
                case "AreaKey":
                    result = "AreaKey";
                    break;
                
                case "PaymentMethodIndex":
                    result = "PaymentMethodIndex";
                    break;
                
                case "PaymentMethodDesc":
                    result = "PaymentMethodDesc";
                    break;
                
                case "Revision":
                    result = "LastUpdateCounter";
                    break;
                
            }
            return result;
        }
        
        /// <summary>
        /// Creates one parameter holding the DHO's current value for the property in sortOrder,
        /// types it to match that column, names it, and appends it to the command. A property with
        /// no case throws before anything is added.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            PaymentMethodDHO currentDHO = ((PaymentMethodDHO)(dho));
            IDbDataParameter result = command.CreateParameter();
            switch ((PropertyEnums.PaymentMethodProperty)(sortOrder.Property)) 
            {
            
                case PropertyEnums.PaymentMethodProperty.RecordNumber:
                    result.Value = currentDHO.RecordNumber;
                    result.DbType = DbType.Int32;
                    break;
                
                case PropertyEnums.PaymentMethodProperty.PaymentMethodKey:
                    // The key is bound as its 16-byte array form, typed Binary, rather than as a
                    // Guid value.
                    result.Value = currentDHO.PaymentMethodKey.ToByteArray();
                    result.DbType = DbType.Binary;
                    result.Size = 16;
                    break;
                
                case PropertyEnums.PaymentMethodProperty.AreaKey:
                    result.Value = currentDHO.AreaKey;
                    result.DbType = DbType.UInt32;
                    break;
                
                case PropertyEnums.PaymentMethodProperty.PaymentMethodIndex:
                    result.Value = currentDHO.PaymentMethodIndex;
                    result.DbType = DbType.UInt32;
                    break;
                
                case PropertyEnums.PaymentMethodProperty.PaymentMethodDesc:
                    result.Value = currentDHO.PaymentMethodDesc;
                    result.DbType = DbType.String;
                    // Size 20 is the declared length of the description parameter.
                    result.Size = 20;
                    break;
                
                case PropertyEnums.PaymentMethodProperty.Revision:
                    result.Value = currentDHO.Revision;
                    result.DbType = DbType.UInt32;
                    break;
                
                default:
                    throw new System.InvalidCastException("Unknown property given.");                
            }
            // The name is set after the switch so every case shares it, and the parameter is added
            // only once its value and type are set.
            result.ParameterName = parameterName;
            command.Parameters.Add(result);
            return result;
        }
        
        /// <summary>
        /// Only a single-int key is accepted, and it is looked up by RecordNumber. Any other key
        /// type is logged and rejected with ArgumentException, including the composite
        /// KeyInfo&lt;int,Guid&gt; that GetKeyFromReader builds.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] result = null;
            if (key is KeyInfo<int>) 
            {
                result = new string[1]{ 
                        "RecordNumber"};
            }
            else 
            {
                Log.Error(LogFile.LogCategory.Database, "Bad key type given for PaymentMethod");
                throw new ArgumentException("Unknown key type", "key");
            }
            return result;
        }
        
        /// <summary>
        /// The base step runs first. Then, for an insert of a DHO still marked added in group 0,
        /// the database-assigned RecordNumber is copied into the DHO.
        /// </summary>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if ((operation == DbOperationType.Insert)) 
            {
                PaymentMethodDHO currentDHO = ((PaymentMethodDHO)(dho));
                if (((groupNumber == 0) 
                            && currentDHO.IsAdded)) 
                {
                    // Reads the command's first parameter and expects it to be the :RecordNumber
                    // output parameter added by AddInsertCommandParametersForDHO. If that entry is
                    // not an IDbDataParameter, nothing is copied.
                    IDbDataParameter parameter = (command.Parameters[0] as IDbDataParameter);
                    if ((parameter != null)) 
                    {
                        currentDHO.RecordNumber = System.Convert.ToInt32(parameter.Value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Base columns are consumed first, and currentColumn is passed by ref so each read
        /// advances the shared position the caller sees. For example, if the base read nothing,
        /// currentColumn moves from 0 to 6. The read order here must stay identical to
        /// SelectFieldsForGroup.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            PaymentMethodDHO dho = ((PaymentMethodDHO)(baseDHO));
            if ((groupNumber == 0)) 
            {
                dho.RecordNumber = EntityDLO.GetInt32(record, currentColumn++);
                dho.PaymentMethodKey = EntityDLO.GetGuid(record, currentColumn++);
                dho.AreaKey = EntityDLO.GetUInt32(record, currentColumn++);
                dho.PaymentMethodIndex = EntityDLO.GetUInt32(record, currentColumn++);
                dho.PaymentMethodDesc = EntityDLO.GetString(record, currentColumn++);
                // The stored counter goes into MyRevision. That is the value later bound as the
                // expected LastUpdateCounter in the update WHERE parameters.
                dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
                // A freshly loaded DHO is marked unchanged, so its property sets during loading do
                // not count as edits.
                dho.IsUnchanged = true;
            }
            else 
            {
                throw new System.ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }
        
        /// <summary>
        /// Appends the group 0 columns after any fields the base returns, adding a joining comma
        /// only when the base result is non-empty. For example, an empty base result yields just
        /// the six quoted columns.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string result = base.SelectFieldsForGroup(groupNumber);
            if (((result != null) 
                        && (result.Length > 0))) 
            {
                result = result + ", ";
            }
            if ((groupNumber == 0)) 
            {
                result = result + "\"RecordNumber\", \"PaymentMethodKey\", \"AreaKey\", \"PaymentMethodIndex\", \"PaymentMethodDesc\", " +
                    "\"LastUpdateCounter\"";
            }
            else 
            {
                throw new System.ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return result;
        }
        
        /// <summary>
        /// Adds insert parameters after the base ones. RecordNumber is a 0 placeholder with Output
        /// direction, so the database supplies the value that PostExecuteCommand reads back.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            PaymentMethodDHO dho = ((PaymentMethodDHO)(baseDHO));
            param = EntityDLO.AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":PaymentMethodKey", dho.PaymentMethodKey);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AreaKey", DbType.UInt32, dho.AreaKey);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PaymentMethodIndex", DbType.UInt32, dho.PaymentMethodIndex);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":PaymentMethodDesc", DbType.String, dho.PaymentMethodDesc);
            // The revision is stored one above the DHO's current number; for example, revision 0
            // is inserted as 1.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, (dho.MyRevision.RevisionNumber + 1));
        }
        
        /// <summary>
        /// Binds the SET values in exactly the order of the placeholders in
        /// GetUpdateColumnsForGroup, because the "?" markers are positional.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            PaymentMethodDHO dho = ((PaymentMethodDHO)(baseDHO));
            if ((groupNumber == 0)) 
            {
                param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":PaymentMethodKey", dho.PaymentMethodKey);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":AreaKey", DbType.UInt32, dho.AreaKey);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PaymentMethodIndex", DbType.UInt32, dho.PaymentMethodIndex);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":PaymentMethodDesc", DbType.String, dho.PaymentMethodDesc);
                // Binds the current revision unchanged; the "?+1" in the SET list makes the stored
                // counter one higher.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
            }
            else 
            {
                throw new System.ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }
        
        /// <summary>
        /// Binds the WHERE values in the order GetWhereClause lists them: record number, key, then
        /// expected revision.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;
            PaymentMethodDHO dho = ((PaymentMethodDHO)(baseDHO));
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, dho.RecordNumber);
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhPaymentMethodKey", dho.PaymentMethodKey);
            uint revisionNumber = dho.MyRevision.RevisionNumber;
            // For a group number above 0, the expected counter is one above the DHO's revision;
            // for example, revision 5 is bound as 6.
            if ((0 < groupNumber)) 
            {
                revisionNumber = (revisionNumber + 1);
            }
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
        }
        
        /// <summary>
        /// Builds the SET list after any base columns. The key columns are not updated except
        /// PaymentMethodKey, and LastUpdateCounter is set to the bound value plus one; for example,
        /// 5 is stored as 6.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string result = base.GetUpdateColumnsForGroup(groupNumber);
            if (((result != null) 
                        && (result.Length > 0))) 
            {
                result = result + ", ";
            }
            if ((groupNumber == 0)) 
            {
                result = result + "\"PaymentMethodKey\" = ?, \"AreaKey\" = ?, \"PaymentMethodIndex\" = ?, \"PaymentMethodDesc\" = ?, " +
                    "\"LastUpdateCounter\" = ?+1";
            }
            else 
            {
                throw new System.ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return result;
        }

        /// <summary>
        /// The row must match both key columns and the counter value that was read. If another
        /// write has changed LastUpdateCounter since then, no row matches. A non-empty base clause
        /// is combined with this one using AND, each side in parentheses.
        /// </summary>
        protected override string GetWhereClause()
        {
            string result = base.GetWhereClause();
            const string test = "\"RecordNumber\" = ? AND \"PaymentMethodKey\" = ? AND \"LastUpdateCounter\" = ?";
            if (((result == null) 
                        || (result.Length == 0))) 
            {
                result = test;
            }
            else
            {
                result = string.Format("({0}) AND ({1})", result, test);
            }
            return result;
        }
        
        /// <summary>
        /// Double-checked creation. The first null test skips the lock once the instance exists,
        /// and the second test inside the lock stops two threads that both saw null from each
        /// constructing one.
        /// </summary>
        public static PaymentMethodDLO Instance
        {
            get
            {
                if ((s_DLO == null)) 
                {
                    lock (s_syncRoot) 
                    {
                        if ((s_DLO == null)) 
                        {
                            s_DLO = new PaymentMethodDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }
    }
}
