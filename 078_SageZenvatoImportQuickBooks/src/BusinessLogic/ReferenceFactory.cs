/*
 * Hands out transaction reference strings that stay unique within a group. Each group has one
 * ReferenceGeneratorState, reached through ReferenceFactory's static, lazily created properties. A
 * state records the references it has issued in upper case, so two references that differ only in
 * case count as the same. Duplicates get a numbered suffix from a counter that keeps growing
 * across all calls on that state. Blank references take numbers from a single static counter
 * shared by all states.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Common = Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public class ReferenceGeneratorState
    {
        /// <summary>
        /// Maps each issued reference, upper-cased, to its original casing; the keys are the
        /// case-insensitive set of used references.
        /// </summary>
        private Dictionary<string, string> m_hash;
        /// <summary>
        /// Shared by every reference on this state, not reset per reference, so a second clashing
        /// reference continues from the last number used rather than starting again at 1.
        /// </summary>
        private int m_suffix;
        private int m_suffixLength;

        public ReferenceGeneratorState()
        {
            Reset();
        }

        private Dictionary<string, string> Hash
        {
            get
            {
                // Reset nulls the field, so the first access after a reset creates a new, empty
                // set.
                if (m_hash == null)
                {
                    m_hash = new Dictionary<string, string>();
                }
                return m_hash;
            }
        }

        private int Suffix
        {
            get { return m_suffix; }
        }

        private int SuffixLength
        {
            get { return m_suffixLength; }
        }

        public void Reset()
        {
            m_hash = null;
            m_suffix = 0;
            m_suffixLength = 1;
        }

        public string GenerateUniqueReference()
        {
            return GenerateUniqueReference(string.Empty);
        }

        public string GenerateUniqueReference(string reference)
        {
            // The reference is trimmed, cut by StringUtilities.Head with a limit of 20, and
            // trimmed again so that text cut at a space leaves no trailing blank.
            reference = StringUtilities.Head(reference.Trim(), 20).Trim();
            if(!string.IsNullOrEmpty(reference))
            {
                string newReference = reference;
                // The lookup upper-cases the candidate: if "Inv" is already issued, "INV" clashes
                // with it and gets a suffix.
                while(Hash.ContainsKey(newReference.ToUpper()))
                {
                    IncrementSuffix();
                    // The suffix is always added to the cut base reference, not to the previous
                    // attempt, so suffixes do not pile up; the limit of 20 is passed again for the
                    // suffixed text.
                    newReference = StringUtilities.AddSuffix(reference, "-", Suffix,
                                                            20);
                }
                reference = newReference;
            }
            else
            {
                // A blank reference gets the next number from the shared static counter, so
                // numbers within one state can skip values used by other states.
                reference = ReferenceFactory.AutoReference;
                while(Hash.ContainsKey(reference))
                {
                    reference = ReferenceFactory.AutoReference;
                }
            }

            // The reference is recorded only after the loop has found a free value, so the Add
            // cannot hit a duplicate key.
            Hash.Add(reference.ToUpper(), reference);
            return reference;
        }

        public string GenerateUniqueReferenceAndLog(string reference, string fromTranType, string toTranType,
                                                    DateTime tranDate)
        {
            reference = reference.Trim();
            string newReference = GenerateUniqueReference(reference);
            // The comparison ignores case, so the warning is logged only when a suffix, an
            // automatic number or the length cut changed the text, not for a change of case alone.
            if(String.Compare(newReference, reference, true) != 0)
            {
                QuickBooksConversionLogFile.Instance.WarnFormat(
                    LogFile.LogCategory.Footer,
                    String.Format(Common.ResourceManager.Instance.GetString("Conversion.QuickBooks.TransactionImport.ChangedReference.LogInfoText"),
                        fromTranType, tranDate.ToShortDateString(), reference, toTranType, newReference));
            }
            return newReference;
        }

        private void IncrementSuffix()
        {
            // The length grows each time the pre-incremented suffix reaches a power of ten,
            // because its base-10 log is then a whole number: suffix 1 gives length 2, 10 gives 3,
            // 100 gives 4.
            if (Math.Log10(++m_suffix) % 1 == 0)
                m_suffixLength++;
        }
    }

    public class ReferenceFactory
    {
        /// <summary>
        /// Each field is created on first access through its property, and those properties never
        /// return null.
        /// </summary>
        private static ReferenceGeneratorState s_salesOrderAndEstimateGenerator;
        private static ReferenceGeneratorState s_invRecAndVendCreditGenerator;
        private static ReferenceGeneratorState s_paymentSalesInvoiceAndCreditMemoGenerator;
        private static ReferenceGeneratorState s_receiptReferenceGenerator;
        private static ReferenceGeneratorState s_purchaseInvoiceGenerator;
        private static ReferenceGeneratorState s_inventoryAdjustmentGenerator;
        private static ReferenceGeneratorState s_inventoryAssemblyGenerator;
        private static ReferenceGeneratorState s_journalGenerator;
        private static int s_autoReference;

        public static ReferenceGeneratorState SalesOrderAndEstimateGenerator
        {
            get
            {
                if (s_salesOrderAndEstimateGenerator == null)
                {
                    s_salesOrderAndEstimateGenerator = new ReferenceGeneratorState();
                }
                return s_salesOrderAndEstimateGenerator;
            }
        }

        public static ReferenceGeneratorState InvRecAndVendCreditGenerator
        {
            get
            {
                if (s_invRecAndVendCreditGenerator == null)
                {
                    s_invRecAndVendCreditGenerator = new ReferenceGeneratorState();
                }
                return s_invRecAndVendCreditGenerator;
            }
        }

        public static ReferenceGeneratorState PaymentSalesInvoiceAndCreditMemoGenerator
        {
            get
            {
                if (s_paymentSalesInvoiceAndCreditMemoGenerator == null)
                {
                    s_paymentSalesInvoiceAndCreditMemoGenerator = new ReferenceGeneratorState();
                }
                return s_paymentSalesInvoiceAndCreditMemoGenerator;
            }
        }

        public static ReferenceGeneratorState ReceiptGenerator
        {
            get
            {
                if (s_receiptReferenceGenerator == null)
                {
                    s_receiptReferenceGenerator = new ReferenceGeneratorState();
                }
                return s_receiptReferenceGenerator;
            }
        }

        public static ReferenceGeneratorState PurchaseInvoiceGenerator
        {
            get
            {
                if (s_purchaseInvoiceGenerator == null)
                {
                    s_purchaseInvoiceGenerator = new ReferenceGeneratorState();
                }
                return s_purchaseInvoiceGenerator;
            }
        }

        public static ReferenceGeneratorState InventoryAdjustmentGenerator
        {
            get
            {
                if (s_inventoryAdjustmentGenerator == null)
                {
                    s_inventoryAdjustmentGenerator = new ReferenceGeneratorState();
                }
                return s_inventoryAdjustmentGenerator;
            }
        }

        public static ReferenceGeneratorState InventoryAssemblyGenerator
        {
            get
            {
                if (s_inventoryAssemblyGenerator == null)
                {
                    s_inventoryAssemblyGenerator = new ReferenceGeneratorState();
                }
                return s_inventoryAssemblyGenerator;
            }
        }

        public static ReferenceGeneratorState JournalGenerator
        {
            get
            {
                if (s_journalGenerator == null)
                {
                    s_journalGenerator = new ReferenceGeneratorState();
                }
                return s_journalGenerator;
            }
        }

        public static string AutoReference
        {
            // The counter is incremented before it is read, so the first value after a reset is
            // "1".
            get { return (++s_autoReference).ToString(); }
        }

        public static void Reset()
        {
            SalesOrderAndEstimateGenerator.Reset();
            InvRecAndVendCreditGenerator.Reset();
            PaymentSalesInvoiceAndCreditMemoGenerator.Reset();
            PurchaseInvoiceGenerator.Reset();
            InventoryAdjustmentGenerator.Reset();
            InventoryAssemblyGenerator.Reset();
            JournalGenerator.Reset();
            // The shared automatic counter is cleared here as well, so numbering for blank
            // references starts again at "1".
            s_autoReference = 0;
        }
    }
}
