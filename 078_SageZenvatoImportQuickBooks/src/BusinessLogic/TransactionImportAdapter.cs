/*
 * Imports one kind of QuickBooks transaction document into Zenvato business objects, with derived
 * classes supplying the per-type steps. ImportRecords calls CreateEntityList and ExtractTables,
 * then for each document index gets its DocRowInfo, skips dates outside the conversion window, and
 * calls MapDoc; SaveEntityList runs once at the end. Invoice splitting shares the order map table,
 * the current order key, the queue of related order keys, the deferred detail lines and the
 * DistNumber-to-row dictionary. DetermineRelatedOrderKeys fills the queue, NextOrderKey consumes
 * it, AssignToOrderAndCheckForDeferral flags lines for other orders, and
 * ProcessDeferredDetailLines turns those lines into split invoices. ValidateTransaction uses a
 * registry setting that the static constructor reads once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Microsoft.Win32;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	public abstract class TransactionImportAdapter : Sage.Zenvato.Import.QuickBooks.BusinessLogic.ZenvatoEntityAdapter
	{
		#region D e l e g a t e s and Events

		#endregion

		#region P u b l i c    C o n s t a n t s



		#endregion

		#region P r i v a t e    C o n s t a n t s 

		/// <summary>
		/// Added to TransactionCheckDate in DateInRange; any document dated on or after the result
		/// is skipped.
		/// </summary>
		private const int NUMBER_OF_OPEN_YEARS = 2;

		#endregion

		#region S t r u c t u r e s

		/// <summary>
		/// Returned by GetDocRowInfo for a document index. Date and DocumentNumber feed DateInRange
		/// and its warning, and Key identifies the document in the per-document error log.
		/// </summary>
		public struct DocRowInfo
		{
			public DateTime Date;
			public string DocumentNumber;
			public int Key;

			public DocRowInfo(DateTime date, string documentNumber, int key)
			{
				Date = date;
				DocumentNumber = documentNumber;
				Key = key;
			}
		}

		/// <summary>
		/// Orders KeyValuePair entries whose Value is a TransactionDetail. Rows with RowNumber 0
		/// come first, then sales tax adjustment rows. For two InvoiceDetail or two CheckDetail
		/// values, rows linked to another transaction sort before unlinked ones. All remaining
		/// pairs sort by RowNumber. If either Value is not a TransactionDetail, the pair compares
		/// equal.
		/// </summary>
		internal class SortTransactionDetailByRowNumberAndSalesTax : Comparer<KeyValuePair>
		{
			public override int Compare(KeyValuePair x, KeyValuePair y)
			{
				int result = 0;
				// Identical pairs, or pairs with the same key, compare equal before any cast is
				// tried.
				if (x == y || x.Key == y.Key)
				{
					return result;
				}

				TransactionDetail tdX = x.Value as TransactionDetail;
				TransactionDetail tdY = y.Value as TransactionDetail;
				CheckDetail cdX = x.Value as CheckDetail;
				CheckDetail cdY = y.Value as CheckDetail;
				InvoiceDetail idX = x.Value as InvoiceDetail;
				InvoiceDetail idY = y.Value as InvoiceDetail;
				// The invoice and cash receipt rules apply only when both values are of that same
				// detail type; mixed pairs fall through to plain RowNumber order.
				bool bCashReceipt = cdX != null && cdY != null;
				bool bInvoice = idX != null && idY != null;

				if (tdX != null && tdY != null)
				{
					// x is checked first, so when x has RowNumber 0 it sorts ahead without looking
					// at y.
					if (tdX.RowNumber == 0)
					{
						result = -1;
					}
					else if (tdY.RowNumber == 0)
					{
						result = 1;
					}
					else if (tdX.RowType == JrnlRowType.SalesTaxAdjustment && tdY.RowType != JrnlRowType.SalesTaxAdjustment)
					{
						result = -1;
					}
					else if (tdX.RowType != JrnlRowType.SalesTaxAdjustment && tdY.RowType == JrnlRowType.SalesTaxAdjustment)
					{
						result = 1;
					}
					else if (bInvoice)
					{
						if (idX.LinkToAnotherTrx != 0 && idY.LinkToAnotherTrx == 0)
						{
							result = -1;
						}
						else if (idX.LinkToAnotherTrx == 0 && idY.LinkToAnotherTrx != 0)
						{
							result = 1;
						}
						else if (idX.LinkToAnotherTrx != 0 && idY.LinkToAnotherTrx != 0)
						{
							// Linked rows sort by linked transaction number, e.g. 5 against 3
							// gives 2, so x sorts after y. Equal numbers fall back to
							// LinkToAnotherTrxIndex.
							result = idX.LinkToAnotherTrx - idY.LinkToAnotherTrx;
							if (result == 0)
							{
								result = (int) (idX.LinkToAnotherTrxIndex - idY.LinkToAnotherTrxIndex);
							}
						}
						else
						{
							result = (int) (idX.RowNumber - idY.RowNumber);
						}
					}
					else if (bCashReceipt)
					{
						if (cdX.LinkToAnotherTrx != 0 && cdY.LinkToAnotherTrx == 0)
						{
							result = -1;
						}
						else if (cdX.LinkToAnotherTrx == 0 && cdY.LinkToAnotherTrx != 0)
						{
							result = 1;
						}
						else if (cdX.LinkToAnotherTrx != 0 && cdY.LinkToAnotherTrx != 0)
						{
							// Unlike invoices, cash receipt rows that link to the same transaction
							// have no secondary order and compare equal.
							result = cdX.LinkToAnotherTrx - cdY.LinkToAnotherTrx;
						}
						else
						{
							result = (int) (cdX.RowNumber - cdY.RowNumber);
						}
					}
					else
					{
						result = (int) (tdX.RowNumber - tdY.RowNumber);
					}
				}

				return result;
			}
		}

		#endregion

		#region E n u m e r a t i o n s



		#endregion

		#region P r i v a t e    M e m b e r s

		/// <summary>
		/// Reset to 0 at the start of every ImportRecords run.
		/// </summary>
		int m_uniqueDocumentCounter = 0;
		/// <summary>
		/// Taken from the shared TransactionAdapter.s_transDataSet in ImportRecords. The order-map
		/// helpers below select from it, so ImportRecords must run before they are used.
		/// </summary>
		Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapDataTable m_orderInvoiceMapTable;
		/// <summary>
		/// 0 means no current order. Only NextOrderKey sets this value.
		/// </summary>
		private int            m_currentOrderKey    = 0;
		/// <summary>
		/// Order keys with no duplicates, consumed from the front by NextOrderKey. Nothing here
		/// clears the list, so keys build up across DetermineRelatedOrderKeys calls until they are
		/// consumed.
		/// </summary>
		private List<int>      m_relatedOrderKeys   = new List<int>();
		/// <summary>
		/// Detail lines that belong to an order other than the current one;
		/// ProcessDeferredDetailLines removes them as it places them on split invoices.
		/// </summary>
		List<TransactionDetail> m_deferredDetailLines = new List<TransactionDetail>();
		/// <summary>
		/// Maps a detail line's DistNumber to its QuickBooks transaction row, which
		/// ProcessDeferredDetailLines uses as the InvoiceLine in the order map lookup.
		/// </summary>
		Dictionary<uint, uint> m_DistToTransRow = new Dictionary<uint, uint>();

		/// <summary>
		/// Reset to empty on each run and logged once as info after SaveEntityList, but only if a
		/// derived class has written to it.
		/// </summary>
		protected string m_sAfterConversionLogMessage;

		/// <summary>
		/// With the default of true, a transaction that has validation errors is still reported as
		/// valid, so it is still saved. The registry can change this value.
		/// </summary>
		private static bool m_saveInvalidTransaction = true;
		/// <summary>
		/// When false, validation errors are logged as errors; when true, they are logged as
		/// warnings.
		/// </summary>
		private static bool m_validationWarnOnly     = false;

		#endregion

		#region P r o t e c t e d    M e m b e r s

		#endregion

		#region C o n s t r u c t o r s

		/// <summary>
		/// Runs once, before first use of the type, so the registry is read a single time per
		/// process.
		/// </summary>
		static TransactionImportAdapter()
		{
			ReadValidationRegKeys();
		}

		public TransactionImportAdapter()
		{
			
		}

		#endregion

		#region P u b l i c    P r o p e r t i e s  /  I n d e x e r s
	
		public int UniqueDocumentCounter
		{
			get { return m_uniqueDocumentCounter; }
			set{ m_uniqueDocumentCounter = value;}
		}

		protected Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapDataTable OrderTransactionMapTable
		{
			get { return m_orderInvoiceMapTable; }
		}
		/// <summary>
		/// Returns the current order key
		/// </summary>
		protected int CurrentOrderKey
		{
			get { return m_currentOrderKey; }
		}
		/// <summary>
		/// Returns the list of related orders keys
		/// </summary>
		protected List<int> RelatedOrderKeys
		{
			get { return m_relatedOrderKeys; }
		}

		protected List<TransactionDetail> DeferredDetailLines
		{
			get { return m_deferredDetailLines; }
		}

		protected Dictionary<uint, uint> DistToQBTransRow
		{
			get { return m_DistToTransRow; }
		}

		#endregion

		#region A b s t r a c t    M e t h o d s

		/// <summary>
		/// In each subclass this method will create the collection of entities that are to be saved
		/// </summary>
		protected abstract void CreateEntityList();

		protected abstract void ExtractTables(DataSet transactionDataset);
		protected abstract int TransactionCount{get;}
		protected abstract DocRowInfo GetDocRowInfo(int i);
		protected abstract void MapDoc(int i, params DataTable[] associatedData);
		protected abstract void SaveEntityList();
		public abstract string       TransactionTypeName{get;}

		#endregion

		#region V i r t u a l    M e t h o d s

		#endregion

		#region O v e r r i d e n    M e t h o d s

		/// <summary>
		/// Setup calls sit outside the try, so a failure there propagates to the caller. A failure
		/// inside MapDoc or DateInRange is logged at debug level for that document, and the loop
		/// goes on. A failure in GetDocRowInfo or SaveEntityList ends the run; it is logged, and
		/// CompleteProgress still runs.
		/// </summary>
		public override void ImportRecords(DataSet transactionDataset, params DataTable[] associatedData)
		{
			CreateEntityList();
			m_orderInvoiceMapTable = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapDataTable)TransactionAdapter.s_transDataSet.Tables["OrderTransactionMap"];
			ExtractTables(transactionDataset);
			StartProgress(this.TransactionCount);
			this.UniqueDocumentCounter = 0;

			try
			{
				m_sAfterConversionLogMessage = "";

				// TransactionCount is read again on every pass, so it must stay stable while
				// documents are mapped.
				for (int i=0; i < this.TransactionCount; i++)
				{
					// This call is outside the inner try, so if it throws, the remaining documents
					// and SaveEntityList are skipped.
					DocRowInfo info = GetDocRowInfo(i);
					try
					{
						if (DateInRange(info.Date, info.DocumentNumber))
						{
							MapDoc(i, associatedData);
						}
					}
					catch(Exception e)
					{
						QuickBooksConversionLogFile.Instance.DebugFormat(LogCategory.ConvertFromQuickBooks, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.TransactionImport.ErrorConverting.LogErrorText"), new object[] {this.TransactionTypeName, info.Key.ToString(), e});
					}
					finally
					{
						// Sits in finally, so progress advances once per index even for skipped or
						// failed documents.
						InProgress();
					}
				}
				SaveEntityList();

				if (m_sAfterConversionLogMessage.Length > 0)
					QuickBooksConversionLogFile.Instance.InfoFormat(LogCategory.ConvertFromQuickBooks, m_sAfterConversionLogMessage);
			}
			catch(Exception e)
			{
				QuickBooksConversionLogFile.Instance.DebugFormat(LogCategory.ConvertFromQuickBooks, Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.TransactionImport.ErrorConvertingAndSavingAllTran.LogErrorText"), new object[]{this.TransactionTypeName, e});
			}
			CompleteProgress();
		}

		#endregion

		#region P u b l i c    M e t h o d s

		/// <summary>
		/// Example: with a check date of 1 Jan 2020, the cutoff is 1 Jan 2022. A document dated 31
		/// Dec 2021 passes and one dated 1 Jan 2022 is rejected. A document dated exactly on
		/// TransactionsFromDate passes. Each rejection logs a warning with the type name, date and
		/// document number.
		/// </summary>
		public bool DateInRange(DateTime date, string documentNumber)
		{
			if (date >= QuickBooksConversionParameters.Instance.TransactionCheckDate.AddYears(NUMBER_OF_OPEN_YEARS))
			{
				string strMsgText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.TransactionImport.DateInRange.BeyondOpenFiscalYear.LogInfoText");
				QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.ConvertFromQuickBooks, string.Format(strMsgText, this.TransactionTypeName, date.ToShortDateString(), documentNumber));
				return false;
			}
			else if((QuickBooksConversionParameters.Instance.TransactionsFromDate != string.Empty) && (date < Convert.ToDateTime(QuickBooksConversionParameters.Instance.TransactionsFromDate)))
			{
				string strMsgText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.TransactionImport.DateInRange.BeyondTranDate.LogInfoText");
				QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.ConvertFromQuickBooks, string.Format(strMsgText, this.TransactionTypeName, date.ToShortDateString(), documentNumber));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Given QuickBooks Payable transaction use key 
		/// and tranLinesTable, determine the next transaction. This 
		/// would be the transaction that was originally assigned
		/// the next SplitIndex as was assigned in QuickBooks.
		/// </summary>
		protected int GetNextNormalRow(int nextTransaction, DataTable tranLinesTable)
		{
			// If the next row is an OthCurrAsset line followed by a COGS line, both are skipped.
			// Example: 10 (OthCurrAsset) leads to 11 (COGS), which leads to 12, so 12 is returned.
			// In every other case the input key comes back unchanged.
			int result = nextTransaction;
			DataRow drLine = FetchTransLineRow(nextTransaction, tranLinesTable);
			if (drLine != null && drLine["AccountType"].Equals("OthCurrAsset"))
			{
				drLine = FetchTransLineRow((int)drLine["NextTransaction"], tranLinesTable);
				if (drLine != null && drLine["AccountType"].Equals("COGS"))
				{
					result = (int)drLine["NextTransaction"];
				}
			}
			return result;
		}
		/// <summary>
		/// Fetches the TranLines DataRow
		/// </summary>
		protected DataRow FetchTransLineRow(int lineKey, DataTable tranLinesTable)
		{
			// Key 0 means there is no line and gives null, as does a key with no matching row.
			// Only the first match is returned.
			if (lineKey != 0)
			{
				DataRow[] drsLine = tranLinesTable.Select("Key = " + lineKey.ToString());
				if (drsLine.Length > 0)
					return drsLine[0];
			}
			return null;
		}

		protected void DetermineRelatedOrderKeys(int transactionKey, string transactionType)
		{
			string filter = string.Format("TransactionKey = {0} AND TransactionType = '{1}'", transactionKey, transactionType);
			// Rows are sorted by InvoiceLine, so order keys are queued in the order their first
			// invoice line appears.
			foreach (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapRow drOIM in OrderTransactionMapTable.Select(filter, "InvoiceLine"))
			{
				if (!RelatedOrderKeys.Contains(drOIM.OrderKey))
				{
					RelatedOrderKeys.Add(drOIM.OrderKey);
				}
			}
		}

		protected void NextOrderKey()
		{
			m_currentOrderKey = 0;
			if (RelatedOrderKeys.Count > 0)
			{
				m_currentOrderKey = RelatedOrderKeys[0];
				// Remove deletes the first occurrence; because the list holds no duplicates, that
				// is the front element just read.
				RelatedOrderKeys.Remove(m_currentOrderKey);
			}
		}

		/// <summary>
		/// Returns true when the line's map row names an order other than CurrentOrderKey. In both
		/// branches the line is assigned to the order named by its map row. A line with no map row
		/// is left unassigned and returns false.
		/// </summary>
		protected bool AssignToOrderAndCheckForDeferral(int transactionKey, string transactionType, int transactionLine, TransactionDetail line)
		{
			Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapRow drOIM = FetchOrderInvoiceMapRow(transactionKey, transactionType, transactionLine);
			bool needsDeferral = false;
			if (drOIM != null)
			{
				if (drOIM.OrderKey == CurrentOrderKey)
				{
					AssignInvoiceLine(line, CurrentOrderKey, drOIM.OrderLine);
				}
				else
				{
					AssignInvoiceLine(line, drOIM.OrderKey, drOIM.OrderLine);

					needsDeferral = true;
				}
			}
			return needsDeferral;
		}

		/// <summary>
		/// Empty in the base class; derived classes that track order lines override it.
		/// </summary>
		protected virtual void AssignInvoiceLine(TransactionDetail line, int orderKey, int orderLine)
		{
		}
		/// <summary>
		/// For each order key left in the queue, builds one split invoice and moves onto it every
		/// deferred line whose map row names that order. Example: with queued keys [7, 9] and
		/// deferred lines A (order 9) and B (order 7), the first pass moves B and the second moves
		/// A. The loop ends when the queue is empty. NextOrderKey replaces whatever order was
		/// current on entry.
		/// </summary>
		protected void ProcessDeferredDetailLines(int transactionKey, string transactionType, Transaction baseTransaction)
		{
			if (DeferredDetailLines.Count > 0)
			{
				NextOrderKey();
				while (CurrentOrderKey != 0)
				{
					Transaction splitInvoice = CreateSplitInvoice(baseTransaction);
					List<TransactionDetail> removedDetailLines = new List<TransactionDetail>();
					foreach (TransactionDetail line in DeferredDetailLines)
					{
						uint qbTransRow;
						// Lines with no DistToQBTransRow entry are never matched, so they stay in
						// DeferredDetailLines.
						if (DistToQBTransRow.TryGetValue(line.DistNumber, out qbTransRow))
						{
							Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapRow drOIM = FetchOrderInvoiceMapRow(transactionKey, transactionType, (int) qbTransRow);
							if (drOIM.OrderKey == CurrentOrderKey)
							{
								removedDetailLines.Add(line);
							}
						}
					}

					// Matches are collected first and removed afterwards, because removing from
					// DeferredDetailLines during its own foreach would throw.
					foreach (TransactionDetail line in removedDetailLines)
					{
						AddLineToInvoice(line, splitInvoice);
						DeferredDetailLines.Remove(line);
					}
					AddSplitInvoice(splitInvoice);
					NextOrderKey();
				}
			}
		}

		/// <summary>
		/// The base class returns null; a derived class that splits invoices must override this and
		/// the two hooks below.
		/// </summary>
		protected virtual Transaction CreateSplitInvoice(Transaction baseTransaction)
		{
			return null;
		}

		protected virtual void AddLineToInvoice(TransactionDetail line, Transaction splitInvoice)
		{
		}

		protected virtual void AddSplitInvoice(Transaction splitInvoice)
		{
		}

		/// <summary>
		/// Returns the first map row for the transaction key, type and line, or null if there is
		/// none.
		/// </summary>
		protected Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapRow FetchOrderInvoiceMapRow(int transKey, string transType, int transLine)
		{
			string filter = string.Format("TransactionKey = {0} AND TransactionType = '{1}' AND InvoiceLine = {2}", transKey, transType, transLine);
			DataRow[] drsOIM = OrderTransactionMapTable.Select(filter);

			return (drsOIM.Length > 0 ? (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.OrderTransactionMapRow)drsOIM[0] : null);
		}

		/// <summary>
		/// Each call uses up one queued order key; it returns null once the queue is empty.
		/// </summary>
		protected Sage.Zenvato.BusinessLogic.PurchaseOrder GetNextPurchaseOrder()
		{
			Sage.Zenvato.BusinessLogic.PurchaseOrder result = null;

			this.NextOrderKey();

			if (CurrentOrderKey != 0)
			{
				result = GetPurchaseOrderForKey(CurrentOrderKey);
			}

			return result;
		}

		protected Sage.Zenvato.BusinessLogic.SalesOrder GetNextSalesOrder()
		{
			Sage.Zenvato.BusinessLogic.SalesOrder result = null;

			NextOrderKey();

			if (CurrentOrderKey != 0)
			{
				result = GetSalesOrderForKey(CurrentOrderKey);
			}

			return result;
		}

		/// <summary>
		/// Applies only to a receipt with at least one detail and a LedgerKey.RecordNumber of 0.
		/// Blank name, memo and reference fields all get the same generated label. A label number
		/// is used up even if none of them is blank. Description and the first detail's row
		/// description are then set from the name.
		/// </summary>
		protected void SetUnnamedCashReceipt(Sage.Zenvato.BusinessLogic.CashReceipt cashReceipt)
		{
			if (cashReceipt.CashReceiptDetails != null && cashReceipt.CashReceiptDetails.Count > 0 && cashReceipt.LedgerKey.RecordNumber == 0)
			{
				string nextUnnamed = UnnamedEntityFactory.Instance.NextUnnamed;
				if (cashReceipt.MainAddress.Name.Trim().Length == 0)
				{
					cashReceipt.MainAddress.Name = nextUnnamed;
				}
				if (cashReceipt.Memo.Trim().Length == 0)
				{
					cashReceipt.Memo = nextUnnamed;
				}
				if (cashReceipt.Reference.Trim().Length == 0)
				{
					cashReceipt.Reference = nextUnnamed;
				}
				cashReceipt.Description = cashReceipt.MainAddress.Name;
				cashReceipt.CashReceiptDetails[0].RowDescription = cashReceipt.MainAddress.Name;
			}
		}

		/// <summary>
		/// Same rules as SetUnnamedCashReceipt, applied to a disbursement and its details.
		/// </summary>
		protected void SetUnnamedCashDisbursement(Sage.Zenvato.BusinessLogic.CashDisbursement cashDisbursement)
		{
			if (cashDisbursement.CashDisbursementDetails != null && cashDisbursement.CashDisbursementDetails.Count > 0 && cashDisbursement.LedgerKey.RecordNumber == 0)
			{
				string nextUnnamed = UnnamedEntityFactory.Instance.NextUnnamed;
				if (cashDisbursement.MainAddress.Name.Trim().Length == 0)
				{
					cashDisbursement.MainAddress.Name = nextUnnamed;
				}
				if (cashDisbursement.Memo.Trim().Length == 0)
				{
					cashDisbursement.Memo = nextUnnamed;
				}
				if (cashDisbursement.Reference.Trim().Length == 0)
				{
					cashDisbursement.Reference = nextUnnamed;
				}
				cashDisbursement.Description = cashDisbursement.MainAddress.Name;
				cashDisbursement.CashDisbursementDetails[0].RowDescription = cashDisbursement.MainAddress.Name;
			}
		}
		/// <summary>
		/// Uses up a QBConv number only when the reference is blank, and keeps at most its first 20
		/// characters.
		/// </summary>
		protected void SetQBConvReference(ref Sage.Zenvato.BusinessLogic.CashDisbursement cashDisbursement)
		{
			if (cashDisbursement.Reference.Trim().Length == 0)
			{
				cashDisbursement.Reference = StringUtilities.Head(UnnamedEntityFactory.Instance.NextQBConv.Trim(), 20).ToString().Trim();
			}
		}

		/// <summary>
		/// Fills the missing value among quantity, unit cost and amount, but only when both item
		/// and account keys are nonzero. Example: a quantity of 4 and an amount of 10 with no price
		/// give a unit cost of 2.5. A price of 3 with a quantity of 4 and an amount of 0 gives an
		/// amount of 12. The possibly computed amount is returned; quantity and unit cost come back
		/// through the out parameters.
		/// </summary>
		protected decimal AssignQuantityUnitCostAndAmount(decimal itemCount, string unitPrice, decimal amount, 
																uint itemKey, uint accountKey, 
																out decimal quantity, out decimal unitCost)
		{
			quantity = itemCount;
			unitCost = 0;

			// The unit price is parsed whenever it is not empty. Any '%' is stripped first.
			// Text that Convert.ToDecimal cannot parse throws to the caller.
			if (unitPrice != string.Empty)
			{
				unitPrice = unitPrice.Replace("%", String.Empty);
				unitCost = Convert.ToDecimal(unitPrice);
			}

			if (itemKey != 0 && accountKey != 0)
			{
				if (unitCost == 0 && quantity != 0 && amount != 0)
				{
					unitCost = amount / quantity;
				}
				else if (unitCost != 0 && quantity != 0 && amount == 0)
				{
					amount = unitCost * quantity;
				}
				else if (unitCost != 0 && quantity == 0 && amount == 0)
				{
					// Amount is 0 in this branch, so quantity stays 0. Unit cost is then replaced
					// by the item's first price level whenever the item is found.
					quantity = Math.Abs(amount / unitCost);
					if (quantity == 0)
					{
						Sage.Zenvato.BusinessLogic.InventoryItem item = GetInventoryItemForKey((int)itemKey);
						if (item != null)
							unitCost = item.PriceLevels[0].UnitPrice;
					}
				}
			}
			return amount;	
		}

		/// <summary>
		/// Returns true when any TranLines row for the document has the TaxGroup item type.
		/// </summary>
		public bool TransactionHasTaxGroupLineItem(int document)
		{
			// determine if the line items reference any tax group itemtype
			Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.TranLinesRow[] taxGroupRows = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.TranLinesRow[])
				TransactionAdapter.s_transDataSet.TranLines.Select(string.Format("Document={0} and ItemType='{1}'", document, TransactionAdapter.ItemType.TaxGroup));
			return (taxGroupRows != null && taxGroupRows.Length > 0);
		}

		#region Transaction Validation

		/// <summary>
		/// Runs the transaction's own Validate and logs each problem with its name, date, message
		/// and reference. Only problems that are errors change the result, which then becomes
		/// m_saveInvalidTransaction. Warnings leave the result true.
		/// </summary>
		public static bool ValidateTransaction(Transaction trx)
		{
			bool valid = true;
			Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList problemList = new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList();
			trx.Validate(problemList);
			if (problemList.Count > 0)
			{
				string strErr = Sage.Zenvato.Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.TransactionImport.ValidationProblem.LogErrorText");
				
				foreach (ValidationProblem problem in problemList)
				{
					string error = string.Format(strErr,
						new object[]{trx.UserReadableName, trx.LedgerKey.Date.ToShortDateString(), problem.Message, trx.Reference});

					if (problem.HadAnError)
						valid = m_saveInvalidTransaction;

					if (problem.HadAnError && !m_validationWarnOnly)
						QuickBooksConversionLogFile.Instance.ErrorFormat(LogCategory.ConvertFromQuickBooks, error);
					else
						QuickBooksConversionLogFile.Instance.WarnFormat(LogCategory.ConvertFromQuickBooks, error);

				}
			}
			// Turned off after checking, whatever the outcome.
			trx.ValidationEnabled = false;
			return valid;
		}
		/// <summary>
		/// Reads QBSaveInvalidTransactions from the product key under HKEY_LOCAL_MACHINE, where 0
		/// gives false. A missing key or value leaves the default of true, and any exception is
		/// swallowed, so the default stays.
		/// </summary>
		static void ReadValidationRegKeys()
		{
			string prodReg = FlavorManager.GetProductRegKey();
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(prodReg))
				{

					if (key != null)
					{
						// QBSaveInvalidTransactions: when 1 will save invalid transaction- when 0 will not save and write entry to log
						m_saveInvalidTransaction = Convert.ToBoolean(key.GetValue("QBSaveInvalidTransactions", 1));
					}
				}
			}
			catch
			{
			}
		}
		#endregion

		#endregion

		#region A d d i t i o n a l    M e t h o d s open here... 
		
		#endregion 
		
		#region P r o t e c t e d    M e t h o d s 
		
		#endregion
	}
}
