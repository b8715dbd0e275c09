/*
 * Answers object-safety queries with fixed values for any interface id. The getter reports the
 * untrusted-caller and untrusted-data flags as both supported and enabled (0x1 | 0x2 = 0x3), and
 * the setter ignores its arguments. Both return S_OK.
 */
using System;

namespace Sage.Zenvato.InternetProducts
{
    internal static class ObjectSafetyHelper
    {
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        private const int S_OK = 0;

        public static int GetInterfaceSafetyOptions(
            ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        public static int SetInterfaceSafetyOptions(
            ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            // The mask and enabled options are not stored, so later getter calls still return 0x3
            // for both outputs.
            return S_OK;
        }
    }
}
