using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	public abstract class CheckDetailDLO : TransactionDetailDLO
	{
		protected CheckDetailDLO() : base ()
		{
		}

		
		/// <summary>
		/// Fills a DHO from the database for the specified group.
		/// </summary>
		/// <param name="groupNumber">the group number.</param>
		/// <param name="record">the data reader pointing to the current command being processed.</param>
		/// <param name="baseDHO">the instance of the DHO to initialize.</param>
		/// <param name="currentColumn">the index of the next column to read.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its columns first and advances currentColumn, so the reads
			// below start after them; the order must match SelectFieldsForGroup exactly.
			base.FillDHOFromReader (groupNumber, record, baseDHO, ref currentColumn);
			CheckDetailDHO dho = (CheckDetailDHO)baseDHO;

			switch(groupNumber)
			{
				case 0:
					// HasSerialNumbers is stored as a byte, and IncludeInInvLedger as an Int32
					// where any nonzero value means true.
					dho.HasSerialNumbers = GetBooleanByte(record, currentColumn++);
					dho.IncludeInInvLedger = GetInt32(record, currentColumn++) != 0;
					dho.InvNumForThisTrx = GetString(record, currentColumn++);
					dho.ItemRecordNumber = GetInt32(record, currentColumn++);
					// The link columns are stored unsigned and short and are converted to the
					// property types here, and back again when saved.
					dho.LinkToAnotherTrx = (int)GetUInt32(record, currentColumn++);
					dho.LinkToOtherTrxIndex = (uint)GetInt16(record, currentColumn++);
					dho.Quantity = GetDecimal(record, currentColumn++);
					dho.StockingQuantity = GetDecimal(record, currentColumn++);
					dho.StockingUnitPrice = GetDecimal(record, currentColumn++);
					dho.UnitPrice = GetDecimal(record, currentColumn++);
					dho.UnitMeasureGuid = GetGuid(record, currentColumn++);
					// Marks the freshly read object unchanged, so the setter calls above are not
					// treated as edits.
					dho.IsUnchanged = true;
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",  groupNumber.ToString(),  this.GetType().Name));
			}
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fieldList = base.SelectFieldsForGroup(groupNumber);
			// A separator is added only when the base returned columns, so the list has no leading
			// comma.
			if(fieldList != null && fieldList.Length > 0)
				fieldList += ", ";

			switch(groupNumber)
			{
				case 0:
					// StockingUnitPrice and UnitPrice are stored in the StockingUnitCost and
					// UnitCost columns; this order must match the reads in FillDHOFromReader.
					fieldList += "\"HasSerialNumbers\", \"IncludeInInvLedger\", \"InvNumForThisTrx\", \"ItemRecordNumber\", \"LinkToAnotherTrx\", \"LinkToOtherTrxIndex\", \"Quantity\", \"StockingQuantity\", \"StockingUnitCost\", \"UnitCost\", \"UMGUID\"";
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",  groupNumber.ToString(),  this.GetType().Name));
			}

			return fieldList;
		}


		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters are added first; with positional '?' placeholders the parameter
			// order must follow the column order of the command.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			System.Data.IDbDataParameter parm;

			CheckDetailDHO dho = (CheckDetailDHO)baseDHO;

			parm = AddParameter(command, isReusingCmd, ":ItemRecordNumber", System.Data.DbType.Int32, dho.ItemRecordNumber); 
			parm = AddParameter(command, isReusingCmd, ":LinkToAnotherTrx", System.Data.DbType.UInt32, (uint)dho.LinkToAnotherTrx); 
			parm = AddParameter(command, isReusingCmd, ":LinkToOtherTrxIndex", System.Data.DbType.Int16, (short)dho.LinkToOtherTrxIndex); 
			parm = AddParameter(command, isReusingCmd, ":IncludeInInvLedger", System.Data.DbType.Int32, dho.IncludeInInvLedger); 

			parm = AddParameter(command, isReusingCmd, ":StockingQuantity", System.Data.DbType.Decimal, dho.StockingQuantity);
			// Every decimal parameter gets precision 39 and scale 19, since the default precision
			// is 0; the same is done for each decimal below and in the update.
			parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
			parm.Scale = 19;
			parm = AddParameter(command, isReusingCmd, ":StockingUnitCost", System.Data.DbType.Decimal, dho.StockingUnitPrice);
			parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
			parm.Scale = 19;

			parm = AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UnitMeasureGuid); 

 			parm = AddParameter(command, isReusingCmd, ":InvNumForThisTrx", System.Data.DbType.String, dho.InvNumForThisTrx);

			parm = AddParameter(command, isReusingCmd, ":Quantity", System.Data.DbType.Decimal, dho.Quantity);
			parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
			parm.Scale = 19;

			parm = AddParameter(command, isReusingCmd, ":UnitCost", System.Data.DbType.Decimal, dho.UnitPrice);
			parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
			parm.Scale = 19;

			// HasSerialNumbers goes in as a byte, matching the GetBooleanByte read.
			parm = AddParameter(command, isReusingCmd, ":HasSerialNumbers", System.Data.DbType.Byte, dho.HasSerialNumbers);
		}

		/// <summary>
		/// Parameters go in the same order as the columns in GetUpdateColumnsForGroup, since each
		/// '?' is filled by position.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			System.Data.IDbDataParameter parm;

			CheckDetailDHO dho = (CheckDetailDHO)baseDHO;

			switch(groupNumber)
			{
				case 0:
					parm = AddParameter(command, isReusingCmd, ":ItemRecordNumber", System.Data.DbType.Int32, dho.ItemRecordNumber); 
					parm = AddParameter(command, isReusingCmd, ":LinkToAnotherTrx", System.Data.DbType.UInt32, (uint)dho.LinkToAnotherTrx); 
					parm = AddParameter(command, isReusingCmd, ":LinkToOtherTrxIndex", System.Data.DbType.Int16, (short)dho.LinkToOtherTrxIndex); 
					parm = AddParameter(command, isReusingCmd, ":IncludeInInvLedger", System.Data.DbType.Int32, dho.IncludeInInvLedger); 

					parm = AddParameter(command, isReusingCmd, ":StockingQuantity", System.Data.DbType.Decimal, dho.StockingQuantity);
					parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
					parm.Scale = 19;
					parm = AddParameter(command, isReusingCmd, ":StockingUnitCost", System.Data.DbType.Decimal, dho.StockingUnitPrice);
					parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
					parm.Scale = 19;

					parm = AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UnitMeasureGuid); 

					parm = AddParameter(command, isReusingCmd, ":InvNumForThisTrx", System.Data.DbType.String, dho.InvNumForThisTrx);

					parm = AddParameter(command, isReusingCmd, ":Quantity", System.Data.DbType.Decimal, dho.Quantity);
					parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
					parm.Scale = 19;

					parm = AddParameter(command, isReusingCmd, ":UnitCost", System.Data.DbType.Decimal, dho.UnitPrice);
					parm.Precision = 39;  //because the default is 0, and that dataaccess creates the db field in Turkey!?
					parm.Scale = 19;

					parm = AddParameter(command, isReusingCmd, ":HasSerialNumbers", System.Data.DbType.Byte, dho.HasSerialNumbers);
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",  groupNumber.ToString(),  this.GetType().Name));
			}
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string str = base.GetUpdateColumnsForGroup(groupNumber);
			if(str != null && str.Length > 0)
				str += ", ";

			switch(groupNumber)
			{
				case 0:
					// The column order here must match the parameter order in
					// AddUpdateCommandParametersForDHO; reordering one without the other writes
					// values to the wrong columns.
					str += "\"ItemRecordNumber\" = ?, \"LinkToAnotherTrx\" = ?, \"LinkToOtherTrxIndex\" = ?, \"IncludeInInvLedger\" = ?, \"StockingQuantity\" = ?, \"StockingUnitCost\" = ?, \"UMGUID\" = ?, \"InvNumForThisTrx\" = ?, \"Quantity\" = ?, \"UnitCost\" = ?, \"HasSerialNumbers\" = ?";
					break;
				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.",  groupNumber.ToString(),  this.GetType().Name));
			}
			return str;
		}
	}
}
