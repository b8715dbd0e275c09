/*
 * Extends the base invoice loader with one extra column, DateDue, which is group 0 and the only
 * group it supports; any other group number throws ApplicationException. Reading, select lists,
 * update lists and insert or update parameters all let the base class go first and then add
 * DateDue after it, so base columns and parameters always come before DateDue. Keys can be looked
 * up by the five-part journal key, PostOrder or JournalGUID. Each save also runs a second UPDATE
 * that sets TrxIsPrepay from the journal key's Shadow, matching the row by PostOrder.
 */
using System;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Base DLO for accounting invoice transactions
	/// </summary>
	public abstract class AccountingInvoiceDLO : InvoiceDLO
	{
		protected AccountingInvoiceDLO()
		{}

		#region implements of DLO

		/// <summary>
		/// Returns the column names to query against given a KeyInfo.
		/// </summary>
		/// <param name="key">The key to use when searching.</param>
		/// <returns>String array of column names.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] names = null;
			// The five names are in the same order as the positions 0 to 4 that GetKeyFromReader
			// reads, so the two methods must change together.
			if(key is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>) // key is KeyInfo<shadow, jrnl, per, trx, pat>
			{
				names = new string[] {
				"JrnlKey_Shadow",
				"JrnlKey_Journal",
				"JrnlKey_Per",
				"JrnlKey_TrxNumber",
				"JrnlKey_Partner" };
			}
			else if(key is KeyInfo<Int32>) //PostOrder
			{
				names = new string[] {
				"PostOrder" };
			}
			else if(key is KeyInfo<Guid>) //JournalGUID
			{
				names = new string[] {
				"JournalGUID" };
			}
			else
			{
				// Any other key type is logged and then rejected, so callers get an
				// ArgumentException rather than a null list of columns.
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for AccountingInvoice");
				throw new ArgumentException("Unknown key type", "key");
			}

			return names;
		}

		/// <summary>
		/// Instantiates a KeyInfoBase type based off the keyInfoType and loads it from the reader.
		/// keyInfoType's class constructor should instantiate KeyInfoBase correctly.
		/// </summary>
		/// <param name="reader">The reader containing the key's information</param>
		/// <param name="keyInfoType">The type of KeyInfo to instantiate</param>
		/// <returns>A KeyInfo object</returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;
			if(keyInfoType is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>) // key is KeyInfo<shadow, jrnl, per, trx, pat>
			{
				// Shadow and partner are read as bytes and widened, and the period is read as a
				// UInt16 and widened to UInt32.
				UInt16 shadow = GetByte(reader, 0);
				JournalType journal = (JournalType)GetUInt16(reader, 1);
				UInt32 period = GetUInt16(reader,2);
				UInt32 trxNumber = GetUInt32(reader, 3);
				UInt16 partner = GetByte(reader, 4);

				key = new KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>(shadow, journal, period, trxNumber, partner);
			}
			else
			{
				// Key types other than the five-part key are built by the base class.
				key = base.GetKeyFromReader(reader, keyInfoType);
			}

			return key;
		}

		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, 
			EntityDHO baseDHO, ref int currentColumn)
		{
			// The base fills its own columns first and moves currentColumn past them, so DateDue
			// is read from the next column, matching where SelectFieldsForGroup puts it.
			base.FillDHOFromReader (groupNumber, record, baseDHO, ref currentColumn);

			AccountingInvoiceDHO dho = (AccountingInvoiceDHO)baseDHO;

			if(groupNumber == 0)
			{
				dho.DateDue = GetNullableDateTime(record,currentColumn++);
				// Marks the DHO as unchanged after DateDue is assigned during the load.
				dho.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
			
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string retVal = base.SelectFieldsForGroup(groupNumber);

			// The separator is added only when the base returned columns, so "A, B" becomes "A, B,
			// \"DateDue\"" and an empty result becomes just "\"DateDue\"".
			if(retVal != null && retVal.Length > 0)
				retVal = retVal + ", ";

			if(groupNumber == 0)
			{
				retVal = retVal
					+ "\"DateDue\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}

			return retVal;
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, System.Data.IDbCommand command, 
			DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO (baseDHO, command, dbOperation, isReusingCmd);
			
			IDbDataParameter param;
			AccountingInvoiceDHO dho = (AccountingInvoiceDHO)baseDHO;

			param = AddParameter(command, isReusingCmd, ":DateDue", DbType.Date, dho.DateDue);
		}

		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, 
			DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO (groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			
			IDbDataParameter param;
			AccountingInvoiceDHO dho = (AccountingInvoiceDHO)baseDHO;

			if(groupNumber == 0)
			{
				param = AddParameter(command, isReusingCmd, ":DateDue", DbType.Date, dho.DateDue);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Replaces text tokens like $PART in WHERE and ORDER BY clauses with specific SQL text.
		/// </summary>
		/// <param name="clause">Clause containing tokens</param>
		protected override void ReplaceTokenizedFields(StringBuilder clause)
		{
			// This only swaps the formatted AmountDue identifier for a calculated value, so a
			// clause like AmountDue > 0 becomes (MainAmount-AmountPaid) > 0.
			clause.Replace(DbManager.Instance.FormatIdentifier("AmountDue"), 
				"(MainAmount-AmountPaid)");
		}

		protected override string GetUpdateColumnsForGroup (int groupNumber)
		{
			string retVal;

			retVal = base.GetUpdateColumnsForGroup (groupNumber);
			// The "?" placeholders are positional, so parameters must be added in the same order:
			// base first, then DateDue.
			if(retVal != null && retVal.Length > 0)
				retVal = retVal + ", ";
			if(groupNumber == 0)
			{
				retVal = retVal
					+ "\"DateDue\" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", 
					groupNumber.ToString(), this.GetType().Name));
			}
			return retVal;
		}

		protected override void SaveInternal(int groupNumber, EntityDHO dho, DbOperationContext dbOperation)
		{
			base.SaveInternal (groupNumber, dho, dbOperation);
			// Runs after the base save and uses the same dbOperation.
			UpdatePrepaymentField(dho as AccountingInvoiceDHO, dbOperation);
		}

		/// <summary>
		/// Updates Prepayment Field based on JrnlKey
		/// </summary>
		private void UpdatePrepaymentField(AccountingInvoiceDHO dho, DbOperationContext dbOperation)
		{
			// Only Shadow 1 counts as a prepayment, and Convert.ToByte turns true into 1 and false
			// into 0 for TrxIsPrepay.
			bool isPP = dho.JournalKey.Shadow == 1;
			IDbCommand command = dbOperation.CreateCommand();
			command.CommandType = CommandType.Text;
			command.CommandText = string.Format("UPDATE {0} SET TrxIsPrepay = ? WHERE PostOrder = ?", this.TableName);
			IDbDataParameter param;

			param = AddParameter(command, ":TrxIsPrepay", DbType.Byte, Convert.ToByte(isPP));
			param = AddParameter(command, ":PostOrder", DbType.Int32, dho.PostOrder);			
			// The command is recorded as LastCommand before it runs, so it is kept even if
			// ExecuteNonQuery throws.
			LastCommand = new LastDbCommand(command, LastDbOperationType.Update);
			command.ExecuteNonQuery();
		}

		#endregion
	}
}
