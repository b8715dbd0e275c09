/*
 * Maps order rows between the database and OrderDHO objects on top of TransactionDLO. It resolves
 * key column names for three key shapes and rebuilds the five-part journal key from a record. It
 * also adds one group (0) of 26 order columns to the base select list, reader fill, update SET
 * list and insert/update parameters. Each override calls the base first, so base columns come
 * first and the SQL text or currentColumn continues from where the base stopped. Column order in
 * SelectFieldsForGroup must match the reads in FillDHOFromReader, and the SET list in
 * GetUpdateColumnsForGroup must match the parameter order; any group other than 0 throws
 * ApplicationException.
 */
using System;
using System.Data;
using System.Resources;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

using EntityDHO = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO;
using LogFile = Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using KeyInfoBase = Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase;
using KeyInfo = Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>;
using KeyInfoLong = Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<ushort, Sage.Zenvato.DataTypes.JournalType, uint, uint, ushort>;
using KeyInfoInt = Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>;


namespace Sage.Zenvato.DataAccess
{
	public abstract class OrderDLO : TransactionDLO
	{
		//Initializes DLO
		protected OrderDLO()
		{
		}
		
		
	    //Support functions necessary for data access
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;
		    
			// The checks run in this order: KeyInfoLong first, then KeyInfoInt, then the Guid
			// KeyInfo. A null key matches none of them and falls through to the error branch.
			if (key is KeyInfoLong)
				columnNames = new string[] {"JrnlKey_Shadow", "JrnlKey_Journal", "JrnlKey_Per", "JrnlKey_TrxNumber", "JrnlKey_Partner"};
			else
			if (key is KeyInfoInt)
				columnNames = new string[] {"PostOrder"};
			else
			if (key is KeyInfo)
				columnNames = new string[] {"JournalGUID"};
			else
			{
				// Unknown key types are logged and then rejected with an ArgumentException naming
				// the key parameter; no column list is returned for them.
				Log.Error(LogFile.LogCategory.Application, "Bad key type given for Order");
				throw new ArgumentException("Unknown key type", "key");
			}
			return columnNames; 
		}
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;
		    
			// Only the five-part journal key is rebuilt here. It reads ordinals 0 to 4 in the same
			// order as the names LookupKeyColumnNames lists for this key type, so the two must
			// change together.
			if (keyInfoType is KeyInfoLong)
			{
				// Shadow and partner are read as bytes and widened to ushort, the journal is read
				// as UInt16 and cast straight to JournalType, and the period is read as UInt16 and
				// widened to uint.
				ushort JrnlKey_Shadow = GetByte(reader, 0);
				JournalType JrnlKey_Journal = (JournalType)GetUInt16(reader, 1);
				uint JrnlKey_Per = GetUInt16(reader, 2);
				uint JrnlKey_TrxNumber = GetUInt32(reader, 3);
				ushort JrnlKey_Partner = GetByte(reader, 4);
				key = new KeyInfoLong(JrnlKey_Shadow, JrnlKey_Journal, JrnlKey_Per, JrnlKey_TrxNumber, JrnlKey_Partner);
			}
			else
				key = base.GetKeyFromReader(reader, keyInfoType);
				
