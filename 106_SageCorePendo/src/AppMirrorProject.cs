namespace Sage.Core.Pendo
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Reflection;
    using System.Resources;
    using System.Linq;
    using System.Security;
    using System.Web;
    using Microsoft.Win32;
    using System.Windows.Forms;
    using System.Security.AccessControl;
    using System.Runtime.InteropServices;
    using SHDocVw;
    using System.Runtime.CompilerServices;

    #region Scripting
    /// <summary>
    /// Matches the (sender, args) shape of every IOPWorkerEvents member.
    /// </summary>
    public delegate void GuideEventHandler(object sender, OPGuideEventArgs args);

    /// <summary>
    /// This is a dispatch-only event interface, and COM clients bind to its members by DispId.
    /// Existing ids must keep their numbers, and new events need new ones. The Guid must stay fixed
    /// for clients already built against it.
    /// </summary>
    [Guid("66173458-D4C0-46BC-B580-A8323234987F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IOPWorkerEvents {
        [DispId(1)]
        void ShowGuide(object sender, OPGuideEventArgs args);

        [DispId(2)]
        void QUATATRAGuide(object sender, OPGuideEventArgs args);

        [DispId(3)]
        void GuideAction(object sender, OPGuideEventArgs args);

        [DispId(4)]
        void GuideDismiss(object sender, OPGuideEventArgs args);

        [DispId(5)]
        void WindowMoved(object sender, OPGuideEventArgs args);

        [DispId(6)]
        void WindowResized(object sender, OPGuideEventArgs args);

        [DispId(7)]
        void GuideStep(object sender, OPGuideEventArgs args);
    }

    /// <summary>
    /// Matches the (sender, data) shape of IOPWorkerScriptingEvents and of the handlers BrowserForm
    /// attaches to WorkerScripting.
    /// </summary>
    public delegate void ScriptingEventHandler(object sender, string data);

    /// <summary>
    /// No InterfaceType is given, so the interface is exposed as dual. Member order is the vtable
    /// order for early-bound callers, so append new members rather than reorder them. The same rule
    /// holds for the other interfaces here that have no InterfaceType.
    /// </summary>
    [Guid("0D3AF043-4395-4F61-82E7-BD8223D5EB1E")]
    [ComVisible(true)]
    public interface IOPScripting
    {
        void OnStatus(string status);

        void OnShowGuideRequest(string data);

        void OnQUATATRAGuideNotification(string data);

        void OnGuideReady(string data);

        void OnGuideAction(string action);

        void OnGuideStep(int step);

        void OnGuideDismiss(bool dontShowAgain);
    }

    /// <summary>
    /// Same DispId and Guid rules as IOPWorkerEvents.
    /// </summary>
    [Guid("F7352997-B3A1-4743-BA7F-081612AC7315")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IOPWorkerScriptingEvents
    {
        [DispId(1)]
        void ShowGuideRequest(object sender, string data);

        [DispId(2)]
        void QUATATRAGuideNotification(object sender, string data);

        [DispId(3)]
        void GuideReady(object sender, string data);

        [DispId(4)]
        void Status(object sender, string data);
    }

    /// <summary>
    /// Imports the MSHTML IDocHostShowUI interface. The Guid, IUnknown base, method order and
    /// signatures must match the native definition exactly, or MSHTML calls the wrong slot.
    /// </summary>
    [Guid("C4D244B0-D43E-11CF-893B-00AA00BDCE1A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IDocHostShowUI
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of turning it into an exception, and 0
        /// means S_OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U4)]
        int ShowMessage(
            [In]IntPtr hwnd, 
            [MarshalAs(UnmanagedType.LPWStr), In]string lpstrText, 
            [MarshalAs(UnmanagedType.LPWStr), In]string lpstrCaption,
            [In]int dwType, 
            [MarshalAs(UnmanagedType.LPWStr), In]string lpstrHelpFile,
            [In]int dwHelpContext,
            out int lpResult);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U4)]
        int ShowHelp(
            [In]IntPtr hwnd,
            [MarshalAs(UnmanagedType.LPWStr), In] string pszHelpFile,
            [In]int uCommand,
            [In]int dwData,
            [In] POINT ptMouse,
            [MarshalAs(UnmanagedType.IDispatch), In]object pDispatchObjectHit);
    }

    /// <summary>
    /// Passed by value to native code. The fields must stay two 32-bit ints in x, y order to match
    /// the Win32 POINT layout.
    /// </summary>
    public struct POINT {
        public int x;
        public int y;
    }
    #endregion

    #region OceanPie Interface

    /// <summary>
    /// The call order follows from the return types: CreateAccount, then CreateWorker, then SetUser
    /// or SetAnonymous, then Run or RunSettings.
    /// </summary>
    [Guid("77C65FBF-EB8A-49BF-BD74-0F41A486852C")]
    [ComVisible(true)]
    public interface IOPFactory
    {
        /// <summary>
        /// Creates a <see cref="IOPWorkerInitializer"/> instance for a new <see cref="OPWorker"/> associated with the <paramref name="account"/>.
        /// </summary>
        /// <param name="account">The <see cref="OPAccount"/> to be associated with the new <see cref="OPWorker"/>.</param>
        /// <returns>A new <see cref="IOPWorkerInitializer"/> instance for the new <see cref="OPWorker"/> associated with the <paramref name="account"/>.</returns>
        IOPWorkerInitializer CreateWorker(OPAccount account);

        /// <summary>
        /// Creates an <see cref="OPAccount"/> initialized with account specific information.
        /// </summary>
        /// <param name="apiKey">The API Key for the account. Used to identify the Application and Plan Guides associated with the account.</param>
        /// <param name="accountId">Unique identifier of the account associated with the <paramref name="apiKey"/></param>
        /// <param name="product">ERP-X Product Id</param>
        /// <param name="app">ERP-X Application Id</param>
        /// <param name="version">ERP-X Application version</param>
        /// <param name="country">ERP-X Account's Country</param>
        /// <param name="plan">ERP-X Account's Service Plan</param>
        /// <param name="expires">ERP-X Account's Service End Date</param>
        /// <returns>An <see cref="OPAccount"/> initialized with the account specific information.</returns>
        OPAccount CreateAccount(string apiKey, string accountId,
            string product, string app, int version,
            string country, string plan, int expires);

        /// <summary>
        /// Creates an <see cref="OPUser"/> initialized with user specific information.
        /// </summary>
        /// https://developers.pendo.io/docs/?bash#identify
        /// <param name="id">Unique identifier on which Pendo will associate the user.</param>
        /// <param name="isDemo">Determines if the session should be considered a demo session.</param>
        /// <param name="isNew">Determines if the <paramref name="id"/> is used as the user's identifier.</param>
        /// <returns>An <see cref="OPUser"/> initialized with the user specific information.</returns>
        OPUser CreateUser(string id, bool isDemo, bool isNew);

        /// <summary>
        /// Creates an <see cref="OPSettings"/> initialized with OceanPie Settings.
        /// </summary>
        /// <returns>An <see cref="OPSettings"/> initialized with OceanPie Settings.</returns>
        OPSettings CreateSettings();
    }

    /// <summary>
    /// Only IOPWorkerContext offers Run, so one of these two methods must be called before a worker
    /// can start.
    /// </summary>
    [Guid("AE6335FC-D0FB-49CB-87EA-557FEFCA87A9")]
    [ComVisible(true)]
    public interface IOPWorkerInitializer
    {
        IOPWorkerContext SetUser(OPUser user);

        IOPWorkerContext SetAnonymous();
    }

    [Guid("579330E5-6484-4EBA-A47F-1D20DB125991")]
    [ComVisible(true)]
    public interface IOPWorkerContext
    {
        /// <summary>
        /// Starts execution of OceanPie Application Platform using <see cref="IOPAccount"/>, <see cref="IOPUser"/> and <see cref="IOPSettings"/>.
        /// </summary>
        /// <returns>The initialized <see cref="OPWorker"/>.</returns>
        OPWorker Run();

        /// <summary>
        /// Same execution as the no-argument <see cref="Run()"/>, but uses <see cref="IOPAccount"/> and <see cref="IOPUser"/> to initialize the <see cref="IOPWorker"/> with the values of <see cref="IOPSettings"/>.
        /// </summary>
        /// <param name="settings">Determines the communication Plan of action. The IOPSettings.Mode property is used to determine the Production, Debug, or Staged channels.</param>
        /// <returns>The initialized <see cref="OPWorker"/>.</returns>
        OPWorker RunSettings(OPSettings settings);
        
    }

    [Guid("0080CB38-3186-4BD4-A08C-E813B839E8BE")]
    [ComVisible(true)]
    public interface IOPUser {
        string Id { get; }
        bool IsDemo { get; }
        bool IsNew { get; }

        /// <summary>
        /// Adds the requested name with the given value.
        /// </summary>
        /// <param name="name">Name of the key.</param>
        /// <param name="value">Value of the key, nullable.</param>
        void Add(string name, string value);
        string Session { get; }
    }

    [Guid("FF1382A4-140C-424E-A936-8D3525972645")]
    [ComVisible(true)]
    public interface IOPAccount {
        string Id { get; }
        string Product { get; }
        string App { get; }
        int Version { get; }
        string Country { get; }
        string Plan { get; }
        /// <summary>
        /// Expires and Version are ints, matching the CreateAccount parameters they come from.
        /// </summary>
        int Expires { get; }

        /// <summary>
        /// Adds the requested key and value to the Account.
        /// </summary>
        /// <param name="name">Name of the key.</param>
        /// <param name="value">Value of the key, nullable.</param>
        void Add(string name, string value);
    }

    /// <summary>
    /// Dispose here is a COM member of its own, not IDisposable. BrowserForm's request loop ends
    /// only after the worker reports Disposing.
    /// </summary>
    [ComVisible(true)]
    [Guid("78A7B2AE-5118-4F5A-BD67-49494956797A")]
    public interface IOPWorker
    {
        void Dispose();

        /// <summary>
        /// Queues a module or feature interaction based on the values of the parameters.
        /// </summary>
        /// <param name="module">Name of the module (or module group) where the interaction occurred.</param>
        /// <param name="feature">Name of the module's [sub]feature where the interaction occurrence.</param>
        void QueueInteraction(string module, string feature = "");

        /// <summary>
        /// Requests a guide to be displayed when available with the requested name and context.
        /// </summary>
        /// <param name="guideId">Unique identifier of the requested guide.</param>
        /// <param name="module">Name of the module (or module group) where the request originated.</param>
        /// <param name="feature">Name of the module's [sub]feature where the request originated.</param>
        void QueueGuide(string guideId, string module = "", string feature = "");

        OPWorker SetUser(OPUser user);

        void QueueReplay(string url);

        void QueueModuleInteraction(string module, string cid = "");

        void QueueFeatureInteraction(string module, string feature, string cid = "");

        /// <summary>
        /// COM has no params arrays, so tracking data travels as up to ten fixed key/value pairs.
        /// The "" defaults let callers omit unused pairs.
        /// </summary>
        void QueueModuleInteractionWithTracking(string module, string cid = "", string trackingName = "", string key0 = "", string value0 = "", string key1 = "", string value1 = "", string key2 = "", string value2 = "", string key3 = "", string value3 = "", string key4 = "", string value4 = "", string key5 = "", string value5 = "", string key6 = "", string value6 = "", string key7 = "", string value7 = "", string key8 = "", string value8 = "", string key9 = "", string value9 = "");

        void QueueFeatureInteractionWithTracking(string module, string feature, string cid = "", string trackingName = "", string key0 = "", string value0 = "", string key1 = "", string value1 = "", string key2 = "", string value2 = "", string key3 = "", string value3 = "", string key4 = "", string value4 = "", string key5 = "", string value5 = "", string key6 = "", string value6 = "", string key7 = "", string value7 = "", string key8 = "", string value8 = "", string key9 = "", string value9 = "");
    }

    [Guid("99F0D56F-E60C-456B-A967-8C4CD21C56E8")]
    [ComVisible(true)]
    public interface IOPGuideEventArgs {
        string Module { get; }

        string Feature { get; }

        string Id { get; }

        string Url { get; }

        string Name { get; }

        string Kind { get; }

        int Steps { get; }
        
        string LaunchMethod { get; }

        bool AutoHeight { get; }

        int Width { get; }

        int Height { get; }

        string Action { get; }

        bool IsWalkthrough { get; }

        /// <summary>
        /// Retrieves the Guide.Values value with the requested name.
        /// </summary>
        /// <param name="name">Name of the value.</param>
        /// <returns>Value of the guide value, null if no the guide does not have a value with the requested name.</returns>
        string TryGetValue(string name);

        int WindowLocationX { get; }

        int WindowLocationY { get; }

        int WindowSizeWidth { get; }

        int WindowSizeHeight { get; }

        string RequestUrl { get; }

        bool Dismissed { get; }

        /// <summary>
        /// Gets the [ Module, Feature, Id ] combined value as the Key property value.
        /// </summary>
        /// <returns>Value of the Key property computed from the composition (Module, Feature, Id).</returns>
        string Key { get; }

        /// <summary>
        /// These two are the only settable properties besides the Set methods, so a handler can
        /// change window style before the guide is shown.
        /// </summary>
        bool WindowSizable { get; set; }

        bool WindowModeless { get; set; }

        void SetWindowLocation(int x, int y);

        void SetWindowSize(int w, int h);

        int Step { get; }

        /// <summary>
        /// The window handle is carried as a 32-bit int.
        /// </summary>
        int ClientWindowHandle { get; }
        string CId { get; }
    }

    [Guid("9EDC384B-F4D1-4CAB-9D0B-EC4D7BEA35BD")]
    [ComVisible(true)]
    public interface IOPSettings
    {
        bool IsDebug { get; set; }

        bool IsStaged { get; set; }

        string Mode { get; set; }
    }
    #endregion

}
