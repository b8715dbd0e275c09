using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;


namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Singleton class to assist deposit adapter in indexing and finding cash receipts to 
    /// mark as deposited when processing deposit tran lines.
    /// </summary>
    public class DepositsReceiptsLinking
    {
        // Singleton instance
        static DepositsReceiptsLinking ms_instance = null;        

        // Collection of receipt indexes keyed by a query string.
        Dictionary<string, List<CashReceipt>>[] m_receiptIndexes;

        // Index keys based on the CashReceipt
        public enum IndexIDEnum
        {            
            ByCustomerAmountMethodRef = 0,
            ByCustomerAmountMethod,
            ByCustomerAmount,
            IndexCount
        }

        /// <summary>
        /// Returns the index requested and creates it if it doesn't exist
        /// </summary>
        /// <param name="indexID">index id</param>
        /// <returns>Dictionary<string, List<CashReceipt>></returns>
        protected Dictionary<string, List<CashReceipt>> GetIndex(IndexIDEnum indexID)
        {
            // The indexes are created lazily, on first use. The singleton is not thread-safe.
            if (m_receiptIndexes == null)
            {
                m_receiptIndexes = new Dictionary<string, List<CashReceipt>>[(int)IndexIDEnum.IndexCount];
            }
            if (m_receiptIndexes[(int)indexID] == null)
            {
                m_receiptIndexes[(int)indexID] = new Dictionary<string, List<CashReceipt>>();
            }
            return m_receiptIndexes[(int)indexID];
        }

        protected static string GetIndexKey(CashReceipt receipt, IndexIDEnum indexID)
        {
            string keyForReceipts = string.Empty;

            decimal receiptAmount = receipt.MainAmount;

            switch (indexID)
            {
                case IndexIDEnum.ByCustomerAmountMethodRef:
                    // Must match the key the deposit adapter builds, field for field, including
                    // the N2 amount format and the upper-cased payment method. A null
                    // PaymentMethod would throw here.
                    keyForReceipts = string.Format("{0}-{1}-{2}-{3}", 
                        receipt.LedgerKey.RecordNumber, receiptAmount.ToString("N2"), 
                        receipt.PaymentMethod.ToUpper(), receipt.Reference);
                    break;
                case IndexIDEnum.ByCustomerAmountMethod:
                    keyForReceipts = string.Format("{0}-{1}-{2}", 
                        receipt.LedgerKey.RecordNumber, receiptAmount.ToString("N2"), 
                        receipt.PaymentMethod.ToUpper());
                    break;
                case IndexIDEnum.ByCustomerAmount:
                    keyForReceipts = string.Format("{0}-{1}", 
                        receipt.LedgerKey.RecordNumber, receiptAmount.ToString("N2")); 
                    break;
            }
            return keyForReceipts;
        }

        /// <summary>
        /// Adds a receipt to our index according to the indexID and key string provided
        /// </summary>
        /// <param name="receipt">The receipt object to index</param>
        /// <param name="key">The key string used to map into the dictionary</param>
        /// <param name="indexID">The index of the dictionary to use</param>
        public void AddReceiptToIndex(CashReceipt receipt, string key, IndexIDEnum indexID)
        {           
            List<CashReceipt> receipts;
            Dictionary<string, List<CashReceipt>> index = GetIndex(indexID);

            if (!index.ContainsKey(key))
            {
                receipts = new List<CashReceipt>(1);
                index[key] = receipts;
            }
            else
            {
                receipts = index[key];
            }

            // A receipt added twice under one key is stored once. Contains compares by reference
            // unless CashReceipt overrides Equals.
            if (!receipts.Contains(receipt))
            {
                receipts.Add(receipt);
            }
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static DepositsReceiptsLinking Instance
        {
            get
            {               
                if (ms_instance == null)
                {
                    // Indexes live as long as the process, so receipts from an earlier import stay
                    // linkable.
                    ms_instance = new DepositsReceiptsLinking();
                }
                return ms_instance;
            }
        }

        public void AddReceipt(CashReceipt receipt)
        {
            // Each receipt goes into all three indexes, so one receipt can be found through any of
            // them.
            for (IndexIDEnum indexID = IndexIDEnum.ByCustomerAmountMethodRef; indexID < IndexIDEnum.IndexCount; ++indexID)
            {
                string key = GetIndexKey(receipt, indexID);
                AddReceiptToIndex(receipt, key, indexID);
            }
        }

        public List<CashReceipt> FindReceipts(string keyForReceipts, IndexIDEnum indexID)
        {
            List<CashReceipt> receipts = null;
            Dictionary < string, List<CashReceipt>> index = GetIndex(indexID);
            if (index.ContainsKey(keyForReceipts))
            {
                receipts = index[keyForReceipts];
            }
            // Returns null, not an empty list, for an unknown key.
            return receipts;
        }

    }

}
