using System;
using System.Collections;
using System.Data;

using Pervasive.Data.SqlClient;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This contains the DLO class for the MiniTransaction.
	/// </summary>
	public class MiniTransactionDLO : ZenvatoDLO
	{
		// The table's only property group (the mini values).
		public const int MINIVALUES = 0;
		#region Protected Methods

		/// <summary>
		/// This inializes the database object.
		/// </summary>
		protected MiniTransactionDLO() {}

		#endregion Protected Methods

		#region Protected Properties
		/// <summary>
		/// This is the name of the table in the database that the object represents.
		/// </summary>
		public override string TableName
		{
			get
			{
				// The journal header table holds the full transaction; this class maps only the
				// summary columns listed in SelectFieldsForGroup.
				return "JrnlHdr";
			}
		}

		/// <summary>
		/// Returns a comma-delimited string with the name of each record-identifying column of the table, in primary-key order.
		/// </summary>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				// Lookups by GUID use this column; the composite journal key is handled separately
				// in LookupKeyColumnNames.
				return "JournalGUID";
			}
		}

		/// <summary>
		/// This gets the name of the database column that stores the Last Update Counter.
		/// </summary>
		public override string RevisionColumnNames
		{
			get
			{
				// Used with the GUID in GetWhereClause so an update only matches the row if nobody
				// else has changed it since it was read.
				return "LastUpdateCounter";
			}
		}
		#endregion Protected Properties

		#region Public Methods

		public override EntityDHO CreateDHO()
		{
			return new MiniTransactionDHO();
		}
		
		/// <summary>
		/// Returns null for any value not listed, so callers must handle an unmapped property
		/// rather than expect an exception.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			switch((MiniTransactionProperty)value)
			{
				case MiniTransactionProperty.JournalGUID:
					columnName = "JournalGUID";
					break;
				case MiniTransactionProperty.JournalKey_Journal:
					columnName = "JrnlKey_Journal";
					break;
				case MiniTransactionProperty.JournalKey_Partner:
					columnName = "JrnlKey_Partner";
					break;
				case MiniTransactionProperty.JournalKey_Period:
					columnName = "JrnlKey_Per";
					break;
				case MiniTransactionProperty.JournalKey_Shadow:
					columnName = "JrnlKey_Shadow";
					break;
				case MiniTransactionProperty.JournalKey_TrxNumber:
					columnName = "JrnlKey_TrxNumber";
					break;
				case MiniTransactionProperty.LedgerKey_Date:
					// The ledger key properties map to columns whose names differ from the
					// property names, so this table is the only place that links them.
					columnName = "TransactionDate";
					break;
				case MiniTransactionProperty.LedgerKey_Module:
					columnName = "Module";
					break;
				case MiniTransactionProperty.LedgerKey_RecordNumber:
					// RecordNumber of the ledger key is stored in the customer/vendor id column.
					columnName = "CustVendId";
					break;
				case MiniTransactionProperty.PostOrder:
					columnName = "PostOrder";
					break;
				case MiniTransactionProperty.Reference:
					columnName = "Reference";
					break;
				case MiniTransactionProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				case MiniTransactionProperty.TrxIsPosted:
					columnName = "TrxIsPosted";
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Converts a data access property name into a database column name.
		/// </summary>
		/// <param name="propertyName">Name of data access property to convert.</param>
		/// <returns>Database Column name, or null if no conversion exists.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			// Must stay in step with ColumnNameFromEnum; the property names here are the enum
			// member names, and matching is case sensitive.
			string columnName = null;
			switch(propertyName)
			{
				case "JournalGUID":
					columnName = "JournalGUID";
					break;
				case "JournalKey_Journal":
					columnName = "JrnlKey_Journal";
					break;
				case "JournalKey_Partner":
					columnName = "JrnlKey_Partner";
					break;
				case "JournalKey_Period":
					columnName = "JrnlKey_Per";
					break;
				case "JournalKey_Shadow":
					columnName = "JrnlKey_Shadow";
					break;
				case "JournalKey_TrxNumber":
					columnName = "JrnlKey_TrxNumber";
					break;
				case "LedgerKey_Date":
					columnName = "TransactionDate";
					break;
				case "LedgerKey_Module":
					columnName = "Module";
					break;
				case "LedgerKey_RecordNumber":
					columnName = "CustVendId";
					break;
				case "PostOrder":
					columnName = "PostOrder";
					break;
				case "Reference":
					columnName = "Reference";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				case "TrxIsPosted":
					columnName = "TrxIsPosted";
					break;
			}

			return columnName;
		}

		/// <summary>
		/// This will append the command parameters to the SQL string.
		/// </summary>
		/// <param name="command">The command object.</param>
		/// <param name="parameterName">Name of parameter to create.</param>
		/// <param name="dho">The DHO being created.</param>
		/// <returns>The new parameter that was created.</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			MiniTransactionDHO journal = (MiniTransactionDHO) dho;

			IDbDataParameter param = command.CreateParameter();
			switch((MiniTransactionProperty)sortOrder.Property)
			{
				case MiniTransactionProperty.JournalGUID:
					param.Value = journal.JournalGUID.ToByteArray();
					// A GUID is sent as its 16 bytes typed as Binary with Size 16; changing the
					// type or size would mismatch the stored column.
					param.DbType = DbType.Binary;
					param.Size = 16;
					break;
				case MiniTransactionProperty.JournalKey_Journal:
					param.Value = journal.JournalKey.Journal;
					param.DbType = DbType.UInt16;
					break;
				case MiniTransactionProperty.JournalKey_Partner:
					param.Value = journal.JournalKey.Partner;
					param.DbType = DbType.Byte;
					break;
				case MiniTransactionProperty.JournalKey_Period:
					param.Value = journal.JournalKey.Period;
					param.DbType = DbType.UInt16;
					break;
				case MiniTransactionProperty.JournalKey_Shadow:
					param.Value = journal.JournalKey.Shadow;
					param.DbType = DbType.Byte;
					break;
				case MiniTransactionProperty.JournalKey_TrxNumber:
					param.Value = journal.JournalKey.TrxNumber;
					param.DbType = DbType.UInt32;
					break;
				case MiniTransactionProperty.LedgerKey_Date:
					param.Value = journal.LedgerKey.Date;
					param.DbType = DbType.Date;
					break;
				case MiniTransactionProperty.LedgerKey_Module:
					param.Value = journal.LedgerKey.Module;
					param.DbType = DbType.String;
					// Module is a single character column, so the size is fixed at 1.
					param.Size = 1;
					break;
				case MiniTransactionProperty.LedgerKey_RecordNumber:
					param.Value = journal.LedgerKey.RecordNumber;
					param.DbType = DbType.UInt32;
					break;
				case MiniTransactionProperty.PostOrder:
					param.Value = journal.PostOrder;
					param.DbType = DbType.Int32;
					break;
				case MiniTransactionProperty.Reference:
					param.Value = journal.Reference;
					param.DbType = DbType.String;
					// Size 20 matches the width the reference column is written with; longer
					// values are cut or rejected by the provider.
					param.Size = 20;
					break;
				case MiniTransactionProperty.Revision:
					param.Value = journal.Revision;
					param.DbType = DbType.UInt32;
					break;
				case MiniTransactionProperty.TrxIsPosted:
					param.Value = journal.TrxIsPosted;
					param.DbType = DbType.Byte;
					break;
				default:
					// Any property added to the enum must get a case here, or writes that use it
					// fail with this exception.
					throw new InvalidCastException("Unknown property given.");
			}

			param.ParameterName = parameterName;
			command.Parameters.Add(param);

			return param;
		}

		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			// Transactions are never deleted through this layer; every delete request fails here.
			throw new InvalidOperationException("You cannot delete a MiniTransaction!");
		}
		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// This will determine which columns should be used for key lookups, based on the type of KeyInfoxxx object
		/// passed in.
		/// </summary>
		/// <param name="key">The key specifying the find-by cols</param>
		/// <returns>The field names to look by</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyFields = null;

			if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
			{
				// The column order must match the order GetKeyFromReader reads ordinals 0 to 4 and
				// the order of the key's type arguments.
				keyFields = new string[] {"JrnlKey_Shadow", "JrnlKey_Journal", "JrnlKey_Per", "JrnlKey_TrxNumber", 
											 "JrnlKey_Partner"};
			}
			else if (key is KeyInfo<int>)
			{
				keyFields = new string[] {"PostOrder"};
			}
			else if (key is KeyInfo<Guid>)
			{
				keyFields = new string[] {"JournalGUID"};
			}
			else
			{
				// unknown/internal error
				Log.Error(LogFile.LogCategory.Application, "Bad key type given for MiniTransaction");
				// The error is logged before throwing so an unexpected key type leaves a trace
				// even if the caller swallows the exception.
				throw new ArgumentException("Unknown key type", "key");
			}

			return keyFields;
		}

		/// <summary>
		/// This will create a KeyInfo object appropriate for the DLO class, based on the identifying fields in the record.
		/// </summary>
		/// <param name="reader">The fetch record.</param>
		/// <param name="keyInfoType">An instance of the key info object appropriate to the DLO</param>
		/// <returns>The key.</returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;
			if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>)
			{
				// These ordinals assume the reader's columns come in the order given by
				// LookupKeyColumnNames for this key type.
				ushort shadow = EntityDLO.GetByte(reader, 0);
				JournalType journal = (JournalType) EntityDLO.GetUInt16(reader, 1);
				// The period column is read as a 16-bit value and widened to fit the key's uint
				// slot.
				uint period = EntityDLO.GetUInt16(reader, 2);
				uint trxNumber = EntityDLO.GetUInt32(reader, 3);
				ushort partner = EntityDLO.GetByte(reader, 4);

				key = new KeyInfo<ushort, JournalType, uint, uint, ushort>(
					shadow, journal, period, trxNumber, partner );
			}
			else
			{
				key = base.GetKeyFromReader(reader, keyInfoType);
			}

			return key;
		}

		/// <summary>
		/// This will fetch one record into its appropriate member fields.
		/// </summary>
		/// <param name="groupNumber">The group of columns to fetch.</param>
		/// <param name="record">The record where the data is contained.</param>
		/// <param name="baseDHO">The DHO, cast to the appropriate child class, to store the data.</param>
		/// <param name="currentColumn">The current record/column index for internal use.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			MiniTransactionDHO dho = (MiniTransactionDHO) baseDHO;

			if (groupNumber == MINIVALUES)
			{
				// Each read advances currentColumn, so this order must match the column list in
				// SelectFieldsForGroup exactly.
				dho.JournalGUID = EntityDLO.GetGuid(record, currentColumn++);
				dho.JournalKey.Partner = EntityDLO.GetByte(record, currentColumn++);
				dho.JournalKey.TrxNumber = EntityDLO.GetUInt32(record, currentColumn++);
				dho.JournalKey.Period = EntityDLO.GetUInt16(record, currentColumn++);
				dho.JournalKey.Journal = (JournalType) EntityDLO.GetUInt16(record, currentColumn++);
				dho.JournalKey.Shadow = EntityDLO.GetByte(record, currentColumn++);
				dho.LedgerKey.Module = EntityDLO.GetChar(record, currentColumn++);
				// The stored value is unsigned 32-bit but the ledger key holds an int, so values
				// above int.MaxValue become negative.
				dho.LedgerKey.RecordNumber = (int) EntityDLO.GetUInt32(record, currentColumn++);
				dho.LedgerKey.Date = EntityDLO.GetDateTime(record, currentColumn++);
				dho.PostOrder = EntityDLO.GetInt32(record, currentColumn++);
				dho.Reference = EntityDLO.GetString(record, currentColumn++);
				dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
				dho.TrxIsPosted = EntityDLO.GetByte(record, currentColumn++);

				// this is not dirty because we just fetched it from database.
				dho.IsUnchanged = true;
			}
			else
			{
				// Only the MINIVALUES group exists for this table; any other group number is a
				// programming error.
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// This will generate the SQL segment that selects the fields for a group to be fetched.
		/// </summary>
		/// <param name="groupNumber">The group to fetch</param>
		/// <returns>A string representing the group in a sql statement</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string selectFields = base.SelectFieldsForGroup(groupNumber);

			// The base class may already have columns for this group, so a separator is added only
			// when it returned some.
			if (selectFields != null && selectFields.Length > 0)
			{
				selectFields += ", ";
			}

			if (groupNumber == MINIVALUES)
			{
				// This order is the read order used by FillDHOFromReader; reorder both together.
				selectFields += 
					"\"JournalGUID\", \"JrnlKey_Partner\", \"JrnlKey_TrxNumber\", \"JrnlKey_Per\", \"JrnlKey_Journal\", \"JrnlKey_Shadow\", \"Module\", \"CustVendId\", \"TransactionDate\", \"PostOrder\", \"Reference\", \"LastUpdateCounter\", \"TrxIsPosted\"";
			}
			else
			{
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), GetType().Name));
			}

			return selectFields;
		}

		/// <summary>
		/// This will determine the where clause to append to a specific command string.
		/// </summary>
		/// <returns>The where clause</returns>
		protected override string GetWhereClause()
		{
			string where = base.GetWhereClause();

			// Two placeholders, so the GUID parameter must be added before the revision parameter.
			string myWhere = "\"JournalGUID\" = ? AND \"LastUpdateCounter\" = ?";

			if (where == null || where.Length == 0)
			{
				where = myWhere;
			}
			else
			{
				where = string.Format("({0}) AND ({1})", where, myWhere);
			}

			return where;
		}

		#endregion Protected Methods
		#region Singleton Implementation
		/// <summary>
		/// The DLO instance
		/// </summary>
		public static MiniTransactionDLO Instance
		{
			get
			{
				// Double-Checked Locking for thread-safe lazy initialization of DLO singleton
				if (s_DLO == null)
				{
					lock(s_syncRoot)
					{
						// s_DLO might have been created while getting lock
						if (s_DLO == null)
						{
							s_DLO = new MiniTransactionDLO();
						}
					}
				}

				return s_DLO;
			}
		}
		private static volatile MiniTransactionDLO s_DLO = null;
		// object used for mutex lock
		private static object s_syncRoot = new object();
		#endregion Singleton Implementation
	}
}
