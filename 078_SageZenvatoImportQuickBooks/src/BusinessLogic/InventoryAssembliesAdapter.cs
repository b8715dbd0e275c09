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
	/// This class is used to import Inventory Assemblies.
	/// </summary>
	/// <remarks>
	/// <para><B>NOTES TO INHERITORS</B></para>
	/// <para>	If overridden, the base class's function must still be called as base implementation, using <i>base.Func()</i> syntax.
	/// </para>
	/// </remarks>
	public class InventoryAssembliesAdapter : TransactionImportAdapter
	{
		#region Members.

		private AssemblyAdjustmentList m_assemblyAdjustmentList = null;
		private InventoryAssemblyDataSet m_inventoryAssembliesTypedDataSet;
		private InventoryAssemblyDataSet.TranDocsDataTable m_inventoryAssembliesTranDocsTable = null;
		private InventoryAssemblyDataSet.TranLinesDataTable m_inventoryAssembliesTranLinesTable = null;

		#endregion
		#region Initialization/Exit.

		/// <summary>
		/// Constructor.
		/// </summary>
		public InventoryAssembliesAdapter()
		{
		}
				
		#endregion
		#region Properties.

		/// <summary>
		/// The progress name displayed to the user while the conversion is in progress.
		/// </summary>
		public override string ProgressName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAssembly.ProgressText");
			}
		}

		/// <summary>
		/// The typename of the Zenvato Transaction processed by this class.
		/// </summary>
		public override string TransactionTypeName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAssembly.TransactionTypeName");
			}
		}

		/// <summary>
		/// The number of transactions of the type processed by this class.
		/// </summary>
		protected override int TransactionCount
		{
			get
			{
				return m_inventoryAssembliesTranDocsTable.Count;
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
					m_dependencies.Add(QuickBooksEntities.InventoryAssembly);
				}
				return m_dependencies;
			}
		}

		#endregion
		#region Overrides (Methods).

		/// <summary>
		/// Create the list of objects we need to save to Zenvato.
		/// </summary>
		protected override void CreateEntityList()
		{
			m_assemblyAdjustmentList = new AssemblyAdjustmentList();
		}

		/// <summary>
		/// Use the generic dataset to extract the doc and line tables.
		/// </summary>
		/// <param name="transactionDataset">The generic dataset.</param>
		protected override void ExtractTables(DataSet transactionDataset)
		{
			m_inventoryAssembliesTypedDataSet = (InventoryAssemblyDataSet)transactionDataset;
			m_inventoryAssembliesTranDocsTable = m_inventoryAssembliesTypedDataSet.TranDocs;
			m_inventoryAssembliesTranLinesTable = m_inventoryAssembliesTypedDataSet.TranLines;
		}

		/// <summary>
		/// Retrieve header row information needed for the base class's logging method.
		/// </summary>
		protected override DocRowInfo GetDocRowInfo(int i)
		{
			InventoryAssemblyDataSet.TranDocsRow drDoc = (InventoryAssemblyDataSet.TranDocsRow)m_inventoryAssembliesTranDocsTable.Rows[i];
			return new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key);
		}

		/// <summary>
		/// Map a transaction doc row and save if the transaction is imported.
		/// </summary>
		protected override void MapDoc(int i, params DataTable[] associatedData)
		{
			InventoryAssemblyDataSet.TranDocsRow drDoc = (InventoryAssemblyDataSet.TranDocsRow)m_inventoryAssembliesTranDocsTable.Rows[i];
			MapData(drDoc, m_inventoryAssembliesTranLinesTable);
		}

		/// <summary>
		/// Save the list of everything we created.
		/// </summary>
		protected override void SaveEntityList()
		{
			m_assemblyAdjustmentList.Save();
			EntityListHash.Add("InventoryAssembly", m_assemblyAdjustmentList);
		}

		#endregion
		#region Methods.

		/// <summary>
		/// Map an Inventory Assembly and add it to the list when its Transaction.LedgerKey.RecordNumber was found.
		/// </summary>
        private void MapData(InventoryAssemblyDataSet.TranDocsRow tranDocsRow, InventoryAssemblyDataSet.TranLinesDataTable tranLinesTable)
		{
			AssemblyAdjustment assemblyAdjustment = new AssemblyAdjustment();
			// Validation is switched off before LoadDefaults, so even the default values skip
			// property checks.
			assemblyAdjustment.SkipPropertyLevelValidation = true;
			assemblyAdjustment.LoadDefaults();
			assemblyAdjustment.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(tranDocsRow.Date);
			// The build is imported as unposted.
			assemblyAdjustment.TrxIsPosted = 0;
			assemblyAdjustment.LedgerKey.Date = tranDocsRow.Date;
			assemblyAdjustment.Reference = ReferenceFactory.InventoryAssemblyGenerator.GenerateUniqueReferenceAndLog(tranDocsRow.DocumentNumber, tranDocsRow.TransactionType, 
				                                                                                                  TransactionTypeName, tranDocsRow.Date);
			// Only the head line of the chain is read, so an assembly gets at most one detail row
			// and NextTransaction is never followed.
			DataRow[] rows = tranLinesTable.Select("Key = " + tranDocsRow.FirstTransaction.ToString());
			if (rows.Length > 0)
			{
				InventoryAssemblyDataSet.TranLinesRow tranLine = (InventoryAssemblyDataSet.TranLinesRow)rows[0];
				// The detail row is built only when the head line is marked "T". Any other value
				// leaves the header without an item, so the build is logged as not mapped.
				if (tranLine.DocumentMain == "T")
				{
					Account acct = GetAccountForKey((int)tranLine.Account);
					if (acct != null)
					{
						assemblyAdjustment.GLAcntNumber = acct.GLAccountNumber;
					}
					InventoryItem item = GetInventoryItemForKey((int)tranLine.Item);
					if (item != null)
					{
						assemblyAdjustment.LedgerKey.RecordNumber = item.RecordNumber;
					}
					// The header and detail amounts are set to 0, so only the quantity carries
					// over. The source amount shows up only in the log.
					assemblyAdjustment.MainAmount = 0;
					AssemblyAdjustmentDetail detailRow = new AssemblyAdjustmentDetail();
					detailRow.SkipPropertyLevelValidation = true;
					detailRow.LoadDefaults();
					detailRow.RowDate = tranLine.Date;
					// An Account of 0 leaves the default GL account on the detail row even when
					// acct was found.
					if (tranLine.Account != 0 && acct != null)
					{
					        detailRow.GLAcntNumber = acct.GLAccountNumber;
					}

					if (item != null)
					{
						detailRow.ItemRecordNumber = (uint)item.RecordNumber;
					}

					// Unlike the adjustment rows, which use 0 and 1, the row number here comes
					// from the source line.
					detailRow.RowNumber = tranLine.Line;
					detailRow.Amount = 0;
					detailRow.Quantity = tranLine.ItemCount;
					detailRow.RowDescription = StringUtilities.Head(tranLine.Memo.Trim(), 160).Trim();

					//log this one
					QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.ZenvatoInventory, 
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAssembly.DetailRow.LogInfoText"),
						tranLine.Key, detailRow.RowNumber, detailRow.GLAcntNumber, tranLine.Amount, detailRow.Amount);
					assemblyAdjustment.AssemblyAdjustmentDetails.Add(detailRow);
				}
			}

			// A zero RecordNumber means either no head line, a line not marked "T", or an item
			// that was not found. All three cases log the same error.
			if (assemblyAdjustment.LedgerKey.RecordNumber != 0)
			{
				ZenvatoEntityAdapter.TruncateStringProperties(assemblyAdjustment);

				// A build that fails validation is dropped here without an error entry.
				if (TransactionImportAdapter.ValidateTransaction(assemblyAdjustment))
				{
					QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.ZenvatoInventory,	
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryAssembly.HeaderRow.LogInfoText"),
						tranDocsRow.Key, assemblyAdjustment.LedgerKey.RecordNumber, assemblyAdjustment.GLAcntNumber, assemblyAdjustment.MainAmount);
					m_assemblyAdjustmentList.Add(assemblyAdjustment);
				}
			}
			else
			{
				QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.ZenvatoInventory, ResourceManager.Instance.GetString(
					"Conversion.QuickBooks.InventoryAssembly.HeaderRowNotMapped.LogErrorText"), tranDocsRow.Key.ToString());
			}
		}

		#endregion
	}
}
