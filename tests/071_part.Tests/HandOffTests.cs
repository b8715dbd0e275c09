using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.UI;
using Xunit;
using static PAWLegacy.Tests.NativeSide;

namespace PAWLegacy.Tests
{
    [Collection("Host")]
    public class HandOffTests
    {
        private readonly HostStart m_host;

        // The native side's own string object (its characters pointer), from the host stand-in.
        [DllImport("libzenvato_nativehost.so")] private static extern IntPtr ConstructEmptyString(IntPtr s);
        [DllImport("libzenvato_nativehost.so")] private static extern IntPtr GetSimpleString(IntPtr s);
        [DllImport("libzenvato_nativehost.so")] private static extern void DestroyString(IntPtr s);

        public HandOffTests(HostStart host)
        {
            m_host = host;
        }

        // Session start and idle: the main application's session is up, takes the main window and
        // idles; this copy of the program is the primary one.
        [Fact]
        public void SessionStartsTakesTheMainWindowAndIdles()
        {
            Assert.Equal(0, m_host.Session);
            using (Form main = new Form())
            {
                Call("SetMainWindowHandle", main.Handle.ToInt32());
                Assert.Equal(main.Handle, ApplicationSession.MainWindow.Handle);
                Call("OnApplicationIdle");
            }
            Assert.True((bool)Call("IsPrimaryZenvatoInstance"));
            Assert.True((int)Call("ZenvatoInstanceCount") >= 1);
        }

        // Licence seats: a user's seat is taken, counted, fills the one allowed, and is given back;
        // a company seat with a serial number too short is refused.
        [Fact]
        public void LicenceSeatsAreTakenCountedAndGivenBack()
        {
            Assert.True((bool)Call("AcquireSessionEnv", "AMORGAN", 1u));
            Assert.Equal(1u, (uint)Call("GetSessionCountEnv"));
            Assert.False((bool)Call("IsAnySessionAvailableEnv", 1u));
            Call("ReleaseSessionEnv", "AMORGAN");
            Assert.Equal(0u, (uint)Call("GetSessionCountEnv"));
            Assert.False((bool)Call("AcquireSessionCo", "SHORT", 0, m_host.Folder, 5u));
        }

        // Activation and subscription checks refuse under the native stand-in and without licence
        // entitlements: the product and this workstation are not activated, the cloud plan expired,
        // and the trial dialog takes no purchased serial number, so the trial is not converted.
        [Fact]
        public void ActivationAndSubscriptionChecksRefuse()
        {
            Assert.False((bool)Call("CheckActivation"));
            Assert.False((bool)Call("IsLocalSystemActivated"));
            Assert.True((bool)Call("IsSageDriveSubscriptionExpiredInterop"));
            Assert.False((bool)Call("ConvertTrial"));
        }

        // Deactivating the workstation clears the serial number it holds (the product INI's
        // [Install] SerialNo, the rest of the file kept), so the program then reads none.
        [Fact]
        public void DeactivatedWorkstationHoldsNoSerialNumber()
        {
            string ini = Path.Combine(m_host.Folder, "ZENVATO260.ini");
            File.AppendAllText(ini, "[Install]\nSerialNo=ABC-DEF-0123-4567-8901\n");
            Assert.Equal("ABC-DEF-0123-4567-8901", SerialNumberManager.Instance.CurrentSerialNumber);
            Call("DeactivateWorkstation");
            Assert.Equal("", SerialNumberManager.Instance.CurrentSerialNumber);
            Assert.Equal("[Lib]\nDATAPATH=" + m_host.Folder + "/\n[Install]\nSerialNo=\n", File.ReadAllText(ini));
        }

        // Hand-offs that reach the host's native libraries: the trial lock-out asks for the product's
        // serial number (PAWMFC) and whether it is a trial subscription's (PchUp, which refuses), so
        // it does not lock out; a company never shared is not in single-user mode.
        [Fact]
        public void TrialLockOutAndSingleUserModeAnswer()
        {
            Assert.False((bool)Call("CheckTrialSubscriptionLockOut"));
            Assert.False((bool)Call("IsSageDriveSingleUserMode"));
        }

        // Company tiering: the company is not opened read-only and, without tiering entitlements,
        // not over the company limit.
        [Fact]
        public void CompanyTieringChecks()
        {
            Assert.False((bool)Call("IsCompanyOpenReadOnlyInteropImp"));
            Assert.False((bool)Call("IsOverCompanyLimitInteropImp"));
        }

        // Cloud drive: the idle timer of the shared company starts and stops.
        [Fact]
        public void SageDriveIdleTimerStartsAndStops()
        {
            Call("StartSageDriveIdleTimer");
            Assert.False(Sage.Zenvato.Collaboration.CollaborationExpiry.Instance.TimerStopped);
            Call("StopSageDriveIdleTimer");
            Assert.True(Sage.Zenvato.Collaboration.CollaborationExpiry.Instance.TimerStopped);
        }
    

        // Payroll field names: 2 to 11 letters, digits or '_', a letter first; a reserved name is
        // refused for any other benefit type or category than its own.
        [Fact]
        public void PayrollFieldNamesAreValidated()
        {
            Assert.True((bool)Call("ValidPayrollFieldName", "Bonus_1"));
            Assert.False((bool)Call("ValidPayrollFieldName", "1Bonus"));
            Assert.False((bool)Call("ValidPayrollFieldName", "B"));
            int retirement = (int)Sage.Zenvato.DataTypes.PayrollFieldCategory.Retirement;
            Assert.False((bool)Call("CheckForReservedPayrollFieldName", "adopt", (int)Sage.Zenvato.DataTypes.PayrollBenefitType.Adoption, retirement));
            Assert.True((bool)Call("CheckForReservedPayrollFieldName", "adopt", (int)Sage.Zenvato.DataTypes.PayrollBenefitType.DependentCareReimbursementPlan, retirement));
        }
    

        // Strings kept encrypted by the native side: encrypted into its string object, and the
        // encrypted text decrypted back to the original.
        [Fact]
        public void StringsAreEncryptedAndDecryptedIntoNativeStrings()
        {
            IntPtr text = Marshal.AllocHGlobal(IntPtr.Size);
            ConstructEmptyString(text);
            try
            {
                Call("EncryptRijndaelSimple", "Bellwether Garden Supply", text);
                string encrypted = Marshal.PtrToStringAnsi(GetSimpleString(text));
                Assert.NotEqual("Bellwether Garden Supply", encrypted);
                Call("DecryptRijndaelSimple", encrypted, text);
                Assert.Equal("Bellwether Garden Supply", Marshal.PtrToStringAnsi(GetSimpleString(text)));
            }
            finally
            {
                DestroyString(text);
                Marshal.FreeHGlobal(text);
            }
        }
    }
}
