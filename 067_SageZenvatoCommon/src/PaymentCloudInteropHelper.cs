/*
 * Loads the banking assembly once, caching it in a static field, and calls the payment cloud
 * manager's static parameterless InitializeCompany by reflection. Any failure, including a missing
 * type or method, is logged to the PaymentCloud category and not rethrown.
 */
using System;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.Common
{
    public static class PaymentCloudInteropHelper
    {
        private static Assembly ms_assembly = null;

        public static Assembly AssemblyInstance
        {
            get
            {
                if (null == ms_assembly)
                {
                    ms_assembly = AssemblyHelper.LoadAssembly("Sage.Zenvato.Banking");
                }

                return ms_assembly;
            }
        }

        public static void InitializeCompany()
        {
            try
            {
                Type payMngType = AssemblyInstance.GetType("Sage.Zenvato.CloudServices.PaymentCloud.PaymentCloudManager");
                // The empty type array selects the overload that takes no parameters.
                MethodInfo mi = payMngType.GetMethod("InitializeCompany", new Type[] { });
                // The target argument is ignored for a static method, and the return value is
                // discarded.
                object obj = mi.Invoke(payMngType, null);
            }
            catch (System.Exception e)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.PaymentCloud, "PAYMENTCLOUD - InteropHelper Unexpected Error:\n " + e.ToString());
            }   
        }
    }
}
