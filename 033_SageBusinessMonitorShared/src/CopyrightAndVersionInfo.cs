/*
 * Assembly metadata kept as compile-time string constants, so assembly-level attribute
 * declarations elsewhere can refer to them by name.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable 1699

namespace Sage.BusinessMonitor.Shared
{
    public static class CopyrightAndVersionInfo
    {
        public const string AssemblyDescription = "Sage Business Monitor";
        public const string AssemblyConfiguration = "Release";
        public const string AssemblyProduct = "Sage Business Monitor";
        public const string AssemblyCompany = "Sage Software, Inc.";
        public const string AssemblyCopyright = "Copyright (c) 2014 Sage Software, Inc.  All rights reserved.";
        public const string AssemblyTrademark = "";
        public const string AssemblyCulture = "";
        /// <summary>
        /// The version and file version hold the same value. Changing one does not change the
        /// other, so both must be edited together.
        /// </summary>
        public const string AssemblyVersion = "1.1.00.0000";
        public const string AssemblyFileVersion = "1.1.00.0000";
    }
}
