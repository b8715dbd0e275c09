using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;

using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	/// <summary>
	/// This class is used to import QuickBooks Inventory Adjustments to Inventory Adjustments in Zenvato
	/// </summary>
	public class InventoryAdjustmentAdapter : TransactionImportAdapter
	{
		#region Members.
		private InventoryAdjustmentList m_inventoryAdjustmentList = null;
		private InventoryAdjustmentDataSet.TranDocsDataTable m_inventoryTranDocsTable = null;
		private InventoryAdjustmentDataSet.TranLinesDataTable m_inventoryTranLinesTable = null;

		#endregion
		#region Initialization/Exit.

		/// <summary>
		/// Constructor.
		/// </summary>
		public InventoryAdjustmentAdapter()
		{
		}
				
		#endregion
		#region Properties

		/// <summary>
		/// The progress name displayed to the user while the conversion is in progress.
		/// </summary>
		public override string ProgressName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAdjustment.ProgressText");
			}
		}

		/// <summary>
		/// The typename of the Zenvato Transaction processed by this class.
		/// </summary>
		public override string TransactionTypeName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAdjustment.TransactionTypeName");
			}
		}

		/// <summary>
		/// The number of transactions of the type processed by this class.
		/// </summary>
		protected override int TransactionCount
		{
			get
			{
				return m_inventoryTranDocsTable.Count;
			}
		}

		/// <summary>
		/// The entities this entity depends on.
		/// </summary>
		public override List<QuickBooksEntities> Dependencies
		{
			get
			{
				if (m_dependencies == null)
				{
					m_dependencies = new List<QuickBooksEntities>();
					m_dependencies.Add(QuickBooksEntities.InventoryAdjustment);
				}
				return m_dependencies;
			}
		}

		#endregion
		#region Overrides.

		/// <summary>
		/// Create the list of objects we need to save to Zenvato.
		/// </summary>
		protected override void CreateEntityList()
		{
			m_inventoryAdjustmentList = new InventoryAdjustmentList();
		}

		/// <summary>
		/// Use the generic dataset to extract the doc and line tables.
		/// </summary>
		/// <param name="transactionDataset">The generic dataset.</param>
		protected override void ExtractTables(DataSet transactionDataset)
		{
			InventoryAdjustmentDataSet inventoryAdjustmentDataSet = (InventoryAdjustmentDataSet)transactionDataset;
			m_inventoryTranDocsTable = inventoryAdjustmentDataSet.TranDocs;
			m_inventoryTranLinesTable = inventoryAdjustmentDataSet.TranLines;
		}

		/// <summary>
		/// Retrieve header row information needed for the base class's logging method.
		/// </summary>
		protected override DocRowInfo GetDocRowInfo(int i)
		{
			InventoryAdjustmentDataSet.TranDocsRow drDoc = (InventoryAdjustmentDataSet.TranDocsRow)m_inventoryTranDocsTable.Rows[i];
			return new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key);
		}

		/// <summary>
		/// Map a transaction doc row and save if the transaction is imported.
		/// </summary>
		protected override void MapDoc(int i, params DataTable[] associatedData)
		{
			InventoryAdjustmentDataSet.TranDocsRow drDoc = (InventoryAdjustmentDataSet.TranDocsRow)m_inventoryTranDocsTable.Rows[i];
			MapData(drDoc, m_inventoryTranLinesTable);
		}

		/// <summary>
		/// Save the list of everything we created.
		/// </summary>
		protected override void SaveEntityList()
		{
			m_inventoryAdjustmentList.Save();
			EntityListHash.Add("InventoryAdjustment", m_inventoryAdjustmentList);
		}

		#endregion
		#region Methods.

		/// <summary>
		/// Handle data mapping.
		/// </summary>
		/// <param name="drDoc">Document row that relates to the line rows.</param>
		/// <param name="tranLinesTable">The transaction lines table.</param>
		private void MapData(InventoryAdjustmentDataSet.TranDocsRow drDoc, InventoryAdjustmentDataSet.TranLinesDataTable tranLinesTable)
		{
			// The lines form a linked chain: FirstTransaction names the head line and each line's
			// NextTransaction names the next, ending at 0. The head line is paired with every
			// later line, and each pair becomes one adjustment.
			int firstTransactionKey = drDoc.FirstTransaction;
			if (firstTransactionKey != 0)
			{
				// A zero FirstTransaction means the doc has no line chain, so nothing is mapped or
				// logged for it.
				DataRow[] rows = tranLinesTable.Select("Key = " + firstTransactionKey.ToString());

				if (rows.Length > 0)
				{
					InventoryAdjustmentDataSet.TranLinesRow firstTranLineRow = rows[0] as InventoryAdjustmentDataSet.TranLinesRow;

					if (firstTranLineRow != null)
					{
						int secondTransactionKey = firstTranLineRow.NextTransaction;

						// Each pass must either advance secondTransactionKey or set it to 0; a
						// path that did neither would loop forever on the same key.
						while (secondTransactionKey != 0)
						{
							DataRow[] detailRows = tranLinesTable.Select("Key = " + secondTransactionKey.ToString());
							if (detailRows.Length > 0)
							{
								InventoryAdjustmentDataSet.TranLinesRow secondTranLineRow = detailRows[0] as InventoryAdjustmentDataSet.TranLinesRow;
								if (secondTranLineRow != null)
								{
									InventoryAdjustment inventoryAdjustment = new InventoryAdjustment();
									MapInventoryAdjustment(inventoryAdjustment, drDoc, firstTranLineRow, secondTranLineRow);

									// A zero RecordNumber means the item was not found, so the
									// chain is abandoned and the lines after this one are not
									// imported either.
									if (inventoryAdjustment.LedgerKey.RecordNumber != 0)
									{
										ZenvatoEntityAdapter.TruncateStringProperties(inventoryAdjustment);

										// An adjustment that fails validation is dropped without
										// an error here, but the loop still moves on to the next
										// line.
										if (TransactionImportAdapter.ValidateTransaction(inventoryAdjustment))
										{
											QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.ZenvatoInventory, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAdjustment.HeaderRow.LogInfoText"),
												drDoc.Key, inventoryAdjustment.LedgerKey.RecordNumber, inventoryAdjustment.GLAcntNumber, inventoryAdjustment.MainAmount);
											m_inventoryAdjustmentList.Add(inventoryAdjustment);
										}
										// The chain advances only after a successful mapping, so a
										// cycle in NextTransaction values would never end this
										// loop.
										secondTransactionKey = secondTranLineRow.NextTransaction;
									}
									else
									{
										QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.ZenvatoInventory, ResourceManager.Instance.GetString(
											"Conversion.QuickBooks.InventoryAdjustment.HeaderRowNotMapped.LogErrorText"), drDoc.Key.ToString());
										secondTransactionKey = 0;
									}
								}
								else
								{
									QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.ZenvatoInventory, ResourceManager.Instance.GetString(
										"Conversion.QuickBooks.InventoryAdjustment.DetailRowNotMapped.LogErrorText"), secondTransactionKey.ToString());
									secondTransactionKey = 0;
								}
							}
							else
							{
								// This logs the head key, not the missing line's key, so the log
								// points at the chain rather than at the broken link.
								QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.ZenvatoInventory, ResourceManager.Instance.GetString(
									"Conversion.QuickBooks.InventoryAdjustment.DetailLineNotMapped.LogErrorText"), firstTransactionKey.ToString());
								secondTransactionKey = 0;
							}
						}
					}
					else
					{
						QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.ZenvatoInventory, ResourceManager.Instance.GetString(
							"Conversion.QuickBooks.InventoryAdjustment.DetailRowNotMapped.LogErrorText"), firstTransactionKey.ToString());
					}
				}
				else
				{
					QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.ZenvatoInventory, ResourceManager.Instance.GetString(
						"Conversion.QuickBooks.InventoryAdjustment.DetailLineNotMapped.LogErrorText"), firstTransactionKey.ToString());
				}
			}
		}

		/// <summary>
		/// Mass-assignment.
		/// </summary>
		/// <param name="inventoryAdjustment">Inventory Adjustment to set</param>
		/// <param name="drDoc">QuickBooks Transaction table doc.</param>
		/// <param name="firstTranLineRow">Fisrt transaction line for the doc.</param>
		/// <param name="secondTranLineRow">Second transaction line for the doc.</param>
		private void MapInventoryAdjustment(InventoryAdjustment inventoryAdjustment, InventoryAdjustmentDataSet.TranDocsRow drDoc,
													InventoryAdjustmentDataSet.TranLinesRow firstTranLineRow, InventoryAdjustmentDataSet.TranLinesRow secondTranLineRow)
		{
			// Load the defaults.
			inventoryAdjustment.LoadDefaults();

			InventoryAdjustmentDetail firstDetailRow = new InventoryAdjustmentDetail();
			firstDetailRow.LoadDefaults();
			InventoryAdjustmentDetail secondDetailRow = new InventoryAdjustmentDetail();
			secondDetailRow.LoadDefaults();
			// The item comes from the second line, and the summary and both details depend on it.
			// If it is null, the header RecordNumber stays at its default, and MapData treats that
			// as unmapped.
			InventoryItem inventoryItem = GetInventoryItemForKey((int)secondTranLineRow.Item);
			MapInventoryAdjustmentSummaryInfo(inventoryAdjustment, drDoc, firstTranLineRow, secondTranLineRow, inventoryItem);
			MapFirstInventoryAdjustmentDetailRowInfo(firstDetailRow, firstTranLineRow, secondTranLineRow, inventoryItem);
			MapSecondInventoryAdjustmentDetailRowInfo(secondDetailRow, firstTranLineRow, secondTranLineRow, inventoryItem);

			// Property-level checks are skipped, so only ValidateTransaction in MapData screens
			// the mapped values.
			inventoryAdjustment.SkipPropertyLevelValidation = true;

			QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.ZenvatoInventory,	ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAdjustment.DetailRow.LogInfoText"),
				firstTranLineRow.Key, firstDetailRow.RowNumber, firstDetailRow.JobRecordNumber, firstDetailRow.GLAcntNumber, firstTranLineRow.Amount, firstDetailRow.Amount);
			inventoryAdjustment.InventoryAdjustmentDetails.Add(firstDetailRow);

			QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.ZenvatoInventory,	ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAdjustment.DetailRow.LogInfoText"),
				secondTranLineRow.Key, secondDetailRow.RowNumber, secondDetailRow.JobRecordNumber, secondDetailRow.GLAcntNumber, secondTranLineRow.Amount, secondDetailRow.Amount);
			inventoryAdjustment.InventoryAdjustmentDetails.Add(secondDetailRow);
		}

		/// <summary>
		/// Map Inventory Adjustment header row info, - general summary info
		/// </summary>
		/// <param name="inventoryAdjustment">Inventory Adjustment to set info</param>
		/// <param name="drDoc">QuickBooks Transaction table doc.</param>
		/// <param name="firstTranLineRow">Fisrt transaction line for the doc.</param>
		/// <param name="secondTranLineRow">Second transaction line for the doc.</param>
		/// <param name="inventoryItem">Inventory Item with available data associated with the doc.</param>
		private void MapInventoryAdjustmentSummaryInfo(InventoryAdjustment inventoryAdjustment, InventoryAdjustmentDataSet.TranDocsRow drDoc, InventoryAdjustmentDataSet.TranLinesRow firstTranLineRow,
													InventoryAdjustmentDataSet.TranLinesRow secondTranLineRow, InventoryItem inventoryItem)
		{
			// The period follows the doc date, while the ledger date below follows the head line's
			// date. These can differ when the two rows disagree.
			inventoryAdjustment.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);

			inventoryAdjustment.LedgerKey.Date = firstTranLineRow.Date;

			inventoryAdjustment.Reference = ReferenceFactory.InventoryAdjustmentGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, firstTranLineRow.TransactionType,
				TransactionTypeName, firstTranLineRow.Date);

			// The header and the first detail post to the second line's account, and the second
			// detail posts to the head line's account. Together they give the two sides of the
			// adjustment.
			inventoryAdjustment.GLAcntNumber = GetAccountRecordNumberForKey((int)secondTranLineRow.Account, 0);

			// A negative ItemCount (a stock decrease) zeroes the amount, so only increases carry
			// value. The quantity is still stored as it is.
			if (secondTranLineRow.ItemCount >= 0)
			{
				inventoryAdjustment.MainAmount = secondTranLineRow.Amount;
			}
			else
			{
				inventoryAdjustment.MainAmount = 0;
			}

			if (inventoryItem != null)
			{
				inventoryAdjustment.LedgerKey.RecordNumber = inventoryItem.RecordNumber;
				// The description is limited to 30 characters and trimmed again, because Head can
				// leave trailing spaces at the cut.
				inventoryAdjustment.Description = StringUtilities.Head(inventoryItem.Description.Trim(), 30).Trim();
			}
		}

		/// <summary>
		/// Map first Inventory Adjustment detail row info
		/// </summary>
		/// <param name="detailRow">Fisrt Inventory Adjustment detail line to map.</param>
		/// <param name="firstTranLineRow">Fisrt transaction line for the doc.</param>
		/// <param name="secondTranLineRow">Second transaction line for the doc.</param>
		/// <param name="inventoryItem">Inventory Item with available data associated with the doc.</param>
		private void MapFirstInventoryAdjustmentDetailRowInfo(InventoryAdjustmentDetail detailRow, InventoryAdjustmentDataSet.TranLinesRow firstTranLineRow,
													InventoryAdjustmentDataSet.TranLinesRow secondTranLineRow, InventoryItem inventoryItem)
		{
			detailRow.RowDate = firstTranLineRow.Date;

			// Memo is trimmed before Head, so the 160 character limit applies to the trimmed text.
			detailRow.RowDescription = StringUtilities.Head(firstTranLineRow.Memo.Trim(), 160).Trim();
						
			detailRow.GLAcntNumber = GetAccountRecordNumberForKey((int)secondTranLineRow.Account, 0);

			detailRow.RowNumber = 0;

			if (secondTranLineRow.ItemCount >= 0)
			{
				detailRow.Amount = secondTranLineRow.Amount;
			}
			else
			{
				detailRow.Amount = 0;
			}

			if (inventoryItem != null)
			{
				detailRow.ItemRecordNumber = (uint)inventoryItem.RecordNumber;
			}
			detailRow.StockingQuantity = secondTranLineRow.ItemCount;
		}

		/// <summary>
		/// Map second Inventory Adjustment detail row info
		/// </summary>
		/// <param name="detailRow">Second Inventory Adjustment detail line to map.</param>
		/// <param name="firstTranLineRow">Fisrt transaction line for the doc.</param>
		/// <param name="secondTranLineRow">Second transaction line for the doc.</param>
		/// <param name="inventoryItem">Inventory Item with available data associated with the doc.</param>
		private void MapSecondInventoryAdjustmentDetailRowInfo(InventoryAdjustmentDetail detailRow, InventoryAdjustmentDataSet.TranLinesRow firstTranLineRow,
													InventoryAdjustmentDataSet.TranLinesRow secondTranLineRow, InventoryItem inventoryItem)
		{
			detailRow.RowDate = secondTranLineRow.Date;

			detailRow.RowDescription = StringUtilities.Head(firstTranLineRow.Memo.Trim(), 160).Trim();
						
			detailRow.GLAcntNumber = GetAccountRecordNumberForKey((int)firstTranLineRow.Account, 0);

			detailRow.RowNumber = 1;

			if (secondTranLineRow.ItemCount >= 0)
			{
				// The amount is negated so the two detail rows cancel. For example, an Amount of
				// 250 gives +250 on row 0 and -250 on row 1.
				detailRow.Amount = -secondTranLineRow.Amount;
			}
			else
			{
				detailRow.Amount = 0;
			}

			if (inventoryItem != null)
			{
				detailRow.ItemRecordNumber = (uint)inventoryItem.RecordNumber;
			}

			// A job is linked only when the line's entity is a customer job, and only on the
			// second detail row.
			if (secondTranLineRow.EntityType == "CustJob")
			{
				Job job = GetJobForKey((int)secondTranLineRow.Entity);
				if (job != null)
				{
					detailRow.JobRecordNumber = job.RecordNumber;
				}
			}

			detailRow.StockingQuantity = secondTranLineRow.ItemCount;
			// The unit price is set only when both values are positive, which also keeps the
			// division clear of zero. For example, 250 / 4 gives 62.5.
			if (secondTranLineRow.ItemCount > 0 && secondTranLineRow.Amount > 0)
			{
				decimal unitPrice = secondTranLineRow.Amount / secondTranLineRow.ItemCount;
				detailRow.StockingUnitPrice = unitPrice ;
			}
		}
				
		#endregion
	}
}
