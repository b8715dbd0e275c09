/*
 * Declares the COM interfaces this assembly uses. Three are IUnknown-based imports laid out to
 * match native vtables: an object-safety interface and the OLE client-site and container
 * interfaces. Two are dispatch interfaces in the PawWebLib namespace whose members are bound by
 * fixed DISPIDs. One of these wraps a file-open dialog's properties; the other exposes host
 * application services such as permission checks, merchant sign-in values, direct-deposit payroll
 * figures, company opening and window launching. Nothing here holds state. Changing a GUID, or the
 * member order of an IUnknown interface, stops binding to existing COM objects.
 */
namespace Sage.Zenvato.InternetProducts
{
    using System;
    using System.Windows.Forms;
    using Sage.Zenvato.InternetProducts;
    using System.Runtime.InteropServices;


    #region Interop Guid and Interface Definitions

    /// <summary>
    /// ComImport with InterfaceIsIUnknown means calls go through the vtable in declaration order,
    /// so the two methods must stay in this order.
    /// </summary>
    [ComImport, Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig hands back the HRESULT as the int result instead of raising a failure code
        /// as an exception, so callers must check the returned value themselves.
        /// </summary>
        [PreserveSig]
        int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
        [PreserveSig]
        int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }

    namespace PawWebLib
    {
        /// <summary>
        /// Each property has separate DISPIDs for its getter and setter, so the numbers run in
        /// pairs from 1 to 12 and ShowOpen takes 13.
        /// </summary>
        [Guid(COMInterfaceDefs.ICommonDialogCtlClassGuid)]
        public interface ICommonDialogCtlClass
        {
            bool CancelError { [DispId(1)] get; [DispId(2)] set; }
            string DefaultExt { [DispId(3)] get; [DispId(4)] set; }
            string Filter { [DispId(5)] get; [DispId(6)] set; }
            string DialogTitle { [DispId(7)] get; [DispId(8)] set; }
            int Flags { [DispId(9)] get; [DispId(10)] set; }
            string FileName { [DispId(11)] get; [DispId(12)] set; }
            [DispId(13)]
            void ShowOpen();
        }
    }

    // ComInterop definitions 
    [Guid("00000118-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleClientSite
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from any of these six methods is raised as an
        /// exception on the managed side; the methods must keep this vtable order.
        /// </summary>
        void SaveObject();

        void GetMoniker(uint dwAssign, uint dwWhichMoniker, object ppmk);

        void GetContainer(out IOleContainer ppContainer);

        void ShowObject();

        void OnShowWindow(bool fShow);

        void RequestNewObjectLayout();
    }

    [ComImport, Guid("0000011B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleContainer
    {
        /// <summary>
        /// The MarshalAs attributes fix the native types: grfFlags goes as an unsigned 32-bit value
        /// and the output as a native array.
        /// </summary>
        void EnumObjects([In, MarshalAs(UnmanagedType.U4)] int grfFlags, 
                        [ Out, MarshalAs(UnmanagedType.LPArray) ] 
                        object[] ppenum
                        );
        void ParseDisplayName([ In, MarshalAs(UnmanagedType.Interface) ]
                                object pbc, 
                                [In, MarshalAs(UnmanagedType.BStr) ] 
                                string pszDisplayName, 
                                [Out, MarshalAs(UnmanagedType.LPArray)] 
                                int[] pchEaten, 
                                [ Out, MarshalAs(UnmanagedType.LPArray) ] 
                                object[] ppmkOut
                                );
       /// <summary>
       /// fLock is marshalled as a 32-bit integer rather than as a managed bool.
       /// </summary>
       void LockContainer([ In,MarshalAs(UnmanagedType.I4) ] 
                            int fLock
                            );
    }
    #endregion

    namespace PawWebLib
    {
        /// <summary>
        /// Late-bound callers reach these members by DISPID, so renumbering one breaks them; no
        /// member here uses 13 to 15.
        /// </summary>
        [Guid(COMInterfaceDefs.IAppObjGuid)]
        public interface IAppObj
        {
            [DispId(1)]
            Interop.WelvivioServer.WelvivioAccessLevel GetUserAccessLevel(Interop.WelvivioServer.WelvivioPermissionTaskType task);
            [DispId(2)]
            bool CurrentUserHasFullAccess(Interop.WelvivioServer.WelvivioPermissionSummaryType task);
            /// <summary>
            /// Optional lets COM callers omit arg entirely.
            /// </summary>
            [DispId(3)]
            void ExecuteCommand(string cmd, [Optional] object arg);
            [DispId(4)]
            void CloseHTMLWindow(string name);
            [DispId(5)]
            void LaunchIEWindow(string url);
            [DispId(6)]
            void OpenTransactionCenter(Interop.WelvivioServer.PeachTransactionCenterObjects streamId);
            [DispId(7)]
            string CustomerNumber { get; }
            [DispId(8)]
            string SerialNumber { get; }
            [DispId(9)]
            string GetUserIDToMerchant();
            /// <summary>
            /// Only the length of the stored merchant password is exposed; the interface has no
            /// getter for the password itself.
            /// </summary>
            [DispId(10)]
            short GetUserPasswordToMerchantLength();
            [DispId(11)]
            void SetUserIDToMerchant(string value);
            [DispId(12)]
            void SetUserPasswordToMerchant(string value);
            [DispId(16)]
            void RunSCExport();
            [DispId(17)]
            void SetOTMValue(string key, short value);
            [DispId(18)]
            short GetOTMValue(string key);
            [DispId(19)]
            void LaunchServicePage(int nServiceID, string sOSRC);
            [DispId(20)]
            decimal GetDirDepCreditLimit();
            /// <summary>
            /// Both outputs are untyped objects that the host fills in.
            /// </summary>
            [DispId(21)]
            void GetDirDepPaycheckCountAndAmount(out object PaycheckCount, out object PaycheckTotal);
            [DispId(22)]
            DateTime GetDirDepPaycheckCutoffDate();
            [DispId(23)]
            int GetDirDepPreNoteCount();
            [DispId(24)]
            int AnyUnprocessedDirDepPaychecksBeforeDate(DateTime AsOfDate);
            [DispId(25)]
            int ProductTypeCode { get; }
            [DispId(26)]
            string DataPath { get; }
            [DispId(27)]
            void OpenCompany(string path);
            [DispId(28)]
            void LaunchTORDALORSignupPage();
            [DispId(29)]
            void LaunchTORDALORSignupPageWithTracking(int accessPoint);
        }
    }
}
