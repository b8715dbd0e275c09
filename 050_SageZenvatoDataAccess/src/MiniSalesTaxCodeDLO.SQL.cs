using System;
using System.Collections;
using System.Data;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is the MiniSalesTaxCode's Data Layer Object.  It honors the contract
	/// specified in the interface of EntityDLO and adds additional methods
	/// specific to the MiniSalesTaxCodeDLO.
	/// 
	/// You should not need to utilize this object directly, the entire data layer
	/// is available through the ZenvatoDataAccess facade.
	/// </summary>
	public class MiniSalesTaxCodeDLO : ZenvatoDLO
	{
		#region constants

		/// <summary>
		/// Maximum ID length, used both for the parameter size and for key validation.
		/// </summary>
		private const uint LENGTH_ID = 8;

		#endregion

		#region instance variables

		/// <summary>
		/// Created lazily by Instance; volatile so the double-checked read sees a fully built
		/// object.
		/// </summary>
		private static volatile MiniSalesTaxCodeDLO s_DLO;
		private static object s_syncRoot = new Object();

		#endregion

		#region constructors

		///<summary>
		///Constructor for MiniSalesTaxCodeDLO
		///</summary>
		protected MiniSalesTaxCodeDLO()
		{
		}

		#endregion

		#region abstract methods required by base class

		///<summary>
		///Table Name property 
		///</summary>
		public override string TableName
		{
			get { return "Tax_Code"; }
		}

		/// <summary>
		/// Gets the name of the column for revision checking.  Some tables may have multiple
		/// columns, so they must be comma separated.
		/// </summary>
		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}

		///<summary>
		///Method to create the DHO for this DLO
		///</summary>
		///<returns></returns>
		public override EntityDHO CreateDHO()
		{
			return new MiniSalesTaxCodeDHO();
		}

		///<summary>
		///Method to convert enum values to Table column names
		///</summary>
		///<param name="value">MiniSalesTaxCodeProperty</param>
		///<returns>column name</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			// Null is returned for any enum value without a case.
			string columnName = null;

			switch ((MiniSalesTaxCodeProperty)value)
			{
				case MiniSalesTaxCodeProperty.ID:
					columnName = "ID";
					break;
				case MiniSalesTaxCodeProperty.Description:
					columnName = "Description";
					break;
				case MiniSalesTaxCodeProperty.Guid:
					columnName = "GUID";
					break;
				case MiniSalesTaxCodeProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
			} // end switch

			return columnName;
		}

		///<summary>
		///Method to convert class property names into names of columns in the table
		///</summary>
		///<param name="propertyName"></param>
		///<returns></returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;

			switch (propertyName)
			{
				case "ID":
					columnName = "ID";
					break;
				case "Description":
					columnName = "Description";
					break;
				case "Guid":
					columnName = "GUID";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Creates and appends the data parameter associated with the column.
		/// </summary>
		/// <param name="command">The command where it will be appended.</param>
		/// <param name="parameterName">The name of the parameter.</param>
		/// <param name="sortOrder">The item atoms sort order to be converted.</param>
		/// <param name="dho">The DHO containing the data.</param>
		/// <returns>The parameter appended to the command.</returns>
		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command,
			string parameterName,
			PropertySortOrder sortOrder,
			EntityDHO dho)
		{
			// Throws InvalidCastException if handed another DHO type.
			MiniSalesTaxCodeDHO myDHO = (MiniSalesTaxCodeDHO)dho;

			IDbDataParameter param = command.CreateParameter();

			switch ((MiniSalesTaxCodeProperty)sortOrder.Property)
			{
				case MiniSalesTaxCodeProperty.ID:
					param.Value = myDHO.ID;
					param.DbType = DbType.String;
					param.Size = (int)LENGTH_ID;
					break;
				case MiniSalesTaxCodeProperty.Description:
					param.Value = myDHO.Description;
					param.DbType = DbType.String;
					param.Size = 30;
					break;
				case MiniSalesTaxCodeProperty.Guid:
					param.Value = myDHO.Guid.ToByteArray();
					// Guid is bound with size 16, the byte length of a Guid.
					param.DbType = DbType.Binary;
					param.Size = 16;
					break;
				case MiniSalesTaxCodeProperty.Revision:
					param.Value = myDHO.Revision;
					param.DbType = DbType.UInt32;
					break;
				default:
					// Only the four listed properties can be used to sort or filter.
					throw new InvalidCastException("Unknown property given.");
			}

			// Add the parameter.
			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		}

		#endregion

		#region public methods from the IEntityDLOSQL interface

		/// <summary>
		/// Deletes the criteria matched by the keys in the list.
		/// </summary>
		/// <param name="keyCollection">The list of keys to match.</param>
		/// <param name="dbOperation">The db operation with details to use in setting up the database command.</param>
		/// <exception cref="InvalidOperationException">Always thrown, since this item cannot be deleted.</exception>
		public override void DeleteKeys(ICollection keyCollection, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation)
		{
			// Tax codes are never deleted through this layer; every delete request fails here.
			throw new InvalidOperationException("You cannot delete a MiniSalesTaxCode!");
		}

		#endregion

		#region Key Processing

		/// <summary>
		/// Gets the column names for the given key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <returns>The columns that match the keys given.</returns>
		/// <exception cref="System.ArgumentException">Thrown if the given key type is not supported.</exception>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columns = null;

			// A string key maps to ID and a Guid key to GUID; other key types are logged and
			// rejected.
			if (key is KeyInfo<string>)
				columns = new String[] { "ID" };
			else if (key is KeyInfo<Guid>)
				columns = new String[] { "GUID" };
			else
			{
				Log.Error(LogFile.LogCategory.Operation, "Bad key type given for MiniSalesTaxCode");
				throw new ArgumentException("Unknown key type", "key");
			}

			return columns;
		}

		/// <summary>
		/// Method to check the key lengths
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool returnValue = true;

			string[] keyColumnNames = LookupKeyColumnNames(key);
			for (int i = 0; i < keyColumnNames.Length; i++)
			{
				string columnName = keyColumnNames[i];

				// We only need to check ID since they are the ones that could come in 
				// with a value larger than what we'll handle.
				if (columnName == "ID")
					returnValue = ((key.KeyValue(i) as string).Length <= LENGTH_ID);

				if (returnValue == false)
					break;
			}

			return returnValue;
		}

		#endregion

		#region Load Data

		/// <summary>
		/// This method is used to fill a DHO when given a valid record.  To get additional
		/// properties for the DHO, pass in the desired group number and if it isn't already there,
		/// the data for it will be appended.  The column the record is currently at should
		/// be passed in as the fourth parameter.
		/// </summary>
		/// <param name="groupNumber">The group number of properties to fill.</param>
		/// <param name="record">The record to pull the data from.</param>
		/// <param name="baseDHO">The DHO to fill.</param>
		/// <param name="currentColumn">The current column in the record.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class consumes its columns first and advances currentColumn past them.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			MiniSalesTaxCodeDHO myDHO = (MiniSalesTaxCodeDHO)baseDHO;

			// this does not use a switch statement since all items are listed in
			// order by group number
			if (groupNumber == 0)
			{
				myDHO.ID = GetString(record, currentColumn++);
				myDHO.Description = GetString(record, currentColumn++);
				// Reads TaxAuthority1..5 into slots 0 to 4. The getter creates the array if it is
				// null.
				for (int i = 0; i < 5; ++i)
					myDHO.SalesTaxAuthorities[i] = GetString(record, currentColumn++);
				// GUID and revision come after the five authority columns, matching the select
				// list order.
				myDHO.Guid = GetGuid(record, currentColumn++);
				myDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				// Marks the loaded record as unmodified so loading alone does not count as an
				// edit.
				myDHO.IsUnchanged = true;
			}
			else
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
		}

		/// <summary>
		/// This method returns a string of the columns to select for the requested group.
		/// </summary>
		/// <param name="groupNumber"></param>
		/// <returns></returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			if (fields != null && fields.Length != 0)
				fields += ", ";

			// this does not use a switch statement since all items are listed in
			// order by group number
			if (groupNumber == 0)
			{
				// Column order must match the ordinal reads in FillDHOFromReader.
				fields +=
					"\"ID\", " +
					"\"Description\", \"TaxAuthority1\", \"TaxAuthority2\", \"TaxAuthority3\", " +
					"\"TaxAuthority4\", \"TaxAuthority5\", " +
					"\"GUID\", \"LastUpdateCounter\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return fields;
		}

		/// <summary>
		/// Method to adjust the WHERE clause to include the revision
		/// </summary>
		/// <returns></returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();

			// The placeholders bind positionally as GUID, then the expected revision. A stale
			// revision makes the statement match no row.
			string revisionCheckText = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

			if (whereClause == null || whereClause.Length == 0)
				whereClause = revisionCheckText;
			else
				whereClause = String.Format("({0}) AND ({1})", whereClause, revisionCheckText);

			return whereClause;
		}

		#endregion

		#region public static method(s)

		// sharing the sql generation
		/// <summary>
		/// Appends the text used to append the where clause to the query statement text,
		/// and appends any needed parameters to the command object.
		/// </summary>
		/// <param name="command"></param>
		/// <param name="whereText"></param>
		/// <param name="filter"></param>
		/// <param name="dho"></param>
		/// <param name="isForEnumerator"></param>
		/// <param name="isMovingForward"></param>
		public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
		{
			// Just call into the "real" DLO since it has identical columns/properties in the SortOrder
			SalesTaxCodeDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
		}

		///<summary>
		///Pseudo singleton to be used externally
		///</summary>
		public static MiniSalesTaxCodeDLO Instance
		{
			get
			{
				// Double-checked locking: the lock is taken only while the instance is still null.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new MiniSalesTaxCodeDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		#endregion
	}
}
