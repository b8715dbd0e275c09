/*
 * Maps MiniVendorDHO objects onto the Vendors table. It binds property values as typed command
 * parameters, turns properties into column names, picks key columns by key type and reads query
 * rows back into DHOs. SelectFieldsForGroup and FillDHOFromReader share one column order after the
 * base class's columns. GetKeyFromReader reads the inactive-plus-ID key by position, in the order
 * LookupKeyColumnNames gives. Rows are matched on GUID and LastUpdateCounter, filtering is handed
 * to VendorDLO, deletion is refused, and one lazily created object is reached through Instance.
 */
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    #region MiniVendorDLO

    /// <summary>
    /// Builds on MaintenanceDLO and overrides InactiveColumnName from it, along with the mapping
    /// hooks below.
    /// </summary>
    public class MiniVendorDLO : Sage.Zenvato.DataAccess.MaintenanceDLO
    {
        #region Constructors and Finalizers

        /// <summary>
        /// Protected, so callers use the shared object from Instance.
        /// </summary>
        protected MiniVendorDLO()
        {
        }

        #endregion Constructors and Finalizers

        #region Public and Protected Methods and Operators

        protected override IDbDataParameter AppendValueParameter(
            IDbCommand command, 
            string parameterName, 
            PropertySortOrder sortOrder, 
            EntityDHO dho)
        {
            // A direct cast, so any DHO other than MiniVendorDHO throws InvalidCastException.
            MiniVendorDHO derivedDHO = (MiniVendorDHO)dho;
            
            IDbDataParameter result = command.CreateParameter();
            switch ((Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty)sortOrder.Property)
            {
                // Description is bound with size 39 and is stored in the column named Name, as
                // ColumnNameFromEnum shows.
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Description:
                    result.Value = derivedDHO.Description;
                    result.DbType = System.Data.DbType.String;
                    result.Size = 39;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Guid:
                    // The Guid is bound as its 16-byte array form.
                    result.Value = derivedDHO.Guid.ToByteArray();
                    result.DbType = System.Data.DbType.Binary;
                    result.Size = 16;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.ID:
                    result.Value = derivedDHO.ID;
                    result.DbType = System.Data.DbType.String;
                    // Size 20 matches the VendorID length limit in ValidateKeyLengths.
                    result.Size = 20;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Inactive:
                    // The bool is bound as DbType.Byte, which matches the GetBooleanByte read in
                    // FillDHOFromReader.
                    result.Value = derivedDHO.Inactive;
                    result.DbType = System.Data.DbType.Byte;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.PhoneNumber:
                    result.Value = derivedDHO.PhoneNumber;
                    result.DbType = System.Data.DbType.String;
                    result.Size = 20;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.RecordNumber:
                    result.Value = derivedDHO.RecordNumber;
                    result.DbType = System.Data.DbType.Int32;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Revision:
                    result.Value = derivedDHO.Revision;
                    result.DbType = System.Data.DbType.UInt32;
                    break;
                default:
                    // Any property not listed throws, whereas the column-name lookups return null.
                    throw new System.InvalidCastException("Unknown property given.");
            }
            
            // Set parameter name and add to command.
            result.ParameterName = parameterName;
            // The parameter is added to the command here; it is returned so the caller can inspect
            // it.
            command.Parameters.Add(result);
            
            return result;
        }

        public override EntityDHO CreateDHO()
        {
            return new MiniVendorDHO();
        }
        
        #region IDeletableDatabaseObject Members
        
        public override void DeleteKeys(System.Collections.ICollection keyCollection, DbOperationContext dbOperation)
        {
            // Always throws; no keys are deleted.
            throw new System.InvalidOperationException("You cannot delete a MiniVendor!");
        }
        
        #endregion
        
        /// <summary> Allows the caller to map a value from one of the
        /// MiniVendorProperty enumeration values to the corresponding
        /// database column name. </summary>
        /// <param name="value">An enumeration value which is assumed to
        /// represent one of the members of the enumeration.</param>
        /// <returns>The database column name corresponding the supplied
        /// enumeration value, or null if there is no corresponding value.
        /// </returns>
        public override string ColumnNameFromEnum(System.Enum value)
        {
            // Stays null for members not listed. Most columns are named differently from their
            // properties: Description maps to Name, ID to VendorID, Inactive to IsInactive,
            // RecordNumber to VendorRecordNumber and Revision to LastUpdateCounter.
            string result = null;
            switch ((Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty)value)
            {
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Description:
                    result = "Name";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Guid:
                    result = "GUID";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.ID:
                    result = "VendorID";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Inactive:
                    result = "IsInactive";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.PhoneNumber:
                    result = "PhoneNumber";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.RecordNumber:
                    result = "VendorRecordNumber";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniVendorProperty.Revision:
                    result = "LastUpdateCounter";
                    break;
            }
            return result;
        }
        
        /// <summary> Allows the caller to map a DHO property name to the
        /// corresponding database column name. </summary>
        /// <param name="propertyName">A string which is assumed to represent
        /// the name of a DHO property.
        /// <returns>The database column name corresponding the supplied
        /// string, or null if there is no corresponding value.
        /// </returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Case-sensitive text version of ColumnNameFromEnum; the two must stay in step.
            string result = null;
            switch (propertyName)
            {
                case "Description":
					result = "Name";
                    break;
                case "Guid":
					result = "GUID";
                    break;
                case "ID":
					result = "VendorID";
                    break;
                case "Inactive":
					result = "IsInactive";
                    break;
                case "PhoneNumber":
					result = "PhoneNumber";
                    break;
                case "RecordNumber":
					result = "VendorRecordNumber";
                    break;
                case "Revision":
					result = "LastUpdateCounter";
                    break;
            }
            return result;
        }
        
        protected override string[] LookupKeyColumnNames(
            KeyInfoBase key)
        {
            string[] result = null;
            
            // The composite key's columns come in the order IsInactive then VendorID.
            // GetKeyFromReader and ValidateKeyLengths both rely on these positions.
            if (key is KeyInfo<bool, string>)
            {
                result = new string[] { "IsInactive", "VendorID" };
            }
            else if (key is KeyInfo<int>)
            {
                // An int key looks up by VendorRecordNumber, a Guid key by GUID and a single
                // string key by VendorID.
                result = new string[] { "VendorRecordNumber" };
            }
            else if (key is KeyInfo<System.Guid>)
            {
                result = new string[] { "GUID" };
            }
            else if (key is KeyInfo<string>)
            {
                result = new string[] { "VendorID" };
            }
            else
            {
                // Any other key type is logged and then rejected with an ArgumentException.
                Log.Error(LogFile.LogCategory.FrameworkDatabase, "Bad key type given for MiniVendor");
                throw new System.ArgumentException("Unknown key type", "key");
            }
            
            return result;
        }
        
        protected override bool ValidateKeyLengths(
            KeyInfoBase key)
        {
            bool success = true;
            string[] keyColumnNames = this.LookupKeyColumnNames(key);
            for (int i = 0; i < keyColumnNames.Length; i++)
            {
                string columnName = keyColumnNames[i];
                if (columnName == "VendorID")
                {
                    // In the composite key VendorID is at position 1, so KeyValue(1) is checked,
                    // and a 21-character ID gives false. Keys with no VendorID column pass.
                    success = (key.KeyValue(i) as string).Length <= 20;
                }
                
				// Stops at the first failure so a later column cannot overwrite it.
				if (!success)
				{
					break;
				}
            }
            
            return success;
        }
        
        protected override KeyInfoBase GetKeyFromReader(
            IDataRecord reader, 
            KeyInfoBase keyInfoType)
        {
            KeyInfoBase result = null;
            if (keyInfoType is KeyInfo<bool, string>)
            {
                // Columns 0 and 1 are read as IsInactive (stored as a byte) and VendorID, the
                // order LookupKeyColumnNames lists for this key. Every other key type uses the
                // base reader.
                bool isInactive = EntityDLO.GetBooleanByte(reader, 0);
                string vendorID = EntityDLO.GetString(reader, 1);
                result = new KeyInfo<bool, string>(isInactive, vendorID);
            }
            else
            {
                result = base.GetKeyFromReader(reader, keyInfoType);
            }
            
            return result;
        }
        
        protected override void FillDHOFromReader(
            int groupNumber, 
            System.Data.IDataRecord record, 
            EntityDHO baseDHO, 
            ref int currentColumn
        )
        {
            // The base class reads its columns first through the shared currentColumn, so the
            // reads below continue after them.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            MiniVendorDHO dho = (MiniVendorDHO)baseDHO;
        	
            if (groupNumber == 0)
            {
                // This order must mirror SelectFieldsForGroup: Name, GUID, VendorID, IsInactive,
                // PhoneNumber, VendorRecordNumber, LastUpdateCounter; the Name column fills
                // Description.
                dho.Description = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetString(record, currentColumn++);
                dho.Guid = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetGuid(record, currentColumn++);
                dho.ID = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetString(record, currentColumn++);
                dho.Inactive = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetBooleanByte(record, currentColumn++);
                dho.PhoneNumber = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetString(record, currentColumn++);
                dho.RecordNumber = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetInt32(record, currentColumn++);
                dho.MyRevision.RevisionNumber = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetUInt32(record, currentColumn++);
                // Marks the newly loaded object as having no pending changes.
                dho.IsUnchanged = true;
            }
            else
            {
                // Only group 0 is supported; other groups fail with the group number and class
                // name.
                throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }
        
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string newFields = base.SelectFieldsForGroup(groupNumber);
            
            // The comma is added only when the base returned columns, so an empty or null base
            // result gives the vendor list alone.
            if (newFields != null && newFields.Length > 0)
            {
                newFields += ", ";
            }
            
            switch (groupNumber)
            {
                case 0:
                    newFields += "\"Name\", \"GUID\", \"VendorID\", \"IsInactive\", \"PhoneNumber\", \"VendorRecordNumber\", \"LastUpdateCounter\"";
                    break;
                default:
                    throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            
            return newFields;
        }
        
        protected override string GetWhereClause()
        {
            string result = base.GetWhereClause();
            
            // With no base clause the result is just the GUID and revision test. With base text B
            // it becomes (B) AND ("GUID" = ? AND "LastUpdateCounter" = ?), and the positional
            // values are bound in that order.
            string minimum = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
            if (result == null || result.Length == 0)
            {
                result = minimum;
            }
            else
            {
                result = string.Format("({0}) AND ({1})", result, minimum);
            }
            
            return result;
        }
        
        public override void AppendWhereClause(
            System.Data.IDbCommand command,
            System.Text.StringBuilder whereText,
            Sage.DALRONO.RALNONO.Framework.Common.EntitySortOrder filter, 
            Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho, 
            bool isForEnumerator, 
            bool isMovingForward
        )
        {
            // Filtering is delegated to the VendorDLO singleton, so this class filters the same
            // way that one does.
            Sage.Zenvato.DataAccess.VendorDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
        }

        #endregion Public and Protected Methods and Operators

        #region Public Properties

        /// <summary>
        /// Table whose columns the mappings and select list above refer to.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "Vendors";
            }
        }

        public override string RevisionColumnNames
        {
            get
            {
                return "LastUpdateCounter";
            }
        }

        /// <summary>
        /// Inactive-flag column handed to MaintenanceDLO; it is the same column the Inactive
        /// property maps to.
        /// </summary>
        protected override string InactiveColumnName
        {
            get
            {
                return "IsInactive";
            }
        }

        #endregion Public Properties
			
		#region Fields
			
		private const uint LENGTH_VENDOR_ID = (20);	

        /// <summary>
        /// volatile, so the unlocked read in Instance sees the current reference; s_syncRoot guards
        /// creation.
        /// </summary>
        private static volatile MiniVendorDLO s_DLO = null;
        private static object s_syncRoot = new object();
			
		#endregion Fields

        #region Singleton

        public static MiniVendorDLO Instance
        {
            get
            {
                // Double-checked locking: the lock is taken only while no object exists, and the
                // inner test stops a second one being created.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new MiniVendorDLO();
                        }
                    }
                }
        
                return s_DLO;
            }
        }


        #endregion// Singleton
    }

    #endregion
}
