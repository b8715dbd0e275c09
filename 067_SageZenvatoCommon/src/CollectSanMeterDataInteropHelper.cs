/*
 * Counts usage events through the collector's AddUsageMeterCount(int), reached by reflection
 * through the shared helper. Callers pass either a meter category directly, or a journal type and
 * module letter. A private switch converts that pair to a category, or to -1 when nothing should
 * be counted, and only non-negative results reach the collector.
 */
using System;
using System.Reflection;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common
{
    public class CollectSanMeterDataInteropHelper : CollectDataManagerInteropHelper
    {
        /// <summary>
        /// Members are sent as their implicit integer values, General 0 through OpenDatabase 10, so
        /// inserting or reordering members changes the numbers the collector receives.
        /// </summary>
        public enum MeterJournalType
        {
            General,
            BankRec,
            CreditMemos,
            Purchase,
            Payments,
            Sales,
            Receipt,
            Payroll,
            Assemblies,
            InventAdj,
            OpenDatabase
        }

        public CollectSanMeterDataInteropHelper() :
            base ("Sage.Zenvato.CollectData.CollectSanMeterDataManager", "CollectSanMeterDataManagerInstance")
        {
        }

        public void AddUsageMeterCount(CollectSanMeterDataInteropHelper.MeterJournalType journalType)
        {
            AddSanUsageMeterCountMethod.Invoke(CollectDataManagerInstance, new object[] { (int)journalType });
        }

        /// <summary>
        /// Example: Withdrawal with module 'B' maps to BankRec and sends 1, while GeneralJE maps to
        /// -1 and nothing is sent.
        /// </summary>
        public void AddUsageMeterCount(JournalExType journalType, char module)
        {
            int tempValue = JournalExTypeToMeterJournalType(journalType, module);

            if(tempValue > -1)
            {
                AddUsageMeterCount((MeterJournalType)tempValue);
            }
        }

        protected MethodInfo AddSanUsageMeterCountMethod
        {
            get
            {
                if(m_addSanUsageMeterCountMethod == null)
                {
                    m_addSanUsageMeterCountMethod = CollectorType.GetMethod("AddUsageMeterCount", new Type[] { typeof(int) });
                }

                return m_addSanUsageMeterCountMethod;
            }
        }

        /// <summary>
        /// Returns -1 for GeneralJE and for any journal type without a case. Sales and purchase
        /// credit memos share CreditMemos, invoices share Sales, and purchase and sales payments
        /// share Payments. OpenDatabase is never produced here and can only be sent through the
        /// enum form.
        /// </summary>
        private static int JournalExTypeToMeterJournalType(JournalExType journalType, char module)
        {
            int retVal = -1;

            switch(journalType)
            {
                case JournalExType.Deposit:
                case JournalExType.Withdrawal:
                    // The module is consulted only for deposits and withdrawals. The comparison is
                    // case-sensitive, so 'b' falls to General.
                    if(module == 'B')
                    {
                        retVal = (int)MeterJournalType.BankRec;
                    }
                    else
                    {
                        retVal = (int)MeterJournalType.General;
                    }
                    break;

                case JournalExType.Receipt:
                    retVal = (int)MeterJournalType.Receipt;
                    break;

                case JournalExType.Invoice:
                case JournalExType.Sales:
                    retVal = (int)MeterJournalType.Sales;
                    break;

                case JournalExType.CreditMemo:
                    retVal = (int)MeterJournalType.CreditMemos;
                    break;

                case JournalExType.Purchase:
                    retVal = (int)MeterJournalType.Purchase;
                    break;

                case JournalExType.PurchaseCreditMemo:
                    retVal = (int)MeterJournalType.CreditMemos;
                    break;

                case JournalExType.Payroll:
                case JournalExType.PayrollJournalEntry:
                    retVal = (int)MeterJournalType.Payroll;
                    break;

                case JournalExType.InventoryAdjustmentJournalEntry:
                    retVal = (int)MeterJournalType.InventAdj;
                    break;

                case JournalExType.AssemblyJournalEntry:
                case JournalExType.AssemblyAdjustmentJournalEntry:
                    retVal = (int)MeterJournalType.Assemblies;
                    break;

                case JournalExType.PurchasePayment:
                case JournalExType.SalesPayment:
                    retVal = (int)MeterJournalType.Payments;
                    break;

                case JournalExType.GeneralJE:
                    break;
            }

            return retVal;
        }

        private MethodInfo m_addSanUsageMeterCountMethod;
    }

}
