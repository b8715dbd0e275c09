/*
 * Builds and runs SQL that compares entity tables with the stored hash table to find entity rows
 * that are new, changed, gone or lacking an attachment hash. Execute checks the settings, picks
 * one of three builders by QueryType, adds the caller's filters and sort through
 * ApplyFilterandSort, then fills a DataSet. Each builder writes SELECT and joins into one
 * StringBuilder and the WHERE text into another, and Execute joins them with a space.
 * CreateSettingsForDataType supplies the per-data-type tables and columns that the builders read.
 */
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Data;
using System.Text;

namespace Sage.Zenvato.Network.DataCollector.DataAccess
{
    /// <summary>
    /// Queries for changed records based on a supplied reference type
    /// </summary>
    internal class ChangedKeyQueryExecutor : QueryExecutor
    {
        /// <summary>
        /// Resolved once per instance from the hash DLO, whereas the other name helpers resolve on
        /// each use; only BuildDeletedQuery reads it, to return the ERP key of each hash row it
        /// reports.
        /// </summary>
        private string HashErpKeyColumnName = SageNetworkHashDLO.Instance.ColumnNameFromEnum(SageNetworkHashProperty.ErpKey);

        private string StatusColumnName(Enum column)
        {
            return SageNetworkStatusDLO.Instance.ColumnNameFromEnum(column);
        }

        /// <summary>
        /// Status and hash table names pass through DbManager.FormatTableName before going into
        /// SQL, while column names from ColumnNameFromEnum are inserted as returned.
        /// </summary>
        private string StatusTableName
        {
            get
            {
                return DbManager.Instance.FormatTableName(SageNetworkStatusDLO.Instance.TableName);
            }
        }

        private string HashColumnName(Enum column)
        {
            return SageNetworkHashDLO.Instance.ColumnNameFromEnum(column);
        }

        private string HashTableName
        {
            get
            {
                return DbManager.Instance.FormatTableName(SageNetworkHashDLO.Instance.TableName);
            }
        }

        private string HashReferenceKeyColumnName
        {
            get
            {
                return HashColumnName(SageNetworkHashProperty.ReferenceKey);
            }
        }

        private string HashDataTypeColumnName
        {
            get
            {
                return HashColumnName(SageNetworkHashProperty.DataType);
            }
        }

        private string HashRevisionColumnName
        {
            get
            {
                return HashColumnName(SageNetworkHashProperty.Revision);
            }
        }

