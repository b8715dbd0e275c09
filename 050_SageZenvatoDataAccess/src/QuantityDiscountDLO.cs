/*
 * Maps rows of the "Quantity Discount" table to QuantityDiscountDHO objects for the data-access
 * framework it extends. It supplies the table, key and revision column names, turns property enums
 * or names into column names, builds the select list, reads rows into a DHO, and binds the
 * parameters for insert, update and the update's WHERE clause. Only group 0 is supported, and any
 * other group number throws ApplicationException. The select list must stay in step with the read
 * order in FillDHOFromReader. The SET list must stay in step with the parameter order in
 * AddUpdateCommandParametersForDHO, because the SQL uses positional "?" placeholders. Updates
 * match on both the GUID and LastUpdateCounter, and one shared instance is handed out through
 * Instance.
 */
using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess
{

	/// <summary>
	/// DataLogicObject: This is the main data access logic class for QuantityDiscount
	/// </summary>
	public class QuantityDiscountDLO : ZenvatoDLO
	{
		/// <summary>
		/// The constructor is protected, so outside code obtains the object through Instance rather
		/// than creating its own.
		/// </summary>
		protected QuantityDiscountDLO() : base() {}
		/// <summary>
		/// Upper bound on the length of a string ID key, checked in ValidateKeyLengths. It equals
		/// the Size of 20 given to the ID parameter in AppendValueParameter.
		/// </summary>
		private const uint LENGTH_ID = 20;
		/// <summary>
		/// This field is volatile so the double-checked read in Instance sees either null or a
		/// fully constructed object.
		/// </summary>
		private static volatile QuantityDiscountDLO s_DLO;
		public override string TableName
		{
			get { return "Quantity Discount"; }
		}

		public override string PrimaryKeyColumnNames
		{
			get { return "QtyDiscGUID"; }
		}

		public override string RevisionColumnNames
		{
			// This revision column appears in both the WHERE clause and the SET list, so a row
			// written by someone else since it was read no longer matches.
			get { return "LastUpdateCounter"; }
		}

		/// <summary>
		/// Supplies the empty object that FillDHOFromReader later casts to QuantityDiscountDHO and
		/// fills.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new QuantityDiscountDHO();
		}
		
		/// <summary>
		/// Maps only the scalar properties. Any value without a case, such as a value for the
		/// Discount or MinQuantity arrays, falls through and returns null. Revision maps to
		/// LastUpdateCounter rather than to a column of its own name.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			switch((QuantityDiscountProperty)value)
			{
				case QuantityDiscountProperty.CalcMethod:
					columnName = "CalcMethod";
					break;
				case QuantityDiscountProperty.Description:
					columnName = "Description";
					break;
				case QuantityDiscountProperty.ID:
					columnName = "ID";
					break;
				case QuantityDiscountProperty.Inactive:
					columnName = "Inactive";
					break;
				case QuantityDiscountProperty.QtyDiscGuid:
					columnName = "QtyDiscGUID";
					break;
				case QuantityDiscountProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				case QuantityDiscountProperty.RoundingCents:
					columnName = "RoundingCents";
					break;
				case QuantityDiscountProperty.RoundingMethod:
					columnName = "RoundingMethod";
					break;
			}
			return columnName;
		}

		/// <summary>
		/// Matches property names case-sensitively, so "QtyDiscGuid" becomes "QtyDiscGUID", while
		/// "qtydiscguid" or an unknown name returns null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch(propertyName)
			{
				case "CalcMethod":
					columnName = "CalcMethod";
					break;
				case "Description":
					columnName = "Description";
					break;
				case "ID":
					columnName = "ID";
					break;
				case "Inactive":
					columnName = "Inactive";
					break;
				case "QtyDiscGuid":
					columnName = "QtyDiscGUID";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				case "RoundingCents":
					columnName = "RoundingCents";
					break;
				case "RoundingMethod":
					columnName = "RoundingMethod";
					break;
			}
			return columnName;
		}
		
		/// <summary>
		/// Builds one parameter holding the DHO's current value of the property named by sortOrder.
		/// It types and sizes the parameter like that column, names it, appends it to the command
		/// and returns it. A property with no case throws InvalidCastException before anything is
		/// added.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			QuantityDiscountDHO quantitydiscountDHO = (QuantityDiscountDHO)dho;

			IDbDataParameter parm = command.CreateParameter();

			switch((QuantityDiscountProperty)sortOrder.Property)
			{
				case QuantityDiscountProperty.CalcMethod:
					parm.Value = quantitydiscountDHO.CalcMethod;
					parm.DbType = DbType.UInt16;
					break;
				case QuantityDiscountProperty.Description:
					parm.Value = quantitydiscountDHO.Description;
					parm.DbType = DbType.String;
					parm.Size = 30;
					break;
				case QuantityDiscountProperty.ID:
					parm.Value = quantitydiscountDHO.ID;
					parm.DbType = DbType.String;
					parm.Size = 20;
					break;
				case QuantityDiscountProperty.Inactive:
					parm.Value = quantitydiscountDHO.Inactive;
					parm.DbType = DbType.Byte;
					break;
				case QuantityDiscountProperty.QtyDiscGuid:
					// The Guid is bound as its 16-byte array, matching how QtyDiscGUID is read
					// back with GetGuid and written by AddGuidParameter.
					parm.Value = quantitydiscountDHO.QtyDiscGuid.ToByteArray();
					parm.DbType = DbType.Binary;
					parm.Size = 16;
					break;
				case QuantityDiscountProperty.Revision:
					parm.Value = quantitydiscountDHO.Revision;
					parm.DbType = DbType.UInt32;
					break;
				case QuantityDiscountProperty.RoundingCents:
					parm.Value = quantitydiscountDHO.RoundingCents;
					parm.DbType = DbType.Decimal;
					// Precision 39 and scale 19 are the same settings every decimal parameter in
					// this class uses.
					parm.Precision = 39;
					parm.Scale = 19;
					break;
				case QuantityDiscountProperty.RoundingMethod:
					parm.Value = quantitydiscountDHO.RoundingMethod;
					parm.DbType = DbType.UInt16;
					break;
				default:
					throw new System.InvalidCastException("Unknown property given.");
			}

			parm.ParameterName   = parameterName;

			command.Parameters.Add(parm);
			return parm;
		}
		
		/// <summary>
		/// The key's runtime type picks the column. A Guid key searches QtyDiscGUID, a string key
		/// searches ID, and any other key is logged and rejected with ArgumentException.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyColumns = null;
			if (key is KeyInfo<System.Guid>)
			{
				keyColumns = new string [] { "QtyDiscGUID"};
			}
			else if (key is KeyInfo<string>)
			{
				keyColumns = new string [] { "ID"};
			}
			else
			{
				Log.Error(LogFile.LogCategory.Data, "Bad key type given for QuantityDiscount");
				throw new System.ArgumentException("Unknown key type", "key");
			}
			return keyColumns;
		}

		/// <summary>
		/// Only an ID column is length-checked, so a Guid key is always valid. A string key of 21
		/// characters returns false, and one of 20 characters returns true.
		/// </summary>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool isKeyLengthValid = true;
			string[] keyColumns = LookupKeyColumnNames(key);
			for (int i = 0; i < keyColumns.Length; ++i)
			{
				string column = keyColumns[i];
				if (column == "ID")
				{
					isKeyLengthValid = ((string)key.KeyValue(i)).Length <= LENGTH_ID;
				}
				if (!isKeyLengthValid) break;
			}
			return isKeyLengthValid;
		}

		/// <summary>
		/// currentColumn is a cursor shared by reference. The base call consumes its own columns
		/// first, then this method reads one column per step in exactly the order
		/// SelectFieldsForGroup lists them. The loops must consume five Discount, five MinQuantity,
		/// ten PriceLevel and five QuantitySet columns to stay aligned.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			QuantityDiscountDHO quantityDiscountDHO = (QuantityDiscountDHO) baseDHO;
			if (groupNumber == 0)
			{
				// Stored as an unsigned 16-bit number and cast to the enum with no range check.
				quantityDiscountDHO.CalcMethod = (QuantityDiscountCalculationMethod)EntityDLO.GetUInt16(record, currentColumn++);
				quantityDiscountDHO.Description = EntityDLO.GetString(record, currentColumn++);
				for (int i = 0; i < QuantityDiscountDHO.MAX_DISCOUNT; ++i)
				{
					quantityDiscountDHO.Discount[i] = EntityDLO.GetDecimal(record, currentColumn++);
				}

				quantityDiscountDHO.ID = EntityDLO.GetString(record, currentColumn++);
				quantityDiscountDHO.Inactive = EntityDLO.GetBooleanByte(record, currentColumn++);
				for (int i = 0; i < QuantityDiscountDHO.MAX_DISCOUNT; ++i)
				{
					quantityDiscountDHO.MinQuantity[i] = EntityDLO.GetDecimal(record, currentColumn++);
				}

				for (int i = 0; i < QuantityDiscountDHO.MAX_PRICE_LEVELS; ++i)
				{
					quantityDiscountDHO.PriceLevelSelected[i] = EntityDLO.GetByte(record, currentColumn++);
				}

				quantityDiscountDHO.QtyDiscGuid = EntityDLO.GetGuid(record, currentColumn++);
				for (int i = 0; i < QuantityDiscountDHO.MAX_DISCOUNT; ++i)
				{
					quantityDiscountDHO.QuantitySet[i] = EntityDLO.GetByte(record, currentColumn++);
				}

				// The revision is kept in MyRevision, where the update code reads it both to bind
				// the SET value and to bind the WHERE match.
				quantityDiscountDHO.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
				quantityDiscountDHO.RoundingCents = EntityDLO.GetDecimal(record, currentColumn++);
				quantityDiscountDHO.RoundingMethod = (QuantityDiscountRoundingMethod)EntityDLO.GetUInt16(record, currentColumn++);
				// Flags the freshly loaded object as unchanged, so the field assignments above do
				// not count as user edits.
				quantityDiscountDHO.IsUnchanged = true;
			}
			else
			{
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
					this.GetType().Name));
			}
		}

		/// <summary>
		/// Appends this table's columns after whatever the base returns, adding ", " only when the
		/// base text is non-empty. For example, a base of "A" gives "A, \"CalcMethod\", ...". A
		/// null base gives just this list, because C# treats null as empty in concatenation.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string selectFields = base.SelectFieldsForGroup(groupNumber);
			if(selectFields != null && selectFields.Length > 0)
			{
				selectFields += ", ";
			}
			if (groupNumber == 0)
			{
				// The order here is the read order in FillDHOFromReader. Inserting, removing or
				// moving a column means changing that method in the same way.
				selectFields += @"""CalcMethod"", ""Description"", ""Discount1"", ""Discount2"", ""Discount3"", ""Discount4"", ""Discount5"", ""ID"", ""Inactive"", ""MinQuantity1"", ""MinQuantity2"", ""MinQuantity3"", ""MinQuantity4"", ""MinQuantity5"", ""PriceLevel1Selected"", ""PriceLevel2Selected"", ""PriceLevel3Selected"", ""PriceLevel4Selected"", ""PriceLevel5Selected"", ""PriceLevel6Selected"", ""PriceLevel7Selected"", ""PriceLevel8Selected"", ""PriceLevel9Selected"", ""PriceLevel10Selected"", ""QtyDiscGUID"", ""QuantitySet1"", ""QuantitySet2"", ""QuantitySet3"", ""QuantitySet4"", ""QuantitySet5"", ""LastUpdateCounter"", ""RoundingCents"", ""RoundingMethod""";
			}
			else
			{
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
					this.GetType().Name));
			}
			return selectFields;
		}

		/// <summary>
		/// Binds every column for a new row after the base parameters. The array loops count s1
		/// from 1 for the parameter names but read index s1 - 1, so ":Discount1" carries
		/// Discount[0].
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			QuantityDiscountDHO quantityDiscountDHO = (QuantityDiscountDHO)baseDHO;

			IDbDataParameter parameter;
			parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":QtyDiscGUID", quantityDiscountDHO.QtyDiscGuid);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ID", DbType.String, quantityDiscountDHO.ID);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Description", DbType.String, quantityDiscountDHO.Description);
			// The stored counter is one past the in-memory revision; for example, RevisionNumber 0
			// is written as 1.
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, quantityDiscountDHO.MyRevision.RevisionNumber + 1);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Inactive", DbType.Byte, quantityDiscountDHO.Inactive);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CalcMethod", DbType.UInt16, (ushort)quantityDiscountDHO.CalcMethod);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoundingMethod", DbType.UInt16, (ushort)quantityDiscountDHO.RoundingMethod);
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoundingCents", DbType.Decimal, quantityDiscountDHO.RoundingCents);
			// Precision and scale are set on the parameter just returned, which is the
			// RoundingCents parameter.
			parameter.Precision = 39;
			parameter.Scale = 19;
			for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_DISCOUNT; ++s1)
			{
				parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":QuantitySet{0}", s1), DbType.Byte, (byte)quantityDiscountDHO.QuantitySet[s1 - 1]);
			}

			for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_DISCOUNT; ++s1)
			{
				parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":MinQuantity{0}", s1), DbType.Decimal, quantityDiscountDHO.MinQuantity[s1 - 1]);
				parameter.Precision = 39;
				parameter.Scale = 19;
			}

			for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_DISCOUNT; ++s1)
			{
				parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":Discount{0}", s1), DbType.Decimal, quantityDiscountDHO.Discount[s1 - 1]);
				parameter.Precision = 39;
				parameter.Scale = 19;
			}

			for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_PRICE_LEVELS; ++s1)
			{
				parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PriceLevel{0}Selected", s1), DbType.Byte, (byte)quantityDiscountDHO.PriceLevelSelected[s1 - 1]);
			}
		}

		/// <summary>
		/// Binds the SET values in exactly the order of GetUpdateColumnsForGroup's list: GUID, ID,
		/// Description, counter, Inactive, CalcMethod, RoundingMethod, RoundingCents, then
		/// QuantitySet, MinQuantity, Discount and PriceLevel. With positional placeholders, moving
		/// one line here without moving its column there writes values into the wrong columns.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			QuantityDiscountDHO quantityDiscountDHO = (QuantityDiscountDHO)baseDHO;

			IDbDataParameter parameter;
			if (groupNumber == 0)
			{
				parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":QtyDiscGUID", quantityDiscountDHO.QtyDiscGuid);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ID", DbType.String, quantityDiscountDHO.ID);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Description", DbType.String, quantityDiscountDHO.Description);
				// Unlike insert, the current revision is passed unchanged, because the SET text
				// "?+1" increments it in SQL; for example, 7 is stored as 8.
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, quantityDiscountDHO.MyRevision.RevisionNumber);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Inactive", DbType.Byte, quantityDiscountDHO.Inactive);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CalcMethod", DbType.UInt16, (ushort)quantityDiscountDHO.CalcMethod);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoundingMethod", DbType.UInt16, (ushort)quantityDiscountDHO.RoundingMethod);
				parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoundingCents", DbType.Decimal, quantityDiscountDHO.RoundingCents);
				parameter.Precision = 39;
				parameter.Scale = 19;
				for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_DISCOUNT; ++s1)
				{
					parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":QuantitySet{0}", s1), DbType.Byte, (byte)quantityDiscountDHO.QuantitySet[s1 - 1]);
				}

				for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_DISCOUNT; ++s1)
				{
					parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":MinQuantity{0}", s1), DbType.Decimal, quantityDiscountDHO.MinQuantity[s1 - 1]);
					parameter.Precision = 39;
					parameter.Scale = 19;
				}

				for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_DISCOUNT; ++s1)
				{
					parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":Discount{0}", s1), DbType.Decimal, quantityDiscountDHO.Discount[s1 - 1]);
					parameter.Precision = 39;
					parameter.Scale = 19;
				}

				for (int s1 = 1; s1 <= QuantityDiscountDHO.MAX_PRICE_LEVELS; ++s1)
				{
					parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PriceLevel{0}Selected", s1), DbType.Byte, (byte)quantityDiscountDHO.PriceLevelSelected[s1 - 1]);
				}
			}
			else
			{
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
					this.GetType().Name));
			}
		}

		/// <summary>
		/// Supplies the two values for GetWhereClause's "QtyDiscGUID = ? AND LastUpdateCounter =
		/// ?", after the base's WHERE parameters. These are added after the SET parameters, in the
		/// same order as the placeholders.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			QuantityDiscountDHO quantityDiscountDHO = (QuantityDiscountDHO)baseDHO;

			IDbDataParameter parameter;
			parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhQtyDiscGUID", quantityDiscountDHO.QtyDiscGuid);
			uint revNum = quantityDiscountDHO.MyRevision.RevisionNumber;
			// For group 0 the WHERE matches the revision as loaded, for example 7. A group number
			// above 0 would match 8, the value a prior group update would already have written.
			if(0 < groupNumber)
			{
				++revNum;
			}
			parameter = EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revNum);
		}

		/// <summary>
		/// Uses the same append-after-base pattern as SelectFieldsForGroup. The counter column is
		/// assigned "?+1", so the database does the increment.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string setColumns = base.GetUpdateColumnsForGroup(groupNumber);
			if(setColumns != null && setColumns.Length > 0)
			{
				setColumns += ", ";
			}
			if (groupNumber == 0)
			{
				setColumns += @"""QtyDiscGUID"" = ?, ""ID"" = ?, ""Description"" = ?, ""LastUpdateCounter"" = ?+1, ""Inactive"" = ?, ""CalcMethod"" = ?, ""RoundingMethod"" = ?, ""RoundingCents"" = ?, ""QuantitySet1"" = ?, ""QuantitySet2"" = ?, ""QuantitySet3"" = ?, ""QuantitySet4"" = ?, ""QuantitySet5"" = ?, ""MinQuantity1"" = ?, ""MinQuantity2"" = ?, ""MinQuantity3"" = ?, ""MinQuantity4"" = ?, ""MinQuantity5"" = ?, ""Discount1"" = ?, ""Discount2"" = ?, ""Discount3"" = ?, ""Discount4"" = ?, ""Discount5"" = ?, ""PriceLevel1Selected"" = ?, ""PriceLevel2Selected"" = ?, ""PriceLevel3Selected"" = ?, ""PriceLevel4Selected"" = ?, ""PriceLevel5Selected"" = ?, ""PriceLevel6Selected"" = ?, ""PriceLevel7Selected"" = ?, ""PriceLevel8Selected"" = ?, ""PriceLevel9Selected"" = ?, ""PriceLevel10Selected"" = ?";
			}
			else
			{
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
			return setColumns;
		}

		/// <summary>
		/// Combines the base clause with the GUID-and-counter match. For example, a base of "X"
		/// becomes "(X) AND (\"QtyDiscGUID\" = ? AND \"LastUpdateCounter\" = ?)". An update whose
		/// row counter has changed since it was read then matches no row.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			string updateWhereClause = @"""QtyDiscGUID"" = ? AND ""LastUpdateCounter"" = ?";
			if(whereClause == null || whereClause.Length == 0)
			{
				whereClause = updateWhereClause;
			}
			else
			{
				whereClause = string.Format("({0}) AND ({1})", whereClause, updateWhereClause);
			}
			return whereClause;
		}

		/// <summary>
		/// Returns the single shared instance of this DLO.
		/// </summary>
		public static QuantityDiscountDLO Instance
		{
			get
			{
				// Double-checked locking: the outer test skips the lock once the instance exists,
				// and the inner test stops two threads that both saw null from each creating an
				// instance.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new QuantityDiscountDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		/// <summary>
		/// The lock object is created by a static initializer, so it exists before Instance first
		/// locks on it.
		/// </summary>
		private static object s_syncRoot = new object();
	}
}
