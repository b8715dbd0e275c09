/*
 * Exposes a native Basics.dll export, bound by its decorated entry name, that returns a bool.
 */
namespace Sage.Zenvato.Common
{
    using System.Runtime.InteropServices;

    public class CompanyHelper
    {
        [DllImport( "Basics.dll", EntryPoint = "?IsSampleCompany@@YG_NXZ", ExactSpelling = true )]
        [return: MarshalAs( UnmanagedType.I1 )]
        public static extern bool IsSampleCompany();
    }
}
