namespace CyveVo.SimplyVerInfo
{
	internal static class AssemblyDefines
	{
		public const string AssemblyCopyright =			"© 2025 Sage Software Canada Ltd. All rights reserved.";
		public const string AssemblyConfiguration =		"";
		public const string AssemblyCompany =			"Sage";
		public const string AssemblyProduct =			"Sage 50 Accounting";
		public const string AssemblyTrademark =			"Sage 50 is a registered trademark of Sage Software, Inc. " +
														"or its affiliated entities.";
		public const string AssemblyComments =			"Release 2026";
		public const string AssemblyVersion =			"32.20.0.1";
		public const string AssemblyFileVersion =		"33.0.0.0";
		public const string AssemblyBuildNumBranch =	" [0000-BRANCH]";
		/// <summary>
		/// This is joined at compile time, and the leading space in AssemblyBuildNumBranch is what
		/// separates the product name from the bracketed tag.
		/// </summary>
		public const string AssemblyProductBuildNumBranch = "Sage 50 Accounting" + AssemblyBuildNumBranch;

		public const string AssemblyCopyright_CM =		"© 2025 Sage Software Canada Ltd. All rights reserved.";
		public const string AssemblyComments_CM =		"Sage 50 Connection Manager Version 14.0";
		public const string AssemblyFileVersion_CM =	"32.20.0.10000";

		public const string AssemblyCopyright_OD =		"© 2025 Sage Software Canada Ltd. All rights reserved.";
		public const string AssemblyComments_OD =		"Sage 50 Overdrive";
		/// <summary>
		/// The adapter and core values match today but are separate constants, so each must be
		/// edited on its own.
		/// </summary>
		public const string AssemblyFileVersion_ODAdapter = "32.20.0001.01";
		public const string AssemblyFileVersion_ODCore  = "32.20.0001.01";
	}
}
