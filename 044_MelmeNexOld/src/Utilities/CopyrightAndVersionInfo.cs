namespace MelmeNex.Old.Utilities {
    /// <summary>
    /// Copyright and version information.
    /// </summary>
    internal static class CopyrightAndVersionInfo {
        public const string AssemblyDescription = "Sage Learning Guide";
        public const string AssemblyConfiguration = "Release";
        public const string AssemblyProduct = "Learning Guide";
        public const string AssemblyCompany = "Sage Software, Inc.";
        public const string AssemblyCopyright = "Copyright (c) 2015 Sage Software, Inc.  All rights reserved.";
        public const string AssemblyTrademark = "";
        public const string AssemblyCulture = "";
        /// <summary>
        /// Being const, these values are copied into any assembly that reads them, so those
        /// assemblies keep the old text until recompiled.
        /// </summary>
        public const string AssemblyVersion = "1.0.01.0579";
        public const string AssemblyFileVersion = "1.0.01.0579";
    }
}
