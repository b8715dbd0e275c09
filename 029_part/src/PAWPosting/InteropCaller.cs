using System;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common;

namespace PAWPosting
{
	/// <summary>
	/// The posting image's IInteropCaller, which managed parts create by name from PAWPosting.dll
	/// (InteropWrapper) with the company data path. Initialize points the native record engine at that
	/// company; the transaction calls go to the engine's BeginTrx, EndTrx and AbortTrx.
	/// </summary>
	public class InteropCaller : IInteropCaller
	{
		private readonly string companyDataPath;

		public InteropCaller(string companyDataPath)
		{
			this.companyDataPath = companyDataPath;
		}

		/// <summary>
		/// Sets the engine's company folder (SetFullDir) from the path given at construction.
		/// </summary>
		public unsafe void Initialize()
		{
			IntPtr path = Marshal.StringToHGlobalAnsi(companyDataPath ?? string.Empty);
			try
			{
				byte* pathName = stackalloc byte[sizeof(CPathNameString)];
				Module1.AssignPathName((CPathNameString*)pathName, (sbyte*)path);
				Module1.SetFullDir((CPathNameString*)pathName);
			}
			finally
			{
				Marshal.FreeHGlobal(path);
			}
		}

		/// <summary>
		/// Initialize holds nothing native (the engine keeps its folder), so there is nothing to release.
		/// </summary>
		public void Cleanup()
		{
		}

		/// <summary>
		/// Begins an engine transaction over all files (no file name), not one applying a payload.
		/// </summary>
		public unsafe void BeginDBTrx()
		{
			Module1.BeginTrx(null, false);
		}

		public void RollbackDBTrx()
		{
			Module1.AbortTrx();
		}

		public void CommitDBTrx()
		{
			Module1.EndTrx();
		}
	}

	/// <summary>
	/// The caller that the collaboration back office creates by name to apply payloads; it adds the
	/// online bill-pay purge of a GL account.
	/// </summary>
	public class SDKInteropCaller : InteropCaller, ISDKInteropCaller
	{
		public SDKInteropCaller(string companyDataPath) : base(companyDataPath)
		{
		}

		public void PurgeAllRecordsForGLAccount(int account)
		{
			Module1.PurgeAllRecordsForGLAccountInternal(account);
		}
	}
}
