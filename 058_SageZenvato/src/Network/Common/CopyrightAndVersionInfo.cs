/*
 * Holds assembly metadata as const strings. C# copies const values into each assembly that reads
 * them, so those assemblies must be rebuilt to see a change.
 */
namespace Sage.Zenvato.Network.Common
{
    public static class CopyrightAndVersionInfo
    {
        public const string AssemblyConfiguration = "Release";
        public const string AssemblyProduct = "Sage 50 Accounting";
        public const string AssemblyCompany = "Sage Software, Inc.";
        public const string AssemblyCopyright = "Copyright (c) 2026 Sage Software, Inc.  All rights reserved.";
        public const string AssemblyTrademark = "";
        public const string AssemblyVersion = "2026.2.00.0234";
        public const string AssemblyFileVersion = "2026.2.00.0234";
    }
}
