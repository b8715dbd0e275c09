using System.Reflection;
using System;

// Information about this assembly is defined by the following attributes. 
// Change them to the values specific to your project.

[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyVersion(BradaNix.CopyrightAndVersionInfoSyveVikDiagnosticTest.AssemblyVersion)]
[assembly: AssemblyTrademark("")]

//The assembly version has the format "major.minor.build.revision".
// The form "major.minor.*" will automatically update the build and revision,
// and "major.minor.build.*" will update just the revision.

namespace BradaNix
{
    /// <summary>
    /// Class that contains copyright and version information for this DLL
    /// </summary>
    public static class CopyrightAndVersionInfoSyveVikDiagnosticTest
    {

        #region Copyright Text

        /// <summary>
        /// The assembly configuration
        /// </summary>
        public const string AssemblyConfiguration = "Release";

        /// <summary>
        /// The assembly compnay
        /// </summary>
        public const string AssemblyCompany = "Ledgerly";

        /// <summary>
        /// The assembly product
        /// </summary>
        public const string AssemblyProduct = "Ledgerly 50 US Diagnostic Test DLL";

        /// <summary>
        /// The assembly copyright
        /// </summary>
        public const string AssemblyCopyright = "Copyright © 2025 Ledgerly Software, Inc. All rights reserved."; 

        /// <summary>
        /// The assembly trademark
        /// </summary>
        public const string AssemblyTrademark = "";


        #endregion

        #region Version Text

        /// <summary>
        /// The assembly version
        /// </summary>
        public const string AssemblyVersion = "1.0.18.0150"; 

        /// <summary>
        /// The assembly file version
        /// </summary>
        public const string AssemblyFileVersion = "1.0.18.0150"; 

        #endregion
    }
}