        /// <summary>
        /// Builds and executes a query based on the settings and database operation
        /// </summary>
        /// <param name="settings">The query settings for the execution</param>
        /// <param name="dbOperation">The database operation. A new operation will be created if not supplied</param>
        /// <returns>A dataset with the query results</returns>
        public override System.Data.DataSet Execute(QuerySettings settings, DbOperationContext dbOperation = null)
        {
            // Only a ChangedKeyQuerySettings is accepted; any other QuerySettings subtype fails
            // before a connection is opened.
            if (settings == null) throw new ArgumentNullException("settings");
            ChangedKeyQuerySettings changedKeySettings = settings as ChangedKeyQuerySettings;
            if (changedKeySettings == null) throw new InvalidCastException("settings must be of type ChangedKeyQuerySettings");

            // A context is created here only when none is supplied, but the finally block closes
            // whichever context is used, so a caller's context is also closed on return.
            if (dbOperation == null) dbOperation = DbManager.Instance.GetOperationContext(false);

            try
            {
                dbOperation.Open();

                // Separate builders let a builder add a join after it has written its WHERE
                // condition, and the joins still come before WHERE when the two are combined
                // below.
                StringBuilder SQLBuilder = new StringBuilder();
                StringBuilder whereClause = new StringBuilder();

                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    command.CommandType = CommandType.Text;

                    // Deleted resolves filter properties against the hash DLO because its rows
                    // come from the hash table; the other types resolve them against the entity
                    // DLO. A QueryType that matches no case leaves both builders empty.
                    switch (changedKeySettings.QueryType)
                    {
                        case ChangedKeyQuerySettings.QueryTypes.Deleted:
                            BuildDeletedQuery(SQLBuilder, whereClause, changedKeySettings);
                            ApplyFilterandSort(command, whereClause, SageNetworkHashDLO.Instance, changedKeySettings.EntityFilters);
                            break;
                        case ChangedKeyQuerySettings.QueryTypes.ChangedAndNew:
                            BuildChangedQuery(SQLBuilder, whereClause, changedKeySettings);
                            ApplyFilterandSort(command, whereClause, changedKeySettings.EntityDLO, changedKeySettings.EntityFilters);
                            break;
                        case ChangedKeyQuerySettings.QueryTypes.MissingAttachments:
                        case ChangedKeyQuerySettings.QueryTypes.MissingAttachmentsCount:
                            BuildUnsyncedAttachmentsQuery(SQLBuilder, whereClause, changedKeySettings, changedKeySettings.QueryType == ChangedKeyQuerySettings.QueryTypes.MissingAttachmentsCount);
                            ApplyFilterandSort(command, whereClause, changedKeySettings.EntityDLO, changedKeySettings.EntityFilters);
                            break;
                    }

                    try
                    {
                        // For example, Deleted produces 'SELECT ... FROM hash left outer JOIN
                        // entity ...' followed by ' WHERE (...) AND (...)', and any ORDER BY from
                        // ApplyFilterandSort is already at the end of whereClause.
                        command.CommandText = string.Format("{0} {1}", SQLBuilder, whereClause);
                        IDbDataAdapter adapter = dbOperation.CreateDataAdapter(command);

                        DataSet results = new DataSet();

                        // The filled DataSet goes back to the caller; the catch only rethrows, so
                        // failures propagate after the finally closes the context.
                        dbOperation.FillDataAdapter(adapter, results);

                        return results;
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                }
            }
            finally
            {
                dbOperation.Close();
            }
        }

        /// <summary>
        /// Null filters add nothing. A non-empty filter fragment is joined with AND when
        /// whereClause already has text, as it does after each builder, or opens with WHERE
        /// otherwise; for example 'WHERE (X)' plus 'A = ...' becomes 'WHERE (X) AND A = ...'. The
        /// sort text reuses the cleared scratch builder and is appended as ORDER BY only when
        /// HasSortOrder is set and text results, so it stays last.
        /// </summary>
        private static void ApplyFilterandSort(IDbCommand command, StringBuilder whereClause, EntityDLO dlo, PropertyFilterGroup filters)
        {
            if (filters != null)
            {
                StringBuilder where = new StringBuilder();
                dlo.AppendWhereClause(command, where, filters, null, false, false);
                if (where.Length > 0)
                {
                    if (whereClause.Length > 0)
                        whereClause.Append(" AND ");
                    else
                        whereClause.Append(" WHERE ");
                    whereClause.Append(where);
                }
                if (filters.HasSortOrder)
                {
                    where.Clear();
                    dlo.AppendOrderByClause(command, where, filters, null, false, false);
                    if (where.Length > 0)
                    {
                        whereClause.Append(" ORDER BY ");
                        whereClause.Append(where);
                    }
                }
            }
        }

