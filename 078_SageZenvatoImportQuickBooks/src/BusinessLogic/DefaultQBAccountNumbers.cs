/*
 * Keeps one process-wide set of default QuickBooks account numbers in a lazily created singleton.
 * Its seven integer properties are plain read/write slots with no validation.
 * DefaultsAdapter.UpdateDefaults later reads the expense and income numbers as keys into the
 * chart-of-accounts lookup.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Singleton class to access the default accounts in Quickbooks
    /// </summary>
    public sealed class DefaultQBAccountNumbers
    {
        /// <summary>
        /// No constructor code sets these fields, so each reads as 0 until a caller assigns it.
        /// </summary>
        private int m_incomeAccountNumber;
        private int m_expenseAccountNumber;
        private int m_retainedEarningsAccountNumber;
        private int m_receivablesAccountNumber;
        private int m_payablesAccountNumber;
        private int m_inventoryAssetAccountNumber;
        private int m_costOfGoodsSoldAccountNumber;

        private DefaultQBAccountNumbers()
        {
        }

        private static object synchRoot = new object();
        /// <summary>
        /// The volatile field lets threads that test for null outside the lock see the fully
        /// constructed instance once it is published.
        /// </summary>
        private static volatile DefaultQBAccountNumbers s_singlentonInstance;

        /// <summary>
        /// Synchronized access to the singleton instance
        /// </summary>
        public static DefaultQBAccountNumbers Instance
        {
            get
            {
                if (s_singlentonInstance == null)
                {
                    lock (synchRoot)
                    {
                        // The second null test, inside the lock, stops two threads that both saw
                        // null from each creating an instance. The lock guards only creation;
                        // property reads and writes take no lock.
                        if (s_singlentonInstance == null)
                        {
                            s_singlentonInstance = new DefaultQBAccountNumbers();
                        }
                    }
                }

                return s_singlentonInstance;
            }
        }

        public int IncomeAccountNumber
        {
            get { return m_incomeAccountNumber; }
            set { m_incomeAccountNumber = value; }
        }

        public int ExpenseAccountNumber
        {
            get { return m_expenseAccountNumber; }
            set { m_expenseAccountNumber = value; }
        }

        public int RetainedEarningsAccountNumber
        {
            get { return m_retainedEarningsAccountNumber; }
            set { m_retainedEarningsAccountNumber = value; }
        }

        public int ReceivablesAccountNumber
        {
            get { return m_receivablesAccountNumber; }
            set { m_receivablesAccountNumber = value; }
        }

        public int PayablesAccountNumber
        {
            get { return m_payablesAccountNumber; }
            set { m_payablesAccountNumber = value; }
        }

        public int InventoryAssetAccountNumber
        {
            get { return m_inventoryAssetAccountNumber; }
            set { m_inventoryAssetAccountNumber = value; }
        }

        public int CostOfGoodsSoldAccountNumber
        {
            get { return m_costOfGoodsSoldAccountNumber; }
            set { m_costOfGoodsSoldAccountNumber = value; }
        }
    }
}
