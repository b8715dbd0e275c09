/*
 * Gives the database mapping for MiniZenvatoTaxTableDHO over the "ZenvatoTaxTable" table, using a
 * single property group zero and a one-part string ID key. The select list, the read order in
 * FillDHOFromReader and the parameter types all cover the same five columns: FormulaClass,
 * FilingStatus, ID, Name and LastUpdateCounter. Rows are found by ID plus LastUpdateCounter.
 * Filter WHERE text is built by ZenvatoTaxTableDLO. Callers share one lazily created instance.
 */
#nullable disable

using System;
using System.Collections;
using System.Data;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Read access to the "ZenvatoTaxTable" table through MiniZenvatoTaxTableDHO. DeleteKeys
	/// refuses all deletes.
	/// </summary>
	public class MiniZenvatoTaxTableDLO : ZenvatoDLO
	{
		// The table's only property group.
		private const int GROUP_NUMBER_ZERO = 0;
		/// <summary>
		/// Lock object that guards the first creation of s_DLO in Instance.
		/// </summary>
		static object s_syncRoot = new object();

		/// <summary>
		/// Maximum length in characters of an ID key value.
		/// </summary>
		private const uint LENGTH_ID = 8;

		/// <summary>
		/// Volatile, so threads reading it outside the lock in Instance see the stored instance.
		/// </summary>
		static private volatile MiniZenvatoTaxTableDLO s_DLO = null;

		#region Constructors
		protected MiniZenvatoTaxTableDLO () : base ()
		{
		}
		#endregion	// End of Constructors

		#region Properties
		public override string TableName
		{
			get { return "ZenvatoTaxTable"; }
		}

		public override string PrimaryKeyColumnNames
		{
			get { return "ID"; }
		}

		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}
		#endregion	// End of Properties

		#region Public & Protected Methods

		public override DbOperationContext GetDbOperationContext(bool openConnection)
		{
			return DbManager.Instance.GetOperationContext(openConnection, "GLOBAL");
		}

		public override EntityDHO CreateDHO()
		{
			return new MiniZenvatoTaxTableDHO();
		}

		/// <summary>
		/// The key is the string in column 0 of the reader.
		/// </summary>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			string param = GetString(reader, 0);
			return new KeyInfo<string>(param);
		}

		/// <summary>
		/// The Classification property is stored in the "FormulaClass" column, and Revision in
		/// "LastUpdateCounter". Any value not listed returns null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string result = null;
			switch ((MiniZenvatoTaxTableProperty)value)
			{
				case MiniZenvatoTaxTableProperty.Classification:
					result = "FormulaClass";
					break;

				case MiniZenvatoTaxTableProperty.FilingStatus:
					result = "FilingStatus";
					break;

				case MiniZenvatoTaxTableProperty.ID:
					result = "ID";
					break;

				case MiniZenvatoTaxTableProperty.Name:
					result = "Name";
					break;

				case MiniZenvatoTaxTableProperty.Revision:
					result = "LastUpdateCounter";
					break;
			}
			return result;
		}

		/// <summary>
		/// Maps property names the same way as ColumnNameFromEnum. Unknown names return null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string result = null;

			switch (propertyName)
			{
				case "Classification":
					result = "FormulaClass";
					break;

				case "FilingStatus":
					result = "FilingStatus";
					break;

				case "ID":
					result = "ID";
					break;

				case "Name":
					result = "Name";
					break;

				case "Revision":
					result = "LastUpdateCounter";
					break;
			}
			return result;
		}

		/// <summary>
		/// Builds a typed parameter for the property that sortOrder.Property names. ID is sized 8
		/// and Name 30. Any property not listed throws InvalidCastException.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			MiniZenvatoTaxTableDHO tableDHO = (MiniZenvatoTaxTableDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch ((MiniZenvatoTaxTableProperty)(sortOrder.Property))
			{
				case (MiniZenvatoTaxTableProperty.Classification):
					parameter.Value = tableDHO.Classification;
					parameter.DbType = DbType.UInt32;
					break;

				case (MiniZenvatoTaxTableProperty.FilingStatus):
					parameter.Value = tableDHO.FilingStatus;
					parameter.DbType = DbType.UInt16;
					break;

				case (MiniZenvatoTaxTableProperty.ID):
					parameter.Value = tableDHO.ID;
					parameter.DbType = DbType.String;
					parameter.Size = 8;
					break;

				case (MiniZenvatoTaxTableProperty.Name):
					parameter.Value = tableDHO.Name;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;

				case (MiniZenvatoTaxTableProperty.Revision):
					parameter.Value = tableDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;

				default:
					throw new InvalidCastException("Unknown property given.");
			}
			parameter.ParameterName = parameterName;
			command.Parameters.Add (parameter);
			return parameter;
		}

		public override void  DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			throw new InvalidOperationException("You cannot delete a MiniZenvatoTaxTable!");
		}

		/// <summary>
		/// Only a single-string key is accepted, and it maps to the ID column. Any other key type
		/// is logged and then throws.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;

			if (key is KeyInfo<string>)
				columnNames = new string[] { "ID" };
			else
			{
				Log.Error(LogFile.LogCategory.Development, "Bad key type given for MiniZenvatoTaxTable");
				throw new ArgumentException("Unknown key type", "key");
			}

			return columnNames;
		}

		/// <summary>
		/// Example: an ID key of "ABCDEFGHI" has 9 characters, which is more than 8, so this
		/// returns false.
		/// </summary>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool lengthValid = true;
			string[] columnNames = LookupKeyColumnNames(key);
			for (int keyIndex = 0; keyIndex < columnNames.Length; keyIndex++)
			{
				switch (columnNames[keyIndex])
				{
					case "ID":
						lengthValid = (key.KeyValue(keyIndex) as string).Length <= 8;
						break;
				}
				if (lengthValid == false)
					break;
			}

			return lengthValid;
		}

		/// <summary>
		/// Reads after the base class's own columns. The five reads follow the order of
		/// SelectFieldsForGroup, and the enum values are cast from the unsigned integers read.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
			EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			MiniZenvatoTaxTableDHO dho = (MiniZenvatoTaxTableDHO)baseDHO;
			if (groupNumber == GROUP_NUMBER_ZERO)
			{
				dho.Classification = (FormulaClassification)GetUInt32(record, currentColumn++);
				dho.FilingStatus = (FilingStatus)GetUInt16(record, currentColumn++);
				dho.ID = GetString(record, currentColumn++);
				dho.Name = GetString(record, currentColumn++);
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				dho.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString (), GetType().Name));
			}
		}

		/// <summary>
		/// Adds a comma only when the base returned text. Any group other than zero throws.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string result = base.SelectFieldsForGroup(groupNumber);
			if (result != null && result.Length > 0)
				result += ", ";
			if (groupNumber == GROUP_NUMBER_ZERO)
			{
				result += "\"FormulaClass\", \"FilingStatus\", \"ID\", \"Name\", \"LastUpdateCounter\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString (), GetType().Name));
			}
			return result;
		}

		/// <summary>
		/// The ID/counter test stands alone, or it is ANDed with any base clause, each side in
		/// parentheses.
		/// </summary>
		protected override string GetWhereClause()
		{
			string result = base.GetWhereClause ();
			string newText = "\"ID\" = ? AND \"LastUpdateCounter\" = ?";
			if (result == null  ||  result.Length == 0)
			{
				result = newText;
			}
			else
			{
				result = String.Format ("({0}) AND ({1})", result, newText);
			}
			return result;
		}

		/// <summary>
		/// Filter WHERE text is delegated to the ZenvatoTaxTableDLO singleton, so both classes
		/// build their filters the same way.
		/// </summary>
		public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter,
			EntityDHO dho, bool isForEnumerator, bool isMovingForward)
		{
			// call into ZenvatoTaxTableDLO this gets rid of all the duplicated where directives.
			ZenvatoTaxTableDLO.Instance.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
		}
		#endregion	// End of Public & Protected Methods

		#region Public & Static Methods
		/// <summary>
		/// Returns a singleton to the default MiniZenvatoTaxTable DLO.
		/// </summary>
		/// <value>A singleton per AppDomain per type.</value>
		public static MiniZenvatoTaxTableDLO Instance
		{
			get
			{
				// The check outside the lock skips locking once the instance exists. The check
				// inside the lock makes sure only one instance is created when several threads
				// race.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new MiniZenvatoTaxTableDLO();
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion	// End of Public & Static Methods
	}
}
