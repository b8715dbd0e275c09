namespace MelmeNex.Old.Utilities
{
    /// <summary>
    /// Copyright and version values kept in one place.
    /// </summary>
    internal static class CopyrightAndVersionInfo
    {
        /// <summary>
        /// These are constants so that assembly attributes can use them; any change needs every
        /// user recompiled.
        /// </summary>
        public const string AssemblyDescription   = "Sage Learning Guide";
        public const string AssemblyConfiguration = "Release";
        public const string AssemblyProduct       = "Learning Guide";
        public const string AssemblyCompany       = "Sage Software, Inc.";
        public const string AssemblyCopyright     = "Copyright (c) 2015 Sage Software, Inc.  All rights reserved.";
        public const string AssemblyTrademark     = "";
        public const string AssemblyCulture       = "";
        /// <summary>
        /// Each of the four parts must fit in 0 to 65535; leading zeros are dropped, so "0579"
        /// reads as 579.
        /// </summary>
        public const string AssemblyVersion       = "1.0.01.0579";
        public const string AssemblyFileVersion   = "1.0.01.0579";
    }
}
