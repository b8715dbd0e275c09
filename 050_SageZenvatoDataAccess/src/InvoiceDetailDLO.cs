namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Data;
	using System.Text;

	using Sage.DALRONO.RALNONO.Framework.DataAccess;

	/// <summary>
	/// The InvoiceDetailDLO abstract base class is responsible for mapping a
	/// InvoiceDetailDHO to and from its source(s) of data.
	/// </summary>
	public abstract class InvoiceDetailDLO : TransactionDetailDLO
	{
		#region Constructors
		/// <summary>
		/// Empty Constructor
		/// </summary>
		protected InvoiceDetailDLO()
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Check the group number to determine whether it's the right group to be 
		/// retrieved and fill the column values into DHO.
		/// </summary>
		/// <param name="groupNumber">Number of the group to be retrieved</param>
		/// <param name="record">An IDataRecord containing the DHO's data.</param>
		/// <param name="baseDHO">The Data Holder Object to load.</param>
		/// <param name="currentColumn">Retrieve data starting in this column number.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, 
ref int currentColumn)
		{
			// Base columns come first in the select list. The base reads them and leaves
			// currentColumn on the first column of this class.
			base.FillDHOFromReader(groupNumber,record,baseDHO,ref currentColumn);
			InvoiceDetailDHO DHO = (InvoiceDetailDHO)baseDHO;

			// Each read below advances currentColumn by one. Their order must match the column
			// order in SelectFieldsForGroup exactly, or values land in the wrong properties.
			if (groupNumber == 0)
			{
				DHO.HasSerialNumbers = EntityDLO.GetBooleanByte(record, currentColumn++); // HasSerialNumbers
				// Any nonzero stored value reads as true, for example 2 or -1.
				DHO.IncludeInInvLedger = (EntityDLO.GetInt32(record, currentColumn++) != 0); // IncludeInInvLedger
				DHO.InvNumForThisTrx = EntityDLO.GetString(record, currentColumn++); // InvNumForThisTrx
				DHO.ItemRecordNumber = EntityDLO.GetInt32(record, currentColumn++); // ItemRecordNumber
				// The unsigned value is cast to int in the default unchecked context, so a stored
				// 4294967295 becomes -1. The (uint) cast on write turns it back into 4294967295.
				DHO.LinkToAnotherTrx = (int)EntityDLO.GetUInt32(record, currentColumn++); // LinkToAnotherTrx
				// A stored -1 widens to 4294967295. The (short) cast on write keeps the low 16
				// bits and restores -1.
				DHO.LinkToAnotherTrxIndex = (uint)EntityDLO.GetInt16(record, currentColumn++); // LinkToAnotherTrxIndex
				DHO.POCreated = EntityDLO.GetByte(record, currentColumn++); // POCreated
				DHO.Quantity = EntityDLO.GetDecimal(record, currentColumn++); // Quantity
				DHO.StockingQuantity = EntityDLO.GetDecimal(record, currentColumn++); // StockingQuantity
				DHO.StockingUnitPrice = EntityDLO.GetDecimal(record, currentColumn++); // StockingUnitPrice
				DHO.UnitPrice = EntityDLO.GetDecimal(record, currentColumn++); // UnitPrice
				DHO.UnitMeasureGuID = EntityDLO.GetGuid(record, currentColumn++); // UnitMeasureGuID

				// This is set after all assignments, so a freshly loaded holder is treated as
				// matching the database.
				DHO.IsUnchanged = true;
			}

			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// This method returns the list of columns to be selected for the specified group
		/// </summary>
		/// <param name="groupNumber">Number of the group to be retrieved</param>
		/// <returns>Column names with proper quotations to be used in select statement</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			String strSelect = base.SelectFieldsForGroup(groupNumber);

			// The separator is added only when the base returned columns, so the list never starts
			// with a comma.
			if (strSelect != null && strSelect.Length > 0)
			{
				strSelect += ", ";
			}

			if (groupNumber == 0)
			{
				// LinkToAnotherTrxIndex, StockingUnitPrice, UnitPrice and UnitMeasureGuID are
				// stored in columns named LinkToOtherTrxIndex, StockingUnitCost, UnitCost and
				// UMGUID. FillDHOFromReader reads these columns in exactly this order.
				strSelect += "\"HasSerialNumbers\", " +
"\"IncludeInInvLedger\", " +
"\"InvNumForThisTrx\", " +
"\"ItemRecordNumber\", " +
"\"LinkToAnotherTrx\", " +
"\"LinkToOtherTrxIndex\", " +
"\"POCreated\", " +
"\"Quantity\", " +
"\"StockingQuantity\", " +
"\"StockingUnitCost\", " +
"\"UnitCost\", " +
"\"UMGUID\"";

			}

			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name));
			}
			return strSelect;
		}


		/// <summary>
		/// This method will add the parameters specific to the DHO in the Insert Commands.
		/// </summary>
		/// <param name="baseDHO">The Data Holder Object that has the parameters in it</param>
		/// <param name="command">The command that will be executed.</param>
		/// <param name="dbOperation">Provides information about the database operation that triggered 
		/// the call to this method.</param>
		/// <param name="isReusingCmd">True if we are reusing the DbCommand object and just clearing the 
		/// parameters. False if we are creating a new DbCommand</param>
		protected override void AddInsertCommandParametersForDHO (EntityDHO baseDHO, IDbCommand command, 
DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			InvoiceDetailDHO DHO = (InvoiceDetailDHO)baseDHO;

			// ItemRecordNumber
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":ItemRecordNumber", DbType.Int32, DHO.ItemRecordNumber);

			// LinkToAnotherTrx
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":LinkToAnotherTrx", DbType.UInt32, (uint)DHO.LinkToAnotherTrx);

			// LinkToAnotherTrxIndex
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":LinkToOtherTrxIndex", DbType.Int16, (short)DHO.LinkToAnotherTrxIndex);

			// IncludeInInvLedger
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeInInvLedger", DbType.Int32, DHO.IncludeInInvLedger);

			// StockingQuantity
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":StockingQuantity", DbType.Decimal, DHO.StockingQuantity);
			// Precision and scale apply only to the parameter just returned, so each decimal
			// parameter sets its own pair. All decimal columns here use the same 39 and 19.
			parm.Precision = 39; parm.Scale = 19;

			// StockingUnitPrice
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":StockingUnitCost", DbType.Decimal, DHO.StockingUnitPrice);
			parm.Precision = 39; parm.Scale = 19;

			// UnitMeasureGuID
			parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":UMGUID", DHO.UnitMeasureGuID);

			// InvNumForThisTrx
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":InvNumForThisTrx", DbType.String, DHO.InvNumForThisTrx);

			// Quantity
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":Quantity", DbType.Decimal, DHO.Quantity);
			parm.Precision = 39; parm.Scale = 19;

			// UnitPrice
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":UnitCost", DbType.Decimal, DHO.UnitPrice);
			parm.Precision = 39; parm.Scale = 19;

			// POCreated
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":POCreated", DbType.Byte, (byte)DHO.POCreated);

			// HasSerialNumbers
			parm = EntityDLO.AddParameter(command, isReusingCmd, ":HasSerialNumbers", DbType.Byte, DHO.HasSerialNumbers);

		}

		/// <summary>
		/// This method will add the parameters specific to the DHO in the Update Commands.
		/// </summary>
		/// <param name="groupNumber">The number of the group whose parameters will be added</param>
		/// <param name="baseDHO">The Data Holder Object that has the parameters in it</param>
		/// <param name="command">The command that will be executed.</param>
		/// <param name="dbOperation">Provides information about the database operation that triggered 
		/// the call to this method.</param>
		/// <param name="isReusingCmd">True if we are reusing the DbCommand object and just clearing the 
		/// parameters. False if we are creating a new DbCommand</param>
		protected override void AddUpdateCommandParametersForDHO (int groupNumber, EntityDHO baseDHO, 
IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The update SQL uses positional ? placeholders with base columns first. Base
			// parameters are therefore added first, and the parameters below must follow the
			// column order in GetUpdateColumnsForGroup exactly. The ":" names do not decide the
			// binding.
			base.AddUpdateCommandParametersForDHO (groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parm;
			InvoiceDetailDHO DHO = (InvoiceDetailDHO)baseDHO;
			if (groupNumber == 0)
			{
				// ItemRecordNumber
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":ItemRecordNumber", DbType.Int32, DHO.ItemRecordNumber);

				// LinkToAnotherTrx
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":LinkToAnotherTrx", DbType.UInt32, (uint)DHO.LinkToAnotherTrx);

				// LinkToAnotherTrxIndex
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":LinkToOtherTrxIndex", DbType.Int16, (short)DHO.LinkToAnotherTrxIndex);

				// IncludeInInvLedger
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeInInvLedger", DbType.Int32, DHO.IncludeInInvLedger);

				// StockingQuantity
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":StockingQuantity", DbType.Decimal, DHO.StockingQuantity);
				parm.Precision = 39; parm.Scale = 19;

				// StockingUnitPrice
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":StockingUnitCost", DbType.Decimal, DHO.StockingUnitPrice);
				parm.Precision = 39; parm.Scale = 19;

				// UnitMeasureGuID
				parm = EntityDLO.AddGuidParameter(command, isReusingCmd, ":UMGUID", DHO.UnitMeasureGuID);

				// InvNumForThisTrx
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":InvNumForThisTrx", DbType.String, DHO.InvNumForThisTrx);

				// Quantity
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":Quantity", DbType.Decimal, DHO.Quantity);
				parm.Precision = 39; parm.Scale = 19;

				// UnitPrice
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":UnitCost", DbType.Decimal, DHO.UnitPrice);
				parm.Precision = 39; parm.Scale = 19;

				// POCreated
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":POCreated", DbType.Byte, (byte)DHO.POCreated);

				// HasSerialNumbers
				parm = EntityDLO.AddParameter(command, isReusingCmd, ":HasSerialNumbers", DbType.Byte, DHO.HasSerialNumbers);

			}

			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name));
			}
		}


		/// <summary>
		/// This method will get the columns and values to use in the Update SQL for a 
		/// given group.
		/// </summary>
		/// <param name="groupNumber">The TPV group</param>
		/// <returns>The string that has the comma delimited listing of columns and their new values to update</returns>
		protected override string GetUpdateColumnsForGroup (int groupNumber)
		{
			String updateClause = base.GetUpdateColumnsForGroup (groupNumber);

			// The separator is added only when the base returned a clause, so the list never
			// starts with a comma.
			if (updateClause != null && updateClause.Length > 0)
			{
				updateClause += ", ";
			}

			if (groupNumber== 0)
			{
				// This order is the order in which AddUpdateCommandParametersForDHO adds its
				// parameters. It differs from the select order, which only FillDHOFromReader
				// depends on.
				updateClause += "\"ItemRecordNumber\" = ?, " +
"\"LinkToAnotherTrx\" = ?, " +
"\"LinkToOtherTrxIndex\" = ?, " +
"\"IncludeInInvLedger\" = ?, " +
"\"StockingQuantity\" = ?, " +
"\"StockingUnitCost\" = ?, " +
"\"UMGUID\" = ?, " +
"\"InvNumForThisTrx\" = ?, " +
"\"Quantity\" = ?, " +
"\"UnitCost\" = ?, " +
"\"POCreated\" = ?, " +
"\"HasSerialNumbers\" = ?";

			}

			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
					groupNumber.ToString(), this.GetType().Name));
			}
			return updateClause;
		}
		#endregion
	}
}