			return key;
		}
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base fills its own columns first and advances currentColumn past them, so the
			// reads below continue from there. This call also runs when groupNumber is not 0,
			// before the exception below is thrown.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			OrderDHO dho = (OrderDHO)baseDHO;
		    
			if (groupNumber == 0)
			{
				// Reads 26 consecutive columns in the exact order of the group 0 list in
				// SelectFieldsForGroup. For example, if the base leaves currentColumn at 10,
				// DiscountAmount comes from column 10, TermsDescription from 35, and currentColumn
				// ends at 36.
				dho.DiscountAmount = GetDecimal(record, currentColumn++);
				dho.Discountdate = GetNullableDateTime(record, currentColumn++);
				// Read as UInt32 and cast to int; the insert and update parameter code casts it
				// back to UInt32.
				dho.DropShipRecordNumber = (int)GetUInt32(record, currentColumn++);
				dho.IsDropShip = GetByte(record, currentColumn++);
				dho.LastUsedDistNumber = GetUInt16(record, currentColumn++);
				// The Trx* columns fill MainAddress, and the ShipTo* columns further down fill
				// ShipTo.
				dho.MainAddress.Name = GetString(record, currentColumn++);
				dho.MainAddress.Address1 = GetString(record, currentColumn++);
				dho.MainAddress.Address2 = GetString(record, currentColumn++);
				dho.MainAddress.City = GetString(record, currentColumn++);
				dho.MainAddress.State = GetString(record, currentColumn++);
				dho.MainAddress.Zip = GetString(record, currentColumn++);
				dho.MainAddress.Country = GetString(record, currentColumn++);
				dho.POSOisClosed = GetByte(record, currentColumn++);
				dho.PrintCommentAtEnd = GetByte(record, currentColumn++);
				dho.PurchOrder = GetString(record, currentColumn++);
				dho.ShipByDate = GetNullableDateTime(record, currentColumn++);
				dho.ShipDate = GetNullableDateTime(record, currentColumn++);
				dho.ShipTo.Name = GetString(record, currentColumn++);
				dho.ShipTo.Address1 = GetString(record, currentColumn++);
				dho.ShipTo.Address2 = GetString(record, currentColumn++);
				dho.ShipTo.City = GetString(record, currentColumn++);
				dho.ShipTo.State = GetString(record, currentColumn++);
				dho.ShipTo.Zip = GetString(record, currentColumn++);
				dho.ShipTo.Country = GetString(record, currentColumn++);
				dho.ShipVia = GetString(record, currentColumn++);
				dho.TermsDescription = GetString(record, currentColumn++);
				// Set only after every read has succeeded, so an exception from any getter leaves
				// the flag as it was.
				dho.IsUnchanged = true;
			}
			else
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
		}
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);
			// A separator is added only when the base returned text. A null or empty base result
			// yields just this list, because C# concatenation treats null as empty. For example, a
			// base result of "A" becomes "A", "DiscountAmount", …
			if (fields != null && fields.Length>0)
				fields += ", "; //separator, since the other Group(s) adds stuff already.
			// The names are double-quoted identifiers, and their order is the read order in
			// FillDHOFromReader, so adding or moving a column needs the same change there.
			if (groupNumber == 0)
				fields += "\"DiscountAmount\", \"DiscountDate\", \"DropShipRecordNumber\", \"IsDropShip\", \"LastUsedDistNumber\", \"TrxName\", \"TrxAddress1\", \"TrxAddress2\", \"TrxCity\", \"TrxState\", \"TrxZIP\", \"TrxCountry\", \"POSOisClosed\", \"PrintCommentAtEnd\", \"PurchOrder\", \"ShipByDate\", \"ShipDate\", \"ShipToName\", \"ShipToAddress1\", \"ShipToAddress2\", \"ShipToCity\", \"ShipToState\", \"ShipToZIP\", \"ShipToCountry\", \"ShipVia\", \"TermsDescription\"";
			else
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));

			return fields;
		}
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters are added first. There is no group check here, so all 26 order
			// parameters are always added.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			OrderDHO dho = (OrderDHO)baseDHO;

				// The call order is the same as in AddUpdateCommandParametersForDHO, not the
				// select order.
				param = AddParameter(command, isReusingCmd, ":TrxName", DbType.String, dho.MainAddress.Name);
				param = AddParameter(command, isReusingCmd, ":TrxAddress1", DbType.String, dho.MainAddress.Address1);
				param = AddParameter(command, isReusingCmd, ":TrxAddress2", DbType.String, dho.MainAddress.Address2);
				param = AddParameter(command, isReusingCmd, ":TrxCity", DbType.String, dho.MainAddress.City);
				param = AddParameter(command, isReusingCmd, ":TrxState", DbType.String, dho.MainAddress.State);
				param = AddParameter(command, isReusingCmd, ":TrxZIP", DbType.String, dho.MainAddress.Zip);
				param = AddParameter(command, isReusingCmd, ":TrxCountry", DbType.String, dho.MainAddress.Country);
				param = AddParameter(command, isReusingCmd, ":PurchOrder", DbType.String, dho.PurchOrder);
				param = AddParameter(command, isReusingCmd, ":DiscountDate", DbType.Date, dho.Discountdate);
				param = AddParameter(command, isReusingCmd, ":DiscountAmount", DbType.Decimal, dho.DiscountAmount);
				// Precision and scale apply to the DiscountAmount parameter just returned, so
				// these lines must stay before param is reassigned.
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":TermsDescription", DbType.String, dho.TermsDescription);
				// Flag fields are cast to byte, and further down LastUsedDistNumber is cast to
				// UInt16, so each value matches its declared DbType.
				param = AddParameter(command, isReusingCmd, ":PrintCommentAtEnd", DbType.Byte, (byte)dho.PrintCommentAtEnd);
				param = AddParameter(command, isReusingCmd, ":IsDropShip", DbType.Byte, (byte)dho.IsDropShip);
				param = AddParameter(command, isReusingCmd, ":DropShipRecordNumber", DbType.UInt32, (UInt32)dho.DropShipRecordNumber);
				param = AddParameter(command, isReusingCmd, ":ShipToName", DbType.String, dho.ShipTo.Name);
				param = AddParameter(command, isReusingCmd, ":ShipToAddress1", DbType.String, dho.ShipTo.Address1);
				param = AddParameter(command, isReusingCmd, ":ShipToAddress2", DbType.String, dho.ShipTo.Address2);
				param = AddParameter(command, isReusingCmd, ":ShipToCity", DbType.String, dho.ShipTo.City);
				param = AddParameter(command, isReusingCmd, ":ShipToState", DbType.String, dho.ShipTo.State);
				param = AddParameter(command, isReusingCmd, ":ShipToZIP", DbType.String, dho.ShipTo.Zip);
				param = AddParameter(command, isReusingCmd, ":ShipToCountry", DbType.String, dho.ShipTo.Country);
				param = AddParameter(command, isReusingCmd, ":ShipVia", DbType.String, dho.ShipVia);
				param = AddParameter(command, isReusingCmd, ":ShipDate", DbType.Date, dho.ShipDate);
				param = AddParameter(command, isReusingCmd, ":POSOisClosed", DbType.Byte, (byte)dho.POSOisClosed);
				param = AddParameter(command, isReusingCmd, ":LastUsedDistNumber", DbType.UInt16, (UInt16)dho.LastUsedDistNumber);
				param = AddParameter(command, isReusingCmd, ":ShipByDate", DbType.Date, dho.ShipByDate);
		}
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters go first, matching the base SET text that GetUpdateColumnsForGroup
			// places ahead of these columns. The base call runs even for an unsupported group.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			OrderDHO dho = (OrderDHO)baseDHO;
			if (groupNumber == 0)
			{
				// The order follows the SET list in GetUpdateColumnsForGroup exactly. Its "?"
				// markers are positional, so reordering either side binds values to the wrong
				// columns.
				param = AddParameter(command, isReusingCmd, ":TrxName", DbType.String, dho.MainAddress.Name);
				param = AddParameter(command, isReusingCmd, ":TrxAddress1", DbType.String, dho.MainAddress.Address1);
				param = AddParameter(command, isReusingCmd, ":TrxAddress2", DbType.String, dho.MainAddress.Address2);
				param = AddParameter(command, isReusingCmd, ":TrxCity", DbType.String, dho.MainAddress.City);
				param = AddParameter(command, isReusingCmd, ":TrxState", DbType.String, dho.MainAddress.State);
				param = AddParameter(command, isReusingCmd, ":TrxZIP", DbType.String, dho.MainAddress.Zip);
				param = AddParameter(command, isReusingCmd, ":TrxCountry", DbType.String, dho.MainAddress.Country);
				param = AddParameter(command, isReusingCmd, ":PurchOrder", DbType.String, dho.PurchOrder);
				param = AddParameter(command, isReusingCmd, ":DiscountDate", DbType.Date, dho.Discountdate);
				param = AddParameter(command, isReusingCmd, ":DiscountAmount", DbType.Decimal, dho.DiscountAmount);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":TermsDescription", DbType.String, dho.TermsDescription);
				param = AddParameter(command, isReusingCmd, ":PrintCommentAtEnd", DbType.Byte, (byte)dho.PrintCommentAtEnd);
				param = AddParameter(command, isReusingCmd, ":IsDropShip", DbType.Byte, (byte)dho.IsDropShip);
				param = AddParameter(command, isReusingCmd, ":DropShipRecordNumber", DbType.UInt32, (UInt32)dho.DropShipRecordNumber);
				param = AddParameter(command, isReusingCmd, ":ShipToName", DbType.String, dho.ShipTo.Name);
				param = AddParameter(command, isReusingCmd, ":ShipToAddress1", DbType.String, dho.ShipTo.Address1);
				param = AddParameter(command, isReusingCmd, ":ShipToAddress2", DbType.String, dho.ShipTo.Address2);
				param = AddParameter(command, isReusingCmd, ":ShipToCity", DbType.String, dho.ShipTo.City);
				param = AddParameter(command, isReusingCmd, ":ShipToState", DbType.String, dho.ShipTo.State);
				param = AddParameter(command, isReusingCmd, ":ShipToZIP", DbType.String, dho.ShipTo.Zip);
				param = AddParameter(command, isReusingCmd, ":ShipToCountry", DbType.String, dho.ShipTo.Country);
				param = AddParameter(command, isReusingCmd, ":ShipVia", DbType.String, dho.ShipVia);
				param = AddParameter(command, isReusingCmd, ":ShipDate", DbType.Date, dho.ShipDate);
				param = AddParameter(command, isReusingCmd, ":POSOisClosed", DbType.Byte, (byte)dho.POSOisClosed);
				param = AddParameter(command, isReusingCmd, ":LastUsedDistNumber", DbType.UInt16, (UInt16)dho.LastUsedDistNumber);
				param = AddParameter(command, isReusingCmd, ":ShipByDate", DbType.Date, dho.ShipByDate);
				
			}
			else
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
		}
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columnSets = base.GetUpdateColumnsForGroup(groupNumber);
			// Same separator rule as SelectFieldsForGroup: a comma only after non-empty base text.
			if (columnSets != null && columnSets.Length>0)
				columnSets += ", ";
			// The 26 assignments follow the order in which AddUpdateCommandParametersForDHO adds
			// its parameters.
			if (groupNumber == 0)
				columnSets += "\"TrxName\" = ?, \"TrxAddress1\" = ?, \"TrxAddress2\" = ?, \"TrxCity\" = ?, \"TrxState\" = ?, \"TrxZIP\" = ?, \"TrxCountry\" = ?, \"PurchOrder\" = ?, \"DiscountDate\" = ?, \"DiscountAmount\" = ?, \"TermsDescription\" = ?, \"PrintCommentAtEnd\" = ?, \"IsDropShip\" = ?, \"DropShipRecordNumber\" = ?, \"ShipToName\" = ?, \"ShipToAddress1\" = ?, \"ShipToAddress2\" = ?, \"ShipToCity\" = ?, \"ShipToState\" = ?, \"ShipToZIP\" = ?, \"ShipToCountry\" = ?, \"ShipVia\" = ?, \"ShipDate\" = ?, \"POSOisClosed\" = ?, \"LastUsedDistNumber\" = ?, \"ShipByDate\" = ?";
			else
				throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));

			return columnSets;
		}
	}
}
