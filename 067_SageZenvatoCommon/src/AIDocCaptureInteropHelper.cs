/*
 * Forwards vendor synchronization and single-user-access start and end calls to public static
 * methods of a controller type, found by reflection in a separately loaded AI document capture
 * assembly. The assembly is loaded on the first use of AssemblyInstance and cached in a static
 * field. The controller type and the target method are looked up by name on every call. Each
 * wrapper turns any failure into an error logged through LogInteropException and a fallback
 * result: false, null, or nothing for the void call.
 */
using System;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common
{
    public static class AIDocCaptureInteropHelper
    {
        private const string AIDOC_CAPTURE_CONTROLLER_TYPE_NAME =
            "Sage.Zenvato.AIDocCapture.AIDocCaptureController";

        /// <summary>
        /// Null until AssemblyInstance first runs; every wrapper reaches the assembly through that
        /// property, never through this field directly.
        /// </summary>
        private static Assembly ms_assembly;

        public static Assembly AssemblyInstance
        {
            get
            {
                if (null == ms_assembly)
                {
                    ms_assembly = AssemblyHelper.LoadAssembly("Sage.Zenvato.AIDocCapture");
                }

                return ms_assembly;
            }
        }

        public static bool SyncVendorToAIDC(object vendorObj, int syncAction, bool showError)
        {
            try
            {
                // If the type or method is not found, GetType or GetMethod yields null and the
                // chained call throws NullReferenceException. Exceptions thrown inside the target
                // arrive wrapped in TargetInvocationException. Both land in the catch below.
                return (bool)AssemblyInstance.GetType(AIDOC_CAPTURE_CONTROLLER_TYPE_NAME)
                    .GetMethod("SyncVendorToAIDC", BindingFlags.Public | BindingFlags.Static)
                    .Invoke(null, new object[] { vendorObj, syncAction, showError });
            }
            catch (Exception ex)
            {
                LogInteropException("Vendor sync to AIDC", "SyncVendorToAIDC", ex);
                // Callers cannot tell this false apart from the controller itself returning false.
                return false;
            }
        }

        public static bool SyncVendorToAIDCSilent(object vendorObj, int syncAction)
        {
            try
            {
                return (bool)AssemblyInstance.GetType(AIDOC_CAPTURE_CONTROLLER_TYPE_NAME)
                    .GetMethod("SyncVendorToAIDCSilent", BindingFlags.Public | BindingFlags.Static)
                    .Invoke(null, new object[] { vendorObj, syncAction});
            }
            catch (Exception ex)
            {
                LogInteropException("Silent vendor sync to AIDC", "SyncVendorToAIDCSilent", ex);
                return false;
            }
        }

        public static SingleUserAccess StartSUAExternal(bool closeAllWindows, bool showMessage)
        {
            try
            {
                // A null result means either the call failed here or the controller returned null.
                return (SingleUserAccess)AssemblyInstance.GetType(AIDOC_CAPTURE_CONTROLLER_TYPE_NAME)
                    .GetMethod("StartSUAExternal", BindingFlags.Public | BindingFlags.Static)
                    .Invoke(null, new object[] { closeAllWindows, showMessage });
            }
            catch (Exception ex)
            {
                LogInteropException("Starting SUA", "StartSUAExternal", ex);
                return null;
            }
        }

        public static void EndSUAExternal(SingleUserAccess sua)
        {
            try
            {
                AssemblyInstance.GetType(AIDOC_CAPTURE_CONTROLLER_TYPE_NAME)
                .GetMethod("EndSUAExternal", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { sua });
            }
            catch (Exception ex)
            {
                LogInteropException("Ending SUA", "EndSUAExternal", ex);
            }
        }

        private static void LogInteropException(string operationName, string targetMethodName, Exception ex)
        {
            // Unwraps reflection's TargetInvocationException so the log shows the target method's
            // own exception; lookup failures are logged unchanged.
            Exception exToLog =
                (ex is TargetInvocationException tie && tie.InnerException != null) ? tie.InnerException : ex;

            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.AIDocCapture,
                "AIDC Interop error during '{0}'. Target method: {1}. Exception details:\n{2}",
                operationName,
                targetMethodName,
                exToLog.ToString());
        }
    }
}
