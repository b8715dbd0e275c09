using System;
using System.Windows.Forms;
using Sage.Zenvato.InterOp.Managed;
using Xunit;

namespace Sage.Zenvato.InterOp.Managed.Tests
{
	/// <summary>
	/// The managed wrappers of the interop assembly. The native host (the image's own native code
	/// and the host DLLs) is not here, so each job is followed to its native call: the call is
	/// reached when the runtime fails to load that call's library, or, for a library whose stand-in
	/// (stubs/NativeHost) holds only the functions that built jobs reach, that call's entry.
	/// </summary>
	public class InterOpTests
	{
		private const string Native = "Sage.Zenvato.InterOp.Native";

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
			ReachesNative(Native, () => LaunchUnmanagedWindow.LaunchCustomerWindow(new[] { "ALDRED" }, false));
			ReachesNative(Native, () => LaunchUnmanagedWindow.LaunchMenuCommandID(0x8001));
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
			ReachesNative(Native, () => PAWHelp.ShowOurHelp(PAWHelp.HelpBook.kAccounting, 551));
			ReachesNative(Native, () => InterOpEncyptionString.InterOpGetEPW(17, 17));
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
			PawMenuShortcuts.ProcessPawAccelerators(ref other);

			Message status = Message.Create(IntPtr.Zero, 0x0111, new IntPtr(0x00018001), IntPtr.Zero);
			ReachesNative(Native, () => PawMenuShortcuts.ProcessPawAccelerators(ref status));
		}
	}
}
