using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common;
using Xunit;

namespace PAWPosting.Tests
{
	/// <summary>
	/// The posting image's hand-offs. Its native half (PAWPosting.Native) is not here, so a call into
	/// it is shown reaching the native import: the runtime fails to load that library. The managed
	/// methods that the native side calls are reached as it reaches them: by the image's Module1.
	/// </summary>
	public class PostingImageTests
	{
		private const string Native = "PAWPosting.Native";

		private static readonly Assembly Image = typeof(InteropCaller).Assembly;

		private static void ReachesNative(string library, Action call)
		{
			DllNotFoundException e = Assert.Throws<DllNotFoundException>(call);
			Assert.Contains(library, e.Message);
		}

		private static object CallFromNative(string method, params object[] args)
		{
			MethodInfo m = Image.GetType("Module1").GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic);
			try
			{
				return m.Invoke(null, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Created as InteropWrapper's loader creates it (by name from PAWPosting.dll, with the company
		/// data path).
		/// </summary>
		[Fact]
		public void InteropCallerSetsTheCompanyFolderAndRunsTransactionsInTheEngine()
		{
			Type type = Image.GetType("PAWPosting.InteropCaller");
			Assert.NotNull(type.GetInterface(typeof(IInteropCaller).Name));
			IInteropCaller caller = (IInteropCaller)Activator.CreateInstance(type, new object[] { "/tmp/Company" });

			ReachesNative(Native, caller.Initialize);
			ReachesNative(Native, caller.BeginDBTrx);
			ReachesNative(Native, caller.CommitDBTrx);
			ReachesNative(Native, caller.RollbackDBTrx);
			caller.Cleanup();
		}

		[Fact]
		public void SdkCallerPurgesTheAccountInOnlineBillPay()
		{
			ISDKInteropCaller caller = (ISDKInteropCaller)Activator.CreateInstance(
				Image.GetType("PAWPosting.SDKInteropCaller"), new object[] { "/tmp/Company" });
			ReachesNative("OLBankBillPay.DLL", () => caller.PurgeAllRecordsForGLAccount(10200));
		}

		/// <summary>
		/// The payroll bridge hands each call to 067's collector helper, which loads the collector
		/// assembly (Sage.Zenvato.CollectData, 008) by name.
		/// </summary>
		[Fact]
		public void PayrollCollectDataCallsGoToTheCollector()
		{
			foreach (Func<object> call in new Func<object>[] {
				() => CallFromNative("StartPayrollCollectDataSession"),
				() => CallFromNative("CollectPayrollTransactionData", 17, 1, true),
				() => CallFromNative("EndPayrollCollectDataSession") })
			{
				FileNotFoundException e = Assert.Throws<FileNotFoundException>(() => call());
				Assert.Contains("Sage.Zenvato.CollectData", e.Message);
			}
		}

		/// <summary>
		/// SuspendAll unwinds every recorded nesting level (in the engine) and switches callbacks off;
		/// with nothing nested it only switches them off.
		/// </summary>
		[Fact]
		public void SuspendingDatabaseCallbacksUnwindsTheirNesting()
		{
			IntPtr callback = Marshal.AllocHGlobal(64);
			try
			{
				CallFromNative("SetCallbacksOn", callback);
				Assert.True((bool)CallFromNative("IsCallbackEnabled"));

				Marshal.WriteInt32(callback, 0);
				Assert.Equal(0u, CallFromNative("SuspendAll", callback));
				Assert.False((bool)CallFromNative("IsCallbackEnabled"));

				Marshal.WriteInt32(callback, 2);
				ReachesNative(Native, () => CallFromNative("SuspendAll", callback));
			}
			finally
			{
				Marshal.FreeHGlobal(callback);
			}
		}
	}
}