        /// <summary>
        /// Headers are inner-joined to their hash row of settings.DataType, so headers with no hash
        /// are left out. The status row is found through that hash row's Key and must hold status
        /// code 3, and this condition also drops headers with no status row despite the outer join.
        /// The attachment hash is the row of AttachmentDataType that shares the same reference key.
        /// With getCount the same joins and filter yield one COUNT instead of key and revision
        /// pairs.
        /// </summary>
        private void BuildUnsyncedAttachmentsQuery(StringBuilder SQLBuilder, StringBuilder whereClause, ChangedKeyQuerySettings settings, bool getCount)
        {
            // This query returns transactions whose attachment hash revision is missing or differs from the transaction revision.
            
            // The following selects are always required
            if (getCount)
                SQLBuilder.Append("SELECT COUNT(" + settings.EntityKeyColumnName + ") ");
            else
                SQLBuilder.Append("SELECT " + settings.EntityKeyColumnName + ", " + settings.EntityRevisionColumnName + " ");
            
            // The following table joins are always required
            SQLBuilder.Append("FROM " + settings.EntityTableName + " AS Header ")
                .Append(string.Format("INNER JOIN {0} AS TransactionHash ON (Header.{1} = TransactionHash.{2} AND TransactionHash.{3} = {4}) ",
                                HashTableName, settings.EntityKeyColumnName, HashReferenceKeyColumnName, HashDataTypeColumnName, (ushort)settings.DataType))
                .Append("LEFT OUTER JOIN " + StatusTableName + " AS Status ON (Status." + StatusColumnName(SageNetworkStatusProperty.ReferenceKey) + " = TransactionHash." + HashColumnName(SageNetworkHashProperty.Key) + ") ")
                .Append(string.Format("LEFT OUTER JOIN {0} AS AttachmentHash ON (TransactionHash.{1} = AttachmentHash.{2} AND AttachmentHash.{3} = {4}) ",
                                HashTableName, HashReferenceKeyColumnName, HashReferenceKeyColumnName, HashDataTypeColumnName, (ushort)settings.AttachmentDataType));

            // WHERE clause : Add the conditions to query for all missing attachment
            whereClause.Append(string.Format("WHERE (Status.{0} = {1}) ", StatusColumnName(SageNetworkStatusProperty.StatusCode), 3u))
                .Append("AND (AttachmentHash." + HashRevisionColumnName + " IS NULL OR Header." + settings.EntityRevisionColumnName + " <> AttachmentHash." + HashRevisionColumnName + ") ");
        }

        /// <summary>
        /// Each entity row is outer-joined to its hash row of settings.DataType. A NULL hash
        /// reference key means no hash exists yet, and a differing revision means the entity
        /// changed after it was hashed; for example revision 42 against hash revision 40 is
        /// returned, and 42 against 42 is not.
        /// </summary>
        private void BuildChangedQuery(StringBuilder SQLBuilder, StringBuilder whereClause, ChangedKeyQuerySettings settings)
        {
            // The DataType test sits in the ON clause rather than the WHERE, so entities lacking a
            // hash of this type survive the outer join with NULL hash columns.
            SQLBuilder.Append("SELECT " + settings.EntityKeyColumnName + " FROM " + settings.EntityTableName)
                .Append(string.Format(" left outer JOIN {0} ON ( {1}.{2} = {3} AND {4}.{5}={6}.{7} )",
                                HashTableName, HashTableName, HashDataTypeColumnName, (ushort)settings.DataType, settings.EntityTableName, settings.EntityKeyColumnName, HashTableName, HashReferenceKeyColumnName));
            whereClause.Append("WHERE (" + HashTableName + "." + HashReferenceKeyColumnName + " IS NULL OR " + settings.EntityTableName + "." + settings.EntityRevisionColumnName + "<>" + HashTableName + "." + HashRevisionColumnName + ")");
            // When the posted DLO equals the entity DLO, as for header types, the posted flag is
            // on the entity table itself. Otherwise, as for line types, the parent table is joined
            // through the link columns. Either way only rows whose flag equals 1 are returned, so
            // unposted entities are never reported as changed or new.
            if (settings.PostedEntityDLO != null)
            {
                if (settings.PostedEntityDLO != settings.EntityDLO)
                {
                    SQLBuilder.Append(string.Format(" left outer JOIN {0} ON ( {1}.{2} = {3}.{4})", settings.PostedEntityTableName, settings.PostedEntityTableName, settings.PostedEntityLinkColumnName,
                        settings.EntityTableName, settings.ChildEntityLinkColumn));
                }
                whereClause.Append(" AND (" + settings.PostedEntityTableName + "." + settings.PostedEntityIsPostedColumnName + " = 1)");
            }
        }

