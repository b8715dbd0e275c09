/*
 * Declares the native entry points of FWDetect.dll through P/Invoke with the cdecl calling
 * convention. Managed code can count the detected firewalls and antivirus products, then read the
 * vendor, product and version text for each one by index into StringBuilder buffers that the
 * caller supplies.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace FWDetect
{
    internal class FWDetectAPI
    {
        /// <summary>
        /// The bool results use default marshaling, a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("FWDetect.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Initialize(uint nMaxOutputStringBufferSize);

        [DllImport("FWDetect.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ShutDown();

        [DllImport("FWDetect.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint DetectFirewalls();

        /// [out] strVendor StringBuilder – Receives the Vendor Name
        /// [out] strProduct StringBuilder – Receives the Product Name
        /// [out] strVersion StringBuilder – Receives the Product Version

        [DllImport("FWDetect.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetFirewallDetails(uint nIndex,
        StringBuilder strVendor, StringBuilder strProduct, StringBuilder strVersion);

        [DllImport("FWDetect.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint DetectAntiViruses();

        /// <summary>
        /// Has the same shape as GetFirewallDetails, but for antivirus entries.
        /// </summary>
        [DllImport("FWDetect.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetAntiVirusDetails(uint nIndex,
          StringBuilder strVendor, StringBuilder strProduct, StringBuilder strVersion);
    }
}
