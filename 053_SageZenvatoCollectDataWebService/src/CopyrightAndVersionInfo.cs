/*
 * String constants named after assembly-level attributes, gathered in one internal static class so
 * that a single edit changes them.
 */
namespace Sage.Zenvato.CollectData.WebService.Data
{
    /// <summary>
    /// Copyright and version information
    /// </summary>
    internal static class CopyrightAndVersionInfo
    {
        /// <summary>
        /// See AssemblyConfigurationAttribute for valid values
        /// </summary>
        /// <seealso cref="System.Reflection.AssemblyConfigurationAttribute"/>
        public const string AssemblyConfiguration = "Release";
        public const string AssemblyProduct = "Sage 50 Accounting";
        public const string AssemblyCompany = "Sage Software, Inc.";
        public const string AssemblyCopyright = "Copyright (c) 2026 Sage Software, Inc.  " +
                                                "All rights reserved.";
        public const string AssemblyTrademark = "";
        public const string AssemblyVersion = "2026.2.00.0234";
        /// <summary>
        /// Defined as AssemblyVersion rather than as its own literal, so the file version always
        /// matches the assembly version.
        /// </summary>
        public const string AssemblyFileVersion = AssemblyVersion;
    }
}
