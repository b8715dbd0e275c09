using System;
using System.Globalization;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Hands out the next reference numbers of new transactions. The numbers are kept in the
    /// receivables defaults (quotes, sales orders, invoices, credit memos) and, for receipts, in
    /// the company's cash account; taking a number stores the one after it.
    /// </summary>
    public class ReferenceNumberService
    {
        public string TakeNextQuoteNumber()
        {
            ARDefaults defaults = ARDefaults.Instance;
            string taken = defaults.NextQuote;
            defaults.NextQuote = Increment(taken);
            defaults.Save();
            return taken;
        }

        public string TakeNextSalesOrderNumber()
        {
            ARDefaults defaults = ARDefaults.Instance;
            string taken = defaults.NextSO;
            defaults.NextSO = Increment(taken);
            defaults.Save();
            return taken;
        }

        public string TakeNextSalesInvoiceNumber()
        {
            ARDefaults defaults = ARDefaults.Instance;
            string taken = defaults.NextInvoice;
            defaults.NextInvoice = Increment(taken);
            defaults.Save();
            return taken;
        }

        public string TakeNextCustomerCreditMemoNumber()
        {
            ARDefaults defaults = ARDefaults.Instance;
            string taken = defaults.NextCCM;
            defaults.NextCCM = Increment(taken);
            defaults.Save();
            return taken;
        }

        /// <summary>The receipt number of the company's cash account.</summary>
        public string TakeNextReceiptReference()
        {
            Account cash = new Account(new KeyInfo<int>(CashAccountRecordNumber()));
            string taken = cash.ReceiptNumber;
            cash.ReceiptNumber = Increment(taken);
            cash.Save();
            return taken;
        }

        /// <summary>Advance (prepayment) receipts are numbered in the same series as receipts.</summary>
        public string TakeNextAdvanceReceiptReference()
        {
            return TakeNextReceiptReference();
        }

        /// <summary>The record number of the company's cash account (the general ledger settings).</summary>
        private static int CashAccountRecordNumber()
        {
            GLPeriodsDLO dlo = GLPeriodsDLO.Instance;
            using (DbOperationContext operation = dlo.GetDbOperationContext(true))
            using (IDbCommand command = operation.CreateCommand())
            {
                command.CommandText = string.Format("SELECT {0} FROM {1}", dlo.ColumnNameFromProperty("CashAccount"), dlo.TableName);
                object value = command.ExecuteScalar();
                return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// The number after the given one: its trailing digits counted up by one, keeping the
        /// prefix and the width (INV-0099 gives INV-0100, 9 gives 10); a reference without trailing
        /// digits gets a 1 appended.
        /// </summary>
        public static string Increment(string reference)
        {
            reference = reference ?? string.Empty;
            int digitsStart = reference.Length;
            while (digitsStart > 0 && char.IsDigit(reference[digitsStart - 1]))
            {
                digitsStart--;
            }
            if (digitsStart == reference.Length)
            {
                return reference + "1";
            }
            string digits = reference.Substring(digitsStart);
            decimal next = decimal.Parse(digits, CultureInfo.InvariantCulture) + 1;
            return reference.Substring(0, digitsStart) + next.ToString(CultureInfo.InvariantCulture).PadLeft(digits.Length, '0');
        }
    }
}
