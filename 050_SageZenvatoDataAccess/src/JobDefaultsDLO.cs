/*
 * Reads and writes the single job defaults row of the General_Jobs table, chosen by a fixed
 * AcctgModule filter rather than by a key value, and maps it to and from JobDefaultsDHO. The base
 * class builds the SQL and calls these overrides for table and column names, selected fields,
 * update columns, WHERE pieces and parameters. The select list and FillDHOFromReader must keep the
 * same column order, and the update column list and its parameters must keep the same order as
 * well. Loading more than one key and deleting are refused. A single shared instance is obtained
 * through Instance.
 */
namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Data;
	using System.Text;
	using System.Collections;
	using System.Collections.Generic;

	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	using Sage.Zenvato.DataTypes;
	using JobDefaultsProperty = Sage.Zenvato.DataTypes.PropertyEnums.JobDefaultsProperty;

	/// <summary>
    /// JobDefaultsDLO - Provides database access methods for the Job Defaults table.
	/// </summary>
	public class JobDefaultsDLO : ZenvatoDLO
	{
		/// <summary>
		/// Lock object and volatile cached instance for the double-checked creation in Instance.
		/// </summary>
		private static object s_syncRoot = new Object();

		private static volatile JobDefaultsDLO s_DLO;

        /// <summary>
        /// Protected, so code outside the class hierarchy has to obtain the object through
        /// Instance.
        /// </summary>
        protected JobDefaultsDLO()
            : base()
		{
		}

		#region Abstract properties & methods

        /// <summary>
        /// Every statement the base class builds targets this table; rows are narrowed by
        /// WhereFilter and GetWhereClause.
        /// </summary>
        public override string TableName
		{
			get
			{
				return "General_Jobs";
			}
		}

		/// <summary>
		/// Column the base class treats as the revision; update statements store the current
		/// revision plus one in it.
		/// </summary>
		public override string RevisionColumnNames
		{
			get
			{
				return "LastUpdateCounter";
			}
		}

		/// <summary>
		/// AppendStartOfWhereClause writes this in place of key columns, so loads pick rows by this
		/// filter and not by a key value.
		/// </summary>
		protected override string WhereFilter
		{
			get
			{
				return "AcctgModule = 8";
			}
		}

		public override EntityDHO CreateDHO()
		{
            return new JobDefaultsDHO();
		}

		/// <summary>
		/// Maps a property enum value to its column name. The two warning flags map to the
		/// APJobWarning and ARJobWarning columns, and a value with no case returns null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			switch ((JobDefaultsProperty)value)
			{
				case JobDefaultsProperty.AcctgModule:
					columnName = "AcctgModule";
					break;

				case JobDefaultsProperty.AppLaborBurdenAccnt:
					columnName = "AppLaborBurdenAccnt";
					break;

				case JobDefaultsProperty.Guid:
					columnName = "GUID";
					break;

				case JobDefaultsProperty.LaborBurdenAccnt:
					columnName = "LaborBurdenAccnt";
					break;

				case JobDefaultsProperty.LaborBurdenPercent:
					columnName = "LaborBurdenPercent";
					break;

				case JobDefaultsProperty.PayRetainageAccnt:
					columnName = "PayRetainageAccnt";
					break;

				case JobDefaultsProperty.ProgBillingMethod:
					columnName = "ProgBillingMethod";
					break;
					
				case JobDefaultsProperty.RecRetainageAccnt:
					columnName = "RecRetainageAccnt";
					break;
					
				case JobDefaultsProperty.RetainagePercent:
					columnName = "RetainagePercent";
					break;
				
				case JobDefaultsProperty.LastUpdateCounter:
					columnName = "LastUpdateCounter";
					break;

				case JobDefaultsProperty.ShowAPJobWarningForTrx:
					columnName = "APJobWarning";
					break;

				case JobDefaultsProperty.ShowARJobWarningForTrx:
					columnName = "ARJobWarning";
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Performs the same mapping keyed by DHO property name, with Revision mapped to
		/// LastUpdateCounter. CustomFields and unknown names return null.
		/// </summary>
		public override string ColumnNameFromProperty(String propertyName)
		{
			string columnName = null;

			switch (propertyName)
			{
				case "AccountingModule":
					columnName = "AcctgModule";
					break;

				case "AppLaborBurdenAccnt":
					columnName = "AppLaborBurdenAccnt";
					break;

				case "Guid":
					columnName = "GUID";
					break;

				case "LaborBurdenAccnt":
					columnName = "LaborBurdenAccnt";
					break;

				case "LaborBurdenPercent":
					columnName = "LaborBurdenPercent";
					break;

				case "PayRetainageAccnt":
					columnName = "PayRetainageAccnt";
					break;

				case "ProgBillingMethod":
					columnName = "ProgBillingMethod";
					break;
					
				case "RecRetainageAccnt":
					columnName = "RecRetainageAccnt";
					break;
					
				case "RetainagePercent":
					columnName = "RetainagePercent";
					break;
				
				case "Revision":
					columnName = "LastUpdateCounter";
					break;

				case "ShowAPJobWarningForTrx":
					columnName = "APJobWarning";
					break;

				case "ShowARJobWarningForTrx":
					columnName = "ARJobWarning";
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Builds a parameter holding the current value of the property named by the sort order.
		/// The Guid is sent as its 16-byte array as Binary, booleans as Byte, decimals with
		/// precision 39 and scale 19, and Revision as UInt32. Any other property throws
		/// InvalidCastException before anything is added to the command.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
            JobDefaultsDHO specificDHO = (JobDefaultsDHO)dho;

			IDbDataParameter parameter = command.CreateParameter();

			switch ((JobDefaultsProperty)sortOrder.Property)
			{
				case JobDefaultsProperty.AcctgModule:
					parameter.Value = specificDHO.AccountingModule;
					parameter.DbType = System.Data.DbType.UInt16;
					break;

				case JobDefaultsProperty.AppLaborBurdenAccnt:
					parameter.Value = specificDHO.AppLaborBurdenAccnt;
					parameter.DbType = System.Data.DbType.Int32;
					break;

				case JobDefaultsProperty.Guid:
					parameter.Value = specificDHO.Guid.ToByteArray();
					parameter.DbType = System.Data.DbType.Binary;
					parameter.Size = 16;
					break;

				case JobDefaultsProperty.LaborBurdenAccnt:
					parameter.Value = specificDHO.LaborBurdenAccnt;
					parameter.DbType = System.Data.DbType.Int32;
					break;

				case JobDefaultsProperty.LaborBurdenPercent:
					parameter.Value = specificDHO.LaborBurdenPercent;
					parameter.DbType = System.Data.DbType.Decimal;
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;

				case JobDefaultsProperty.PayRetainageAccnt:
					parameter.Value = specificDHO.PayRetainageAccnt;
					parameter.DbType = System.Data.DbType.Int32;
					break;

				case JobDefaultsProperty.ProgBillingMethod:
					parameter.Value = specificDHO.ProgBillingMethod;
					parameter.DbType = System.Data.DbType.UInt32;
					break;
					
				case JobDefaultsProperty.RecRetainageAccnt:
					parameter.Value = specificDHO.RecRetainageAccnt;
					parameter.DbType = System.Data.DbType.Int32;
					break;
					
				case JobDefaultsProperty.RetainagePercent:
					parameter.Value = specificDHO.RetainagePercent;
					parameter.DbType = System.Data.DbType.Decimal;
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				
				case JobDefaultsProperty.LastUpdateCounter:
					parameter.Value = specificDHO.Revision;
					parameter.DbType = System.Data.DbType.UInt32; 
					break;

				case JobDefaultsProperty.ShowAPJobWarningForTrx:
					parameter.Value = specificDHO.ShowAPJobWarningForTrx;
					parameter.DbType = System.Data.DbType.Byte;
					break;

				case JobDefaultsProperty.ShowARJobWarningForTrx:
					parameter.Value = specificDHO.ShowARJobWarningForTrx;
                    parameter.DbType = System.Data.DbType.Byte;
                    break;

				default:
					throw new InvalidCastException("Unknown property given.");
			}

			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);

			return parameter;
		}

        /// <summary>
        /// Throws on every call, so the job defaults row cannot be removed through this object.
        /// </summary>
        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			throw new InvalidOperationException("You cannot delete a JobDefaults!");
		}

        protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
		{
            // Only one key can be used within this method.
			if (1 < keys.Count)
			{
                throw new InvalidOperationException("JobDefaults cannot be used in a collection");
			}

            // Zero or one key reaches the base load. The WHERE overrides below add no key, so the
            // key's value does not select the row.
            return base.LoadRangeInternal(keys, dbOperation, order);
		}

		/// <summary>
		/// Writes WHERE followed by WhereFilter regardless of keyInfo, giving " WHERE AcctgModule =
		/// 8".
		/// </summary>
		protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
		{
			sqlCmd.AppendFormat(" WHERE {0}", this.WhereFilter);
		}

		protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo, IDbCommand command, ref bool isFirstKey)
		{
			// Because JobDefaults uses no keys, this must not add any to the WHERE clause.
			isFirstKey = false;
		}

		protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
		{
			// Because JobDefaults uses no keys, this must not add any to the WHERE clause.
		}

		/// <summary>
		/// Only a KeyInfo&lt;Guid&gt;, the type that JobDefaultsDHO.Key returns, maps to the GUID
		/// column. Any other key type is logged and rejected with ArgumentException.
		/// </summary>
		protected override String[] LookupKeyColumnNames(KeyInfoBase key)
		{
			String[] keyColumns = null;

			if (key is KeyInfo<Guid>)
			{
				keyColumns = new String[] { "GUID" };
			}
			else
			{
				// Lastly, if nothing else works, throw an exception.
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for JobDefaults");
				throw new ArgumentException("Unknown key type", "key");
			}

			return keyColumns;
		}

		/// <summary>
		/// Reads group 0 columns in exactly the order SelectFieldsForGroup lists them, after the
		/// base has read its own columns and advanced currentColumn past them. Each custom field
		/// takes two consecutive columns, label then enabled flag, and is reached through
		/// CustomFields, which creates the five entries when needed.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// Let our base class handle the base properties.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			JobDefaultsDHO specificDHO = (JobDefaultsDHO)baseDHO;

			if (groupNumber == 0)
			{
				specificDHO.AccountingModule = GetUInt16(record, currentColumn++);
				specificDHO.AppLaborBurdenAccnt = GetInt32(record, currentColumn++);

				for (int i = 0; i < 5; i++)
				{
					specificDHO.CustomFields[i].Label = GetString(record, currentColumn++);
					specificDHO.CustomFields[i].Enabled = GetBooleanByte(record, currentColumn++);
				} // for

				specificDHO.Guid = GetGuid(record, currentColumn++);
				specificDHO.LaborBurdenAccnt = GetInt32(record, currentColumn++);
				specificDHO.LaborBurdenPercent = GetDecimal(record, currentColumn++);
				specificDHO.PayRetainageAccnt = GetInt32(record, currentColumn++);
				specificDHO.ProgBillingMethod = GetUInt32(record, currentColumn++);
				specificDHO.RecRetainageAccnt = GetInt32(record, currentColumn++);
				specificDHO.RetainagePercent = GetDecimal(record, currentColumn++);
				// LastUpdateCounter is written into MyRevision directly, since it sits between
				// RetainagePercent and APJobWarning in the select list.
				specificDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				specificDHO.ShowAPJobWarningForTrx = GetBooleanByte(record, currentColumn++);
				specificDHO.ShowARJobWarningForTrx = GetBooleanByte(record, currentColumn++);

				// Marks the freshly filled object as unchanged, so the values just set count as
				// the stored state.
				specificDHO.IsUnchanged = true;
			}
			else
			{
				// Only group 0 exists for this entity; any other group throws.
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Appends the group 0 columns after the base columns, adding ", " only when the base
		/// returned text. A null or "" result gives just this list, while "A" gives "A,
		/// \"AcctgModule\", ...". Any group other than 0 throws.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// Let our base class add its fields first.
			string sqlStr = base.SelectFieldsForGroup(groupNumber);
			if (0 != (sqlStr == null ? 0 : sqlStr.Length))
				sqlStr += ", ";

			if (groupNumber == 0)
			{
				sqlStr += "\"AcctgModule\", \"AppLaborBurdenAccnt\", \"CustomField_Label1\", \"CustomField_Enabled1\", \"CustomField_Label2\", \"CustomField_Enabled2\", \"CustomField_Label3\", \"CustomField_Enabled3\", \"CustomField_Label4\", \"CustomField_Enabled4\", \"CustomField_Label5\", \"CustomField_Enabled5\", \"GUID\", \"LaborBurdenAccnt\", \"LaborBurdenPercent\", \"PayRetainageAccnt\", \"ProgBillingMethod\", \"RecRetainageAccnt\", \"RetainagePercent\", \"LastUpdateCounter\", \"APJobWarning\", \"ARJobWarning\"";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return sqlStr;
		}

		/// <summary>
		/// Adds one parameter per column for an insert, each named with a leading colon. The
		/// revision is passed as the current number plus one, so an object whose RevisionNumber is
		/// 0 is stored with LastUpdateCounter 1.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Let our base class handle its common properties first.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter;

			JobDefaultsDHO specificDHO = (JobDefaultsDHO)baseDHO;

			// Specific Group(0) properties
			parameter = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, specificDHO.AccountingModule);
			parameter = AddGuidParameter(command, isReusingCmd, ":GUID", specificDHO.Guid);
			parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, specificDHO.MyRevision.RevisionNumber + 1);
			
			for (int i = 1; i <= 5; i++)
			{
				parameter = AddParameter(command, isReusingCmd, String.Format(":CustomField_Label{0}", i), DbType.String, specificDHO.CustomFields[i - 1].Label);
				parameter = AddParameter(command, isReusingCmd, String.Format(":CustomField_Enabled{0}", i), DbType.Byte, specificDHO.CustomFields[i - 1].Enabled);
			} // for

			parameter = AddParameter(command, isReusingCmd, ":PayRetainageAccnt", DbType.Int32, specificDHO.PayRetainageAccnt);
			parameter = AddParameter(command, isReusingCmd, ":RecRetainageAccnt", DbType.Int32, specificDHO.RecRetainageAccnt);
			
			// Decimal columns use precision 39 and scale 19, the same settings used in
			// AppendValueParameter.
			parameter = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, specificDHO.RetainagePercent);
			parameter.Precision = 39;
			parameter.Scale = 19;
			
			parameter = AddParameter(command, isReusingCmd, ":ProgBillingMethod", DbType.UInt32, specificDHO.ProgBillingMethod);
			parameter = AddParameter(command, isReusingCmd, ":LaborBurdenAccnt", DbType.Int32, specificDHO.LaborBurdenAccnt);
			parameter = AddParameter(command, isReusingCmd, ":AppLaborBurdenAccnt", DbType.Int32, specificDHO.AppLaborBurdenAccnt);

			parameter = AddParameter(command, isReusingCmd, ":LaborBurdenPercent", DbType.Decimal, specificDHO.LaborBurdenPercent);
			parameter.Precision = 39;
			parameter.Scale = 19;

			parameter = AddParameter(command, isReusingCmd, ":ARJobWarning", DbType.Byte, specificDHO.ShowARJobWarningForTrx);
			parameter = AddParameter(command, isReusingCmd, ":APJobWarning", DbType.Byte, specificDHO.ShowAPJobWarningForTrx);
		}


		/// <summary>
		/// Parameters are added in the order of the unnamed ? markers in GetUpdateColumnsForGroup:
		/// AcctgModule, GUID, LastUpdateCounter, the five label/enabled pairs, then
		/// PayRetainageAccnt through APJobWarning. Reordering either list without the other binds
		/// values to the wrong columns.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Let our base class handle its common properties first.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter;

			JobDefaultsDHO specificDHO = (JobDefaultsDHO)baseDHO;

			if (groupNumber == 0)
			{
				parameter = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, specificDHO.AccountingModule);
				parameter = AddGuidParameter(command, isReusingCmd, ":GUID", specificDHO.Guid);
				// The current revision is passed unchanged because the SQL's "?+1" raises it, so a
				// revision of 4 is stored as 5.
				parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, specificDHO.MyRevision.RevisionNumber);
				
				for (int i = 1; i <= 5; i++)
				{
					parameter = AddParameter(command, isReusingCmd, String.Format(":CustomField_Label{0}", i), DbType.String, specificDHO.CustomFields[i - 1].Label);
					parameter = AddParameter(command, isReusingCmd, String.Format(":CustomField_Enabled{0}", i), DbType.Byte, specificDHO.CustomFields[i - 1].Enabled);
				} // for

				parameter = AddParameter(command, isReusingCmd, ":PayRetainageAccnt", DbType.Int32, specificDHO.PayRetainageAccnt);
				parameter = AddParameter(command, isReusingCmd, ":RecRetainageAccnt", DbType.Int32, specificDHO.RecRetainageAccnt);
				
				parameter = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, specificDHO.RetainagePercent);
				parameter.Precision = 39;
				parameter.Scale = 19;
				
				parameter = AddParameter(command, isReusingCmd, ":ProgBillingMethod", DbType.UInt32, specificDHO.ProgBillingMethod);
				parameter = AddParameter(command, isReusingCmd, ":LaborBurdenAccnt", DbType.Int32, specificDHO.LaborBurdenAccnt);
				parameter = AddParameter(command, isReusingCmd, ":AppLaborBurdenAccnt", DbType.Int32, specificDHO.AppLaborBurdenAccnt);

				parameter = AddParameter(command, isReusingCmd, ":LaborBurdenPercent", DbType.Decimal, specificDHO.LaborBurdenPercent);
				parameter.Precision = 39;
				parameter.Scale = 19;

				parameter = AddParameter(command, isReusingCmd, ":ARJobWarning", DbType.Byte, specificDHO.ShowARJobWarningForTrx);
				parameter = AddParameter(command, isReusingCmd, ":APJobWarning", DbType.Byte, specificDHO.ShowAPJobWarningForTrx);
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Builds the SET list with one ? per parameter added in AddUpdateCommandParametersForDHO,
		/// after any base columns and a ", " separator. Any group other than 0 throws.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// Let our base class add its fields first.
			string sqlStr = base.GetUpdateColumnsForGroup(groupNumber);
			if (0 != (sqlStr == null ? 0 : sqlStr.Length))
				sqlStr += ", ";

			if (groupNumber == 0)
			{
				sqlStr += "\"AcctgModule\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1, \"CustomField_Label1\" = ?, \"CustomField_Enabled1\" = ?, \"CustomField_Label2\" = ?, \"CustomField_Enabled2\" = ?, \"CustomField_Label3\" = ?, \"CustomField_Enabled3\" = ?, \"CustomField_Label4\" = ?, \"CustomField_Enabled4\" = ?, \"CustomField_Label5\" = ?, \"CustomField_Enabled5\" = ?, \"PayRetainageAccnt\" = ?, \"RecRetainageAccnt\" = ?, \"RetainagePercent\" = ?, \"ProgBillingMethod\" = ?, \"LaborBurdenAccnt\" = ?, \"AppLaborBurdenAccnt\" = ?, \"LaborBurdenPercent\" = ?, \"ARJobWarning\" = ?, \"APJobWarning\" = ?";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}

			return sqlStr;
		}

		/// <summary>
		/// Wraps both parts when the base returns a clause, so "X = 1" becomes "(X = 1) AND
		/// (AcctgModule = 8)". A null or empty base clause yields the filter alone.
		/// </summary>
		protected override String GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			string filter = "AcctgModule = 8";

			if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = filter;
			}
			else
			{
				whereClause = String.Format("({0}) AND ({1})", whereClause, filter);
			}

			return whereClause;
		}

		#endregion //base class methods

		#region Accessors

		/// <summary>
		/// Double-checked creation: the first null test skips the lock once the instance exists,
		/// and the second test inside the lock stops two threads from both creating one. The
		/// volatile field lets threads that skip the lock see the finished instance.
		/// </summary>
		public static JobDefaultsDLO Instance
		{
			get
			{
				if (s_DLO == null)
				{
					lock (s_syncRoot)    // NOTE: If you don't lock, you may create multiple instances!
					{
						if (s_DLO == null)
						{
							s_DLO = new JobDefaultsDLO();
						}
					}
				}

				return s_DLO;
			}
		}
		
		#endregion
	}
}
