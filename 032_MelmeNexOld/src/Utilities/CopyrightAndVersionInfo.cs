/*
 * Groups assembly metadata as string constants; because they are const, they can be passed
 * directly as arguments to the System.Reflection assembly-level attributes.
 */
using System.Reflection;

namespace MelmeNex.Old.Utilities
{
    /// <summary>
    /// Being internal and static, the class cannot be instantiated and its constants are visible
    /// only inside this assembly.
    /// </summary>
    internal static class CopyrightAndVersionInfo
    {
        public const string AssemblyDescription = "Sage Learning Guide";
        public const string AssemblyConfiguration = "Release";
        public const string AssemblyProduct = "Learning Guide";
        public const string AssemblyCompany = "Sage Software, Inc.";
        public const string AssemblyCopyright = "Copyright (c) 2015 Sage Software, Inc.  All rights reserved.";
        public const string AssemblyTrademark = "";
        public const string AssemblyCulture = "";
        public const string AssemblyVersion = "1.0.01.0579";
        public const string AssemblyFileVersion = "1.0.01.0579";
    }
}
