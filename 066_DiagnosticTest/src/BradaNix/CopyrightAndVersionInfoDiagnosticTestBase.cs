/*
 * Holds assembly metadata text as const strings, so each value can serve where C# requires a
 * compile-time constant, such as an attribute argument.
 */
namespace BradaNix {
    public static class CopyrightAndVersionInfoDiagnosticTestBase {
        public const string AssemblyConfiguration  = "Release";
        public const string AssemblyCompany        = "Contoso";
        public const string AssemblyProduct        = "Diagnostic Test Base";
        /// <summary>
        /// The embedded newline splits this into two notices, one per line.
        /// </summary>
        public const string AssemblyCopyright      = "Copyright © 2025 Contoso Software, Inc. All rights reserved.\nParts Copyright © 2002-2016 Fabrikam, Inc.";
        public const string AssemblyTrademark      = "";
        /// <summary>
        /// Matches AssemblyFileVersion, so both version fields report the same four-part value.
        /// </summary>
        public const string AssemblyVersion        = "1.0.18.0150";
        public const string AssemblyFileVersion    = "1.0.18.0150";
    }
}
