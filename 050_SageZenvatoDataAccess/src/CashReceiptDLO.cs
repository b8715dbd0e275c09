/*
 * Reads and writes cash-receipt records on top of the CheckDLO base, and also computes receipt
 * statistics. The lookup methods run aggregate SQL over "JrnlHdr", filtered by the cash-receipt
 * extended journal type and an inclusive date range, and turn an SQL NULL result into 0. The
 * mapping overrides translate property enums and names to column names, build typed parameters,
 * read keys and the 24 group-0 columns, and extend the base select and update text and the insert
 * parameters. In each override the base handles its own columns first and this class appends its
 * columns after them, so column and parameter order must stay in step across these methods.
 * Deleting under deposit parents finds receipts by deposit ticket id, removes their detail lines
 * through CashReceiptDetailDLO, and then deletes the receipts.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PropEnum = Sage.Zenvato.DataTypes.PropertyEnums.CashReceiptProperty;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Each override here either calls or extends the CheckDLO version and casts the holder to
	/// CashReceiptDHO, so it only works with holders created by CreateDHO. The constructor is
	/// protected, so callers outside the class hierarchy reach the class through the Instance
	/// singleton.
	/// </summary>
	public class CashReceiptDLO : CheckDLO
	{
	#region Data Lookup Methods

		/// <summary>
		/// Method that calculates the average receipt amount between two dates
		/// </summary>
		/// <param name="fromDate">the starting date, inclusive of its day</param>
		/// <param name="toDate">the end date, inclusive of its day</param>
		/// <returns>the calculated receipt amount</returns>
		public decimal LookupAverageReceipt(DateTime fromDate, DateTime toDate)
		{
			// Stays 0 when no matching row has a nonzero amount, because SQL AVG over an empty set
			// yields NULL, which reaches the code as DBNull.
			decimal avgReceipt = 0;

			// The context is disposed when the using block ends, which happens after the scalar
			// has been read and converted.
			using (DbOperationContext localTransaction = GetDbOperationContext(true))
			{
				IDbCommand command = localTransaction.CreateCommand();

				// Rows with a zero MainAmount are left out so that they don't pull the average
				// down. For example, amounts 100, 0 and 200 give 150 rather than 100. BETWEEN
				// includes both bounds. The three ? placeholders are unnamed, so the parameters
				// must be added in this order: journal type, start date, end date.
				command.CommandText = "SELECT AVG(\"MainAmount\") FROM \"JrnlHdr\" " +
					"WHERE (\"JournalEx\" = ?) AND (\"TransactionDate\" BETWEEN ? AND ?) " +
					"AND (\"MainAmount\" != 0)";
				command.Parameters.Add(CreateDbParameter(JournalExType.CashReceiptEx));
				command.Parameters.Add(CreateDbParameter(fromDate));
				command.Parameters.Add(CreateDbParameter(toDate));

				// An aggregate query returns one row even when nothing matches, and in that case
				// its value is DBNull.
				object returnedValue = command.ExecuteScalar();
				if (returnedValue != DBNull.Value)
				{
					// Convert.ToDecimal accepts whatever numeric type the provider returns for the
					// AVG column.
					avgReceipt = Convert.ToDecimal(returnedValue);
				}
			}

			return avgReceipt;
		}

		/// <summary>
		/// Method that returns the largest receipt amount between two dates
		/// </summary>
		/// <param name="fromDate">the starting date, inclusive of its day</param>
		/// <param name="toDate">the end date, inclusive of its day</param>
		/// <returns>the largest receipt amount</returns>
		public decimal LookupMaxReceipt(DateTime fromDate, DateTime toDate)
		{
			// Returns 0 when no receipt falls in the range. Unlike the average query, this one
			// does not filter out zero amounts.
			decimal maxReceipt = 0;

			using (DbOperationContext localTransaction = GetDbOperationContext(true))
			{
				IDbCommand command = localTransaction.CreateCommand();

				// The parameters follow the same positional order as the average query: journal
				// type, then the two inclusive date bounds.
				command.CommandText = "SELECT MAX(\"MainAmount\") FROM \"JrnlHdr\" " +
					"WHERE (\"JournalEx\" = ?) AND (\"TransactionDate\" BETWEEN ? AND ?)";
				command.Parameters.Add(CreateDbParameter(JournalExType.CashReceiptEx));
				command.Parameters.Add(CreateDbParameter(fromDate));
				command.Parameters.Add(CreateDbParameter(toDate));

				object returnedValue = command.ExecuteScalar();
				if (returnedValue != DBNull.Value)
				{
                    maxReceipt = Convert.ToDecimal(returnedValue);
				}
			}

			return maxReceipt;
		}

		/// <summary>
		/// Calculates the average monthly receipt volume.
		/// </summary>
		/// <param name="fromDate">the starting date</param>
		/// <param name="toDate">the end date</param>
		/// <returns>average monthly sales volume</returns>
		public decimal CalcMonthlySalesVolumeReceipts(DateTime fromDate, DateTime toDate)
		{
			// Holds the SUM until the end, when it is divided by the month count. It stays 0 when
			// no rows match, because SUM is then NULL and the reader leaves it unset.
			decimal monthlySalesAmt = 0;
			// MinValue means that no receipt was found, and the division guard below checks for
			// it.
			DateTime minDate = DateTime.MinValue;
			long monthCount;

			using (DbOperationContext dbOperation = GetDbOperationContext(true))
			{
				IDbCommand command = dbOperation.CreateCommand();

				command.CommandType = CommandType.Text;
				// A single aggregate row gives the earliest receipt date in the range and the
				// total amount. The >= and <= bounds form the same inclusive range that BETWEEN
				// gives in the two lookups above.
				command.CommandText = "SELECT MIN(\"TransactionDate\") AS mdate, SUM(\"MainAmount\") AS amtsum FROM \"JrnlHdr\" " +
					"WHERE (\"JournalEx\" = ? AND \"TransactionDate\" >= ? AND \"TransactionDate\" <= ?)";

				// The placeholders are positional, so the parameters are added in placeholder
				// order: journal type, lower bound, upper bound.
				command.Parameters.Add(CreateDbParameter(JournalExType.CashReceiptEx));
                command.Parameters.Add(CreateDbParameter(fromDate));
                command.Parameters.Add(CreateDbParameter(toDate));

				using (IDataReader reader = command.ExecuteReader())
				{
					// The aggregate returns exactly one row, so this loop runs once. Both columns
					// are NULL when no receipt matches, which leaves the defaults in place.
					while (reader.Read())
					{
						if(!reader.IsDBNull(0))
							minDate = reader.GetDateTime(0);

						if(!reader.IsDBNull(1))
							monthlySalesAmt = reader.GetDecimal(1);
					}
				}
			}

			// calculate the number of months between the earliest date and the end date
			monthCount = Microsoft.VisualBasic.DateAndTime.DateDiff(Microsoft.VisualBasic.DateInterval.Month, minDate, toDate, Microsoft.VisualBasic.FirstDayOfWeek.Sunday, Microsoft.VisualBasic.FirstWeekOfYear.Jan1);
            // DateDiff with a month interval counts calendar-month boundaries and ignores the day
            // of the month, and its week arguments have no effect for this interval. This check
            // adds a partial trailing month. Example: minDate 15 Jan and toDate 20 Mar give a
            // DateDiff of 2, and 15 Jan plus 2 months is 15 Mar, which is earlier than 20 Mar, so
            // the count becomes 3 and a sum of 900 yields 300 per month. With toDate 10 Mar the
            // count stays 2.
            if(minDate.AddMonths((int)monthCount) < toDate)
                monthCount++;

			// calculate the average sales volume
            if (monthCount > 0 && minDate > DateTime.MinValue)
				monthlySalesAmt = monthlySalesAmt / monthCount;

			// The query keeps minDate at or before toDate, so the count is 0 only when the
			// earliest receipt falls exactly on toDate. In that case the sum is returned without
			// dividing it.
			return monthlySalesAmt;
		}

	#endregion

		/// <summary>
		/// Instantiates a new instance of the CashReceiptDLO class
		/// </summary>
		protected CashReceiptDLO()
		{
		}

		protected override string WhereFilter
		{
			get
			{
				// Produces a fixed condition such as "JrnlKey_Journal" = n, where n is the numeric
				// value of JournalType.CashReceipts. The value is formatted straight into the SQL
				// text rather than bound as a parameter. The column name comes from
				// ColumnNameFromEnum, so that mapping must keep JrnlKey_Journal.
				return String.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropEnum.JrnlKey_Journal), (ushort)JournalType.CashReceipts);
			}
		}

		#region Generation Methods

		public override EntityDHO CreateDHO()
		{
			// Every cast to CashReceiptDHO in this class relies on the holders being created here.
			return new CashReceiptDHO();
		}

		public override string ColumnNameFromEnum(Enum value)
		{
			// Stays null for any enum value that has no case below, and that null is what callers
			// receive.
			string colName = null;

			// Most columns share their enum member's name, but several do not: LedgerKey_Date maps
			// to TransactionDate, LedgerKey_RecordNumber to CustVendId, Revision to
			// LastUpdateCounter, LastSavedAt to LastPostedAt, ExtendedType to JrnlTypeEx, and the
			// MainAddress members map to the Trx columns. These names must agree with the literal
			// column lists in SelectFieldsForGroup and GetUpdateColumnsForGroup.
			switch((PropEnum)value)
			{
				case PropEnum.GLAcntNumber:
					colName="GLAcntNumber";
					break;
				case PropEnum.IsBegBal:
					colName="IsBegBal";
					break;
				case PropEnum.JournalGUID:
					colName="JournalGUID";
					break;
				case PropEnum.JrnlKey_Journal:
					colName="JrnlKey_Journal";
					break;
				case PropEnum.JrnlKey_Partner:
					colName="JrnlKey_Partner";
					break;
				case PropEnum.JrnlKey_Per:
					colName="JrnlKey_Per";
					break;
				case PropEnum.JrnlKey_Shadow:
					colName="JrnlKey_Shadow";
					break;
				case PropEnum.JrnlKey_TrxNumber:
					colName="JrnlKey_TrxNumber";
					break;
				case PropEnum.LedgerKey_Date:
					colName="TransactionDate";
					break;
				case PropEnum.LedgerKey_Module:
					colName="Module";
					break;
				case PropEnum.LedgerKey_RecordNumber:
					colName="CustVendId";
					break;
				case PropEnum.MainAmount:
					colName="MainAmount";
					break;
				case PropEnum.PostOrder:
					colName="PostOrder";
					break;
				case PropEnum.RecurNumber:
					colName="RecurNumber";
					break;
				case PropEnum.Recurr2:
					colName="Recurr2";
					break;
				case PropEnum.Reference:
					colName="Reference";
					break;
				case PropEnum.Revision:
					colName="LastUpdateCounter";
					break;
				case PropEnum.SalesTaxCode:
					colName="SalesTaxCode";
					break;
				case PropEnum.TrxIsPosted:
					colName="TrxIsPosted";
					break;
				case PropEnum.TrxVoidedBy:
					colName="TrxVoidedBy";
					break;
				case PropEnum.LastSavedAt:
					colName="LastPostedAt";
					break;
				case PropEnum.ExtendedType:
					colName="JrnlTypeEx";
					break;
				case PropEnum.JournalEx:
					colName="JournalEx";
					break;
				case PropEnum.Description:
					colName="Description";
					break;
				case PropEnum.CustVendRecNumber:
					colName="CustVendRecNumber";
					break;
				case PropEnum.EBP_Data_IsElectronicPayment:
					colName="ElectronicPayment";
					break;
				case PropEnum.EBP_Data_DateSent:
					colName="DateSent";
					break;
				case PropEnum.EBP_Data_ElectronicId:
					colName="ElectronicID";
					break;
				case PropEnum.EBP_Data_FundingAccount:
					colName="AccountDescription";
					break;
				case PropEnum.MainAddress_Name:
					colName="TrxName";
					break;
				case PropEnum.MainAddress_Address1:
					colName="TrxAddress1";
					break;
				case PropEnum.MainAddress_Address2:
					colName="TrxAddress2";
					break;
				case PropEnum.MainAddress_City:
					colName="TrxCity";
					break;
				case PropEnum.MainAddress_State:
					colName="TrxState";
					break;
				case PropEnum.MainAddress_Zip:
					colName="TrxZIP";
					break;
				case PropEnum.MainAddress_Country:
					colName="TrxCountry";
					break;
				case PropEnum.Memo:
					colName="Memo";
					break;
				case PropEnum.PayCustOrRecVend:
					colName="PayCustOrRecVend";
					break;
				case PropEnum.TotalInvoicePaid:
					colName="TotalInvoicePaid";
					break;
				case PropEnum.IsPrepayment:
					colName="TrxIsPrepay";
					break;
				case PropEnum.TrxIsReadOnly:
					colName="TrxIsReadOnly";
					break;
				case PropEnum.DepositDate:
					colName="DepositDate";
					break;
				case PropEnum.DepositTicketId:
					colName="DepositTicketID";
					break;
				case PropEnum.PaymentMethod:
					colName="PaymentMethod";
					break;
				case PropEnum.ReceiptNum:
					colName="ReceiptNum";
					break;
				case PropEnum.CustomerSONo:
					colName="CustomerSONo";
					break;
				case PropEnum.Comment2:
					colName="Comment2";
					break;
				case PropEnum.DateDue:
					colName="DateDue";
					break;
				case PropEnum.EmpRecordNumber:
					colName="EmpRecordNumber";
					break;
				case PropEnum.CreditCardAuthorizationCode:
					colName="CreditCardAuth";
					break;
				case PropEnum.CreditCardAuthorizationStatus:
					// The column name AuthorizationStatu is used with this exact spelling in the
					// select and update lists too.
					colName="AuthorizationStatu";
					break;
				case PropEnum.CreditCardDate:
					colName="CreditCardDate";
					break;
				case PropEnum.CreditCardMaskedNumber:
					colName="CreditCardMaskedNbr";
					break;
				case PropEnum.CreditCardNote:
					colName="CreditCardNote";
					break;
				case PropEnum.CreditCardStoredAcctRef:
					colName="CcStoredAcctRef";
					break;
				case PropEnum.CreditCardAddress_Name:
					colName="CreditCardName";
					break;
				case PropEnum.CreditCardAddress_Address1:
					colName="CreditCardAddress1";
					break;
				case PropEnum.CreditCardAddress_Address2:
					colName="CreditCardAddress2";
					break;
				case PropEnum.CreditCardAddress_City:
					colName="CreditCardCity";
					break;
				case PropEnum.CreditCardAddress_State:
					colName="CreditCardState";
					break;
				case PropEnum.CreditCardAddress_Zip:
					colName="CreditCardZIP";
					break;
				case PropEnum.CreditCardAddress_Country:
					colName="CreditCardCountry";
					break;
				case PropEnum.CreditCardAmountAuthorized:
					colName="CreditCardAmountAuth";
					break;
				case PropEnum.CCRelatedTrx:
					colName="CCRelatedTrx";
					break;
				case PropEnum.CC_VANReference:
					colName="CC_VANReference";
					break;
			}

			return colName;
		}

		public override string ColumnNameFromProperty(string propertyName)
		{
			// Unknown or differently cased property names fall through the switch and return null.
			string colName = null;

			// This is the string-keyed counterpart of ColumnNameFromEnum and produces the same
			// column names. The journal-key keys here are spelled JournalKey_ and
			// JournalKey_Period, while the enum uses JrnlKey_ and JrnlKey_Per. When a column
			// changes, both switches must be edited together.
			switch(propertyName)
			{
				case "GLAcntNumber":
					colName="GLAcntNumber";
					break;
				case "IsBegBal":
					colName="IsBegBal";
					break;
				case "JournalGUID":
					colName="JournalGUID";
					break;
				case "JournalKey_Journal":
					colName="JrnlKey_Journal";
					break;
				case "JournalKey_Partner":
					colName="JrnlKey_Partner";
					break;
				case "JournalKey_Period":
					colName="JrnlKey_Per";
					break;
				case "JournalKey_Shadow":
					colName="JrnlKey_Shadow";
					break;
				case "JournalKey_TrxNumber":
					colName="JrnlKey_TrxNumber";
					break;
				case "LedgerKey_Date":
					colName="TransactionDate";
					break;
				case "LedgerKey_Module":
					colName="Module";
					break;
				case "LedgerKey_RecordNumber":
					colName="CustVendId";
					break;
				case "MainAmount":
					colName="MainAmount";
					break;
				case "PostOrder":
					colName="PostOrder";
					break;
				case "RecurNumber":
					colName="RecurNumber";
					break;
				case "Recurr2":
					colName="Recurr2";
					break;
				case "Reference":
					colName="Reference";
					break;
				case "Revision":
					colName="LastUpdateCounter";
					break;
				case "SalesTaxCode":
					colName="SalesTaxCode";
					break;
				case "TrxIsPosted":
					colName="TrxIsPosted";
					break;
				case "TrxVoidedBy":
					colName="TrxVoidedBy";
					break;
				case "LastSavedAt":
					colName="LastPostedAt";
					break;
				case "ExtendedType":
					colName="JrnlTypeEx";
					break;
				case "JournalEx":
					colName="JournalEx";
					break;
				case "Description":
					colName="Description";
					break;
				case "CustVendRecNumber":
					colName="CustVendRecNumber";
					break;
				case "EBP_Data_IsElectronicPayment":
					colName="ElectronicPayment";
					break;
				case "EBP_Data_DateSent":
					colName="DateSent";
					break;
				case "EBP_Data_ElectronicId":
					colName="ElectronicID";
					break;
				case "EBP_Data_FundingAccount":
					colName="AccountDescription";
					break;
				case "MainAddress_Name":
					colName="TrxName";
					break;
				case "MainAddress_Address1":
					colName="TrxAddress1";
					break;
				case "MainAddress_Address2":
					colName="TrxAddress2";
					break;
				case "MainAddress_City":
					colName="TrxCity";
					break;
				case "MainAddress_State":
					colName="TrxState";
					break;
				case "MainAddress_Zip":
					colName="TrxZIP";
					break;
				case "MainAddress_Country":
					colName="TrxCountry";
					break;
				case "Memo":
					colName="Memo";
					break;
				case "PayCustOrRecVend":
					colName="PayCustOrRecVend";
					break;
				case "TotalInvoicePaid":
					colName="TotalInvoicePaid";
					break;
				case "IsPrepayment":
					colName="TrxIsPrepay";
					break;
				case "TrxIsReadOnly":
					colName="TrxIsReadOnly";
					break;
				case "DepositDate":
					colName="DepositDate";
					break;
				case "DepositTicketId":
					colName="DepositTicketID";
					break;
				case "PaymentMethod":
					colName="PaymentMethod";
					break;
				case "ReceiptNum":
					colName="ReceiptNum";
					break;
				case "CustomerSONo":
					colName="CustomerSONo";
					break;
				case "Comment2":
					colName="Comment2";
					break;
				case "DateDue":
					colName="DateDue";
					break;
				case "EmpRecordNumber":
					colName="EmpRecordNumber";
					break;
				case "CreditCardAuthorizationCode":
					colName="CreditCardAuth";
					break;
				case "CreditCardAuthorizationStatus":
					colName="AuthorizationStatu";
					break;
				case "CreditCardDate":
					colName="CreditCardDate";
					break;
				case "CreditCardMaskedNumber":
					colName="CreditCardMaskedNbr";
					break;
				case "CreditCardNote":
					colName="CreditCardNote";
					break;
				case "CreditCardStoredAcctRef":
					colName="CcStoredAcctRef";
					break;
				case "CreditCardAddress_Name":
					colName="CreditCardName";
					break;
				case "CreditCardAddress_Address1":
					colName="CreditCardAddress1";
					break;
				case "CreditCardAddress_Address2":
					colName="CreditCardAddress2";
					break;
				case "CreditCardAddress_City":
					colName="CreditCardCity";
					break;
				case "CreditCardAddress_State":
					colName="CreditCardState";
					break;
				case "CreditCardAddress_Zip":
					colName="CreditCardZIP";
					break;
				case "CreditCardAddress_Country":
					colName="CreditCardCountry";
					break;
				case "CreditCardAmountAuthorized":
					colName="CreditCardAmountAuth";
					break;
				case "CCRelatedTrx":
					colName="CCRelatedTrx";
					break;
				case "CC_VANReference":
					colName="CC_VANReference";
					break;
			}

			return colName;
		}

		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The cast throws InvalidCastException if the holder is not a CashReceiptDHO.
			CashReceiptDHO dataHolder = (CashReceiptDHO)dho;

			IDbDataParameter param = command.CreateParameter();

			// Each case copies the holder's value for the sort property and fixes its DbType, plus
			// Size for strings and binary or Precision and Scale for money. Every property that
			// ColumnNameFromEnum maps has a case here, so a property added there needs a case here
			// as well.
			switch((PropEnum)sortOrder.Property)
			{
				case PropEnum.GLAcntNumber:
					param.Value = dataHolder.GLAcntNumber;
					param.DbType = DbType.Int32;
					break;
				case PropEnum.IsBegBal:
					param.Value = dataHolder.IsBegBal;
					param.DbType = DbType.Byte;
					break;
				case PropEnum.JournalGUID:
					// ToByteArray yields exactly the 16 bytes that Size declares. The stored
					// account reference below is sent the same way.
					param.Value = dataHolder.JournalGUID.ToByteArray();
					param.DbType = DbType.Binary;
					param.Size = 16;
					break;
				case PropEnum.JrnlKey_Journal:
					param.Value = dataHolder.JournalKey.Journal;
					param.DbType = DbType.UInt16;
					break;
				case PropEnum.JrnlKey_Partner:
					param.Value = dataHolder.JournalKey.Partner;
					param.DbType = DbType.Byte;
					break;
				case PropEnum.JrnlKey_Per:
					param.Value = dataHolder.JournalKey.Period;
					param.DbType = DbType.UInt16;
					break;
				case PropEnum.JrnlKey_Shadow:
					param.Value = dataHolder.JournalKey.Shadow;
					param.DbType = DbType.Byte;
					break;
				case PropEnum.JrnlKey_TrxNumber:
					param.Value = dataHolder.JournalKey.TrxNumber;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.LedgerKey_Date:
					param.Value = dataHolder.LedgerKey.Date;
					param.DbType = DbType.Date;
					break;
				case PropEnum.LedgerKey_Module:
					param.Value = dataHolder.LedgerKey.Module;
					param.DbType = DbType.String;
					param.Size = 1;
					break;
				case PropEnum.LedgerKey_RecordNumber:
					param.Value = dataHolder.LedgerKey.RecordNumber;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.MainAmount:
					param.Value = dataHolder.MainAmount;
					param.DbType = DbType.Decimal;
					// Money values use precision 39 and scale 19 throughout this class, including
					// the insert and update parameters for CreditCardAmountAuth.
					param.Precision = 39;
					param.Scale = 19;
					break;
				case PropEnum.PostOrder:
					param.Value = dataHolder.PostOrder;
					param.DbType = DbType.Int32;
					break;
				case PropEnum.RecurNumber:
					param.Value = dataHolder.RecurNumber;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.Recurr2:
					param.Value = dataHolder.Recurr2;
					param.DbType = DbType.UInt16;
					break;
				case PropEnum.Reference:
					param.Value = dataHolder.Reference;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case PropEnum.Revision:
					param.Value = dataHolder.Revision;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.SalesTaxCode:
					param.Value = dataHolder.SalesTaxCode;
					param.DbType = DbType.String;
					param.Size = 8;
					break;
				case PropEnum.TrxIsPosted:
					param.Value = dataHolder.TrxIsPosted;
					param.DbType = DbType.Byte;
					break;
				case PropEnum.TrxVoidedBy:
					param.Value = dataHolder.TrxVoidedBy;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.LastSavedAt:
					param.Value = dataHolder.LastSavedAt;
					param.DbType = DbType.DateTime;
					break;
				case PropEnum.ExtendedType:
					param.Value = dataHolder.ExtendedType;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.JournalEx:
					param.Value = dataHolder.JournalEx;
					param.DbType = DbType.UInt16;
					break;
				case PropEnum.Description:
					param.Value = dataHolder.Description;
					param.DbType = DbType.String;
					param.Size = 30;
					break;
				case PropEnum.CustVendRecNumber:
					param.Value = dataHolder.CustVendRecNumber;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.EBP_Data_IsElectronicPayment:
					param.Value = dataHolder.EBP_Data.IsElectronicPayment;
					param.DbType = DbType.Byte;
					break;
				case PropEnum.EBP_Data_DateSent:
					param.Value = dataHolder.EBP_Data.DateSent;
					param.DbType = DbType.Date;
					break;
				case PropEnum.EBP_Data_ElectronicId:
					param.Value = dataHolder.EBP_Data.ElectronicId;
					param.DbType = DbType.String;
					param.Size = 10;
					break;
				case PropEnum.EBP_Data_FundingAccount:
					param.Value = dataHolder.EBP_Data.FundingAccount;
					param.DbType = DbType.String;
					param.Size = 21;
					break;
				case PropEnum.MainAddress_Name:
					param.Value = dataHolder.MainAddress.Name;
					param.DbType = DbType.String;
					param.Size = 39;
					break;
				case PropEnum.MainAddress_Address1:
					param.Value = dataHolder.MainAddress.Address1;
					param.DbType = DbType.String;
					param.Size = 50;
					break;
				case PropEnum.MainAddress_Address2:
					param.Value = dataHolder.MainAddress.Address2;
					param.DbType = DbType.String;
					param.Size = 50;
					break;
				case PropEnum.MainAddress_City:
					param.Value = dataHolder.MainAddress.City;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case PropEnum.MainAddress_State:
					param.Value = dataHolder.MainAddress.State;
					param.DbType = DbType.String;
					param.Size = 2;
					break;
				case PropEnum.MainAddress_Zip:
					param.Value = dataHolder.MainAddress.Zip;
					param.DbType = DbType.String;
					param.Size = 12;
					break;
				case PropEnum.MainAddress_Country:
					param.Value = dataHolder.MainAddress.Country;
					param.DbType = DbType.String;
					param.Size = 15;
					break;
				case PropEnum.Memo:
					param.Value = dataHolder.Memo;
					param.DbType = DbType.String;
					param.Size = 30;
					break;
				case PropEnum.PayCustOrRecVend:
					param.Value = dataHolder.PayCustOrRecVend;
					param.DbType = DbType.UInt16;
					break;
				case PropEnum.TotalInvoicePaid:
					param.Value = dataHolder.TotalInvoicePaid;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case PropEnum.IsPrepayment:
					param.Value = dataHolder.IsPrepayment;
					param.DbType = DbType.Byte;
					break;
				case PropEnum.TrxIsReadOnly:
					param.Value = dataHolder.TrxIsReadOnly;
					param.DbType = DbType.UInt16;
					break;
				case PropEnum.DepositDate:
					param.Value = dataHolder.DepositDate;
					param.DbType = DbType.Date;
					break;
				case PropEnum.DepositTicketId:
					param.Value = dataHolder.DepositTicketId;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case PropEnum.PaymentMethod:
					param.Value = dataHolder.PaymentMethod;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case PropEnum.ReceiptNum:
					param.Value = dataHolder.ReceiptNum;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case PropEnum.CustomerSONo:
					param.Value = dataHolder.CustomerSONo;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case PropEnum.Comment2:
					param.Value = dataHolder.Comment2;
					param.DbType = DbType.String;
					param.Size = 2000;
					break;
				case PropEnum.DateDue:
					param.Value = dataHolder.DateDue;
					param.DbType = DbType.Date;
					break;
				case PropEnum.EmpRecordNumber:
					param.Value = dataHolder.EmpRecordNumber;
					param.DbType = DbType.Int32;
					break;
				case PropEnum.CreditCardAuthorizationCode:
					param.Value = dataHolder.CreditCardAuthorizationCode;
					param.DbType = DbType.String;
					param.Size = 6;
					break;
				case PropEnum.CreditCardAuthorizationStatus:
					param.Value = dataHolder.CreditCardAuthorizationStatus;
					param.DbType = DbType.UInt16;
					break;
				case PropEnum.CreditCardDate:
					param.Value = dataHolder.CreditCardDate;
					param.DbType = DbType.Date;
					break;
				case PropEnum.CreditCardMaskedNumber:
					param.Value = dataHolder.CreditCardMaskedNumber;
					param.DbType = DbType.String;
					param.Size = 30;
					break;
				case PropEnum.CreditCardNote:
					param.Value = dataHolder.CreditCardNote;
					param.DbType = DbType.String;
					param.Size = 128;
					break;
				case PropEnum.CreditCardStoredAcctRef:
					param.Value = dataHolder.CreditCardStoredAcctRef.ToByteArray();
					param.DbType = DbType.Binary;
					param.Size = 16;
					break;
				case PropEnum.CreditCardAddress_Name:
					param.Value = dataHolder.CreditCardAddress.Name;
					param.DbType = DbType.String;
					param.Size = 39;
					break;
				case PropEnum.CreditCardAddress_Address1:
					param.Value = dataHolder.CreditCardAddress.Address1;
					param.DbType = DbType.String;
					param.Size = 50;
					break;
				case PropEnum.CreditCardAddress_Address2:
					param.Value = dataHolder.CreditCardAddress.Address2;
					param.DbType = DbType.String;
					param.Size = 50;
					break;
				case PropEnum.CreditCardAddress_City:
					param.Value = dataHolder.CreditCardAddress.City;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case PropEnum.CreditCardAddress_State:
					param.Value = dataHolder.CreditCardAddress.State;
					param.DbType = DbType.String;
					param.Size = 2;
					break;
				case PropEnum.CreditCardAddress_Zip:
					param.Value = dataHolder.CreditCardAddress.Zip;
					param.DbType = DbType.String;
					param.Size = 12;
					break;
				case PropEnum.CreditCardAddress_Country:
					param.Value = dataHolder.CreditCardAddress.Country;
					param.DbType = DbType.String;
					param.Size = 15;
					break;
				case PropEnum.CreditCardAmountAuthorized:
					param.Value = dataHolder.CreditCardAmountAuthorized;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case PropEnum.CCRelatedTrx:
					param.Value = dataHolder.CCRelatedTrx;
					param.DbType = DbType.UInt32;
					break;
				case PropEnum.CC_VANReference:
					param.Value = dataHolder.CC_VANReference;
					param.DbType = DbType.String;
					param.Size = 16;
					break;
				default:
					// A property without a case throws here, before the parameter is named or
					// added, so the command is left unchanged.
					throw new InvalidCastException("Unknown property given.");
			}

			// The parameter is named and attached only after a case has set its value and type.
			param.ParameterName = parameterName;
			command.Parameters.Add(param);

			return param;
		}

		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			// The three branches accept a five-part journal key, a single Int32 (PostOrder) and a
			// single Guid (JournalGUID). Each "is" test checks the exact constructed generic type,
			// so a KeyInfo with other type arguments falls through to the error branch.
			string[] keyColumnNames = null;

			if (key is KeyInfo<System.UInt16, JournalType, System.UInt32, System.UInt32, System.UInt16>)
			{
				// The enum's ToString gives the column name because ColumnNameFromEnum maps each
				// of these members to its own name. The order Shadow, Journal, Per, TrxNumber,
				// Partner matches reader ordinals 0 to 4 in GetKeyFromReader and the order of the
				// KeyInfo type arguments.
				keyColumnNames = new string[] {PropEnum.JrnlKey_Shadow.ToString(),
			PropEnum.JrnlKey_Journal.ToString(),
			PropEnum.JrnlKey_Per.ToString(),
			PropEnum.JrnlKey_TrxNumber.ToString(),
			PropEnum.JrnlKey_Partner.ToString()};
			}
			else if (key is KeyInfo<System.Int32>)
			{
				keyColumnNames = new string[] {PropEnum.PostOrder.ToString()};
			}
			else if (key is KeyInfo<Guid>)
			{
				keyColumnNames = new string[] {PropEnum.JournalGUID.ToString()};
			}
			else
			{
				// The failure is logged before it is thrown.
				Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for CashReceipt");
				throw new ArgumentException("Unknown key type",  "key");
			}

			return keyColumnNames;
		}

		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase keyInfo = null;

			// Only the five-part journal key is read here. Every other key shape is left to the
			// base implementation.
			if (keyInfoType is KeyInfo<System.UInt16, JournalType, System.UInt32, System.UInt32, System.UInt16>)
			{
				// Columns 0 to 4 follow the order from LookupKeyColumnNames. Shadow and Partner
				// are read as bytes and Per as UInt16, and each is widened to the type argument of
				// its KeyInfo slot.
				System.UInt16 Shadow = EntityDLO.GetByte(reader, 0);
				JournalType Journal = (JournalType)EntityDLO.GetUInt16(reader, 1);  // Stored as raw integer
				System.UInt32 Per = EntityDLO.GetUInt16(reader, 2);
				System.UInt32 TrxNumber = EntityDLO.GetUInt32(reader, 3);
				System.UInt16 Partner = EntityDLO.GetByte(reader, 4);
				keyInfo = new KeyInfo<System.UInt16, JournalType, System.UInt32, System.UInt32, System.UInt16>(Shadow, Journal, Per, TrxNumber, Partner);
			}
			else
			{
				keyInfo = base.GetKeyFromReader(reader, keyInfoType);
			}

			return keyInfo;
		}

		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base reads its own columns first. currentColumn is shared by reference, so the
			// base leaves it pointing at the first column this class appended to the select list.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			CashReceiptDHO dho = (CashReceiptDHO)baseDHO;

			// Group 0 reads 24 columns in exactly the order of the list in SelectFieldsForGroup,
			// advancing currentColumn once per field. A column added to that list must be read
			// here at the same position, or every later field shifts.
			if (groupNumber == 0)
			{
				dho.DepositDate = EntityDLO.GetNullableDateTime(record, currentColumn++);
				dho.DepositTicketId = EntityDLO.GetString(record, currentColumn++);
				dho.PaymentMethod = EntityDLO.GetString(record, currentColumn++);
				dho.ReceiptNum = EntityDLO.GetString(record, currentColumn++);
				dho.CustomerSONo = EntityDLO.GetString(record, currentColumn++);
				dho.Comment2 = EntityDLO.GetString(record, currentColumn++);
				dho.DateDue = EntityDLO.GetNullableDateTime(record, currentColumn++);
				dho.EmpRecordNumber = EntityDLO.GetInt32(record, currentColumn++);
				dho.CreditCardAuthorizationCode = EntityDLO.GetString(record, currentColumn++);
				// The status is stored as a UInt16 and cast to CreditCardAuthStatus here. The
				// insert and update parameters cast it back to UInt16.
				dho.CreditCardAuthorizationStatus = (CreditCardAuthStatus)EntityDLO.GetUInt16(record, currentColumn++);
				dho.CreditCardDate = EntityDLO.GetNullableDateTime(record, currentColumn++);
				dho.CreditCardMaskedNumber = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardNote = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardStoredAcctRef = EntityDLO.GetGuid(record, currentColumn++);
				dho.CreditCardAddress.Name = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardAddress.Address1 = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardAddress.Address2 = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardAddress.City = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardAddress.State = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardAddress.Zip = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardAddress.Country = EntityDLO.GetString(record, currentColumn++);
				dho.CreditCardAmountAuthorized = EntityDLO.GetDecimal(record, currentColumn++);
				dho.CCRelatedTrx = EntityDLO.GetUInt32(record, currentColumn++);
				dho.CC_VANReference = EntityDLO.GetString(record, currentColumn++);
				// Set only after every field has been read, so the holder is marked unchanged only
				// once it is fully loaded from the record.
				dho.IsUnchanged = true;
				return;
			}

			// Any other group throws, and it does so after the base has already consumed its
			// columns.
			throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
		}
		#endregion Generation Methods

		#region SQL Generation And Manipulation Methods

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// When the base returns null, the += below treats it as an empty string, so the result
			// starts directly with this class's columns.
			string columns = base.SelectFieldsForGroup(groupNumber);

			// The separating comma is added only when the base list is nonempty, which avoids a
			// leading comma.
			if ((columns != null) && (columns.Length > 0))
			{
				columns += ", ";
			}

			if (groupNumber == 0)
			{
				// These are 24 columns, and their order fixes the ordinals that FillDHOFromReader
				// reads for group 0.
				columns += ("\"DepositDate\", \"DepositTicketID\", \"PaymentMethod\", \"ReceiptNum\", \"CustomerSONo\", \"Comment2\", \"DateDue\", \"EmpRecordNumber\", \"CreditCardAuth\", \"AuthorizationStatu\", \"CreditCardDate\", \"CreditCardMaskedNbr\", \"CreditCardNote\", \"CcStoredAcctRef\", \"CreditCardName\", \"CreditCardAddress1\", \"CreditCardAddress2\", \"CreditCardCity\", \"CreditCardState\", \"CreditCardZIP\", \"CreditCardCountry\", \"CreditCardAmountAuth\", \"CCRelatedTrx\", \"CC_VANReference\"");
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return columns;
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters go first, followed by the 24 cash-receipt values. Unlike the update
			// path, no group is checked here.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			CashReceiptDHO dao = (CashReceiptDHO)baseDHO;

			param = EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, dao.EmpRecordNumber);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":DepositTicketID", DbType.String, dao.DepositTicketId);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":DepositDate", DbType.Date, dao.DepositDate);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":PaymentMethod", DbType.String, dao.PaymentMethod);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":DateDue", DbType.Date, dao.DateDue);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":ReceiptNum", DbType.String, dao.ReceiptNum);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardName", DbType.String, dao.CreditCardAddress.Name);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAddress1", DbType.String, dao.CreditCardAddress.Address1);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAddress2", DbType.String, dao.CreditCardAddress.Address2);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardCity", DbType.String, dao.CreditCardAddress.City);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardState", DbType.String, dao.CreditCardAddress.State);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardZIP", DbType.String, dao.CreditCardAddress.Zip);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardCountry", DbType.String, dao.CreditCardAddress.Country);
			param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":CcStoredAcctRef", dao.CreditCardStoredAcctRef);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardMaskedNbr", DbType.String, dao.CreditCardMaskedNumber);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardDate", DbType.Date, dao.CreditCardDate);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAuth", DbType.String, dao.CreditCardAuthorizationCode);
			// The enum is cast to UInt16 so its value matches the DbType given and the UInt16 that
			// FillDHOFromReader reads back.
			param = EntityDLO.AddParameter(command, isReusingCmd, ":AuthorizationStatu", DbType.UInt16, (UInt16)dao.CreditCardAuthorizationStatus);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardNote", DbType.String, dao.CreditCardNote);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAmountAuth", DbType.Decimal, dao.CreditCardAmountAuthorized);
			// Precision and scale are set on the parameter just returned, matching the 39/19 used
			// for money values elsewhere in this class.
			param.Precision = 39;
			param.Scale = 19;
			param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment2", DbType.String, dao.Comment2);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CustomerSONo", DbType.String, dao.CustomerSONo);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CCRelatedTrx", DbType.UInt32, dao.CCRelatedTrx);
			param = EntityDLO.AddParameter(command, isReusingCmd, ":CC_VANReference", DbType.String, dao.CC_VANReference);
		}

		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The base adds its parameters first, lined up with the base's part of the SET list
			// built in GetUpdateColumnsForGroup.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter param;
			CashReceiptDHO dao = (CashReceiptDHO)baseDHO;

			// The values are added in exactly the order of the ? placeholders in
			// GetUpdateColumnsForGroup. The placeholders are unnamed, so reordering either list
			// without the other would write values into the wrong columns. Any other group throws,
			// after the base parameters have been added.
			if (groupNumber == 0)
			{
				param = EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, dao.EmpRecordNumber);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":DepositTicketID", DbType.String, dao.DepositTicketId);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":DepositDate", DbType.Date, dao.DepositDate);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":PaymentMethod", DbType.String, dao.PaymentMethod);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":DateDue", DbType.Date, dao.DateDue);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":ReceiptNum", DbType.String, dao.ReceiptNum);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardName", DbType.String, dao.CreditCardAddress.Name);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAddress1", DbType.String, dao.CreditCardAddress.Address1);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAddress2", DbType.String, dao.CreditCardAddress.Address2);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardCity", DbType.String, dao.CreditCardAddress.City);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardState", DbType.String, dao.CreditCardAddress.State);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardZIP", DbType.String, dao.CreditCardAddress.Zip);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardCountry", DbType.String, dao.CreditCardAddress.Country);
				param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":CcStoredAcctRef", dao.CreditCardStoredAcctRef);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardMaskedNbr", DbType.String, dao.CreditCardMaskedNumber);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardDate", DbType.Date, dao.CreditCardDate);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAuth", DbType.String, dao.CreditCardAuthorizationCode);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":AuthorizationStatu", DbType.UInt16, (UInt16)dao.CreditCardAuthorizationStatus);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardNote", DbType.String, dao.CreditCardNote);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CreditCardAmountAuth", DbType.Decimal, dao.CreditCardAmountAuthorized);
				param.Precision = 39;
				param.Scale = 19;
				param = EntityDLO.AddParameter(command, isReusingCmd, ":Comment2", DbType.String, dao.Comment2);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CustomerSONo", DbType.String, dao.CustomerSONo);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CCRelatedTrx", DbType.UInt32, dao.CCRelatedTrx);
				param = EntityDLO.AddParameter(command, isReusingCmd, ":CC_VANReference", DbType.String, dao.CC_VANReference);
				return;
			}

			throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
		}

		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// The SET list is built from the base assignments, then a comma when there are any,
			// then 24 "= ?" assignments for group 0.
			string columns = base.GetUpdateColumnsForGroup(groupNumber);

			if ((columns != null) && (columns.Length > 0))
			{
				columns += ", ";
			}

			if (groupNumber == 0)
			{
				// This order is EmpRecordNumber first, then the deposit fields, the card address,
				// card data, and so on. It differs from the select list and must match the
				// parameter order in AddUpdateCommandParametersForDHO.
				columns += ("\"EmpRecordNumber\" = ?, \"DepositTicketID\" = ?, \"DepositDate\" = ?, \"PaymentMethod\" = ?, \"DateDue\" = ?, \"ReceiptNum\" = ?, \"CreditCardName\" = ?, \"CreditCardAddress1\" = ?, \"CreditCardAddress2\" = ?, \"CreditCardCity\" = ?, \"CreditCardState\" = ?, \"CreditCardZIP\" = ?, \"CreditCardCountry\" = ?, \"CcStoredAcctRef\" = ?, \"CreditCardMaskedNbr\" = ?, \"CreditCardDate\" = ?, \"CreditCardAuth\" = ?, \"AuthorizationStatu\" = ?, \"CreditCardNote\" = ?, \"CreditCardAmountAuth\" = ?, \"Comment2\" = ?, \"CustomerSONo\" = ?, \"CCRelatedTrx\" = ?, \"CC_VANReference\" = ?");
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return columns;
		}

		#endregion // Sql Generation And Manipulation Methods

		#region DLO Helper Methods

		/// <summary>
		/// Generic function to delete all the children records of a set of parent records.
		/// </summary>
		/// <param name="parentKeys">The keys for the parent records</param>
		/// <param name="dbOperation">The context</param>
		/// <returns>The number of children records deleted</returns>
		override public int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			// Counts only the detail rows removed, since the receipts named by parentKeys are not
			// deleted here. An empty key list returns 0 without running any SQL.
			int numDeleted = 0;

			if (parentKeys.Count > 0)
			{
				Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of CashReceipt parents");

				// Delete the detail lines for this cashReceipt
				List<KeyInfoBase> cashReceiptDetailKeys = new List<KeyInfoBase>();
				using (IDbCommand command = dbOperation.CreateCommand())
				{
					// Generate the SQL command
					StringBuilder cmdStr = new StringBuilder();
					// Selects the PostOrder of each matching receipt, and those values become the
					// Int32 keys handed to the detail DLO.
					cmdStr.AppendFormat("SELECT \"PostOrder\" FROM {0}", DbManager.Instance.FormatTableName(TableName));

					command.CommandType = CommandType.Text;

					KeyInfoBase lastKey = null;
					bool isFirst = true;
					// AppendKeyToWhereClause adds each key's condition and parameters. The clause
					// start is written only while isFirst is true, and the flag is passed by
					// reference so that call can change it.
					foreach (KeyInfoBase key in parentKeys)
					{
						lastKey = key;

						if (isFirst)
						{
							AppendStartOfWhereClause(cmdStr, key);
						}

						AppendKeyToWhereClause(cmdStr, false, key, command, ref isFirst);
					}

					// lastKey cannot be null here, because the list was already checked to be
					// nonempty.
					AppendEndOfWhereClause(cmdStr, lastKey);

					command.CommandText = cmdStr.ToString();

					// This read is part of a delete, so it runs between the Delete-type pre and
					// post hooks.
					PreExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);

					// Retrieve a list of detail line keys
					using (IDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// PostOrder is read as an Int32, which is the key shape
							// LookupKeyColumnNames maps to the PostOrder column.
							KeyInfo<Int32> cashReceiptDetailKey = new KeyInfo<Int32>(EntityDLO.GetInt32(reader, 0));
							cashReceiptDetailKeys.Add(cashReceiptDetailKey);
						}
					}

					PostExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);
				}

				// Delete the children
				if (cashReceiptDetailKeys.Count > 0)
				{
					// The call is skipped when no receipt matched, so the detail DLO never
					// receives an empty key list. The runtime type of this DLO is passed as the
					// parent type.
					numDeleted += CashReceiptDetailDLO.Instance.DeleteForParents(GetType(), cashReceiptDetailKeys, dbOperation);
				}
			}

			return numDeleted;
		}

		/// <summary>
		/// Describes how to get the parent key of a given child object
		/// </summary>
		/// <param name="parent">The parent object</param>
		/// <param name="child">The child object</param>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			// Throws InvalidCastException if the child is not a CashReceiptDHO.
			CashReceiptDHO checkChild = (CashReceiptDHO)child;

			if (parent is DepositDHO)
			{
				DepositDHO parentDeposit = (DepositDHO)parent;

				// The receipt is linked to its deposit by ticket id. The DepositTicketID column
				// set here is what DeleteForDepositParents later filters on.
				checkChild.DepositTicketId = parentDeposit.TicketId;
			}
			else
			{
				// Let the base try
				base.ResolveParentRelationships(parent, child);
			}
		}

		/// <summary>
		/// Generic function to delete the instances of this DLO's class
		/// for a set of parent objects.
		/// </summary>
		/// <param name="parentDLOType">The type of the DLO for the parents</param>
		/// <param name="parentKeys">The keys for the parent objects</param>
		/// <param name="dbOperation">The context</param>
		/// <returns>The number of objects deleted</returns>
		override public int DeleteForParents(System.Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int numDeleted = 0;

			// An empty key list returns 0 before the parent type is checked.
			if (parentKeys.Count > 0)
			{
				// Only a DepositDLO or a subclass of it is accepted as the parent. Any other
				// parent type throws InvalidOperationException.
				if ((parentDLOType == typeof(DepositDLO)) || parentDLOType.IsSubclassOf(typeof(DepositDLO)))
				{
					numDeleted = DeleteForDepositParents(parentKeys, dbOperation);
				}
				else
				{
					throw new InvalidOperationException("Trying to delete cashReceipts for unknown parent type.");
				}
			}

			return numDeleted;
		}

		protected int DeleteForDepositParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			// Deletes receipts whose DepositTicketID equals any of the given keys, after first
			// removing their detail lines. The return value is detail rows plus receipt rows.
			Log.Debug(LogFile.LogCategory.DataAccess, "Deleting cashReceipts for Deposit parents");

			// Collect a list of the items that we are going to delete
			List<KeyInfoBase> cashReceiptKeys = new List<KeyInfoBase>();
			Int32 numDeleted = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;

				// Prepare the SQL command text
				StringBuilder whereClause = new StringBuilder();
				// Example with two keys: the clause becomes " C=? OR ( C=?)", where C is the
				// formatted DepositTicketID identifier, and parameters :wh0 and :wh1 are added in
				// the same order as their placeholders.
				for (int i = 0; i < parentKeys.Count; i++)
				{
					// Each key must be a KeyInfo<String> holding a ticket id, and any other key
					// type throws InvalidCastException at this cast.
					KeyInfo<String> key = (KeyInfo<String>)parentKeys[i];

					if (i > 0)
					{
						whereClause.Append(" OR (");
					}

					String pTokenName = String.Format(":wh{0}", i.ToString());
					// use depositTicketID.
					whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("DepositTicketID"));
					EntityDLO.AddParameter(command, false, pTokenName, DbType.String, key.Key);

					if (i > 0)
					{
						whereClause.Append(")");
					}

				}

				// The receipts' primary keys are read before anything is deleted. Once the DELETE
				// below runs, those rows can no longer be found, so their detail lines could not
				// be located.
				command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}",
					PrimaryKeyColumnNames,
					DbManager.Instance.FormatTableName(TableName),
					whereClause);

				// Retrieve a list of items we are going to delete
				using (IDataReader reader = command.ExecuteReader())
				{
					// The reader's using block closes before the detail deletes and the DELETE
					// run, so no reader is still open when the command is reused.
					while (reader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(reader);
						cashReceiptKeys.Add(key);
					}
				}

				// Delete the children of these items
				numDeleted = DeleteChildrenOf(cashReceiptKeys, dbOperation);

				// Attempt to delete the items
				command.CommandText = String.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClause);
				Log.DebugFormat(LogFile.LogCategory.Performance, "Deleting cashReceipts: {0}", Helpers.DumpCommandAndParameters(command));
				// The command keeps its :wh parameters, so the DELETE removes the same receipts
				// that the SELECT found, in the same order of conditions.
				Int32 num = command.ExecuteNonQuery();
				// A changeset is recorded only when rows were actually deleted and a recorder is
				// configured, so an empty delete records nothing.
				if ((num > 0) && (DbInstances.ChangesetRecorder != null))
					DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				// The total adds the receipt rows to the detail count. For example, 5 detail lines
				// under 2 receipts returns 7.
				numDeleted += num;
			}

			Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} cashReceipts.", numDeleted.ToString());

			return numDeleted;
		}

		#endregion DLO Helper Methods

		/// <summary>
		/// Lock object that serializes creation of the singleton.
		/// </summary>
		private static object s_syncRoot = new object();

		/// <summary>
		/// The singleton instance for this class
		/// </summary>
		public static CashReceiptDLO Instance
		{
			get
			{
				// Double-checked locking. The outer check skips the lock once the instance exists,
				// and the inner check stops two threads that both passed the outer check from each
				// creating an instance.
				if (null == s_DLO)
				{
					lock (s_syncRoot)
					{
						if (null == s_DLO)
						{
							s_DLO = new CashReceiptDLO();
						}
					}
				}

				return s_DLO;
			}
		}

		/// <summary>
		/// Marked volatile so that a thread reading it outside the lock sees the instance only
		/// after it has been fully constructed.
		/// </summary>
		static volatile CashReceiptDLO s_DLO;
	}
}