        /// <summary>
        /// Returns data type and ERP key for hash rows of settings.DataType whose entity row no
        /// longer exists, or, when a posted DLO is configured, whose entity is not posted.
        /// </summary>
        private void BuildDeletedQuery(StringBuilder SQLBuilder, StringBuilder whereClause, ChangedKeyQuerySettings settings)
        {
            SQLBuilder.Append("SELECT " + HashDataTypeColumnName + "," + HashErpKeyColumnName + " FROM " + HashTableName);
            SQLBuilder.Append(" left outer JOIN " + settings.EntityTableName + " ON (" + settings.EntityTableName + "." + settings.EntityKeyColumnName + "=" + HashTableName + "." + HashReferenceKeyColumnName + ")");
            whereClause.Append(string.Format(" WHERE ({0}.{1} = {2})", HashTableName, HashDataTypeColumnName, (ushort)settings.DataType));
            // This parenthesis is closed after the optional posted test, keeping that OR inside
            // it; without the grouping the posted test would bypass the DataType condition.
            whereClause.Append(" AND (" + settings.EntityTableName + "." + settings.EntityKeyColumnName + " IS NULL");
            if (settings.PostedEntityDLO != null)
            {
                if (settings.PostedEntityDLO != settings.EntityDLO)
                {
                    SQLBuilder.Append(string.Format(" left outer JOIN {0} ON ({1}.{2}={3}.{4})", settings.PostedEntityTableName, settings.PostedEntityTableName, settings.PostedEntityLinkColumn,
                        settings.EntityTableName, settings.EntityLinkColumnName));
                }
                // A missing entity also leaves the posted columns NULL, which '<> 1' does not
                // match, but the IS NULL branch already returns that row.
                whereClause.Append(" OR " + settings.PostedEntityTableName + "." + settings.PostedEntityIsPostedColumnName + " <> 1 ");
            }
            whereClause.Append(")");
        }

