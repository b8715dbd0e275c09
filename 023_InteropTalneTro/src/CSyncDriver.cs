// The rest of the interop for the native TalneTro sync-driver type library, which the repo lacks: the
// driver interface, its coclass and the event interface that the sink helper and event provider beside
// this file serve. Members are those its user calls (101's PPSSyncTool). The interface IID and class CLSID
// of the native library are not in the repo: the two Guids below are this build's own and must be replaced
// by the type library's when it is re-imported with tlbimp where the native server is registered. The
// interface is called through IDispatch by member name, so only the called members are declared.
namespace Interop.TalneTro
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISyncDriverEvents_UpdateStatusEventHandler([In] int lngCurStep, [In] int lngSyncType, [In, MarshalAs(UnmanagedType.BStr)] string strStatus);

    [ComEventInterface(typeof(_ISyncDriverEvents), typeof(_ISyncDriverEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _ISyncDriverEvents_Event
    {
        event _ISyncDriverEvents_UpdateStatusEventHandler UpdateStatus;
        event _ISyncDriverEvents_SyncStepsEventHandler SyncSteps;
    }

    [ComImport, Guid("58C200B2-1086-4B66-8D7A-AE4C0D291BAC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISyncDriver
    {
        string URL { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        bool UseProxy { get; [param: In] set; }
        int TimeOut { get; [param: In] set; }
        bool Sync([In, MarshalAs(UnmanagedType.BStr)] string strEmail, [In, MarshalAs(UnmanagedType.BStr)] string strPassword, [In, MarshalAs(UnmanagedType.BStr)] string strCoId,
            [In, MarshalAs(UnmanagedType.BStr)] string strDesktopProductId, [In, MarshalAs(UnmanagedType.BStr)] string strExternalCoId, [In, MarshalAs(UnmanagedType.BStr)] string strUserDefined);
        bool GetCompanyInfo([In, MarshalAs(UnmanagedType.BStr)] string strEmail, [In, MarshalAs(UnmanagedType.BStr)] string strPassword,
            [In, MarshalAs(UnmanagedType.BStr)] string strExternalCoId, [In, MarshalAs(UnmanagedType.BStr)] string strDesktopProductId);
        [return: MarshalAs(UnmanagedType.BStr)] string GetXML();
        [return: MarshalAs(UnmanagedType.BStr)] string GetResultInfoXML();
        void Cancel();
    }

    [ComImport, Guid("58C200B2-1086-4B66-8D7A-AE4C0D291BAC"), CoClass(typeof(CSyncDriverClass))]
    public interface CSyncDriver : ISyncDriver, _ISyncDriverEvents_Event
    {
    }

    [ComImport, Guid("239FFAC4-A9C1-420C-90DD-B93A1B20FF86"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Interop.TalneTro._ISyncDriverEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CSyncDriverClass : ISyncDriver, CSyncDriver, _ISyncDriverEvents_Event
    {
        public virtual extern string URL { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool UseProxy { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int TimeOut { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Sync(string strEmail, string strPassword, string strCoId, string strDesktopProductId, string strExternalCoId, string strUserDefined);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetCompanyInfo(string strEmail, string strPassword, string strExternalCoId, string strDesktopProductId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetXML();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetResultInfoXML();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Cancel();
        public virtual extern event _ISyncDriverEvents_UpdateStatusEventHandler UpdateStatus;
        public virtual extern event _ISyncDriverEvents_SyncStepsEventHandler SyncSteps;
    }

    /// <summary>The provider's other half: the event interface over the add_/remove_ methods and, on collection (or Dispose) every sink still advised is
    /// unadvised and the connection point released.</summary>
    internal sealed partial class _ISyncDriverEvents_EventProvider
    {
        event _ISyncDriverEvents_UpdateStatusEventHandler _ISyncDriverEvents_Event.UpdateStatus
        {
            add => add_UpdateStatus(value);
            remove => remove_UpdateStatus(value);
        }

        event _ISyncDriverEvents_SyncStepsEventHandler _ISyncDriverEvents_Event.SyncSteps
        {
            add => add_SyncSteps(value);
            remove => remove_SyncSteps(value);
        }

        ~_ISyncDriverEvents_EventProvider() => UnadviseAll();

        private void UnadviseAll()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    return;
                foreach (_ISyncDriverEvents_SinkHelper sink in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
