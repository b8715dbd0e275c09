/*
 * Binds the shared reflection helper to the transaction summary collector and forwards one summary
 * record through a cached AddTransacData lookup.
 */
using System;
using System.Reflection;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common
{
    public class CollectTransactionSummaryDataInteropHelper : CollectDataManagerInteropHelper
    {
        /// <summary>
        /// Both names are used verbatim in the lookups, so each must match the collector exactly.
        /// </summary>
        public CollectTransactionSummaryDataInteropHelper() :
            base("Sage.Zenvato.CollectData.TransactionSummaryInstDataManager", "TransactionSummaryDataManagerInstance")
        {
        }

        public void AddTransacData(int transactionMonth, int transactionYear, string transactionType, decimal transactionTotalAmount, int transactionTotalCount)
        {
            // Array order must match the five types in AddTransacDataMethod: int, int, string,
            // decimal, int.
            AddTransacDataMethod.Invoke(CollectDataManagerInstance, new object[] { transactionMonth, transactionYear, transactionType, transactionTotalAmount, transactionTotalCount });
        }

        protected MethodInfo AddTransacDataMethod
        {
            get
            {
                if (m_addTransacDataMethod == null)
                {
                    m_addTransacDataMethod = CollectorType.GetMethod("AddTransacData", new Type[] { typeof(int), typeof(int), typeof(string), typeof(decimal), typeof(int) });
                }

                return m_addTransacDataMethod;
            }
        }

        private MethodInfo m_addTransacDataMethod;
    }
}
