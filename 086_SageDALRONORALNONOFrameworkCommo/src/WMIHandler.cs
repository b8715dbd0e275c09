using System;
using System.Diagnostics;
using System.Management;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
	#region WMIHandler Class
	public static class WMIHandler
	{
        #region Public Static Methods
        /// <summary>
        /// Method read parent process id from WMI
        /// </summary>
        /// <param name="pid">Child process Id</param>
        /// <returns>Parent process object</returns>
        public static Process GetParentProcess(int pid)
        {
            Process parentProcess = null;

            try
            {
                // Create search string
                string strSearch = string.Format("SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {0}", pid);

                // search the WMI 
                using (ManagementObjectSearcher mgtSearcher = new ManagementObjectSearcher("root\\CIMV2", strSearch))
                {
                    // See if we have any result
                    using (ManagementObjectCollection.ManagementObjectEnumerator mgtEnumerator = mgtSearcher.Get().GetEnumerator())
                    {
                        // A pid that matches no process gives an empty result and leaves the
                        // parent null.
                        if (mgtEnumerator.MoveNext())
                        {
                            // Get the parent process ID
                            ManagementBaseObject mgtObject = mgtEnumerator.Current;
                            if (mgtObject != null)
                            {
                                // Build the process object
                                parentProcess = Process.GetProcessById(Convert.ToInt32(mgtObject["ParentProcessId"]));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // We do not expect any error
            }

            return parentProcess;
        }

        /// <summary>
        /// Method read executable path information using WMI
        /// </summary>
        /// <param name="pid">Child process Id</param>
        /// <returns>Pointer to executable image</returns>
        public static string GetProcessExecutablePath(int pid)
        {
            // Executable path
            string strExecutable = null;

            try
            {
                // Create search string
                string strSearch = string.Format("SELECT ExecutablePath FROM Win32_Process WHERE ProcessId = {0}", pid);

                // search the WMI 
                using (ManagementObjectSearcher mgtSearcher = new ManagementObjectSearcher("root\\CIMV2", strSearch))
                {
                    // See if we have any result
                    using (ManagementObjectCollection.ManagementObjectEnumerator mgtEnumerator = mgtSearcher.Get().GetEnumerator())
                    {
                        if (mgtEnumerator.MoveNext())
                        {
                            // Get the process information
                            ManagementBaseObject mgtObject = mgtEnumerator.Current;
                            if (mgtObject != null)
                            {
                                // Read the executable path
                                strExecutable = Convert.ToString(mgtObject["ExecutablePath"]);
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                // We do not expect any error
            }

            return strExecutable;
        }
        #endregion
    }
	#endregion	
}
