/*
 * Static facade that routes data collection calls to three reflection helpers: one for usage meter
 * counts, one for payroll transactions and one for transaction summaries. Each method passes its
 * arguments unchanged to the matching helper. That helper then looks up and invokes a method on a
 * collector type loaded at run time. Each kind offers a start-session call, with or without
 * product and company details, add calls and an end-session call. The facade keeps no session
 * state and checks no call order, so calls reach the collector as they arrive.
 */
using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common
{
    public class CollectDataInteropHelper
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every caller for the life of
        /// the process. Construction only stores the collector type and property names. The
        /// collector assembly is loaded on the first forwarded call, so a load or lookup failure
        /// surfaces there, not here.
        /// </summary>
        private static CollectPayrollTransactionDataInteropHelper s_PayrollReflector = new CollectPayrollTransactionDataInteropHelper();
        private static CollectSanMeterDataInteropHelper s_SanReflector = new CollectSanMeterDataInteropHelper();
        private static CollectTransactionSummaryDataInteropHelper s_TransSumReflector = new CollectTransactionSummaryDataInteropHelper();

        /// <summary>
        /// Collect SAN functions
        /// </summary>
        public static void StartSanCollectDataSession()
        {
            // Parameterless form; the helper selects the collector's StartCollectDataSession that
            // takes no arguments.
            s_SanReflector.StartCollectDataSession();
        }

        /// <summary>
        /// The 22 arguments are packed into an object array in exactly this order and matched
        /// against a fixed list of parameter types. Adding, removing or reordering a parameter here
        /// needs the same change in the helper's argument array and type list.
        /// </summary>
        public static void StartSanCollectDataSession(string serialNumber, string customerID, bool isProductActivated,
                                                      string marketingProductNumber, int productType, int seatCount, int minorRelease,
                                                      bool isEducational, bool isBetaUser, int salesChannel,
                                                      bool isTrial, Guid companyGuid, bool isSampleCompany, string companyName, string companyFEIN,
                                                      string companyStreet1, string companyStreet2, string companyCity, string companyProvState, 
                                                      string companyCountry, string companyPostalZip, string sageIDToken)
        {
            s_SanReflector.StartCollectDataSession(serialNumber, customerID, isProductActivated, marketingProductNumber, productType,
                seatCount, minorRelease, isEducational, isBetaUser, salesChannel,
                isTrial, companyGuid, isSampleCompany, companyName, companyFEIN,
                companyStreet1, companyStreet2, companyCity, companyProvState,
                companyCountry, companyPostalZip, sageIDToken);
        }

        public static void EndSanCollectDataSession()
        {
            s_SanReflector.EndCollectDataSession();
        }

        /// <summary>
        /// Converts the journal type and module letter to a meter category first. Combinations
        /// without a category, such as a general journal entry, are dropped and the collector is
        /// never called.
        /// </summary>
        public static void AddUsageMeterCount(JournalExType journalType,
                                              char module)
        {
            s_SanReflector.AddUsageMeterCount(journalType, module);
        }

       /// <summary>
       /// Sends the given category straight through as its integer value, with no mapping step.
       /// </summary>
       public static void AddUsageMeterCount(CollectSanMeterDataInteropHelper.MeterJournalType journalType)
       {
           s_SanReflector.AddUsageMeterCount(journalType);
       }

       /// <summary>
        /// Collect Payroll functions
        /// </summary>
        public static void StartPayrollCollectDataSession()
        {
            s_PayrollReflector.StartCollectDataSession();
        }

        public static void StartPayrollCollectDataSession(string serialNumber, string customerID, bool isProductActivated,
                                                      string marketingProductNumber, int productType, int seatCount, int minorRelease,
                                                      bool isEducational, bool isBetaUser, int salesChannel,
                                                      bool isTrial, Guid companyGuid, bool isSampleCompany, string companyName, string companyFEIN,
                                                      string companyStreet1, string companyStreet2, string companyCity, string companyProvState,
                                                      string companyCountry, string companyPostalZip, string sageIDToken)
        {
            s_PayrollReflector.StartCollectDataSession(serialNumber, customerID, isProductActivated, marketingProductNumber, productType,
                seatCount, minorRelease, isEducational, isBetaUser, salesChannel,
                isTrial, companyGuid, isSampleCompany, companyName, companyFEIN,
                companyStreet1, companyStreet2, companyCity, companyProvState,
                companyCountry, companyPostalZip, sageIDToken);
        }

        public static void EndPayrollCollectDataSession()
        {
            s_PayrollReflector.EndCollectDataSession();
        }

        /// <summary>
        /// Full payroll record form; a null payDate is boxed as null in the argument array, so it
        /// reaches the collector as null.
        /// </summary>
        public static void CollectPayrollTransactionData(int employeeRecNum, string empID, string empName, string reference, DateTime? payDate,
                                             decimal grossPay, decimal netPay, bool manualCalc, int status, Guid checkGuid,
                                             uint voidedCheckPostOrder, int revisionNum, bool directDeposit, bool recovered,
                                             bool isVoider, bool needsToken)
        {
            s_PayrollReflector.AddTransacData(employeeRecNum, empID, empName, reference, payDate, grossPay, netPay, manualCalc, status, 
                                              checkGuid, voidedCheckPostOrder, revisionNum, directDeposit, recovered, isVoider, needsToken);
        }

        /// <summary>
        /// Short form carrying only a post order, status and two flags; it binds to the collector's
        /// four-argument AddTransacData, not the 16-argument one.
        /// </summary>
        public static void CollectPayrollTransactionData(int PostOrder, int status, bool recovered,  bool needsToken)
        {
            s_PayrollReflector.AddTransacData(PostOrder, status, recovered, needsToken);
        }

        /// <summary>
        /// Collect Transaction Summary functions
        /// </summary>
        public static void StartTransactionSummaryCollectDataSession()
        {
            s_TransSumReflector.StartCollectDataSession();
        }

        public static void StartTransactionSummaryCollectDataSession(string serialNumber, string customerID, bool isProductActivated,
                                                      string marketingProductNumber, int productType, int seatCount, int minorRelease,
                                                      bool isEducational, bool isBetaUser, int salesChannel,
                                                      bool isTrial, Guid companyGuid, bool isSampleCompany, string companyName, string companyFEIN,
                                                      string companyStreet1, string companyStreet2, string companyCity, string companyProvState,
                                                      string companyCountry, string companyPostalZip, string sageIDToken)
        {
            s_TransSumReflector.StartCollectDataSession(serialNumber, customerID, isProductActivated, marketingProductNumber, productType,
                seatCount, minorRelease, isEducational, isBetaUser, salesChannel,
                isTrial, companyGuid, isSampleCompany, companyName, companyFEIN,
                companyStreet1, companyStreet2, companyCity, companyProvState,
                companyCountry, companyPostalZip, sageIDToken);
        }

        public static void EndTransactionSummaryCollectDataSession()
        {
            s_TransSumReflector.EndCollectDataSession();
        }

        /// <summary>
        /// Forwards one summary record to the transaction summary collector: the month and year as
        /// separate integers, a type label, the summed amount and the count.
        /// </summary>
        public static void CollectTransactionSummaryData(int transactionMonth, int transactionYear, string transactionType, decimal transactionTotalAmount, int transactionTotalCount)
        {
            s_TransSumReflector.AddTransacData(transactionMonth, transactionYear, transactionType, transactionTotalAmount, transactionTotalCount);
        }
    }
}
