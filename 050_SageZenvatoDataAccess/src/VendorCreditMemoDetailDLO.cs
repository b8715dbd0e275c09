using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Helps retrieve and save vendorCreditMemoDetail data.
	/// </summary>
	public class VendorCreditMemoDetailDLO : PurchaseInvoiceDetailDLO
	{
		// Note: the ACS DataListGenerator is used to create instances of this class without
		// explicitly referencing the class name. As a result, the following static
		// variable is used by the ACS Data Element Framework.
		private static VendorCreditMemoDetailDLO s_DLO;

		#region Constructors

		/// <summary>
		/// Constructs a new VendorCreditMemoDetailDLO.
		/// </summary>
		protected VendorCreditMemoDetailDLO()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Constructs a WHERE filter, without the 'WHERE' keyword, that filters out rows that are
		/// not valid for the Journal type.
		/// </summary>
		protected override String WhereFilter
		{
			get
			{
				// Only rows whose Journal column equals the vendor credit memo journal value
				// match, so queries that use this filter never return lines of other journal
				// types.
				return (String.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.VendorCreditMemoDetailProperty.Journal), (Int32)JournalType.Purchase));
			}
		}

		/// <summary>
		/// Creates a DHO of the appropriate type for this DLO.
		/// </summary>
		/// <returns>The DHO object of the desired type.</returns>
		public override EntityDHO CreateDHO()
		{
			return new VendorCreditMemoDetailDHO();
		}

		/// <summary>
		/// Returns the name of the column associated with the given enum value for this DLO.
		/// </summary>
		/// <param name="value">A Property enum value.</param>
		/// <returns>A string with the column name associated with the given enum value.</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			// The cast assumes a VendorCreditMemoDetailProperty value; any value without a case
			// below leaves columnName null, and that null is returned.
			switch ((Sage.Zenvato.DataTypes.PropertyEnums.VendorCreditMemoDetailProperty)value)
			{
				case PropertyEnums.VendorCreditMemoDetailProperty.Amount:
					columnName = "Amount";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.DateCleared:
					columnName = "DateCleared";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.DistNumber:
					columnName = "DistNumber";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.GLAcntNumber:
					columnName = "GLAcntNumber";
					break;
				// Several properties map to columns with different names (rGUID,
				// LastUpdateCounter, the *RecordNumber keys), so a column name cannot be derived
				// from the property name.
				case PropertyEnums.VendorCreditMemoDetailProperty.Guid:
					columnName = "rGUID";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.IncludeInGL:
					columnName = "IncludeInGL";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.Journal:
					columnName = "Journal";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.PostOrder:
					columnName = "PostOrder";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.ReadCounter:
					columnName = "LastUpdateCounter";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.RowDate:
					columnName = "RowDate";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.RowDescription:
					columnName = "RowDescription";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.RowNumber:
					columnName = "RowNumber";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.RowType:
					columnName = "RowType";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.CostKey:
					columnName = "CostRecordNumber";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.JobKey:
					columnName = "JobRecordNumber";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.PhaseKey:
					columnName = "PhaseRecordNumber";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.JournalEx:
					columnName = "JournalRowEx";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.LinkJournalEx:
					columnName = "LinkJournalRowEx";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.HasSerialNumbers:
					columnName = "HasSerialNumbers";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.IncludeInInvLedger:
					columnName = "IncludeInInvLedger";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.InvoiceNumberForThisTrx:
					columnName = "InvNumForThisTrx";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.ItemKey:
					columnName = "ItemRecordNumber";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.LinkToAnotherTrx:
					columnName = "LinkToAnotherTrx";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.LinkToOtherTrxIndex:
					columnName = "LinkToOtherTrxIndex";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.POCreated:
					columnName = "POCreated";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.Quantity:
					columnName = "Quantity";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.StockingQuantity:
					columnName = "StockingQuantity";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.StockingUnitCost:
					columnName = "StockingUnitCost";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.UnitCost:
					columnName = "UnitCost";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.UMGUID:
					columnName = "UMGUID";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.RetainagePercent:
					columnName = "RetainagePercent";
					break;
				case PropertyEnums.VendorCreditMemoDetailProperty.VendorKey:
					columnName = "VendorRecordNumber";
					break;
			}
			return columnName;
		}

		/// <summary>
		/// Populates the child data holder object's relationship properties based on the parent.
		/// </summary>
		/// <param name="parent">The parent data holder object.</param>
		/// <param name="child">The child data holder object.</param>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			VendorCreditMemoDetailDHO details = (VendorCreditMemoDetailDHO)child;

			// A credit memo parent supplies only its PostOrder, which is the column
			// DeleteForVendorCreditMemoParents matches on; any other parent type is handled by the
			// base class.
			if (parent is VendorCreditMemoDHO)
			{
				VendorCreditMemoDHO invoice = parent as VendorCreditMemoDHO;
				details.PostOrder = invoice.PostOrder;
			}
			else
			{
				base.ResolveParentRelationships(parent, child);
			}
		}


		/// <summary>
		/// Deletes the dependents of the collection of parent DHOs.  The dependents are
		/// collapsed into arrays in order to perform the deletion in just two calls to the
		/// database.
		/// </summary>
		/// <param name="parentDLOType">Type of the DLO of the parents that
		/// are being deleted.</param>
		/// <param name="parentKeys">The keys of the parents whose children should be deleted.</param>
		/// <param name="dbOperation">The database operation object using the
		/// connection and optional the transaction over which to perform the
		/// operation.</param>
		/// <returns>The number of rows deleted.</returns>
		/// <exception cref="DbException">A problem occurs deleting records from the database.</exception>
		/// <exception cref="InvalidOperationException">The DLO is not setup to delete dependents of
		/// the given parent type or one of the parent IDs is not known.</exception>
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int rowsDeleted = 0;

			// An empty key list deletes nothing and returns 0 without checking parentDLOType.
			if (parentKeys.Count > 0)
			{
				// Subclasses of VendorCreditMemoDLO are accepted too; every other parent type
				// throws, even though lines are only matched by PostOrder.
				if (parentDLOType == typeof(VendorCreditMemoDLO) ||
					parentDLOType.IsSubclassOf(typeof(VendorCreditMemoDLO)))
				{
					rowsDeleted = DeleteForVendorCreditMemoParents(parentKeys, dbOperation);
				}
				else
				{
					throw (new InvalidOperationException("Trying to delete vendorCreditMemoDetails for unknown parent type."));
				}
			}

			return (rowsDeleted);
		}

		/// <summary>
		/// Deletes the children of the invoice parents with the given keys.
		/// </summary>
		/// <param name="parentKeys">The keys of the parents whose children should be deleted.</param>
		/// <param name="dbOperation">The database operation object using the
		/// connection and optional the transaction over which to perform the
		/// operation.</param>
		/// <returns>The number of rows deleted.</returns>
		protected int DeleteForVendorCreditMemoParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			// The key SELECT must run before the DELETE, because once the lines are gone their
			// keys cannot be read to remove the rows below them.
			Log.Debug(LogFile.LogCategory.Database, "Deleting vendorCreditMemoDetails for VendorCreditMemo parents");

			//
			// Before we delete the line items, record the keys in case the deletions
			// cascade to children and we need to unwind the relationships.
			//
			List<KeyInfoBase> recordKeys = new List<KeyInfoBase>();
			Int32 rowsDeleted = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;

				// Construct an OR'ed list of constraints to fulfill all parent keys.
				StringBuilder constraint = new StringBuilder();

				// For three keys the text becomes " PostOrder=? OR ( PostOrder=?) OR (
				// PostOrder=?)", with the identifier formatted by DbManager; parameters are added
				// in the same order as the ? markers.
				for (Int32 p = 0; p < parentKeys.Count; ++p)
				{
					// The cast assumes every parent key is a KeyInfo<Int32>; any other key type
					// throws InvalidCastException.
					KeyInfo<Int32> parentKey = (KeyInfo<Int32>)parentKeys[p];

					if (p > 0)
					{
						constraint.Append(" OR (");
					}

					// Name the parameters wh1, wh2, etc. to avoid name collisions.
					// NOTE: Named parameters are not supported by Odbc so must use positional parameters.
					String parameterName = String.Format(":wh{0}", p.ToString());

					// Use the appropriate child constraint based on the parent type.
					constraint.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
					// With positional parameters only the order of AddParameter calls binds values
					// to the ? markers; the :whN name only keeps the names unique.
					AddParameter(command,
									false,
									parameterName,
									DbType.UInt32,
									(UInt32)parentKey.Key);

					if (p > 0)
					{
						constraint.Append(")");
					}
				}

				//
				// First, we need to identify the keys of the child rows that will be
				// deleted by the delete statement about to be executed.
				//
				command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}",
													PrimaryKeyColumnNames,
													DbManager.Instance.FormatTableName(TableName),
													constraint);

				// The reader is disposed before DeleteChildrenOf runs, so the connection is free
				// for the next commands.
				using (IDataReader recordKeysReader = command.ExecuteReader())
				{
					while (recordKeysReader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(recordKeysReader);
						recordKeys.Add(key);
					}
				}

				//
				// Handle deleting any children of the matched child rows.
				//
				rowsDeleted = DeleteChildrenOf(recordKeys, dbOperation);

				// Now we can finally delete the line items themselves.
				command.CommandText = String.Format("DELETE FROM {0} WHERE {1}",
													DbManager.Instance.FormatTableName(TableName),
													constraint);
				Log.DebugFormat(LogFile.LogCategory.Sql, "Deleting vendorCreditMemoDetails: {0}", Helpers.DumpCommandAndParameters(command));
				rowsDeleted += command.ExecuteNonQuery();
			}

			Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} vendorCreditMemoDetails.", rowsDeleted.ToString());

			return (rowsDeleted);
		}

		/// <summary>
		/// Gets the singleton instance.
		/// </summary>
		public static VendorCreditMemoDetailDLO Instance
		{
			get
			{
				// Lazy creation without a lock; two threads arriving at the same time can each
				// build an instance, and one of them replaces the other.
				if (s_DLO == null)
				{
					s_DLO = new VendorCreditMemoDetailDLO();
				}
				return (s_DLO);
			}
		}

		#endregion
	}
}
