using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.Zenvato.InterOp.Managed;
using Xunit;

namespace Sage.Zenvato.InterOp.Managed.Tests
{
	/// <summary>
	/// The managed wrappers of the interop assembly. The native host (the image's own native code
	/// and the host DLLs) is not here, so each job is followed to its native call: the call is
	/// reached when the runtime fails to load that call's library, or, for a library whose stand-in
	/// (stubs/NativeHost) holds only the functions that built jobs reach, that call's entry. What the
	/// wrappers post to the main window is seen by a main window given to the host stand-in.
	/// </summary>
	public class InterOpTests
	{
		private const string Native = "Sage.Zenvato.InterOp.Native", Host = "libzenvato_nativehost.so";

		private delegate int PostFunction(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

		[DllImport(Host)]
		private static extern void SetHostMainWindow(IntPtr hwnd, PostFunction function);

		[DllImport(Host)]
		private static extern int TakeUnmanagedMessageParameters(uint value, out int windowType, out int modal, out int focus, byte[] ids, uint size);

		// The messages (message, wParam, lParam) that call posts to the main window.
		private static List<long[]> Posted(Action call)
		{
			List<long[]> posted = new List<long[]>();
			PostFunction window = (h, m, w, l) => { posted.Add(new[] { m, w.ToInt64(), l.ToInt64() }); return 1; };
			SetHostMainWindow((IntPtr)1, window);
			try
			{
				call();
			}
			finally
			{
				SetHostMainWindow(IntPtr.Zero, null);
				GC.KeepAlive(window);
			}
			return posted;
		}

		private static void ReachesNative(string library, Action call)
		{
			TypeLoadException e = Assert.ThrowsAny<TypeLoadException>(call);
			if (e is DllNotFoundException)
				Assert.Contains(library, e.Message);
			else
				Assert.IsType<EntryPointNotFoundException>(e);
		}

		[Fact]
		public void LaunchingAHostWindowBuildsTheLaunchBlockInTheNativeImage()
		{
			// The customer window's launch posts WM_USER_LAUNCH with the block: the window type is the
			// customer command, the IDs are the ones given, not modal.
			List<long[]> posted = Posted(() => LaunchUnmanagedWindow.LaunchCustomerWindow(new[] { "ALDRED" }, false));
			Assert.Single(posted);
			Assert.Equal(0x8101, posted[0][0]);
			int type, modal, focus;
			byte[] ids = new byte[64];
			Assert.Equal(1, TakeUnmanagedMessageParameters((uint)posted[0][1], out type, out modal, out focus, ids, (uint)ids.Length));
			Assert.Equal(new object[] { 0x800A, 0, "ALDRED\0\0" }, new object[] { type, modal, System.Text.Encoding.ASCII.GetString(ids, 0, 8) });
			// A menu command goes as WM_COMMAND.
			Assert.Equal(new[] { new long[] { 0x0111, 0x8001, 0 } }, Posted(() => LaunchUnmanagedWindow.LaunchMenuCommandID(0x8001)));
		}

		[Fact]
		public void CompanyServicesGoToTheirHostLibraries()
		{
			ReachesNative("PAWLegacy.dll", () => GeneralInterop.DisconnectSageDrive());
			ReachesNative("PAWMFC.DLL", () => GeneralInterop.IsCurrentCompanyRealtime());
			ReachesNative("PeachLib.dll", () => GeneralInterop.ShowAllWindows(true));
		}

		[Fact]
		public void OnlyMenuMessagesReachTheWindowMenuHandler()
		{
			Message paint = Message.Create(IntPtr.Zero, 0x000F, IntPtr.Zero, IntPtr.Zero);
			Assert.False(GeneralInterop.WindowMenuHandler(ref paint));

			Message command = Message.Create(IntPtr.Zero, 0x0111, new IntPtr(0x8001), IntPtr.Zero);
			ReachesNative(Native, () => GeneralInterop.WindowMenuHandler(ref command));
		}

		[Fact]
		public unsafe void NativeGuidIsReadFieldByField()
		{
			Guid expected = new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff");
			byte[] bytes = expected.ToByteArray();
			fixed (byte* p = bytes)
			{
				Assert.Equal(expected, GeneralInterop.FromGUID((_GUID*)p));
			}
		}

		[Fact]
		public void AreaLockIsTakenInTheNativeImage()
		{
			// The host stand-in makes the single-user access object; the lock itself is the host's.
			new SingleUserAccess(SingleUserAccess.Area.PayrollGeneral);
			Assert.False(SingleUserAccess.ExistingLockForArea(SingleUserAccess.Area.PriteBexSync));
		}

		[Fact]
		public void ExclusiveAccessIsTakenFromTheHostAndGivenBack()
		{
			// The host (its stand-in runs one session) grants it; ending gives it back.
			Assert.True(SingleUserAccess.StartExclusiveAccess(false));
			Assert.True(GeneralInterop.IsCompanyInExclusiveAccess());
			SingleUserAccess.EndExclusiveAccess();
			Assert.False(GeneralInterop.IsCompanyInExclusiveAccess());
		}

		[Fact]
		public void ReportsAndFormsOpenThroughTheHost()
		{
			ReachesNative("PAWMFC.DLL", () => ReportInterop.OpenReport("Aged Receivables"));
			ReachesNative("PAWMFC.DLL", () => ReportInterop.EmailForm(@"C:\forms\inv.frm", "Invoice"));
			using (ReportSelector selector = new ReportSelector(ReportSelector.Init_Type.enInitReports))
			{
				// With no area list loaded, disposing frees nothing native.
			}
		}

		[Fact]
		public void LicenceAndTrialChecksAreDecidedNativelyAndNeverPassWithoutIt()
		{
			Assert.False(SerialNumberManager.IsProductActivated());
			ReachesNative("PchUp.dll", () => SerialNumberManager.IsTrialSerialNumber("1234567890"));
			ReachesNative(Native, () => SerialNumberManager.StoreActivation("1234567890", "ABCD", "C1", "", false));
			ReachesNative(Native, () => TrialManager.GetRemainingTrialDays());
			ReachesNative("PchUp.dll", () => new EvdaviaActivationCode("ABCD-EFGH"));
		}

		[Fact]
		public void HelpEncryptionAndCriticalProcessUseTheHost()
		{
			Assert.Equal(new[] { new long[] { 0x0501, 0, 551 } }, Posted(() => PAWHelp.ShowOurHelp(PAWHelp.HelpBook.kAccounting, 551)));
			Assert.Equal("", InterOpEncyptionString.InterOpGetEPW(17, 17));
			using (PAWCriticalProcess cp = new PAWCriticalProcess())
			{
				cp.DoEnterCriticalProcess();
				Assert.True(PAWCriticalProcess.DoIsCriticalProcessRunning());
			}
			// Disposing destroys the native object, which leaves the critical process.
			Assert.False(PAWCriticalProcess.DoIsCriticalProcessRunning());
			// The quantity comes back in a native string (the host stand-in makes it); the look-up is PAWMFC's.
			ReachesNative("PAWMFC.DLL", () => GeneralInterop.GetInventoryItemSDEQuantityOnHand("ITEM-1"));
		}

		[Fact]
		public void AcceleratorsTakeTheCommandFromTheLowWordOfWParam()
		{
			Message other = Message.Create(IntPtr.Zero, 0x0111, new IntPtr(0x00010002), IntPtr.Zero);
			Assert.Empty(Posted(() => PawMenuShortcuts.ProcessPawAccelerators(ref other)));

			// The accounting status command is posted on to the main window.
			Message status = Message.Create(IntPtr.Zero, 0x0111, new IntPtr(0x00018001), IntPtr.Zero);
			Assert.Equal(new[] { new long[] { 0x0111, 0x8001, 0 } }, Posted(() => PawMenuShortcuts.ProcessPawAccelerators(ref status)));
		}
	}
}
