using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common;
using Xunit;

namespace PAWPosting.Tests
{
	/// <summary>
	/// The posting image's hand-offs, over its native half's stand-in (stubs/PAWPosting.Native) and the
	/// host's (OLBankBillPay). The managed methods that the native side calls are reached as it
	/// reaches them: by the image's Module1.
	/// </summary>
	public class PostingImageTests
	{
		private static readonly Assembly Image = typeof(InteropCaller).Assembly;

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

			caller.Initialize();
			caller.BeginDBTrx();
			caller.CommitDBTrx();
			caller.BeginDBTrx();
			caller.RollbackDBTrx();
			caller.Cleanup();
		}

		[Fact]
		public void SdkCallerPurgesTheAccountInOnlineBillPay()
		{
			ISDKInteropCaller caller = (ISDKInteropCaller)Activator.CreateInstance(
				Image.GetType("PAWPosting.SDKInteropCaller"), new object[] { "/tmp/Company" });
			caller.PurgeAllRecordsForGLAccount(10200);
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
		/// with nothing nested it only switches them off. RestoreNesting puts the levels back.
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
				Assert.Equal(2u, CallFromNative("SuspendAll", callback));
				Assert.Equal(0, Marshal.ReadInt32(callback));
				CallFromNative("RestoreNesting", callback, 2u);
				Assert.Equal(2, Marshal.ReadInt32(callback));
			}
			finally
			{
				Marshal.FreeHGlobal(callback);
			}
		}
	}
}
