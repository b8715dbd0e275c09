using System;
using System.Data;
using System.Globalization;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Prices of the open company's items: a price level's price, and the price an item last sold
    /// at (on a sales invoice; to one customer or to any).
    /// </summary>
    public class PricingService
    {
        private const string LAST_SALES_PRICE =
            "SELECT r.unitcost FROM jrnlrow r, jrnlhdr h WHERE h.postorder = r.postorder AND r.itemrecordnumber = ? AND h.journalex = ?";

        internal PricingService()
        {
        }

        /// <summary>The item's price at the price level (0 is the first of its ten levels).</summary>
        public decimal CalculateUnitPrice(InventoryItem item, int priceLevel, decimal quantity)
        {
            if (priceLevel < 0 || priceLevel >= item.PriceLevels.Length)
            {
                throw new ArgumentOutOfRangeException("priceLevel");
            }
            return item.PriceLevels[priceLevel].UnitPrice;
        }

        /// <summary>The unit price on the latest sales invoice line of the item; 0 when never sold.</summary>
        public decimal LastSalesPrice(InventoryItem item)
        {
            return LastSalesPrice(item.RecordNumber, null);
        }

        /// <summary>As LastSalesPrice(item), for sales to the customer only.</summary>
        public decimal LastSalesPrice(InventoryItem item, Customer customer)
        {
            return LastSalesPrice(item.RecordNumber, customer.RecordNumber);
        }

        private static decimal LastSalesPrice(int itemRecordNumber, int? customerRecordNumber)
        {
            using (DbOperationContext operation = SalesInvoiceDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = LAST_SALES_PRICE + (customerRecordNumber.HasValue ? " AND h.custvendid = ?" : string.Empty) +
                    " ORDER BY h.transactiondate DESC, h.postorder DESC";
                EntityDLO.AddParameter(command, ":Item", DbType.Int32, itemRecordNumber);
                EntityDLO.AddParameter(command, ":JournalEx", DbType.Int32, (int)JournalExType.SalesInvoiceEx);
                if (customerRecordNumber.HasValue)
                {
                    EntityDLO.AddParameter(command, ":Customer", DbType.Int32, customerRecordNumber.Value);
                }
                using (IDataReader reader = command.ExecuteReader())
                {
                    return reader.Read() ? Convert.ToDecimal(reader.GetValue(0), CultureInfo.InvariantCulture) : 0m;
                }
            }
        }
    }

    /// <summary>
    /// The next reference numbers of the open company's sales documents: each is taken (the one
    /// stored is handed out and the following one stored in its place).
    /// </summary>
    public class ReferenceNumberService
    {
        internal ReferenceNumberService()
        {
        }

        public string TakeNextQuoteNumber()
        {
            return TakeFromReceivables(d => d.NextQuote, (d, v) => d.NextQuote = v);
        }

        public string TakeNextSalesOrderNumber()
        {
            return TakeFromReceivables(d => d.NextSO, (d, v) => d.NextSO = v);
        }

        public string TakeNextSalesInvoiceNumber()
        {
            return TakeFromReceivables(d => d.NextInvoice, (d, v) => d.NextInvoice = v);
        }

        public string TakeNextCustomerCreditMemoNumber()
        {
            return TakeFromReceivables(d => d.NextCCM, (d, v) => d.NextCCM = v);
        }

        public string TakeNextReceiptReference()
        {
            CashReceiptSystemPreferences preferences = new CashReceiptSystemPreferences();
            string reference = preferences.NextReceiptReference;
            preferences.NextReceiptReference = Increment(reference);
            preferences.Save();
            return reference;
        }

        public string TakeNextAdvanceReceiptReference()
        {
            CashReceiptSystemPreferences preferences = new CashReceiptSystemPreferences();
            string reference = preferences.NextAdvanceReceiptReference;
            preferences.NextAdvanceReceiptReference = Increment(reference);
            preferences.Save();
            return reference;
        }

        private static string TakeFromReceivables(Func<ARDefaults, string> get, Action<ARDefaults, string> set)
        {
            ARDefaults defaults = ARDefaults.Instance;
            string number = get(defaults) ?? string.Empty;
            set(defaults, Increment(number));
            defaults.Save();
            return number;
        }

        /// <summary>
        /// The reference after the given one: its last run of digits counts up, keeping its width
        /// ("10305" gives "10306", "INV-099" gives "INV-100"); one without digits gets a 1 added.
        /// </summary>
        internal static string Increment(string reference)
        {
            reference = reference ?? string.Empty;
            int end = reference.Length;
            while (end > 0 && !char.IsDigit(reference[end - 1]))
            {
                end--;
            }
            if (end == 0)
            {
                return reference + "1";
            }
            int start = end;
            while (start > 0 && char.IsDigit(reference[start - 1]))
            {
                start--;
            }
            string digits = reference.Substring(start, end - start);
            string next = (decimal.Parse(digits, CultureInfo.InvariantCulture) + 1).ToString(CultureInfo.InvariantCulture).PadLeft(digits.Length, '0');
            return reference.Substring(0, start) + next + reference.Substring(end);
        }
    }

    /// <summary>The company's settings for receipts: the next receipt references.</summary>
    public class CashReceiptSystemPreferences
    {
        private const string NEXT_RECEIPT_REFERENCE = "NextReceiptReference";
        private const string NEXT_ADVANCE_RECEIPT_REFERENCE = "NextAdvanceReceiptReference";

        private Lazy<SystemPreference> m_nextReceiptReference;
        private Lazy<SystemPreference> m_nextAdvanceReceiptReference;

        public CashReceiptSystemPreferences()
        {
            m_nextReceiptReference = new Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(NEXT_RECEIPT_REFERENCE, SystemPreferenceCategoryType.None, "1"));
            m_nextAdvanceReceiptReference = new Lazy<SystemPreference>(() => SystemPreference.LoadTextPreference(NEXT_ADVANCE_RECEIPT_REFERENCE, SystemPreferenceCategoryType.None, "1"));
        }

        public string NextReceiptReference
        {
            get { return m_nextReceiptReference.Value.Text; }
            set { m_nextReceiptReference.Value.Text = value; }
        }

        public string NextAdvanceReceiptReference
        {
            get { return m_nextAdvanceReceiptReference.Value.Text; }
            set { m_nextAdvanceReceiptReference.Value.Text = value; }
        }

        public void Save()
        {
            SystemPreference.SaveLoadedPref(m_nextReceiptReference);
            SystemPreference.SaveLoadedPref(m_nextAdvanceReceiptReference);
        }
    }
}
