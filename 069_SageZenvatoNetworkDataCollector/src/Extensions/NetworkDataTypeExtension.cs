/*
 * Maps each network data type to the table name, CSV header columns and behaviour flags used when
 * exporting records. GetTableName and GetHeaderColumns use matching switches, and several types
 * share an entry: Company and Customer, AR invoices and credit memos, and the two PDF types. The
 * column arrays come from the per-entity extension classes, so a record's CSV line and its header
 * stay in step. SupportsOnMatchAction builds on GetHeaderColumns, so it throws for the same
 * unmapped types.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using System;
using System.Linq;


namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class NetworkDataTypeExtension
    {
        /// <summary>
        /// Joins header column names in GetHeader, for example ["erpKey","onMatchAction"] becomes
        /// "erpKey,onMatchAction".
        /// </summary>
        const string Delimiter = ",";

        public static string GetTableName(this DataTypes.NetworkDataTypes dataType)
        {
            // Types that share a table return the same name, such as AR_Credit_Memo mapping to
            // "invoice". An unmapped type throws NotImplementedException with a message like
            // "dataType:Contact".
            switch (dataType)
            {
                case NetworkDataTypes.Company:
                case NetworkDataTypes.Customer:
                    return "company";
                case NetworkDataTypes.Base_Currency:
                    return "basecurrency";
                case NetworkDataTypes.Financial_Year_Setting:
                    return "financialyearsetting";
                case NetworkDataTypes.Financial_Account:
                    return "financialaccount";
                case NetworkDataTypes.Contact:
                    return "contact";
                case NetworkDataTypes.AR_Invoice:
                case NetworkDataTypes.AR_Credit_Memo:
                    return "invoice";
                case NetworkDataTypes.AR_Invoice_Line:
                    return "invoiceline";
                case NetworkDataTypes.AR_Invoice_PDF:
                case NetworkDataTypes.AR_Credit_Memo_PDF:
                    return "attachment";
                case NetworkDataTypes.AR_Payment:
                    return "payment";
                case NetworkDataTypes.AR_Payment_Applied:
                    return "paymentapplied";
                case NetworkDataTypes.AR_Credit_Memo_Applied:
                    return "creditmemoapplied";
                default:
                    throw new NotImplementedException(string.Format("{0}:{1}", nameof(dataType), dataType));
            }
        }

        public static string[] GetHeaderColumns(this DataTypes.NetworkDataTypes value)
        {
            string[] columns = null;
            // A new data type needs a case here and in GetTableName, or both methods throw
            // NotImplementedException.
            switch (value)
            {
                case NetworkDataTypes.Company:
                case NetworkDataTypes.Customer:
                    columns = CompanyExtensions.Columns;
                    break;
                case NetworkDataTypes.Base_Currency:
                    columns = BaseCurrencyCodeSupport.Columns;
                    break;
                case NetworkDataTypes.Financial_Year_Setting:
                    columns = GLPeriodsExtensions.Columns;
                    break;
                case NetworkDataTypes.Financial_Account:
                    columns = AccountExtensions.Columns;
                    break;
                case NetworkDataTypes.Contact:
                    columns = ContactExtensions.Columns;
                    break;
                case NetworkDataTypes.AR_Invoice:
                case NetworkDataTypes.AR_Credit_Memo:
                    columns = SalesInvoiceExtensions.Columns;
                    break;
                case NetworkDataTypes.AR_Invoice_Line:
                    columns = SalesInvoiceDetailExtensions.Columns;
                    break;
                case NetworkDataTypes.AR_Invoice_PDF:
                case NetworkDataTypes.AR_Credit_Memo_PDF:
                    columns = AttachmentExtensions.Columns;
                    break;
                case NetworkDataTypes.AR_Payment:
                    columns = ReceiptExtensions.Columns;
                    break;
                case NetworkDataTypes.AR_Payment_Applied:
                    columns = ReceiptDetailsExtensions.Columns;
                    break;
                case NetworkDataTypes.AR_Credit_Memo_Applied:
                    columns = CreditMemoDetailExtensions.Columns;
                    break;
                default:
                    throw new NotImplementedException(string.Format("{0}:{1}", nameof(value), value));
            }

            // Rejects column arrays that repeat a name. Each repeated name is reported once, so a
            // list with "erpKey" three times gives ["erpKey"]. This check runs on every call,
            // including the calls made through GetHeader and SupportsOnMatchAction.
            var duplicates = Array.ConvertAll(columns.GroupBy(val => val).Where(group => group.Count() > 1).ToArray(), x => x.Key);
            if (duplicates.Count() > 0)
            {
                throw new DataFormatException(duplicates);
            }

            return columns;
        }

        public static string GetHeader(this DataTypes.NetworkDataTypes value)
        {
            var columns = value.GetHeaderColumns();
            if (columns != null)
            {
                return string.Join(Delimiter, columns);
            }

            return string.Empty;
        }

        /// <summary>
        /// Only AR invoices, AR payments and AR credit memos return true; every other type,
        /// including detail lines and PDFs, returns false.
        /// </summary>
        public static bool RequiresRangeFilter(this DataTypes.NetworkDataTypes value)
        {
            switch (value)
            {
                case NetworkDataTypes.AR_Invoice:
                case NetworkDataTypes.AR_Payment:
                case NetworkDataTypes.AR_Credit_Memo:
                    return true;
                default:
                    return false;
            }
        }

        public static bool SupportsOnMatchAction(this DataTypes.NetworkDataTypes value)
        {
            var columns = value.GetHeaderColumns();
            // The match is exact and case-sensitive, and both names must be present. The receipt,
            // receipt detail and invoice line column arrays contain both.
            return columns.Contains("onMatchAction") && columns.Contains("erpKey");
        }

        public static bool IsAttachment(this DataTypes.NetworkDataTypes value)
        {
            // True when any attachment definition lists this type as its PDF data type.
            return ConnectorDataSource.s_AttachmentDefinitionList
                .FirstOrDefault(s => s.PDFDataType == value) != null;
        }
    }
}
