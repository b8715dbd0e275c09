/*
 * Reads and deletes customer credit memo detail rows, reusing the sales invoice detail data logic
 * it derives from. It limits every query to rows whose Journal column is 3 and maps property enums
 * to column names. When a detail is tied to a credit memo parent, it copies the parent's PostOrder
 * onto the child. Deleting by parent selects the matching detail keys first, removes their
 * dependents, and then deletes the detail rows with the same WHERE clause and parameters. One
 * shared instance is reached through Instance.
 */
using System;
using System.Data;
using System.Text;
using System.Globalization;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using System.Collections.Generic;

namespace Sage.Zenvato.DataAccess
{
    ///<summary>Data Logic Class for customer credit memo detail rows.</summary>
    public class CustomerCreditMemoDetailDLO : SalesInvoiceDetailDLO
    {
        /// <summary>
        /// Shared instance behind Instance. It is created on the first read and returned on every
        /// later read.
        /// </summary>
        private static CustomerCreditMemoDetailDLO s_DLO;

        ///<summary>Protected Constructor</summary>
        protected CustomerCreditMemoDetailDLO()
        {
        }


        /// <summary>
        /// Filter added to this entity's queries so that only rows of journal 3 come back, even
        /// though they share the table used by the base class.
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                // Builds the column name through ColumnNameFromEnum, giving "\"Journal\" = 3". The
                // ushort cast is formatted as the plain number 3.
                return String.Format("\"{0}\" = {1}", ColumnNameFromEnum(CustomerCreditMemoDetailProperty.Journal), (ushort)3);
            }
        }



        /// <summary>
        /// Allocate and initialize an entity (DHO) with default values.
        /// </summary>
        /// <returns>A default initialized data holder.</returns>
        public override EntityDHO CreateDHO()
        {
            // Returns the credit memo detail holder, so the base class's readers fill this subtype
            // instead of a sales invoice detail holder.
            return new CustomerCreditMemoDetailDHO();
        }

        /// <summary>
        /// The cast means any enum other than CustomerCreditMemoDetailProperty throws
        /// InvalidCastException. Each listed case returns a column name spelled exactly like its
        /// enum member.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string result = null;
            CustomerCreditMemoDetailProperty enumVal = (CustomerCreditMemoDetailProperty)value;
            switch(enumVal)
            {
                case CustomerCreditMemoDetailProperty.Amount: 
            		result = @"Amount";
            		break;
            	case CustomerCreditMemoDetailProperty.DateCleared: 
            		result = @"DateCleared";
            		break;
            	case CustomerCreditMemoDetailProperty.DistNumber: 
            		result = @"DistNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.GLAcntNumber: 
            		result = @"GLAcntNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.rGUID: 
            		result = @"rGUID";
            		break;
            	case CustomerCreditMemoDetailProperty.IncludeInGL: 
            		result = @"IncludeInGL";
            		break;
            	case CustomerCreditMemoDetailProperty.Journal: 
            		result = @"Journal";
            		break;
            	case CustomerCreditMemoDetailProperty.PostOrder: 
            		result = @"PostOrder";
            		break;
            	case CustomerCreditMemoDetailProperty.LastUpdateCounter: 
            		result = @"LastUpdateCounter";
            		break;
            	case CustomerCreditMemoDetailProperty.RowDate: 
            		result = @"RowDate";
            		break;
            	case CustomerCreditMemoDetailProperty.RowDescription: 
            		result = @"RowDescription";
            		break;
            	case CustomerCreditMemoDetailProperty.RowNumber: 
            		result = @"RowNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.RowType: 
            		result = @"RowType";
            		break;
            	case CustomerCreditMemoDetailProperty.CostRecordNumber: 
            		result = @"CostRecordNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.JobRecordNumber: 
            		result = @"JobRecordNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.PhaseRecordNumber: 
            		result = @"PhaseRecordNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.JournalRowEx: 
            		result = @"JournalRowEx";
            		break;
            	case CustomerCreditMemoDetailProperty.LinkJournalRowEx: 
            		result = @"LinkJournalRowEx";
            		break;
            	case CustomerCreditMemoDetailProperty.HasSerialNumbers: 
            		result = @"HasSerialNumbers";
            		break;
            	case CustomerCreditMemoDetailProperty.IncludeInInvLedger: 
            		result = @"IncludeInInvLedger";
            		break;
            	case CustomerCreditMemoDetailProperty.InvNumForThisTrx: 
            		result = @"InvNumForThisTrx";
            		break;
            	case CustomerCreditMemoDetailProperty.ItemRecordNumber: 
            		result = @"ItemRecordNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.LinkToAnotherTrx: 
            		result = @"LinkToAnotherTrx";
            		break;
            	case CustomerCreditMemoDetailProperty.LinkToOtherTrxIndex: 
            		result = @"LinkToOtherTrxIndex";
            		break;
            	case CustomerCreditMemoDetailProperty.POCreated: 
            		result = @"POCreated";
            		break;
            	case CustomerCreditMemoDetailProperty.Quantity: 
            		result = @"Quantity";
            		break;
            	case CustomerCreditMemoDetailProperty.StockingQuantity: 
            		result = @"StockingQuantity";
            		break;
            	case CustomerCreditMemoDetailProperty.StockingUnitCost: 
            		result = @"StockingUnitCost";
            		break;
            	case CustomerCreditMemoDetailProperty.UnitCost: 
            		result = @"UnitCost";
            		break;
            	case CustomerCreditMemoDetailProperty.UMGUID: 
            		result = @"UMGUID";
            		break;
            	case CustomerCreditMemoDetailProperty.CustomerRecordNumber: 
            		result = @"CustomerRecordNumber";
            		break;
            	case CustomerCreditMemoDetailProperty.QtyReceived: 
            		result = @"QtyReceived";
            		break;
            	case CustomerCreditMemoDetailProperty.RetainagePercent: 
            		result = @"RetainagePercent";
            		break;
            	case CustomerCreditMemoDetailProperty.SalesTaxType: 
            		result = @"SalesTaxType";
            		break;
            	case CustomerCreditMemoDetailProperty.StockingQtyReceived: 
            		result = @"StockingQtyReceived";
            		break;
            	case CustomerCreditMemoDetailProperty.TaxAuthorityCode: 
            		result = @"TaxAuthorityCode";
            		break;

            }
            // Null when the property has no case above, so callers must handle a missing column.
            return result;
        }

        /// <summary>
        /// Resolve all one-to-many or greater relationships between the parent and child DHOs. Most
        /// classes do not have relationships with their parent so the base behavior simply returns.
        /// </summary>
        /// <param name="parent">Parent DHO to be resolved.</param>
        /// <param name="child">Child DHO to be resolved.</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // The cast throws InvalidCastException if the child is not a
            // CustomerCreditMemoDetailDHO, whatever the parent's type.
            CustomerCreditMemoDetailDHO hoChild = (CustomerCreditMemoDetailDHO)child;
            if (parent is CustomerCreditMemoDHO)
            {
                CustomerCreditMemoDHO memoParent = parent as CustomerCreditMemoDHO;
                // Copying PostOrder links the detail to its memo.
                // DeleteForCustomerCreditMemoParents later finds details through this same column.
                hoChild.PostOrder = memoParent.PostOrder;
            }
            else
            {
                // Parents that are not credit memos fall back to the sales invoice detail rules.
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Delete all children of the given parents.
        /// </summary>
        /// <param name="parentDLOType">Type of parents being deleted.</param>
        /// <param name="parentKeys">A list of Keys of parents.</param>
        /// <param name="dbOperation">The database operation within which to perform this operation.</param>
        /// <returns>The number of affected rows in the database.</returns>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int rowsAffected = 0;
            // An empty key list returns 0. The parent type is not checked and the database is not
            // touched.
            if (parentKeys.Count > 0)
            {
                // Accepts the credit memo DLO type or any subclass of it. Any other parent type
                // throws, even if the base class could handle it.
                if ((parentDLOType == typeof(CustomerCreditMemoDLO)) ||
                    (parentDLOType.IsSubclassOf(typeof(CustomerCreditMemoDLO))))
                {
                    rowsAffected = DeleteForCustomerCreditMemoParents(parentKeys, dbOperation);
                }
                else
                {
                    throw new InvalidOperationException("Trying to delete customerCreditMemoDetails for unknown parent type.");
                }
            }
            return rowsAffected;
        }

        /// <summary>
        /// Delete all rows for parent of type CustomerCreditMemo
        /// </summary>
        /// <param name="parentKeys">A list of parent keys.</param>
        /// <param name="dbOperation">The database operation within which to perform this operation.</param>
        /// <returns>The number of rows deleted.</returns>
        protected int DeleteForCustomerCreditMemoParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.DataAccess, @"Deleting customerCreditMemoDetails for CustomerCreditMemo parents");

            // Collects the primary keys of the detail rows being deleted so that their own
            // children can be removed first.
            List<KeyInfoBase> keys = new List<KeyInfoBase>();
            int rowsAffected = 0;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                StringBuilder whereClauseBuilder = new StringBuilder();
                for (int index = 0; index < parentKeys.Count; ++index)
                {
                    // Parent keys must be KeyInfo<int>; any other key type throws
                    // InvalidCastException. The int value is then sent as a UInt32 parameter.
                    KeyInfo<int> tempKey = (KeyInfo<int>) parentKeys[index];
                    // For three keys the clause becomes " PostOrder=? OR ( PostOrder=?) OR (
                    // PostOrder=?)", with the identifier formatted by DbManager. Only the second
                    // and later terms are wrapped in parentheses.
                    if (index != 0)
                    {
                        whereClauseBuilder.Append(@" OR (");
                    }
					// Names run :wh0, :wh1, and so on, but the SQL uses positional "?" markers.
					// The parameters therefore have to be added in the same order as the terms.
					string paramName = String.Format(CultureInfo.InvariantCulture, ":wh{0}", index.ToString());

                    whereClauseBuilder.AppendFormat(CultureInfo.InvariantCulture, " {0}=?", DbManager.Instance.FormatIdentifier(@"PostOrder"));

                    AddParameter(command, false, paramName, DbType.UInt32, (UInt32) tempKey.Key);

                    if (index != 0)
                    {
                        whereClauseBuilder.Append(@")");
                    }
                }

                // The first pass only selects primary keys. The rows still exist at this point, so
                // their keys can be read and passed to DeleteChildrenOf.
                command.CommandText = String.Format(CultureInfo.InvariantCulture, @"SELECT {0} FROM {1} WHERE {2}",
                    PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClauseBuilder);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        keys.Add(key);
                    }
                }

                // Dependent rows are deleted before the detail rows. Once the details are gone,
                // the SELECT above could no longer find their keys.
                rowsAffected = DeleteChildrenOf(keys, dbOperation);

                // Reuses the same command, so the parameters added in the loop still bind the "?"
                // markers in this DELETE.
                command.CommandText = String.Format(CultureInfo.InvariantCulture, @"DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClauseBuilder);
                Log.DebugFormat(LogFile.LogCategory.Sql, "Deleting customerCreditMemoDetails: {0}", Helpers.DumpCommandAndParameters(command));
                // The total counts dependent rows plus detail rows. For example, 4 child rows and
                // 2 details return 6.
                rowsAffected += command.ExecuteNonQuery();
            }

            Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} customerCreditMemoDetails.", rowsAffected.ToString());
            return rowsAffected;
        }

        #region Interface Methods
        /// <summary>
        /// Gets one instance of this class.
        /// </summary>
        /// <returns>An instance of this class.</returns>
        public static CustomerCreditMemoDetailDLO Instance
        {
            get
            {
                // Created lazily on first access. Later calls return the same object.
                if (s_DLO == null)
                {
                    s_DLO = new CustomerCreditMemoDetailDLO();
                }
                return s_DLO;
            }
        }
        #endregion // Interface Methods
    }
}
