/*
 * Binds the shared reflection helper to the payroll collector type and its static instance
 * property. It adds two AddTransacData forwarders, a full 16-value record and a short four-value
 * form. Each form resolves its own overload by exact parameter types and caches the MethodInfo
 * after first use.
 */
using System;
using System.Reflection;

namespace Sage.Zenvato.Common
{
    public class CollectPayrollTransactionDataInteropHelper : CollectDataManagerInteropHelper
    {
        /// <summary>
        /// The type name and property name are used verbatim in the reflection lookups.
        /// </summary>
        public CollectPayrollTransactionDataInteropHelper() :
            base("Sage.Zenvato.CollectData.CollectPayrollTransactionDataManager", "CollectPayrollTransactionDataManagerInstance")
        {
        }

        public void AddTransacData(int employeeRecNum, string empID, string empName, string reference, DateTime? payDate,
                                             decimal grossPay, decimal netPay, bool manualCalc, int status, Guid checkGuid,
                                             uint voidedCheckPostOrder, int revisionNum, bool directDeposit, bool recovered,
                                             bool isVoider, bool needsToken)
        {
            // Values are packed in signature order, and the array must line up with the 16 types
            // listed in AddTransacData_16ParamMethod.
            AddTransacData_16ParamMethod.Invoke(CollectDataManagerInstance, new object[] { employeeRecNum, empID, empName, reference,
                payDate, grossPay, netPay, manualCalc, status, checkGuid, voidedCheckPostOrder, revisionNum,
                directDeposit, recovered, isVoider, needsToken });
        }

        public void AddTransacData(int PostOrder, int status, bool recovered, bool needsToken)
        {
            AddTransacData_4ParamMethod.Invoke(CollectDataManagerInstance, new object[] { PostOrder, status, recovered,needsToken });

        }

        protected MethodInfo AddTransacData_4ParamMethod
        {
            get
            {
                if (m_addTransacData_4ParamMethod == null)
                {
                    // The type list selects one AddTransacData by signature; int, int, bool, bool
                    // picks the short form.
                    m_addTransacData_4ParamMethod = CollectorType.GetMethod("AddTransacData", new Type[] { typeof(int), typeof(int),
                                                                                                           typeof(bool), typeof(bool)});
                }

                return m_addTransacData_4ParamMethod;
            }
        }

        protected MethodInfo AddTransacData_16ParamMethod
        {
            get
            {
                if (m_addTransacData_16ParamMethod == null)
                {
                    // DateTime? and UInt32 carry payDate and voidedCheckPostOrder. If no overload
                    // matches these types, the field stays null and the next call throws.
                    m_addTransacData_16ParamMethod = CollectorType.GetMethod("AddTransacData", new Type[] { typeof(int), typeof(string), typeof(string), typeof(string), typeof(DateTime?),
                                                                                                            typeof(decimal), typeof(decimal), typeof(bool), typeof(int),typeof(Guid), typeof(UInt32),typeof(int),typeof(bool),typeof(bool),
                                                                                                            typeof(bool), typeof(bool) });
                }

                return m_addTransacData_16ParamMethod;
            }
        }

        private MethodInfo m_addTransacData_4ParamMethod;
        private MethodInfo m_addTransacData_16ParamMethod;
    }
}
