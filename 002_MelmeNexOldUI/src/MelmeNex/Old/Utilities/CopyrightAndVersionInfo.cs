#region This class was auto-generated, do not edit.
namespace MelmeNex.Old.Utilities
{
	/// <summary>
	/// Copyright and version information for the .NET assemblies in MelmeNex.
	/// </summary>
	internal static class CopyrightAndVersionInfo
	{
		/// <summary>
		/// The description of the build environment
		/// </summary>
		public const string AssemblyDescription = "Sage Learning Guide";
		/// <summary>
		/// The configuration used for the build
		/// </summary>
		public const string AssemblyConfiguration = "Release";
		/// <summary>
		/// The name of the associated product
		/// </summary>
		public const string AssemblyProduct = "Learning Guide";
		/// <summary>
		/// The company name that is built.
		/// </summary>
		public const string AssemblyCompany = "Sage Software, Inc.";
		/// <summary>
		/// The copyright information for this build.
		/// </summary>
		public const string AssemblyCopyright = "Copyright (c) 2015 Sage Software, Inc.  All rights reserved.";
		/// <summary>
		/// Trademark information for the build.
		/// </summary>
		public const string AssemblyTrademark = "";
		/// <summary>
		/// The culture for which this build was created.
		/// </summary>
		public const string AssemblyCulture = "";
		/// <summary>
		/// The version of this build.
		/// </summary>
		public const string AssemblyVersion = "1.0.01.0579";
		/// <summary>
		/// The file version of the build.
		/// </summary>
		public const string AssemblyFileVersion = "1.0.01.0579";
	}
}
#endregion
