/*
 * Maps journal row detail objects to the JrnlRow table. It builds the column list for reads, fills
 * objects from a data record in that same column order, and binds insert and update parameters
 * that use LastUpdateCounter for optimistic concurrency. Only group 0 is supported, and the
 * group-based methods throw for any other group. Each override runs the base version first, so its
 * columns, placeholders and parameters follow whatever the base contributes. A separate query
 * reads the JournalRowEx value of a row found by post order and distribution number.
 */
using System;
using System.Data;
using Sage.Collaboration.Common;
using Sage.Zenvato;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	//This is auto generated code, do not change.
	public abstract class TransactionDetailDLO : ZenvatoDLO
	{

		#region Constructor

		protected TransactionDetailDLO()
		{
		}

		#endregion Constructor

		#region ZenvatoDLO members

		public override string TableName
		{
			get
			{
				return "JrnlRow";
			}
		}

		public override string PrimaryKeyColumnNames
		{
			get
			{
				return "rGUID";
			}
		}

		public override string RevisionColumnNames
		{
			get
			{
				return "LastUpdateCounter";
			}
		}

		protected override string DefaultOrderByColumns
		{
			get
			{
				return "RowNumber,RowType";
			}
		}

		/// <summary>
		/// Values are read strictly by position: each read uses currentColumn and then advances it.
		/// The order must match SelectFieldsForGroup exactly. For example, if the base consumed
		/// columns 0 to 2, Amount is read from column 3 and LinkJournalRowEx from column 20.
		/// Reordering either list shifts every value that follows.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			TransactionDetailDHO myDHO = (TransactionDetailDHO)baseDHO;
			switch (groupNumber)
			{
				case 0:
					myDHO.Amount = GetDecimal(record, currentColumn++);
					myDHO.DateCleared = GetNullableDateTime(record, currentColumn++);
					// DistNumber and RowNumber are stored as 16-bit columns and widened to UInt32
					// on the object.
					myDHO.DistNumber = (UInt32)GetInt16(record, currentColumn++);
					myDHO.GLAcntNumber = GetInt32(record, currentColumn++);
					myDHO.GUID = GetGuid(record, currentColumn++);
					// IncludeInGL is stored as an integer, and any nonzero value becomes true.
					myDHO.IncludeinGL = GetInt32(record, currentColumn++) != 0;
					myDHO.Journal = (JournalType)GetInt32(record, currentColumn++);
					myDHO.PostOrder = (int)GetUInt32(record, currentColumn++);
					myDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
					myDHO.RowDate = GetDateTime(record, currentColumn++);
					myDHO.RowDescription = GetString(record, currentColumn++);
					myDHO.RowNumber = (UInt32)GetInt16(record, currentColumn++);
					myDHO.RowType = (JrnlRowType)GetInt32(record, currentColumn++);
					myDHO.CostRecordNumber = GetInt32(record, currentColumn++);
					myDHO.JobRecordNumber = GetInt32(record, currentColumn++);
					myDHO.PhaseRecordNumber = GetInt32(record, currentColumn++);
					myDHO.JournalRowEx = (JournalRowExType)GetInt32(record, currentColumn++);
					myDHO.LinkJournalRowEx = (JournalRowExType)GetInt32(record, currentColumn++);
					// Set after all assignments so the object ends up flagged unchanged holding
					// the loaded values.
					myDHO.IsUnchanged = true;
					break;
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// A separating comma is added only when the base returned columns, so the list is
			// valid whether the base contributes fields or not.
			string s = base.SelectFieldsForGroup(groupNumber);
			if (s != null && s.Length > 0)
			{
				s += ", ";
			}
			switch (groupNumber)
			{
				case 0:
					s += "\"Amount\", \"DateCleared\", \"DistNumber\", \"GLAcntNumber\", \"rGUID\", \"IncludeInGL\", \"Journal\", \"PostOrder\", \"LastUpdateCounter\", \"RowDate\", \"RowDescription\", \"RowNumber\", \"RowType\", \"CostRecordNumber\", \"JobRecordNumber\", \"PhaseRecordNumber\", \"JournalRowEx\", \"LinkJournalRowEx\"";
					break;
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}
			return s;
		}

		/// <summary>
		/// Insert parameters cover the same fields as an update. The difference is the counter,
		/// which is written as the object's revision plus one; for example, revision 0 is stored as
		/// 1.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			TransactionDetailDHO myDHO = (TransactionDetailDHO)baseDHO;
			parameter = AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.Int32, myDHO.GLAcntNumber);
			parameter = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, (UInt32)myDHO.PostOrder);
			parameter = AddParameter(command, isReusingCmd, ":RowNumber", DbType.Int16, (Int16)myDHO.RowNumber);
			parameter = AddParameter(command, isReusingCmd, ":JobRecordNumber", DbType.Int32, myDHO.JobRecordNumber);
			parameter = AddParameter(command, isReusingCmd, ":PhaseRecordNumber", DbType.Int32, myDHO.PhaseRecordNumber);
			parameter = AddParameter(command, isReusingCmd, ":CostRecordNumber", DbType.Int32, myDHO.CostRecordNumber);
			parameter = AddParameter(command, isReusingCmd, ":Journal", DbType.Int32, (int)myDHO.Journal);
			parameter = AddParameter(command, isReusingCmd, ":RowDate", DbType.Date, myDHO.RowDate);
			parameter = AddParameter(command, isReusingCmd, ":IncludeInGL", DbType.Int32, myDHO.IncludeinGL);
			parameter = AddParameter(command, isReusingCmd, ":RowType", DbType.Int32, (int)myDHO.RowType);
			parameter = AddParameter(command, isReusingCmd, ":Amount", DbType.Decimal, myDHO.Amount);
			// The Amount parameter is given precision 39 and scale 19, so decimal values keep up
			// to 19 digits after the point.
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":DistNumber", DbType.Int16, (Int16)myDHO.DistNumber);
			parameter = AddParameter(command, isReusingCmd, ":RowDescription", DbType.String, myDHO.RowDescription);
			parameter = AddGuidParameter(command, isReusingCmd, ":rGUID", myDHO.GUID);
			parameter = AddParameter(command, isReusingCmd, ":DateCleared", DbType.Date, myDHO.DateCleared);
			parameter = AddParameter(command, isReusingCmd, ":JournalRowEx", DbType.Int32, (int)myDHO.JournalRowEx);
			parameter = AddParameter(command, isReusingCmd, ":LinkJournalRowEx", DbType.Int32, (int)myDHO.LinkJournalRowEx);
			parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber + 1);
		}

		/// <summary>
		/// Parameters are added in the same order as the "?" placeholders in
		/// GetUpdateColumnsForGroup, and that order matters because the placeholders are
		/// positional. The counter is passed without incrementing because the SQL itself adds 1:
		/// revision 4 is sent as 4, and the column becomes 5.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			TransactionDetailDHO myDHO = (TransactionDetailDHO)baseDHO;
			switch (groupNumber)
			{
				case 0:
					parameter = AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.Int32, myDHO.GLAcntNumber);
					parameter = AddParameter(command, isReusingCmd, ":PostOrder", DbType.UInt32, (UInt32)myDHO.PostOrder);
					parameter = AddParameter(command, isReusingCmd, ":RowNumber", DbType.Int16, (Int16)myDHO.RowNumber);
					parameter = AddParameter(command, isReusingCmd, ":JobRecordNumber", DbType.Int32, myDHO.JobRecordNumber);
					parameter = AddParameter(command, isReusingCmd, ":PhaseRecordNumber", DbType.Int32, myDHO.PhaseRecordNumber);
					parameter = AddParameter(command, isReusingCmd, ":CostRecordNumber", DbType.Int32, myDHO.CostRecordNumber);
					parameter = AddParameter(command, isReusingCmd, ":Journal", DbType.Int32, (int)myDHO.Journal);
					parameter = AddParameter(command, isReusingCmd, ":RowDate", DbType.Date, myDHO.RowDate);
					parameter = AddParameter(command, isReusingCmd, ":IncludeInGL", DbType.Int32, myDHO.IncludeinGL);
					parameter = AddParameter(command, isReusingCmd, ":RowType", DbType.Int32, (int)myDHO.RowType);
					parameter = AddParameter(command, isReusingCmd, ":Amount", DbType.Decimal, myDHO.Amount);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":DistNumber", DbType.Int16, (Int16)myDHO.DistNumber);
					parameter = AddParameter(command, isReusingCmd, ":RowDescription", DbType.String, myDHO.RowDescription);
					parameter = AddGuidParameter(command, isReusingCmd, ":rGUID", myDHO.GUID);
					parameter = AddParameter(command, isReusingCmd, ":DateCleared", DbType.Date, myDHO.DateCleared);
					parameter = AddParameter(command, isReusingCmd, ":JournalRowEx", DbType.Int32, (int)myDHO.JournalRowEx);
					parameter = AddParameter(command, isReusingCmd, ":LinkJournalRowEx", DbType.Int32, (int)myDHO.LinkJournalRowEx);
					parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber);
					break;
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}
		}

		/// <summary>
		/// The two parameters fill the "?" placeholders of GetWhereClause, GUID first and then
		/// counter. An update therefore touches the row only if its stored counter still equals the
		/// revision the object was loaded with; otherwise no row matches.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			TransactionDetailDHO myDHO = (TransactionDetailDHO)baseDHO;
			parameter = AddGuidParameter(command, isReusingCmd, ":WhrGUID", myDHO.GUID);
			UInt32 revision = myDHO.MyRevision.RevisionNumber;
			// For group 0 the expected counter is the revision itself. Only groups above 0 compare
			// against one higher, for example revision 4 compared as 5.
			if (0 < groupNumber)
			{
				++revision;
			}
			AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string s = base.GetUpdateColumnsForGroup(groupNumber);
			if (s != null && s.Length > 0)
			{
				s += ", ";
			}
			switch (groupNumber)
			{
				case 0:
					s += "\"GLAcntNumber\" = ?, \"PostOrder\" = ?, \"RowNumber\" = ?, \"JobRecordNumber\" = ?, \"PhaseRecordNumber\" = ?, \"CostRecordNumber\" = ?, \"Journal\" = ?, \"RowDate\" = ?, \"IncludeInGL\" = ?, \"RowType\" = ?, \"Amount\" = ?, \"DistNumber\" = ?, \"RowDescription\" = ?, \"rGUID\" = ?, \"DateCleared\" = ?, \"JournalRowEx\" = ?, \"LinkJournalRowEx\" = ?, \"LastUpdateCounter\" = ?+1";
					break;
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber, this.GetType().Name));
			}
			return s;
		}

		protected override string GetWhereClause()
		{
			string s = base.GetWhereClause();
			// The row is identified by its GUID together with the counter, which is the optimistic
			// concurrency check.
			string wh = "\"rGUID\" = ? AND \"LastUpdateCounter\" = ?";
			if (s == null || s.Length == 0)
			{
				s = wh;
			}
			else
			{
				// The base condition is wrapped in parentheses so any OR it contains cannot bind
				// to this clause's conditions.
				s = string.Format("({0}) AND ({1})", s, wh);
			}
			return s;
		}

		/// <summary>
		/// Two key shapes are accepted. A GUID key maps to rGUID, and a three-part key maps to
		/// PostOrder, DistNumber and RowType in that order. Any other key type is logged and
		/// rejected with ArgumentException.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columns = null;
			if (key is KeyInfo<Guid>)
			{
				columns = new string[] { "rGUID" };
			}
			else if (key is KeyInfo<int, uint, uint>)
			{
				columns = new string[] { "PostOrder", "DistNumber", "RowType" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Framework, "Bad key type given for TransactionDetail");
				throw new ArgumentException("Unknown key type", "key");
			}
			return columns;
		}
		#endregion


		/// <summary>
		/// Returns the JournalRowEx of a row with the given post order and distribution number
		/// whose RowType is one of the four listed values. It returns None when no row matches. If
		/// several rows match, only the first one the reader returns is used, and no ORDER BY fixes
		/// which one that is.
		/// </summary>
		public JournalRowExType GetJournalRowExFromPostOrderDistNum(DbOperationContext dbOperation, int postOrder, Int16 distNumber)
		{
			JournalRowExType journalEx = JournalRowExType.None;
			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2} = ? AND {3} = ? AND {4} IN (0,5,6,11)",
					"JournalRowEx", TableName, "PostOrder", "DistNumber", "RowType");
				command.CommandType = CommandType.Text;
				// The parameters are added in the same order as their placeholders in the SQL
				// text: PostOrder first, then DistNumber.
				AddParameter(command, "PostOrder", DbType.UInt32, postOrder);
				AddParameter(command, "DistNumber", DbType.Int16, distNumber);
				// SingleResult is used because the statement produces exactly one result set.
				using (IDataReader dataReader = command.ExecuteReader(CommandBehavior.SingleResult))
				{
					if (dataReader.Read())
					{
						journalEx = (JournalRowExType)GetInt32(dataReader, 0);
					}
				}
			}
			return journalEx;
		}
	}
}
