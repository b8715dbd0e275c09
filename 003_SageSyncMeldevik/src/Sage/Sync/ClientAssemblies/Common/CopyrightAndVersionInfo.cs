namespace Sage.Sync.ClientAssemblies.Common
{
	public static class CopyrightAndVersionInfo
	{
		public const  string AssemblyConfiguration	= "Release";
		public const  string AssemblyCompany		= "Sage";
		public const  string AssemblyProduct		= "Direct Deposit Client Libraries";
		public const  string AssemblyCopyright		= "(c) Copyright 2017 Sage Software, Inc.  All rights reserved.";
		public const  string AssemblyTrademark		= "";
		/// <summary>
		/// Being const, this value is copied into each assembly that uses it when that assembly
		/// builds, so a change shows only after those rebuild.
		/// </summary>
		public const  string AssemblyVersion        = "1.6.00.0002";
		public const  string AssemblyFileVersion	= "1.6.00.0002";
	}
}