        /// <summary>
        /// Create a ChangedKeyQuerySettings for the passed datatype
        /// </summary>
        public static ChangedKeyQuerySettings CreateSettingsForDataType(NetworkDataTypes dataType, PropertyFilterGroup filter)
        {
            // Maps each supported data type to the entity table, key column and revision column
            // that the builders use, and PDF variants reuse their document's mapping. Header types
            // name their own DLO as the posted DLO, so no join is added and IsPosted is read from
            // the header. Line and applied types point at the parent header DLO and set the two
            // link columns for that join. Company, Customer, Contact and Financial_Account get no
            // posted condition, and any other type throws NotImplementedException.
            ChangedKeyQuerySettings results = new ChangedKeyQuerySettings() { DataType = dataType };
            
            results.EntityFilters = filter;

            switch (dataType)
            {
                case NetworkDataTypes.AR_Invoice:
                case NetworkDataTypes.AR_Invoice_PDF:
                    results.EntityDLO = SalesInvoiceDLO.Instance;
                    results.EntityKeyColumn = SalesInvoiceProperty.TransactionKey;
                    results.EntityRevisionColumn = SalesInvoiceProperty.UpdateTick;
                    results.PostedEntityDLO = SalesInvoiceDLO.Instance;
                    results.PostedEntityIsPostedColumn = SalesInvoiceProperty.IsPosted;
                    break;
                case NetworkDataTypes.AR_Invoice_Line:
                    results.EntityDLO = SalesInvoiceDetailDLO.Instance;
                    results.EntityKeyColumn = SalesInvoiceDetailProperty.EntryNumberKey;
                    results.EntityRevisionColumn = SalesInvoiceDetailProperty.UpdateTick;
                    results.PostedEntityDLO = SalesInvoiceDLO.Instance;
                    results.PostedEntityIsPostedColumn = SalesInvoiceProperty.IsPosted;
                    results.ChildEntityLinkColumn = SalesInvoiceDetailProperty.CustomerTransactionKey;
                    results.PostedEntityLinkColumn = SalesInvoiceProperty.LineItems_TransactionKey;
                    break;
                case NetworkDataTypes.AR_Payment:
                    results.EntityDLO = CashReceiptDLO.Instance;
                    results.EntityKeyColumn = CashReceiptProperty.TransactionKey;
                    results.EntityRevisionColumn = CashReceiptProperty.UpdateTick;
                    results.PostedEntityDLO = CashReceiptDLO.Instance;
                    results.PostedEntityIsPostedColumn = CashReceiptProperty.IsPosted;
                    break;
                case NetworkDataTypes.AR_Payment_Applied:
                    results.EntityDLO = CashReceiptDetailDLO.Instance;
                    results.EntityKeyColumn = CashReceiptDetailProperty.EntryNumberKey;
                    results.EntityRevisionColumn = CashReceiptDetailProperty.UpdateTick;
                    results.PostedEntityDLO = CashReceiptDLO.Instance;
                    results.PostedEntityIsPostedColumn = CashReceiptProperty.IsPosted;
                    results.ChildEntityLinkColumn = CashReceiptDetailProperty.CustomerTransactionKey;
                    results.PostedEntityLinkColumn = CashReceiptProperty.LineItems_TransactionKey;
                    break;
                case NetworkDataTypes.AR_Credit_Memo:
                case NetworkDataTypes.AR_Credit_Memo_PDF:
                    results.EntityDLO = CustomerCreditMemoDLO.Instance;
                    results.EntityKeyColumn = CustomerCreditMemoProperty.TransactionKey;
                    results.EntityRevisionColumn = CustomerCreditMemoProperty.UpdateTick;
                    results.PostedEntityDLO = CustomerCreditMemoDLO.Instance;
                    results.PostedEntityIsPostedColumn = CustomerCreditMemoProperty.IsPosted;
                    break;
                case NetworkDataTypes.AR_Credit_Memo_Applied:
                    results.EntityDLO = CustomerCreditMemoDetailDLO.Instance;
                    results.EntityKeyColumn = CustomerCreditMemoDetailProperty.EntryNumberKey;
                    results.EntityRevisionColumn = CustomerCreditMemoDetailProperty.UpdateTick;
                    results.PostedEntityDLO = CustomerCreditMemoDLO.Instance;
                    results.PostedEntityIsPostedColumn = CustomerCreditMemoProperty.IsPosted;
                    results.ChildEntityLinkColumn = CustomerCreditMemoDetailProperty.CustomerTransactionKey;
                    results.PostedEntityLinkColumn = CustomerCreditMemoProperty.LineItems_TransactionKey;
                    break;
                case NetworkDataTypes.Company:
                    results.EntityDLO = CompanyDLO.Instance;
                    // Company rows are keyed by DatabaseName and tracked by ClockTick instead of
                    // UpdateTick.
                    results.EntityKeyColumn = CompanyProperty.DatabaseName;
                    results.EntityRevisionColumn = CompanyProperty.ClockTick;
                    break;
                case NetworkDataTypes.Customer:
                    results.EntityDLO = CustomerDLO.Instance;
                    results.EntityKeyColumn = CustomerProperty.CustomerKey;
                    results.EntityRevisionColumn = CustomerProperty.UpdateTick;
                    break;
                case NetworkDataTypes.Contact:
                    results.EntityDLO = ContactDLO.Instance;
                    results.EntityKeyColumn = ContactProperty.NameKey;
                    results.EntityRevisionColumn = ContactProperty.UpdateTick;
                    break;
                case NetworkDataTypes.Financial_Account:
                    results.EntityDLO = AccountDLO.Instance;
                    results.EntityKeyColumn = AccountProperty.AccountKey;
                    results.EntityRevisionColumn = AccountProperty.UpdateTick;
                    break;
                default:
                    throw new NotImplementedException(string.Format("{0} is not implemented for {1}.", nameof(CreateSettingsForDataType), dataType));
            }

            return results;
        }

    }
}
