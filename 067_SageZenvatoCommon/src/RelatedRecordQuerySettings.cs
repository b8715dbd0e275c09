/*
 * Builds the text of a parameterized SELECT that finds records related by key values.
 * RelatedRecord chooses the selected column and its table. Every key in the key/value list becomes
 * a "Key = ? " test, and the tests are joined by AND. QueryType chooses a TOP 1, all-rows or count
 * form. The values stay in the list and are read by position through GetForeignKeyColumnValue,
 * matching the order of the ? placeholders; ParameterType gives the DbType for binding them.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.Common
{
    public class RelatedRecordQuerySettings : QuerySettings
    {
        /// <summary>
        /// The key column name and value become the list's only entry, and the parameter type keeps
        /// the UInt32 field default.
        /// </summary>
        public RelatedRecordQuerySettings(RelatedRecordType relatedRecord, string foreignKeyColumnName,
                                          object foreignKeyColumnValue)
        {
            m_relatedRecord = relatedRecord;

            // Insert a new key value pair from the initial foreignKeyColumnName and foreignKeyColumnValue
            m_kvpList = new KeyValuePairList();
            // Inserting at 0 into the new empty list puts the pair at position 0, matching the
            // first ? placeholder.
            m_kvpList.Insert(0, new KeyValuePair(foreignKeyColumnName, foreignKeyColumnValue));

            // Both constructors start with a TOP 1 query; set QueryType before reading QueryString
            // to get the other forms.
            m_queryType = QueryType.OneRecord;
        }

        /// <summary>
        /// Uses DbType.UInt32 as the parameter type.
        /// </summary>
        public RelatedRecordQuerySettings(RelatedRecordType relatedRecord, KeyValuePairList kvpList) :
            this(relatedRecord, kvpList, DbType.UInt32)
        {
        }

        public RelatedRecordQuerySettings(RelatedRecordType relatedRecord, KeyValuePairList kvpList,
                                        DbType parameterType)
        {
            m_relatedRecord = relatedRecord;
            // A null list is stored as given, and QueryString and NumberOfRelations then throw.
            m_kvpList = kvpList;
            m_queryType = QueryType.OneRecord;
            m_parameterType = parameterType;
        }

        public object GetForeignKeyColumnValue(int index)
        {
            // The index follows the placeholder order in QueryString; an out-of-range index fails
            // in the list.
            return m_kvpList[index].Value;
        }

        /// <summary>
        /// What type of result do we want to bring back from a query
        /// </summary>
        public QueryType QueryType { get { return m_queryType; } set { m_queryType = value; } }

        /// <summary>
        /// How many relationships exist between the foreign keys and values in the databse
        /// </summary>
        public int NumberOfRelations { get { return m_kvpList.Count; } }
        public RelatedRecordType RelatedRecord { get { return m_relatedRecord; } }
        public virtual string QueryString
        {
            get
            {
                string output;
                string condition = string.Empty;
                string foreignKeyColumnName;
                string tableName;

                // Example: Customer with one pair keyed "CustomerID" and QueryType.OneRecord gives
                // "SELECT TOP 1 GUID FROM Customers WHERE CustomerID = ? ".
                RelatedRecordType recordType = RelatedRecord;
                switch (recordType)
                {
                    case RelatedRecordType.Transaction:
                    case RelatedRecordType.Sale:
                    case RelatedRecordType.Quote:
                    case RelatedRecordType.SalesOrder:
                    case RelatedRecordType.Proposal:
                    case RelatedRecordType.CustomerCreditMemo:
                    case RelatedRecordType.Receipt:
                    case RelatedRecordType.Payroll:
                        // All of these record types share the journal header table and its
                        // JournalGUID column.
                        foreignKeyColumnName = "JournalGUID";
                        tableName = "JrnlHdr";
                        break;

                    case RelatedRecordType.TransactionDetail:
                        foreignKeyColumnName = "rGUID";
                        tableName = "JrnlRow";
                        break;

                    case RelatedRecordType.Ticket:
                        foreignKeyColumnName = "GUID";
                        tableName = "Ticket";
                        break;

                    case RelatedRecordType.JobEst:
                        foreignKeyColumnName = "GUID";
                        tableName = "JobEst";
                        break;

                    case RelatedRecordType.Event:
                        foreignKeyColumnName = "GUID";
                        tableName = "EventLogs";
                        break;

                    case RelatedRecordType.Customer:
                        foreignKeyColumnName = "GUID";
                        tableName = "Customers";
                        break;

                    case RelatedRecordType.Vendor:
                        foreignKeyColumnName = "GUID";
                        tableName = "Vendors";
                        break;

                    case RelatedRecordType.Employee:
                        foreignKeyColumnName = "EmployeeGUID";
                        tableName = "Employee";
                        break;

                    case RelatedRecordType.EmployeeSupervisor:
                        foreignKeyColumnName = "EmployeeGuid";
                        tableName = "Employee";
                        break;

                    case RelatedRecordType.EmployeeReviewer:
                        foreignKeyColumnName = "Guid";
                        tableName = "EmployeeReview";
                        break;

                    case RelatedRecordType.WorkTicket:
                        foreignKeyColumnName = "GUID";
                        tableName = "Worktkt";
                        break;

                    case RelatedRecordType.Inventory:
                        foreignKeyColumnName = "GUID";
                        tableName = "LineItem";
                        break;

                    // Selects the same column and table as the journal types above.
                    case RelatedRecordType.AssemblyTrxWithEmployee:
                        foreignKeyColumnName = "JournalGUID";
                        tableName = "JrnlHdr";
                        break;

                    case RelatedRecordType.Address:
                        foreignKeyColumnName = "GUID";
                        tableName = "Address";
                        break;

                    // Uses the same Address table as the Address case, but selects
                    // CustomerRecordNumber instead of GUID.
                    case RelatedRecordType.Address_RTNCustomer:
                        foreignKeyColumnName = "CustomerRecordNumber";
                        tableName = "Address";
                        break;

                    case RelatedRecordType.Job:
                        foreignKeyColumnName = "JobGUID";
                        tableName = "Jobs";
                        break;

                    case RelatedRecordType.SalesTaxAuthority:
                        foreignKeyColumnName = "GUID";
                        tableName = "Tax_Authority";
                        break;

                    case RelatedRecordType.SalesTaxCode:
                        foreignKeyColumnName = "ID";
                        tableName = "Tax_Code";
                        break;

                    // A record type with no mapping throws before any condition text is built.
                    default:
                        throw new Exception();
                }
                // Two pairs keyed A and B give "A = ? AND B = ? ". An empty list leaves the
                // condition empty, so the statement ends in a bare WHERE.
                for (int i = 0; i < m_kvpList.Count; i++)
                {
                    // The key text is placed verbatim as a column name; only the values are bound
                    // as parameters.
                    condition += string.Format(s_queryStringWhere, m_kvpList[i].Key, i.ToString());

                    if (i < m_kvpList.Count - 1) condition += s_queryStringAnd;
                }

                switch (m_queryType)
                {
                    case QueryType.OneRecord:
                        output = string.Format(s_queryString, foreignKeyColumnName, tableName, condition);
                        break;

                    case QueryType.AllRecords:
                        output = string.Format(s_queryStringAll, foreignKeyColumnName, tableName, condition);
                        break;

                    // Counting the selected column counts its non-null values in the matching
                    // rows.
                    case QueryType.Count:
                        output = string.Format(s_queryStringCount, foreignKeyColumnName, tableName, condition);
                        break;

                    // QueryType values other than these three throw.
                    default:
                        throw new Exception();
                }

                return output;
            }
        }

        /// <summary>
        /// Read-only and fixed by the constructor; it is UInt32 unless the three-argument
        /// constructor supplied another type.
        /// </summary>
        public DbType ParameterType
        {
            get
            {
                return m_parameterType;
            }
        }

        private RelatedRecordType m_relatedRecord; 
		private KeyValuePairList m_kvpList = null;
        // query strings to populate query objects
        private const string s_queryString = "SELECT TOP 1 {0} FROM {1} WHERE {2}";
        /// <summary>
        /// Positional ? markers mean the values must be bound in list order.
        /// </summary>
        private const string s_queryStringWhere = "{0} = ? ";
        private const string s_queryStringAnd = "AND ";
        private const string s_queryStringCount = "SELECT count({0}) FROM {1} WHERE {2}";
        private const string s_queryStringAll = "SELECT {0} FROM {1} WHERE {2}";
        private QueryType m_queryType;
        /// <summary>
        /// This default applies to the single-pair constructor, which never sets the field.
        /// </summary>
        private DbType m_parameterType = DbType.UInt32;
    }
}
