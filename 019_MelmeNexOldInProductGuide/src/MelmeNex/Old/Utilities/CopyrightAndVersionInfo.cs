using System.Windows.Forms;
using System.Reflection;

namespace MelmeNex.Old.Utilities {
	internal static class CopyrightAndVersionInfo
	{
		//Assembly Attributes
		public const string AssemblyDescription =	@"Sage Learning Guide";
		public const string AssemblyConfiguration = @"Release";
		public const string AssemblyProduct =		@"Learning Guide";
		public const string AssemblyCompany =		@"Sage Software, Inc.";
		public const string AssemblyCopyright =		@"Copyright (c) 2015 Sage Software, Inc.  All rights reserved.";
		public const string AssemblyTrademark =		@"";		
		public const string AssemblyCulture =		@"";
		/// <summary>
		/// The version reuses the file version, so the two always match. A const may refer to one
		/// declared later in the class.
		/// </summary>
		public const string AssemblyVersion =		AssemblyFileVersion;
		public const string AssemblyFileVersion =	@"1.0.01.0579";
	}
}
