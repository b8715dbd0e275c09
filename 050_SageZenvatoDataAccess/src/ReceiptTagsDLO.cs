/*
 * Maps rows of the ReceiptTags table to ReceiptTagsDHO objects for the ZenvatoDLO base class. It
 * names the table and its columns, builds the SELECT column list and reads each row back in that
 * same order, and builds typed parameters for inserts, updates and single-property values chosen
 * by a sort order. Each row has a GUID key and two five-part journal keys, stored as RP_ and SP_
 * columns. Updates are guarded by LastUpdateCounter: the SET clause stores the held revision plus
 * one, and the WHERE clause requires both the GUID and the held revision. The column strings,
 * parameter methods and reader must share one column order, because the placeholders are unnamed
 * "?" marks.
 */
#pragma warning disable 1591
#region Using directives

using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

#endregion

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Every EntityDHO passed into this class is cast to ReceiptTagsDHO, so any other DHO type
	/// fails at the cast with InvalidCastException.
	/// </summary>
	public class ReceiptTagsDLO: ZenvatoDLO
	{
	#region Protected Constructor

		/// <summary>
		/// Protected so that callers go through the Instance singleton rather than creating their
		/// own copies.
		/// </summary>
		protected ReceiptTagsDLO() : base() {}
    
	#endregion

	#region DLO Metadata
	public override string TableName
	{
		get { return "ReceiptTags"; }
	}

	/// <summary>
	/// Names the same counter column that GetWhereClause and GetUpdateColumnsForGroup use for the
	/// revision check.
	/// </summary>
	public override string RevisionColumnNames
	{
			get { return "LastUpdateCounter"; }
	}

	#endregion

	#region DLO overrides

		/// <summary>
		/// Produces the concrete DHO type that the fill, insert and update methods below cast their
		/// EntityDHO argument back to.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new ReceiptTagsDHO();
		}
    
	/// <summary>
	/// Returns null for any value without a case. The Revision property maps to LastUpdateCounter,
	/// and Guid maps to the upper-case GUID column.
	/// </summary>
	public override string ColumnNameFromEnum(Enum value)
	{
		string s = null;
		switch((ReceiptTagsProperty)value)
		{
			case ReceiptTagsProperty.DateRecpt:                 s = "DateRecpt"; break;
			case ReceiptTagsProperty.Guid:                      s = "GUID"; break;
			case ReceiptTagsProperty.JKeyRecpt_Journal:         s = "RP_Journal"; break;
			case ReceiptTagsProperty.JKeyRecpt_Partner:         s = "RP_Partner"; break;
			case ReceiptTagsProperty.JKeyRecpt_Period:          s = "RP_Period"; break;
			case ReceiptTagsProperty.JKeyRecpt_Shadow:          s = "RP_Shadow"; break;
			case ReceiptTagsProperty.JKeyRecpt_TrxNumber:       s = "RP_TrxNumber"; break;
			case ReceiptTagsProperty.JKeySale_Journal:          s = "SP_Journal"; break;
			case ReceiptTagsProperty.JKeySale_Partner:          s = "SP_Partner"; break;
			case ReceiptTagsProperty.JKeySale_Period:           s = "SP_Period"; break;
			case ReceiptTagsProperty.JKeySale_Shadow:           s = "SP_Shadow"; break;
			case ReceiptTagsProperty.JKeySale_TrxNumber:        s = "SP_TrxNumber"; break;
			case ReceiptTagsProperty.NumDistSale:               s = "NumDistSale"; break;
			case ReceiptTagsProperty.PercentSale:               s = "PercentSale"; break;
			case ReceiptTagsProperty.PostedRecpt:               s = "PostedRecpt"; break;
			case ReceiptTagsProperty.PostedSale:                s = "PostedSale"; break;
			case ReceiptTagsProperty.PostOrderRecpt:            s = "PostOrderRecpt"; break;
			case ReceiptTagsProperty.PostOrderSale:             s = "PostOrderSale"; break;
			case ReceiptTagsProperty.ReceiptRowNumber:          s = "ReceiptRowNumber"; break;
            case ReceiptTagsProperty.Revision:                  s = "LastUpdateCounter"; break;
		}

		return s;
	}

		/// <summary>
		/// Same mapping as ColumnNameFromEnum, but keyed by property name. A C# string switch
		/// compares case-sensitively, so "guid" gives null, and a null name matches no case and
		/// also gives null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string s = null;
			switch (propertyName)
			{
				case "DateRecpt":                               s = "DateRecpt"; break;
				case "Guid":                                    s = "GUID"; break;
				case "JKeyRecpt_Journal":                       s = "RP_Journal"; break;
				case "JKeyRecpt_Partner":                       s = "RP_Partner"; break;
				case "JKeyRecpt_Period":                        s = "RP_Period"; break;
				case "JKeyRecpt_Shadow":                        s = "RP_Shadow"; break;
				case "JKeyRecpt_TrxNumber":                     s = "RP_TrxNumber"; break;
				case "JKeySale_Journal":                        s = "SP_Journal"; break;
				case "JKeySale_Partner":                        s = "SP_Partner"; break;
				case "JKeySale_Period":                         s = "SP_Period"; break;
				case "JKeySale_Shadow":                         s = "SP_Shadow"; break;
				case "JKeySale_TrxNumber":                      s = "SP_TrxNumber"; break;
				case "NumDistSale":                             s = "NumDistSale"; break;
				case "PercentSale":                             s = "PercentSale"; break;
				case "PostedRecpt":                             s = "PostedRecpt"; break;
				case "PostedSale":                              s = "PostedSale"; break;
				case "PostOrderRecpt":                          s = "PostOrderRecpt"; break;
				case "PostOrderSale":                           s = "PostOrderSale"; break;
				case "ReceiptRowNumber":                        s = "ReceiptRowNumber"; break;
                case "Revision":                                s = "LastUpdateCounter"; break;
			}

			return s;
		}

	#endregion

	#region DLO utility overrides

		/// <summary>
		/// Creates one typed parameter holding the current DHO value of the property named in
		/// sortOrder, names it, and appends it to the command. Each DbType matches the type used
		/// for that column in the insert and update parameters.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command,
			string parameterName,
			PropertySortOrder sortOrder, 
			EntityDHO dho)
		{
			ReceiptTagsDHO localDHO = (ReceiptTagsDHO)dho;

			IDbDataParameter param = command.CreateParameter();

			// Properties without a case reach the default branch, which throws before any
			// parameter is added to the command.
			switch ((ReceiptTagsProperty)sortOrder.Property)
			{
				case ReceiptTagsProperty.DateRecpt:
				{
					param.Value = localDHO.DateRecpt;
					param.DbType = System.Data.DbType.Date;
                    break;
				}
				case ReceiptTagsProperty.Guid:
				{
					// The Guid is sent as its 16-byte array form in a fixed-size binary parameter,
					// not as a Guid-typed value.
					param.Value = localDHO.Guid.ToByteArray();
					param.DbType = System.Data.DbType.Binary;
					param.Size = 16;
                    break;
				}
				case ReceiptTagsProperty.JKeyRecpt_Journal:
				{
					// The journal value is passed as the DHO holds it, with DbType UInt16, which
					// matches the width that FillDHOFromReader reads it back with.
					param.Value = localDHO.JKeyRecpt.Journal;
					param.DbType = System.Data.DbType.UInt16;
                    break;
				}
				case ReceiptTagsProperty.JKeyRecpt_Partner:
				{
					param.Value = localDHO.JKeyRecpt.Partner;
					param.DbType = System.Data.DbType.Byte;
                    break;
				}
				case ReceiptTagsProperty.JKeyRecpt_Period:
				{
					param.Value = localDHO.JKeyRecpt.Period;
					param.DbType = System.Data.DbType.UInt16;
                    break;
				}
				case ReceiptTagsProperty.JKeyRecpt_Shadow:
				{
					param.Value = localDHO.JKeyRecpt.Shadow;
					param.DbType = System.Data.DbType.Byte;
                    break;
				}
				case ReceiptTagsProperty.JKeyRecpt_TrxNumber:
				{
					param.Value = localDHO.JKeyRecpt.TrxNumber;
					param.DbType = System.Data.DbType.UInt32;
                    break;
				}
				case ReceiptTagsProperty.JKeySale_Journal:
				{
					param.Value = localDHO.JKeySale.Journal;
					param.DbType = System.Data.DbType.UInt16;
                    break;
				}
				case ReceiptTagsProperty.JKeySale_Partner:
				{
					param.Value = localDHO.JKeySale.Partner;
					param.DbType = System.Data.DbType.Byte;
                    break;
				}
				case ReceiptTagsProperty.JKeySale_Period:
				{
					param.Value = localDHO.JKeySale.Period;
					param.DbType = System.Data.DbType.UInt16;
                    break;
				}
				case ReceiptTagsProperty.JKeySale_Shadow:
				{
					param.Value = localDHO.JKeySale.Shadow;
					param.DbType = System.Data.DbType.Byte;
                    break;
				}
				case ReceiptTagsProperty.JKeySale_TrxNumber:
				{
					param.Value = localDHO.JKeySale.TrxNumber;
					param.DbType = System.Data.DbType.UInt32;
                    break;
				}
				case ReceiptTagsProperty.NumDistSale:
				{
					param.Value = localDHO.NumDistSale;
					param.DbType = System.Data.DbType.UInt16;
                    break;
				}
				case ReceiptTagsProperty.PercentSale:
				{
					param.Value = localDHO.PercentSale;
					param.DbType = System.Data.DbType.Decimal;
					// Precision 39 and scale 19 are also set on the PercentSale insert and update
					// parameters, so all three paths describe the value in the same way.
					param.Precision = 39;
					param.Scale = 19;
                    break;
				}
				case ReceiptTagsProperty.PostedRecpt:
				{
					param.Value = localDHO.PostedRecpt;
					param.DbType = System.Data.DbType.Byte;
                    break;
				}
				case ReceiptTagsProperty.PostedSale:
				{
					param.Value = localDHO.PostedSale;
					param.DbType = System.Data.DbType.Byte;
                    break;
				}
				case ReceiptTagsProperty.PostOrderRecpt:
				{
					param.Value = localDHO.PostOrderRecpt;
					param.DbType = System.Data.DbType.Int32;
                    break;
				}
				case ReceiptTagsProperty.PostOrderSale:
				{
					param.Value = localDHO.PostOrderSale;
					param.DbType = System.Data.DbType.Int32;
                    break;
				}
				case ReceiptTagsProperty.ReceiptRowNumber:
				{
					param.Value = localDHO.ReceiptRowNumber;
					param.DbType = System.Data.DbType.UInt16;
                    break;
				}
                case ReceiptTagsProperty.Revision:
                {
                    param.Value = localDHO.Revision;
                    param.DbType = System.Data.DbType.UInt32;
                    break;
                }
				// The thrown type is InvalidCastException even though the cause is an unmapped
				// property, so callers catching by type must expect that exception.
				default:
                {
					throw new InvalidCastException("Unknown property given.");
                }
			}

			// The name is assigned only after the switch, so an unknown property throws without
			// touching the command.
			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		}

		/// <summary>
		/// Only a KeyInfo&lt;Guid&gt; key is accepted, and it maps to the single GUID column.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] names = null;

			if (key is KeyInfo<Guid>)
			{
				names = new string[] { "GUID" };
			}
			else
			{
				// Any other key type, including a null key (for which the "is" test is false), is
				// logged and then rejected with ArgumentException.
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for ReceiptTags");
				throw new ArgumentException("Unknown key type", "key");
			}

			return names;
		}

		/// <summary>
		/// The base fill runs first and advances currentColumn past its own columns. This method
		/// then reads exactly 20 columns from that point, so if currentColumn arrives as 0 it
		/// leaves as 20.
		/// </summary>
		protected override void FillDHOFromReader(
			int groupNumber,
			IDataRecord record,
			EntityDHO baseDHO, ref int currentColumn) 
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			ReceiptTagsDHO dho = (ReceiptTagsDHO)baseDHO;
			// Only group 0 is defined. Any other group throws before any field of the DHO is set.
			if (0 == groupNumber)
			{
				// These reads must follow the order of the SELECT list built in
				// SelectFieldsForGroup, because each value is read by ordinal. Swapping two lines
				// there without swapping them here would load values into the wrong fields.
				dho.DateRecpt = GetDateTime(record, currentColumn++);
				dho.Guid = GetGuid(record, currentColumn++);
				// Within each journal key the stored column order is Partner, TrxNumber, Period,
				// Journal, Shadow. This differs from the alphabetical order used in
				// ColumnNameFromEnum.
				dho.JKeyRecpt.Partner = GetByte(record, currentColumn++);
				dho.JKeyRecpt.TrxNumber = GetUInt32(record, currentColumn++);
				dho.JKeyRecpt.Period = GetUInt16(record, currentColumn++);
				// The journal column is read as an unsigned 16-bit number and then cast to
				// JournalType.
				dho.JKeyRecpt.Journal = (Sage.Zenvato.DataTypes.JournalType)GetUInt16(record, currentColumn++);
				dho.JKeyRecpt.Shadow = GetByte(record, currentColumn++);
				dho.JKeySale.Partner = GetByte(record, currentColumn++);
				dho.JKeySale.TrxNumber = GetUInt32(record, currentColumn++);
				dho.JKeySale.Period = GetUInt16(record, currentColumn++);
				dho.JKeySale.Journal = (Sage.Zenvato.DataTypes.JournalType)GetUInt16(record, currentColumn++);
				dho.JKeySale.Shadow = GetByte(record, currentColumn++);
				dho.NumDistSale = GetUInt16(record, currentColumn++);
				dho.PercentSale = GetDecimal(record, currentColumn++);
				// The posted flags are read with GetBooleanByte, while the insert, update and
				// value-parameter paths send them with DbType.Byte.
				dho.PostedRecpt = GetBooleanByte(record, currentColumn++);
				dho.PostedSale = GetBooleanByte(record, currentColumn++);
				dho.PostOrderRecpt = GetInt32(record, currentColumn++);
				dho.PostOrderSale = GetInt32(record, currentColumn++);
				dho.ReceiptRowNumber = GetUInt16(record, currentColumn++);
				// The stored counter becomes the held revision. Updates later require this exact
				// value in their WHERE clause and write this value plus one.
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				// Set only after every column has been read, so the object is flagged unchanged
				// once it matches the row.
				dho.IsUnchanged = true;
			}
			else
			{
				throw new System.ApplicationException( string.Format( "Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name ) );
			}
		}

		/// <summary>
		/// Appends this table's quoted column names to any list the base class supplies. The ", "
		/// separator is added only when that list is non-empty, so no leading comma appears.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string result = base.SelectFieldsForGroup(groupNumber);
			if( result != null && result.Length > 0 )
				result += ", ";

			if (0 == groupNumber)
			{
				// The order here is the ordinal contract for FillDHOFromReader: 20 columns, with
				// LastUpdateCounter last.
				result += "\"DateRecpt\", \"GUID\", \"RP_Partner\", \"RP_TrxNumber\", \"RP_Period\", \"RP_Journal\"" +
					", \"RP_Shadow\", \"SP_Partner\", \"SP_TrxNumber\", \"SP_Period\", \"SP_Journal\", \"SP_Shadow\"" +
					", \"NumDistSale\", \"PercentSale\", \"PostedRecpt\", \"PostedSale\", \"PostOrderRecpt\", \"PostOrderSale\"" +
					", \"ReceiptRowNumber\", \"LastUpdateCounter\"";
			}
			else
			{
				throw new System.ApplicationException( string.Format( "Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name ) );
			}
			return result;
		}
 
		/// <summary>
		/// Adds insert values after the base class's parameters, in the same column order as the
		/// update SET list.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(
			EntityDHO baseDHO,
			IDbCommand command,
			DbOperationContext dbOperation, 
			bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter;
			ReceiptTagsDHO dho = (ReceiptTagsDHO)baseDHO;

			// NON-KEY COLUMN(S)
			parameter = AddParameter(command, isReusingCmd, ":SP_Partner", DbType.Byte, (byte)dho.JKeySale.Partner);
			// Journal key parts are cast to their column widths before binding: byte for Partner
			// and Shadow, and ushort for Period and Journal.
			parameter = AddParameter(command, isReusingCmd, ":SP_TrxNumber", DbType.UInt32, dho.JKeySale.TrxNumber);
			parameter = AddParameter(command, isReusingCmd, ":SP_Period", DbType.UInt16, (ushort)dho.JKeySale.Period);
			parameter = AddParameter(command, isReusingCmd, ":SP_Journal", DbType.UInt16, (ushort)dho.JKeySale.Journal);
			parameter = AddParameter(command, isReusingCmd, ":SP_Shadow", DbType.Byte, (byte)dho.JKeySale.Shadow);
			parameter = AddParameter(command, isReusingCmd, ":RP_Partner", DbType.Byte, (byte)dho.JKeyRecpt.Partner);
			parameter = AddParameter(command, isReusingCmd, ":RP_TrxNumber", DbType.UInt32, dho.JKeyRecpt.TrxNumber);
			parameter = AddParameter(command, isReusingCmd, ":RP_Period", DbType.UInt16, (ushort)dho.JKeyRecpt.Period);
			parameter = AddParameter(command, isReusingCmd, ":RP_Journal", DbType.UInt16, (ushort)dho.JKeyRecpt.Journal);
			parameter = AddParameter(command, isReusingCmd, ":RP_Shadow", DbType.Byte, (byte)dho.JKeyRecpt.Shadow);
			parameter = AddParameter(command, isReusingCmd, ":PostOrderSale", DbType.Int32, dho.PostOrderSale);
			parameter = AddParameter(command, isReusingCmd, ":PostOrderRecpt", DbType.Int32, dho.PostOrderRecpt);
			parameter = AddParameter(command, isReusingCmd, ":ReceiptRowNumber", DbType.UInt16, dho.ReceiptRowNumber);
			parameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
			// PercentSale is the only parameter here that needs extra metadata, so the returned
			// parameter is kept to set its precision and scale.
			parameter = AddParameter(command, isReusingCmd, ":PercentSale", DbType.Decimal, dho.PercentSale);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":DateRecpt", DbType.Date, dho.DateRecpt);
			parameter = AddParameter(command, isReusingCmd, ":PostedSale", DbType.Byte, dho.PostedSale);
			parameter = AddParameter(command, isReusingCmd, ":PostedRecpt", DbType.Byte, dho.PostedRecpt);
			parameter = AddParameter(command, isReusingCmd, ":NumDistSale", DbType.UInt16, (ushort)dho.NumDistSale);
			// A new row is stored at one past the DHO's current revision, so a DHO holding
			// revision 0 inserts counter 1.
			parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
		}

		/// <summary>
		/// Binds one value per "?" in GetUpdateColumnsForGroup, in the same order and after the
		/// base class's parameters. Any reordering here must be mirrored in that string.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(
			int groupNumber,
			EntityDHO baseDHO,
			IDbCommand command,
			DbOperationContext dbOperation,
			bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter = null;
			ReceiptTagsDHO dho = (ReceiptTagsDHO)baseDHO;
			if (0 == groupNumber)
			{
				// NON-KEY COLUMN(S)
				parameter = AddParameter(command, isReusingCmd, ":SP_Partner", DbType.Byte, (byte)dho.JKeySale.Partner);
				parameter = AddParameter(command, isReusingCmd, ":SP_TrxNumber", DbType.UInt32, dho.JKeySale.TrxNumber);
				parameter = AddParameter(command, isReusingCmd, ":SP_Period", DbType.UInt16, (ushort)dho.JKeySale.Period);
				parameter = AddParameter(command, isReusingCmd, ":SP_Journal", DbType.UInt16, (ushort)dho.JKeySale.Journal);
				parameter = AddParameter(command, isReusingCmd, ":SP_Shadow", DbType.Byte, (byte)dho.JKeySale.Shadow);
				parameter = AddParameter(command, isReusingCmd, ":RP_Partner", DbType.Byte, (byte)dho.JKeyRecpt.Partner);
				parameter = AddParameter(command, isReusingCmd, ":RP_TrxNumber", DbType.UInt32, dho.JKeyRecpt.TrxNumber);
				parameter = AddParameter(command, isReusingCmd, ":RP_Period", DbType.UInt16, (ushort)dho.JKeyRecpt.Period);
				parameter = AddParameter(command, isReusingCmd, ":RP_Journal", DbType.UInt16, (ushort)dho.JKeyRecpt.Journal);
				parameter = AddParameter(command, isReusingCmd, ":RP_Shadow", DbType.Byte, (byte)dho.JKeyRecpt.Shadow);
				parameter = AddParameter(command, isReusingCmd, ":PostOrderSale", DbType.Int32, dho.PostOrderSale);
				parameter = AddParameter(command, isReusingCmd, ":PostOrderRecpt", DbType.Int32, dho.PostOrderRecpt);
				parameter = AddParameter(command, isReusingCmd, ":ReceiptRowNumber", DbType.UInt16, dho.ReceiptRowNumber);
				parameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
				parameter = AddParameter(command, isReusingCmd, ":PercentSale", DbType.Decimal, dho.PercentSale);
				parameter.Precision = 39;
				parameter.Scale = 19;
				parameter = AddParameter(command, isReusingCmd, ":DateRecpt", DbType.Date, dho.DateRecpt);
				parameter = AddParameter(command, isReusingCmd, ":PostedSale", DbType.Byte, dho.PostedSale);
				parameter = AddParameter(command, isReusingCmd, ":PostedRecpt", DbType.Byte, dho.PostedRecpt);
				parameter = AddParameter(command, isReusingCmd, ":NumDistSale", DbType.UInt16, (ushort)dho.NumDistSale);
				// This binds the held revision unchanged. The SQL adds one itself
				// ("LastUpdateCounter" = ?+1), so a held revision of 5 is written back as 6.
				parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
			}
			else
			{
				throw new System.ApplicationException( string.Format( "Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name ) );
			}
		}

		/// <summary>
		/// Binds the two "?" marks of this class's WHERE condition, GUID first and counter second,
		/// after any parameters the base class adds for its own condition.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(
			int groupNumber,
			EntityDHO baseDHO,
			IDbCommand command,
			DbOperationContext dbOperation,
			bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter = null;
			ReceiptTagsDHO dho = (ReceiptTagsDHO)baseDHO;

			parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);
			// For group 0 the WHERE clause matches the revision as held. For groups above zero it
			// matches one past that value, so a held revision of 5 makes the condition require 6.
			// A negative group is not incremented.
			UInt32 revision = dho.MyRevision.RevisionNumber;
			if (0 < groupNumber)
				revision++;
			AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
		}

		/// <summary>
		/// Builds the SET list for group 0, joined to any base list with ", ". The GUID column is
		/// itself rewritten from the DHO, and the counter placeholder is followed by +1 in the SQL.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string result = base.GetUpdateColumnsForGroup(groupNumber);
			if( result != null && result.Length > 0 )
				result += ", ";

			if (0 == groupNumber)
			{
				result += "\"SP_Partner\" = ?, \"SP_TrxNumber\" = ?, \"SP_Period\" = ?, \"SP_Journal\" = ?, \"SP_Shadow\" = ?, \"RP_Partner\" = ?, \"RP_TrxNumber\" = ?" +
					", \"RP_Period\" = ?, \"RP_Journal\" = ?, \"RP_Shadow\" = ?, \"PostOrderSale\" = ?, \"PostOrderRecpt\" = ?, \"ReceiptRowNumber\" = ?, \"GUID\" = ?" +
					", \"PercentSale\" = ?, \"DateRecpt\" = ?, \"PostedSale\" = ?, \"PostedRecpt\" = ?, \"NumDistSale\" = ?, \"LastUpdateCounter\" = ?+1";
			}
			else
			{
				throw new System.ApplicationException( string.Format( "Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name ) );
			}
			return result;
		}

		/// <summary>
		/// Combines this class's condition with any base condition as "(base) AND (own)". When the
		/// base returns null or empty, only the own condition is used, so the parameter order stays
		/// base first, then GUID, then counter.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();

			// Requiring the held counter means an update matches no row if the stored counter has
			// changed since the DHO was read, for example from 5 to 6.
			string myWhereClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

			if( whereClause == null || whereClause.Length <= 0 )
				whereClause = myWhereClause;
			else
				whereClause = string.Format("({0}) AND ({1})",whereClause,myWhereClause);

			return whereClause;
		}


	#endregion

	#region Singleton

		/// <summary>
		/// Double-checked locking: the first null test skips the lock once the instance exists, and
		/// the second test inside the lock stops two threads that both saw null from each creating
		/// an instance.
		/// </summary>
		public static ReceiptTagsDLO Instance
		{
			get
			{
				if( s_DLO == null )
					lock( s_syncRoot )
						if( s_DLO == null )
							s_DLO = new ReceiptTagsDLO();

				return s_DLO;
			}
		}

		/// <summary>
		/// Volatile so that a thread reading it outside the lock sees the fully published instance.
		/// </summary>
		private static volatile ReceiptTagsDLO s_DLO;
		/// <summary>
		/// Dedicated lock object, used only by the Instance getter.
		/// </summary>
		private static object s_syncRoot = new Object();

	#endregion
	}
}
