using System.Reflection;


namespace MelmeNex.Old.Utilities
{
    /// <summary>
    /// This class serves as the central clearing-house of all copyright and version information for the assemblies
    /// of the product.
    /// </summary>
    internal static class CopyrightAndVersionInfo
    {
        /// <summary>
        /// Assembly description.
        /// </summary>
        public const string AssemblyDescription = "Northwind Learning Guide";

        /// <summary>
        /// The build configuration (i.e. "Release", "Debug", etc.)
        /// </summary>
        public const string AssemblyConfiguration = "Release";

        /// <summary>
        /// Company product name.
        /// </summary>
        public const string AssemblyProduct = "Learning Guide";

        /// <summary>
        /// Company name.
        /// </summary>
        public const string AssemblyCompany = "Northwind Software, Inc.";

        /// <summary>
        /// Copyright text.
        /// </summary>
        public const string AssemblyCopyright = "Copyright (c) 2015 Northwind Software, Inc.  All rights reserved.";

        /// <summary>
        /// Trademark text.
        /// </summary>
        public const string AssemblyTrademark = @"";

        /// <summary>
        /// Identifies the culture of translated assemblies.
        /// </summary>
        public const string AssemblyCulture = @"";

        /// <summary>
        /// Assembly version.
        /// </summary>
        public const string AssemblyVersion = "1.0.01.0579";

        /// <summary>
        /// AssemblyFileVersion.
        /// </summary>
        public const string AssemblyFileVersion = "1.0.01.0579";
    }
}
