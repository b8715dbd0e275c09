using System;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary> 
    /// Provides version information 
    /// </summary> 
    public static class CopyrightAndVersionInfo
    {
        /// <summary>
        /// The assembly build configuration
        /// </summary>
        public const string AssemblyConfiguration = "Release";

        /// <summary>
        /// The assembly product
        /// </summary>
        public const string AssemblyProduct = "Shared Platform by Sage";

        /// <summary>
        /// The assembly company
        /// </summary>
        public const string AssemblyCompany = "Sage Software, Inc.";

        /// <summary>
        /// The assembly copyright
        /// </summary>
        public const string AssemblyCopyright = "Copyright (c) 2026 Sage Software, Inc.  All rights reserved.";

        /// <summary>
        /// The assembly trademark
        /// </summary>
        public const string AssemblyTrademark = "";

        /// <summary>
        /// The assembly version
        /// </summary>
        public const string AssemblyVersion = "3.3.1.18";

        /// <summary>
        /// The assembly file version
        /// </summary>
        public const string AssemblyFileVersion = "3.3.0.0";

        /// <summary>
        /// The assembly delay sign
        /// </summary>
        public const Boolean AssemblyDelaySign = false;

        /// <summary>
        /// An assembly key file location
        /// </summary>
        public const string AssemblyKeyFile = "";

        /// <summary>
        /// An assembly key file name
        /// </summary>
        public const string AssemblyKeyName = "";
    }
}
