using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyFileVersion)]

[assembly: AssemblyTitle(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyDescription)]
[assembly: AssemblyDescription(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyConfiguration)]
[assembly: AssemblyConfiguration(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyConfiguration)]
[assembly: AssemblyCompany(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyCompany)]
[assembly: AssemblyProduct(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyProduct)]
[assembly: AssemblyCopyright(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyCopyright)]
[assembly: AssemblyTrademark(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyTrademark)]
[assembly: AssemblyCulture(MelmeNex.Old.Utilities.CopyrightAndVersionInfo.AssemblyCulture)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("57FBDB62-6CB5-46d1-B394-373C04B77218")]

namespace MelmeNex.Old.Utilities
{
    /// <summary>
    /// The members are const because attribute arguments must be compile-time constants, and a
    /// static readonly field would not compile in the attributes above. The two version constants
    /// hold the same value, so the assembly version and the file version match.
    /// </summary>
    internal static class CopyrightAndVersionInfo
    {
        public const string AssemblyDescription = "Fabrikam Learning Guide";
        public const string AssemblyConfiguration = "Release";
        public const string AssemblyProduct = "Learning Guide";
        public const string AssemblyCompany = "Fabrikam Ltd.";
        public const string AssemblyCopyright = "Copyright (c) 2015 Fabrikam Ltd.  All rights reserved.";
        public const string AssemblyTrademark = "";
        public const string AssemblyCulture = "";
        public const string AssemblyVersion = "1.0.01.0579";
        public const string AssemblyFileVersion = "1.0.01.0579";
    }
}
