/*
 * Public const strings for assembly attributes; constants are compiled into each assembly that
 * uses them, so changing a value needs those assemblies rebuilt.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Sage.PEP.Client
{
    /// <summary>
    /// Copyright and version information shared by the assembly attributes.
    /// </summary>
	public static class CopyrightAndVersionInfo
    {
		public const string AssemblyCompany = "Sage Software, Inc.";
		public const string AssemblyProduct = "PEP by Sage";
		public const string AssemblyCopyright = "(c) Copyright 2009 Sage Software, Inc.  All rights reserved.";
		public const string AssemblyTrademark = "";

		/// <summary>
		/// The assembly version and the file version are set to the same value; update both
		/// together to keep them equal.
		/// </summary>
		public const string AssemblyVersion = "1.0.0.0022";
		public const string AssemblyFileVersion = "1.0.0.0022";
    }
}
