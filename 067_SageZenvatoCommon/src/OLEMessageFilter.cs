/*
 * Installs a COM message filter on the current thread through CoRegisterMessageFilter, so calls a
 * busy server rejects are retried instead of failing. Call Register before the COM calls and
 * Revoke after them; Revoke passes null to remove the filter.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common
{
    public class OLEMessageFilter:IOleMessageFilter
    {
        private const int SERVERCALL_RETRYLATER = 2;
        private const int PENDINGMSG_WAITDEFPROCESS = 2;
        private const int RETRY_WAIT_TIME = 99;
        
        [DllImport("Ole32.dll")]
        private static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter,
                out IOleMessageFilter oldFilter);

        public static void Register()
        {
            OLEMessageFilter filter = new OLEMessageFilter();

            IOleMessageFilter oldFilter = null;
            CoRegisterMessageFilter(filter, out oldFilter);
        }

        public static void Revoke()
        {
            IOleMessageFilter oldFilter = null;
            CoRegisterMessageFilter(null, out oldFilter);
        }

        // Implement the IOleMessageFilter interface.
        int IOleMessageFilter.HandleInComingCall(
            int dwCallType, System.IntPtr hTaskCaller, int dwTickCount,
            System.IntPtr lpInterfaceInfo)
        {
            // Returns 0, SERVERCALL_ISHANDLED, which accepts every incoming call.
            return 0;
        }

        int IOleMessageFilter.RetryRejectedCall(System.IntPtr hTaskCallee, int dwTickCount,
            int dwRejectType)
        {
            // COM retries at once for any return from 0 to 99, so 99 means retry immediately; for
            // other reject types, -1 cancels the call.
            if (dwRejectType == SERVERCALL_RETRYLATER) 
            {
                return RETRY_WAIT_TIME;
            }

            return -1;
        }

        int IOleMessageFilter.MessagePending(System.IntPtr hTaskCallee, int dwTickCount,
            int dwPendingType)
        {
            // Lets COM's default processing handle pending messages while waiting.
            return PENDINGMSG_WAITDEFPROCESS;
        }
    }
}
