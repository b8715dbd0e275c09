namespace MelmeNex.Old.Utilities
{
    /// <summary>
    /// Versioning and descriptive information for the assembly.
    /// </summary>
    internal static class CopyrightAndVersionInfo
    {
        /// <summary>
        /// The assembly description
        /// </summary>
        public const string AssemblyDescription = "Sage Learning Guide";

        /// <summary>
        /// The assembly configuration
        /// </summary>
        public const string AssemblyConfiguration = "Release";

        /// <summary>
        /// The assembly product
        /// </summary>
        public const string AssemblyProduct = "Learning Guide";

        /// <summary>
        /// The assembly company
        /// </summary>
        public const string AssemblyCompany = "Sage Software, Inc.";

        /// <summary>
        /// The assembly copyright
        /// </summary>
        public const string AssemblyCopyright = "Copyright (c) 2015 Sage Software, Inc.  All rights reserved.";

        /// <summary>
        /// The assembly trademark
        /// </summary>
        public const string AssemblyTrademark = "";

        /// <summary>
        /// The assembly culture
        /// </summary>
        public const string AssemblyCulture = "";

        /// <summary>
        /// The assembly version
        /// </summary>
        public const string AssemblyVersion = "1.0.01.0579";

        /// <summary>
        /// The assembly file version
        /// </summary>
        public const string AssemblyFileVersion = "1.0.01.0579";

    }
}
