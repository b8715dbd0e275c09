using System;
using System.Data;


using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/*! \file SalesTaxCodeDLO.cs
		\brief Definition of the data-layer object (DLO) class SalesTaxCodeDLO.
	*/

	#region Data-Layer Object
	/*!
		\brief Data-layer object (DLO) that is used to access the SalesTaxCode table.

		Reference the product documentation for specific rules and more information
		on how to use this data access object.

		This code is automatically generated.
	*/
	public class SalesTaxCodeDLO : MaintenanceDLO
	{
		/*!
			\brief Protected constructor for use by derived classes and by the
				static Instance property.
		*/
		protected SalesTaxCodeDLO()
		{
			// intentionally empty method
		}

		/*!
			\brief Name of the database table.
		*/
		public override string TableName
		{
			get { return "Tax_Code"; }
		}
		
		#region Methods to Create or Locate Other Kinds of Objects

		/*!
			\brief Creates a new DHO object and returns it.

			Derived classes should override this method.

			\returns New DHO as an EntityDHO object.
		*/
		public override EntityDHO CreateDHO()
		{
			return new SalesTaxCodeDHO();
		}

		/*!
			\brief Revision column names
		*/
		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}

		#endregion

		/*!
			\brief Returns the field name, in the SalesTaxCode table,
				associated with the given enum value.
			\param value The enum value.
				Because it is not possible to constrain the type of
				the enum, it is passed as a general enum object, but
				it will be cast to the proper type.
			\returns Name of the field.
		*/
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			// Casting the boxed Enum to SalesTaxCodeProperty throws InvalidCastException if the
			// value is any other enum type. A SalesTaxCodeProperty value with no case here returns
			// null rather than throwing, so callers must handle a null column name.
			switch ((SalesTaxCodeProperty)value)
			{
			case SalesTaxCodeProperty.Description:
				columnName = "Description";
				break;
			case SalesTaxCodeProperty.Guid:
				columnName = "GUID";
				break;
			case SalesTaxCodeProperty.ID:
				columnName = "ID";
				break;
			case SalesTaxCodeProperty.Revision:
				columnName = "LastUpdateCounter";
				break;
			case SalesTaxCodeProperty.TaxFreight:
				columnName = "TaxFreight";
				break;
			}

			return columnName;
		}

		/*!
			\brief Returns the field name, in the SalesTaxCode table,
				associated with the given property name in SalesTaxCodeDHO.
			\param propertyName Property within SalesTaxCodeDHO.
			\returns Name of the field.
		*/
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			
			// Matching is case-sensitive and uses the DHO property names. "Guid" maps to the
			// upper-case "GUID" column, and "Revision" maps to "LastUpdateCounter". An unmatched
			// name returns null.
			switch (propertyName)
			{
			case "Description":
				columnName = "Description";
				break;
			case "Guid":
				columnName = "GUID";
				break;
			case "ID":
				columnName = "ID";
				break;
			case "Revision":
				columnName = "LastUpdateCounter";
				break;
			case "TaxFreight":
				columnName = "TaxFreight";
				break;
			}

			return columnName;
		}

		#region Database Operation Methods

		/*!
			\brief Adds the parameter name and value to the given IDbCommand object.

			\param command DbCommand object.
			\param parameterName Name of the parameter to append.
			\param sortOrder PropertySortOrder object, corresponding to the item to be set.
			\param dho DHO containing the values to append.
		*/
		protected override IDbDataParameter AppendValueParameter(IDbCommand command,
			string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			SalesTaxCodeDHO dhoInst = (SalesTaxCodeDHO) dho;
			IDbDataParameter param = command.CreateParameter();

			// Size caps the string and byte length sent to the provider. Description is limited to
			// 30 and ID to 8, which matches LENGTH_ID. An unknown property throws instead of
			// adding an untyped parameter.
			switch ((SalesTaxCodeProperty) sortOrder.Property)
			{
			case SalesTaxCodeProperty.Description:
				param.Value = dhoInst.Description;
				param.DbType = DbType.String;
				param.Size = 30;
				break;
			case SalesTaxCodeProperty.Guid:
				param.Value = dhoInst.Guid.ToByteArray();
				param.DbType = DbType.Binary;
				param.Size = 16;
				break;
			case SalesTaxCodeProperty.ID:
				param.Value = dhoInst.ID;
				param.DbType = DbType.String;
				param.Size = 8;
				break;
			case SalesTaxCodeProperty.Revision:
				param.Value = dhoInst.Revision;
				param.DbType = DbType.UInt32;
				break;
			case SalesTaxCodeProperty.TaxFreight:
				param.Value = dhoInst.TaxFreight;
				param.DbType = DbType.UInt16;
				break;
			default:
				throw new InvalidCastException("Unknown property given.");
			}

			// The name is assigned and the parameter added only after the switch. A property that
			// throws therefore leaves the command's parameter list unchanged.
			param.ParameterName = parameterName;
			command.Parameters.Add(param);

			return param;
		}

		/*!
			\brief Returns the set of column names for which the given key information
				applies, when looking up a particular record.
			\param key Key information.
			\returns Array of database column names.
		*/
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyColNames = null;

			// The key's generic type decides the lookup column: a string key searches by ID and a
			// Guid key by GUID. Any other key type is logged and rejected with ArgumentException.
			if (key is KeyInfo<string>)
			{
				keyColNames = new string[]{
					"ID"
				};
			}
			else if (key is KeyInfo<Guid>)
			{
				keyColNames = new string[]{
					"GUID"
				};
			}
			else
			{
				Log.Error(LogFile.LogCategory.Application,
					"Bad key type given for SalesTaxCode");
				throw new ArgumentException("Unknown key type", "key");
			}

			return keyColNames;
		}

		/*!
			\brief Validate the lengths of the property values within the given
				key information against their maximum supported lengths.
			\param key KeyInfo object.
			\returns True if the key is fine, or false if at least one of the
				properties is too long.
		*/
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool lengthsOK = true;

			// The column names come from LookupKeyColumnNames, so an unsupported key type throws
			// here rather than returning false.
			string[] keyColNames = LookupKeyColumnNames(key);
			for (int i = 0; i < keyColNames.Length; i++)
			{
				string colName = keyColNames[i];

				// all the columns are strings only
				if (colName == "ID")
				{
					// Only the ID column has a length limit. A GUID key always passes, and an ID
					// of up to 8 characters passes. The cast assumes KeyValue(i) is a string,
					// which holds because ID comes only from a KeyInfo<string>.
					lengthsOK = (((string)key.KeyValue(i)).Length <= LENGTH_ID);
				}
				
				if (!lengthsOK)
					break;
			}

			return lengthsOK;
		}

		#endregion

		#region Database Selection Methods

		/*!
			\brief Fills the given data-holder object with values extracted from
				the given result record.

			\param groupNumber Field group number.
			\param record Result record (from a SELECT statement).
			\param baseDHO DHO into which the data will be put.
			\param currentColumn Index of the current column, which is incremented
				for each call to a GetXXX method.
		*/
		protected override void FillDHOFromReader(int groupNumber,
			IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its own columns first and advances currentColumn past them. The
			// reads below must follow the exact column order in SelectFieldsForGroup. For example,
			// if the base adds no columns, Description is at index 0, the five authorities are at
			// 4 to 8 and TaxFreight is at 9.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			SalesTaxCodeDHO dho = (SalesTaxCodeDHO) baseDHO;

			if (0 == groupNumber)
			{
				dho.Description =
					EntityDLO.GetString(record, currentColumn++);
				dho.Guid = EntityDLO.GetGuid(record, currentColumn++);
				dho.ID = EntityDLO.GetString(record, currentColumn++);
				dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
				// TaxAuthority1 to TaxAuthority5 are read in order into SalesTaxAuthorities[0] to
				// [4]. The loop count must stay equal to the number of TaxAuthority columns in the
				// select list.
				for (int i = 0; i < 5; i++)
				{
					dho.SalesTaxAuthorities[i] = EntityDLO.GetString(record, currentColumn++);
				}
				
				// The column holds a number. Any nonzero value reads as true, and 0 reads as
				// false.
				dho.TaxFreight =
					EntityDLO.GetUInt16(record, currentColumn++) != 0;

				// By default, consider this property set "unchanged";
				// any "set" method should mark that property as changed.
				dho.IsUnchanged = true;

			}
			else
			{
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber,
					this.GetType().Name));
			}
		}

		/*!
			\brief Returns a list of fields to include in a SELECT statement,
				corresponding to the given group number.

			\param groupNumber Field group number.

			\returns String containing field names.
		*/
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string sql = base.SelectFieldsForGroup(groupNumber);
			// The comma is added only when the base class returned fields, so an empty base list
			// does not produce a leading separator.
			if (sql != null && sql.Length > 0)
				sql += ", ";
			
			if (0 == groupNumber)
			{
				sql += "\"Description\", \"GUID\", \"ID\", \"LastUpdateCounter\", \"TaxAuthority1\", " +
					"\"TaxAuthority2\", \"TaxAuthority3\", \"TaxAuthority4\", \"TaxAuthority5\", \"TaxFreight\"";
				
			}
			else
			{
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber,
					this.GetType().Name));
			}

			return sql;
		}

		#endregion

		#region SQL Creation Methods

		// Methods in this section are used to add parameters to the
		// various types of database commands that do queries and
		// updates.
		// These methods are not to be confused with the ones starting
		// with AppendParameter.

		/// <summary>
		/// Adds values from the given DHO to the parameters of the given update command.
		/// </summary>
		/// <param name="baseDHO">DHO from which to take values.</param>
		/// <param name="command">Command to update.</param>
		/// <param name="dbOperation">The current DbOperation.</param>
		/// <param name="isReusingCmd">Indicates whether the command to update has previously been used.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Insert stores the current revision plus one. A DHO whose revision is 0 is written
			// with LastUpdateCounter 1.
			base.AddInsertCommandParametersForDHO(baseDHO, command,
				dbOperation, isReusingCmd);
			IDbDataParameter appended;
			SalesTaxCodeDHO dho = (SalesTaxCodeDHO) baseDHO;

			appended = EntityDLO.AddParameter(command, isReusingCmd, ":ID",
				DbType.String, dho.ID);
			appended = EntityDLO.AddParameter(command, isReusingCmd,
				":Description", DbType.String, dho.Description);
			for (int tra = 1; tra <= 5; tra++)
			{
				appended = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":TaxAuthority{0}", tra),
					DbType.String, dho.SalesTaxAuthorities[tra - 1]);
			}
			appended = EntityDLO.AddParameter(command, isReusingCmd,
				":TaxFreight", DbType.UInt16, dho.TaxFreight);
			appended = EntityDLO.AddGuidParameter(command, isReusingCmd,
				":GUID", dho.Guid);

			// add current + 1 revision
			appended = EntityDLO.AddParameter(command, isReusingCmd,
				":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
		}

		/// <summary>
		/// Adds parameters to the update command based on the values in the given DHO.
		/// </summary>
		/// <param name="baseDHO">DHO object.</param>
		/// <param name="command">Command to add parameters to.</param>
		/// <param name="dbOperation">The current DbOperation.</param>
		/// <param name="isReusingCmd">Indicates whether the command to update has previously been used.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber,
			EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter appended;
			SalesTaxCodeDHO dho = (SalesTaxCodeDHO) baseDHO;

			// The values are matched by position to the "?" placeholders in
			// GetUpdateColumnsForGroup. The order is ID, Description, TaxAuthority1 to 5,
			// TaxFreight, GUID, then LastUpdateCounter. Any reordering here or there must be made
			// in both places.
			if (0 == groupNumber)
			{
				appended = EntityDLO.AddParameter(command, isReusingCmd, ":ID",
					DbType.String, dho.ID);
				appended = EntityDLO.AddParameter(command, isReusingCmd,
					":Description", DbType.String, dho.Description);
				for (int tra = 1; tra <= 5; tra++)
				{
					appended = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":TaxAuthority{0}", tra),
						DbType.String, dho.SalesTaxAuthorities[tra - 1]);
				}
				appended = EntityDLO.AddParameter(command, isReusingCmd,
					":TaxFreight", DbType.UInt16, dho.TaxFreight);
				appended = EntityDLO.AddGuidParameter(command, isReusingCmd,
					":GUID", dho.Guid);
				// The current revision is sent unchanged because the SET clause writes "?+1". A
				// row at revision 7 is stored as 8.
				appended = EntityDLO.AddParameter(command, isReusingCmd,
					":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
			}
			else
			{
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber,
					this.GetType().Name));
			}
		}

		/// <summary>
		/// Appends a where clause to the given update command, if need be -- this
		/// depends on the particular DHO and the associated database table.
		/// </summary>
		/// <param name="groupNumber">Group number (most likely 0).</param>
		/// <param name="baseDHO">DHO object.</param>
		/// <param name="command">Command to which to append the where clause.</param>
		/// <param name="dbOperation">The current DbOperation.</param>
		/// <param name="isReusingCmd">Indicates whether the command to update has previously been used.</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber,
			EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter appended;
			SalesTaxCodeDHO dho = (SalesTaxCodeDHO) baseDHO;

			// These fill the "GUID = ? AND LastUpdateCounter = ?" placeholders from
			// GetWhereClause, in that order. If another writer has already raised the counter, the
			// WHERE clause matches no row and the update changes nothing.
			appended = EntityDLO.AddGuidParameter(command, isReusingCmd,
				":WhGUID", dho.Guid);
			// For group 0 the WHERE clause expects the revision the DHO was loaded with. For any
			// higher group it expects one more than that.
			uint correspondingRev = dho.MyRevision.RevisionNumber;
			if (groupNumber > 0)
			{
				// in this case, a new revision value has been appended to this
				// command
				correspondingRev++;
			}
			appended = EntityDLO.AddParameter(command, isReusingCmd,
				":WhLastUpdateCounter", DbType.UInt32, correspondingRev);
		}

		/// <summary>
		/// Gets the database table column names to update for the given field group.
		/// </summary>
		/// <param name="groupNumber">Group number.</param>
		/// <returns>SQL column names with "?" for values.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string sql = base.GetUpdateColumnsForGroup(groupNumber);
			if (sql != null && sql.Length > 0)
				sql += ", ";
			
			if (0 == groupNumber)
			{
				// LastUpdateCounter is computed in SQL as the bound value plus one, so the counter
				// advances on every successful update.
				sql +=
					"\"ID\" = ?, \"Description\" = ?, \"TaxAuthority1\" = ?, " +
					"\"TaxAuthority2\" = ?, \"TaxAuthority3\" = ?, \"TaxAuthority4\" = ?, \"TaxAuthority5\" = ?, " +
					"\"TaxFreight\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1";
			}
			else
			{
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber,
					this.GetType().Name));
			}

			return sql;
		}

		/// <summary>
		/// Gets the where clause to use when performing an update.
		/// </summary>
		/// <returns>Where clause with "?" for values.</returns>
		protected override string GetWhereClause()
		{
			string sql = base.GetWhereClause();
			string whereStub = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			if (sql == null || sql.Length == 0)
			{
				sql = whereStub;
			}
			else
			{
				// Both parts are parenthesized so that an OR in the base clause cannot weaken the
				// GUID and revision match.
				sql = String.Format("({0}) AND ({1})", sql, whereStub);
			}
			return sql;
		}

		#endregion

		/*!
			\brief Singleton object.
		*/
		public static SalesTaxCodeDLO Instance
		{
			get
			{
				// This uses double-checked locking. The volatile backing field ensures other
				// threads never see a partly built instance, and the lock ensures only one
				// instance is created.
				if (null == s_DLO)
				{
					lock (s_syncRoot)
					{
						if (null == s_DLO)
						{
							s_DLO = new SalesTaxCodeDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		/// <summary>
		/// No column is used to indicate active status.
		/// </summary>
		protected override string InactiveColumnName
		{
			get
			{
				// Returning null tells the base class that this table has no inactive-status
				// column.
				return null;
			}
		}

		/*!
			\brief Internal object used for synchronization.
		*/
		private static Object s_syncRoot = new Object();

		#region Members

		/*!
			\brief Backing field for Instance.
		*/
		private static volatile SalesTaxCodeDLO s_DLO;

		#endregion

		#region Constants

		//! Maximum length of the ID field.
		private const uint LENGTH_ID = 8;		


		#endregion
	}

	#endregion
}
