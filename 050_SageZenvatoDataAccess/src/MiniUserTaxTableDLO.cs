/*
 * Maps the TaxTable table for the data-access framework. It names the table and its revision
 * column, and turns property enums and property names into column names. It builds typed command
 * parameters from a MiniUserTaxTableDHO and reads query rows back into new ones.
 * SelectFieldsForGroup and FillDHOFromReader list the same six columns in the same order, after
 * any columns the base class adds. Row matching uses GUID plus LastUpdateCounter, and filter text
 * comes from UserTaxTableDLO. Deletion is refused, and callers reach one shared object through
 * Instance.
 */
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Overrides the ZenvatoDLO hooks for the tax table, and every mapping below uses the six
    /// MiniUserTaxTableProperty members.
    /// </summary>
    public class MiniUserTaxTableDLO : ZenvatoDLO
    {

        #region Constructors and Finalizers

        /// <summary>
        /// Protected, so outside code cannot create its own copy and must use the shared object
        /// from Instance.
        /// </summary>
        protected MiniUserTaxTableDLO()
        {
        }

        #endregion Constructors and Finalizers

        #region Public and Protected Methods and Operators
        #endregion Public and Protected Methods and Operators

        #region Public Properties

        /// <summary>
        /// Table name that the column names in the mappings, the select list and the where clause
        /// all refer to.
        /// </summary>
        public override string TableName
        {
            get
            {
                return "TaxTable";
            }
        }
        
        /// <summary>
        /// Revision column; the same name appears in both Revision mappings, the select list and
        /// the where clause, so a rename must reach all of them.
        /// </summary>
        public override string RevisionColumnNames
        {
            get
            {
                return "LastUpdateCounter";
            }
        }
        
        /// <summary>
        /// Supplies the empty object that FillDHOFromReader fills; AppendValueParameter and
        /// FillDHOFromReader cast to this exact type.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new Sage.Zenvato.DataAccess.MiniUserTaxTableDHO();
        }
        
        /// <summary> Allows the caller to map a value from one of the
        /// MiniUserTaxTableProperty enumeration values to the corresponding
        /// database column name. </summary>
        /// <param name="value">An enumeration value which is assumed to
        /// represent one of the members of the enumeration.</param>
        /// <returns>The database column name corresponding the supplied
        /// enumeration value, or null if there is no corresponding value.
        /// </returns>
        public override string ColumnNameFromEnum(System.Enum value)
        {
            // Stays null when the enum member is not one of the cases below, so an unmapped
            // property gives null rather than an exception.
            string result = null;
            switch ((Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty)value)
            {
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Guid:
                    result = "GUID";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Name:
                    result = "Name";
                    break;
                // Revision and Classification are the two properties whose columns are named
                // differently, LastUpdateCounter and FormulaClass.
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Revision:
                    result = "LastUpdateCounter";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.ID:
                    result = "ID";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.FilingStatus:
                    result = "FilingStatus";
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Classification:
                    result = "FormulaClass";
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
            // Gives the same mapping as ColumnNameFromEnum but keyed by property name text; the
            // string switch is case-sensitive, so "guid" gives null.
            string result = null;
            switch (propertyName)
            {
                case "Guid":
					result = "GUID";
                    break;
                case "Name":
					result = "Name";
                    break;
                case "Revision":
					result = "LastUpdateCounter";
                    break;
                case "ID":
					result = "ID";
                    break;
                case "FilingStatus":
					result = "FilingStatus";
                    break;
                case "Classification":
					result = "FormulaClass";
                    break;
            }
            return result;
        }
        
        protected override System.Data.IDbDataParameter AppendValueParameter(
            System.Data.IDbCommand command, 
            string parameterName,
            Sage.DALRONO.RALNONO.Framework.Common.PropertySortOrder sortOrder,
            EntityDHO dho)
        {
            // A direct cast, so a DHO of any other type throws InvalidCastException before a
            // parameter is created.
            Sage.Zenvato.DataAccess.MiniUserTaxTableDHO derivedDHO = (Sage.Zenvato.DataAccess.MiniUserTaxTableDHO)dho;
            
            // The sort order's property picks which value, DbType and size the new parameter gets.
            System.Data.IDbDataParameter result = command.CreateParameter();
            switch ((Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty)sortOrder.Property)
            {
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Guid:
                    // The Guid is bound as its 16-byte array form, which matches Size 16.
                    result.Value = derivedDHO.Guid.ToByteArray();
                    result.DbType = System.Data.DbType.Binary;
                    result.Size = 16;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Name:
                    result.Value = derivedDHO.Name;
                    result.DbType = System.Data.DbType.String;
                    // Evaluates to 30 (16 * 2 - 2).
                    result.Size = 16 * 2 - 2;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Revision:
                    result.Value = derivedDHO.Revision;
                    result.DbType = System.Data.DbType.UInt32;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.ID:
                    result.Value = derivedDHO.ID;
                    result.DbType = System.Data.DbType.String;
                    // Capped at 8, the same limit ValidateKeyLengths applies to ID keys.
                    result.Size = 8;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.FilingStatus:
                    result.Value = derivedDHO.FilingStatus;
                    // FilingStatus is bound as Int16 and Classification as UInt32, the same widths
                    // FillDHOFromReader uses to read them back.
                    result.DbType = System.Data.DbType.Int16;
                    break;
                case Sage.Zenvato.DataTypes.PropertyEnums.MiniUserTaxTableProperty.Classification:
                    result.Value = derivedDHO.Classification;
                    result.DbType = System.Data.DbType.UInt32;
                    break;
                default:
                    // Any property outside the six handled here throws, unlike the column-name
                    // lookups, which return null.
                    throw new System.InvalidCastException(@"Unknown property given.");
            }
            
            // Set parameter name and add to command.
            result.ParameterName = parameterName;
            // The parameter is added to the command here and also returned, so the caller does not
            // add it itself.
            command.Parameters.Add(result);
            
            return result;
        }
        
        public override void DeleteKeys(System.Collections.ICollection keyCollection, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation)
        {
            // Refuses deletion in every case; keyCollection is not examined.
            throw new System.InvalidOperationException("You cannot delete a MiniUserTaxTable!");
        }
        
        protected override string[] LookupKeyColumnNames(
            Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key)
        {
            // The key's runtime type picks the columns: a KeyInfo<Guid> gives { "GUID" } and a
            // KeyInfo<string> gives { "ID" }.
            string[] result = null;
            if (key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>)
            {
                result = new string[] { "GUID" };
            }
            else if (key is Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<string>)
            {
                result = new string[] { "ID" };
            }
            else
            {
                // Any other key type is logged under the database category and then rejected with
                // an ArgumentException naming the key parameter.
                Log.Error(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.FrameworkDatabase, "Bad key type given for MiniUserTaxTable");
                throw new System.ArgumentException("Unknown key type", "key");
            }
            
            return result;
        }
        
        protected override bool ValidateKeyLengths(
            Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase key)
        {
            bool success = true;
            // Reuses the key-column lookup, so an unsupported key type throws here instead of
            // returning false.
            string[] keyColumnNames = this.LookupKeyColumnNames(key);
            for (int i = 0; i < keyColumnNames.Length; i++)
            {
                string columnName = keyColumnNames[i];
                if (columnName == "ID")
                {
                    // Only the ID column has a length limit, and key value i lines up with column
                    // i. A 9-character string key gives false, and a Guid key has no ID column, so
                    // it passes.
                    success = (key.KeyValue(i) as string).Length <= 8;
                }
				
				// Stops at the first failing column so that a later column cannot leave success
				// looking true.
				if (!success)
				{
					break;
				}
            }
            
            return success;
        }
        
        protected override void FillDHOFromReader(
            int groupNumber, 
            System.Data.IDataRecord record, 
            Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO baseDHO, 
            ref int currentColumn
        )
        {
            // The base class reads its columns first through the shared currentColumn, so the
            // reads below continue after them in the order that SelectFieldsForGroup builds.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            Sage.Zenvato.DataAccess.MiniUserTaxTableDHO dho = (Sage.Zenvato.DataAccess.MiniUserTaxTableDHO)baseDHO;
            
            if (groupNumber == 0)
            {
                // The reads must follow the select list exactly: GUID, Name, LastUpdateCounter,
                // ID, FilingStatus, FormulaClass. Reordering either side puts values into the
                // wrong properties.
                dho.Guid = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetGuid(record, currentColumn++);
                dho.Name = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetString(record, currentColumn++);
                dho.MyRevision.RevisionNumber = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetUInt32(record, currentColumn++);
                dho.ID = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetString(record, currentColumn++);
                dho.FilingStatus = (Sage.Zenvato.DataTypes.FilingStatus)Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetInt16(record, currentColumn++);
                dho.Classification = (Sage.Zenvato.DataTypes.FormulaClassification)Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetUInt32(record, currentColumn++);
                // Marks the newly loaded object as having no pending changes.
                dho.IsUnchanged = true;
            }
            else
            {
                // Only group 0 exists; any other group fails with the group number and class name
                // in the message.
                throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }
        
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base columns come first. The comma is added only when the base returned text, so a
            // null or empty base result gives just this class's list.
            string newFields = base.SelectFieldsForGroup(groupNumber);
            
            if (newFields != null && newFields.Length > 0)
            {
                newFields += ", ";
            }
            
            switch (groupNumber)
            {
                case 0:
                    // Double-quoted identifiers; this order must match the reads in
                    // FillDHOFromReader.
                    newFields += "\"GUID\", \"Name\", \"LastUpdateCounter\", \"ID\", \"FilingStatus\", \"FormulaClass\"";
                    break;
                default:
                    throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            
            return newFields;
        }
        
        protected override string GetWhereClause()
        {
            string result = base.GetWhereClause();
            
            // The ? placeholders are positional, so values are bound GUID first and then
            // LastUpdateCounter. If the base gives "A = ?", the result is (A = ?) AND ("GUID" = ?
            // AND "LastUpdateCounter" = ?).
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
            // Filter text and parameters come from the UserTaxTableDLO singleton, so filtering
            // here changes whenever that class changes.
            Sage.Zenvato.DataAccess.UserTaxTableDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
        }

        #endregion Public Properties
        
        #region Fields
            
            private const uint LENGTH_ID = (8);

            /// <summary>
            /// volatile, so the unlocked check in Instance reads the current reference; s_syncRoot
            /// guards its creation.
            /// </summary>
            private static volatile MiniUserTaxTableDLO s_DLO = null;
            private static object s_syncRoot = new object();
        
        #endregion Fields

        #region Singleton

        public static MiniUserTaxTableDLO Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the object exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating one.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new MiniUserTaxTableDLO();
                        }
                    }
                }
        
                return s_DLO;
            }
        }


        #endregion// Singleton

    }
}
