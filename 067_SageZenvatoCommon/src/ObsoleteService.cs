/*
 * Exposes two native checks from basics.dll that take an ANSI service name and return a one-byte
 * bool. An overload runs the obsolete check with its second flag set to true.
 */
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common
{
    public class ObsoleteService
    {
        [DllImport("basics.dll", EntryPoint = "?IsFeatureObsolete@@YG_NPBD_N@Z", ExactSpelling = true, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsFeatureObsolete(string Service,
            [MarshalAs(UnmanagedType.I1)]bool bUseAdditionalObsolescenceDays);

        [DllImport("basics.dll", EntryPoint = "?IsFeatureRetired@@YG_NPBD@Z", ExactSpelling = true, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsFeatureRetired(string Service);

        public static bool IsFeatureObsolete(string service)
        {
            // The second bool argument selects the native extern, so this overload always passes
            // true.
            return IsFeatureObsolete(service, true);
        }
    }
}
