using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MelmeNex.Shared;
using static MelmeNex.Shared.Win32Internal;
using MelmeNex.Shared.Logging;

using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;
using MelmeNex.WindowMonitor.Types;
using MelmeNex.Monitor.Public;
using MelmeNex.Monitor.Communication;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;

namespace MelmeNex.Monitor
{
  public class MsgMonitor : AppWindowMessageMonitor,
    IDisposable,
    IMsgMonitorToEngine, IWinMsgReturnMonitor
  {
    private const string CHANNEL_NAME = "MelmeNexRemotingWindowClient";

    private const int VK_SHIFT = 0x10;
    private const int VK_CONTROL = 0x11;
    private const int KEY_PRESSED = 0x8000;

    [DllImport("user32.dll", EntryPoint = "GetKeyState")]
    private static extern short GetKeyState(int nVirtKey);

    //--------------- member vars for talking to the Rat server -----------------
    private bool _connectedToRemoteServer = false;
    private IpcClientChannel _channel;


    //---------------------- Msg handling events ---------

    #region msq handletypes

    private struct MsgNeededEventWrap
    {
      public bool IsNeeded;
      public MonitorEvents MsgMonitorEventBlock;

      public MsgNeededEventWrap( bool isNeeded, MonitorEvents msgMonitorEv)
      {
        this.IsNeeded = isNeeded;
        this.MsgMonitorEventBlock = msgMonitorEv;
      }
    };

    /// <summary>
    /// To Register we use a MonitorEvents block, which is a one or more message queues, a lambda that will check for ident and another for interest
    /// </summary>
    private List<MonitorEvents> m_registeredObservEventQs = new List<MonitorEvents>( 3);

    /// <summary>
    /// Top window mapping to observers in the registered observer block
    /// </summary>
    private Dictionary<string, List<MsgNeededEventWrap>> m_topWindowObservers 
      = new Dictionary<string, List<MsgNeededEventWrap>>(3);

    #endregion

    #region WinMessage passing methods

    public void RegisterToMsgQueue(MonitorEvents msgEvents)
    {
      RegisterToMsgQueueLock( msgEvents);
    }

    internal void RegisterToMsgQueueLock(MonitorEvents msgEvents)
    {
      try
      {
        MyMonitorLock.ClassLock.EnterWriteLock();
        m_registeredObservEventQs.Add( msgEvents);
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitWriteLock();
      }
    }

    public void UnRegisterFromMsgQueue( MonitorEvents msgEvents)
    {
      UnRegisterFromMsgQueueLock( msgEvents);
    }

    internal void UnRegisterFromMsgQueueLock(MonitorEvents msgEvents)
    {
      try
      {
        MyMonitorLock.ClassLock.EnterWriteLock();
        m_registeredObservEventQs.Remove( msgEvents);
        Dictionary<string, List<MsgNeededEventWrap>>.KeyCollection keyColl = m_topWindowObservers.Keys;
        // Only the list values are changed here, not the dictionary itself, so enumerating the
        // keys stays valid.
        foreach ( string key in keyColl)
        {
          List<MsgNeededEventWrap> observs = m_topWindowObservers[key];
          // Entries may be null after a top window is destroyed; see
          // RemoveObservsFromWindowToObservMap.
          if ( observs != null)
          {
            IEnumerable<MsgNeededEventWrap> removeObservs
              = observs.Where( que => (que.MsgMonitorEventBlock == msgEvents));
            // Only the first matching wrap is removed from each top window's list. Each block is
            // added to a list at most once.
            if ( removeObservs.Count() > 0)
            {
              observs.Remove( removeObservs.ToArray()[0]);
            }
          }
        }
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitWriteLock();
      }
    }

    public string GetWindowKeyForId( string windowId)
    {
      string strRetn = null;
      try
      {
        MyMonitorLock.ClassLock.EnterReadLock();
        // The lookup runs under the read lock because the monitor interface shares this lock.
        IWindowMonitoring monitorSelected = m_monitorInterface.GetMonitorViaId( windowId);
        if ( monitorSelected != null)
        {
          strRetn = monitorSelected.Key;
        }
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitReadLock();
      }
      return strRetn;
    }

    public IntPtr GetHwndForTopWindowViaId(string topWindowId)
    {
      IntPtr retnHwnd = IntPtr.Zero;
      try
      {
        MyMonitorLock.ClassLock.EnterReadLock();
        IWindowMonitoring monitorSelected = m_monitorInterface.GetMonitorViaId( topWindowId);
        // Only top-window monitors give a handle; otherwise IntPtr.Zero is returned.
        if ( monitorSelected != null 
          && monitorSelected.IsTopWindow)
        {
          retnHwnd = monitorSelected.GetHwnd();
        }
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitReadLock();
      }
      return retnHwnd;
    }

    public IWindowTracker GetWindowTrackerForTopWindowViaId(string topWindowId, WindowTrackerCallback callback)
    {
      IWindowTracker windowTracker = null;
      string monitoredWindowKey = null;
      try
      {
        MyMonitorLock.ClassLock.EnterReadLock();
        IWindowMonitoring monitorSelected = m_monitorInterface.GetMonitorViaId( topWindowId);
        if ( monitorSelected != null 
          && monitorSelected.IsTopWindow)
        {
          windowTracker = monitorSelected.GetWindowTracker();
          monitoredWindowKey = monitorSelected.Key;
        }
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitReadLock();
      }
      // The callback runs outside the read lock, so it can call back into lock-taking methods.
      // When no matching window is found it receives null for both the key and the tracker.
      if ( callback != null)
      {
        callback( monitoredWindowKey, windowTracker);
      }
      return windowTracker;
    }

    public IWindowTracker GetWindowTrackerForFieldViaId(string topWindowId, 
      string windowId, WindowTrackerCallback callback)
    {
      IWindowTracker windowTracker = null;
      string monitoredWindowKey = null;
      try
      {
        MyMonitorLock.ClassLock.EnterReadLock();
        IWindowMonitoring monitorSelected = m_monitorInterface.GetMonitorViaId(windowId);
        // Only non-top windows are accepted. topWindowId does not take part in the lookup.
        if ((monitorSelected != null)
          && (!monitorSelected.IsTopWindow))
        {
          windowTracker = monitorSelected.GetWindowTracker();
          monitoredWindowKey = monitorSelected.Key;
        }
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitReadLock();
      }
      if ( callback != null)
      {
        callback(monitoredWindowKey, windowTracker);
      }
      return windowTracker;
    }

    public WindowEventCallbacks GetWindowEventsBlock( string key)
    {
      WindowEventCallbacks windowEvents = null;
      try
      {
        MyMonitorLock.ClassLock.EnterReadLock();
        IWindowMonitoring monitorSelected = m_monitorInterface.GetMonitor(key);
        if (monitorSelected != null)
        {
          windowEvents = monitorSelected.GetWindowEventsBlock();
        }
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitReadLock();
      }
      return windowEvents;
    }
    #endregion

    #region Thread startup code
    /// <summary>
    /// Tells whether monitor requires startup on the UI thread.  In this case, yes, we do...
    /// </summary>
    public bool RequiresUiThreadStartup { get { return true; } }

    ///
    /// Since this class is required to be opened on the UI thread.  This class then simply kicks off
    /// a wndproc hook which will process any events later.
    ///   
    /// <summary>
    /// Call this from the code executing on the UI thread.  It startups up various pieces of infrastructure to collect
    /// messages that must start on the UI thread.
    /// </summary>
    public void SetMonitoringOnCurrentUiThread()
    {
      // The hook is bound to the calling thread's OS id, so this must run on the UI thread whose
      // messages are to be watched.
      InitializeThread(Win32Internal.GetCurrentThreadId());
      // The providers are fetched through MEF only once. A later call on another UI thread
      // installs a new hook but keeps the existing providers and monitor interface.
      if ( m_idProvider == null || m_monitorProvider == null)
      {
        //Set up the component composition classes for MEF
        ProviderManager.GetInstance().RegisterProviders();
        //Get the id provider from the component composition class, use it
        SetIdProvider( 
          ProviderManager.GetInstance().GetResourceIdProvider());
        //Get the monitoring provider from the component composition class and use it.
        SetMonitorProvider( ProviderManager.GetInstance().GetWindowMonitorProvider());
        //Get the window monitor interface, which is used to manipulate window monitors.
        SetMonitorInterfaceFromProvider();
      }
    }

    /// <summary>
    /// Needs to be separable because sometimes we need to hook the window proc earlier than actually being allowed to 
    /// monitor.
    /// </summary>
    public void StartMonitoring()
    {
      // The hook can be attached before this is called; messages are processed only while Listen
      // is true.
      m_msghook.Listen = true;
    }

    /// <summary>
    /// Stop monitoring
    /// </summary>
    public void StopMonitoring()
    {
      m_msghook.Listen = false;
    }

    /// <summary>
    /// Given the id-provider that is currently available, it will return the identification generator from that
    /// </summary>
    /// <returns></returns>
    public object GetIdentificationGeneratorFromIdProvider()
    {
      if ( m_idProvider == null)
      {
        throw new InvalidOperationException("No provider to get id generator. Must start monitering on thread first.");
      }
      return m_idProvider.GetIdentificationGenerator();
    }

    /// <summary>
    /// Given the monitor provider, it will return one for the unmanaged or managed code. (IWindowsMonitorProvider
    /// from MelmeNex.WindowMonitor.Types
    /// </summary>
    /// <returns></returns>
    public IWindowMonitorProviderFactory GetMonitorProvider()
    {
      if ( m_monitorProvider == null)
      {
        throw new InvalidOperationException("No provider available. Must start monitering on thread first.");
      }
      return m_monitorProvider;
    }

    /// <summary>
    /// Mutator, sets the ident provider
    /// </summary>
    /// <param name="idProvider"></param>
    public void SetIdProvider( IWindowIdentificationProviderFactory idProvider)
    {
      // The field is assigned before the null check, so a null argument clears any earlier
      // provider and then throws.
      m_idProvider = idProvider;
      if ( m_idProvider == null)
      {
        throw new ArgumentNullException("idProvider");
      }
    }

    /// <summary>
    /// Mutator, sets the monitor provider (IWindowsMonitorProvider from MelmeNex.WindowMonitor.Types
    /// </summary>
    /// <param name="monitorProvider"></param>
    public void SetMonitorProvider( IWindowMonitorProviderFactory monitorProvider)
    {
      // As with SetIdProvider, a null argument clears the field before the exception is thrown.
      m_monitorProvider = monitorProvider;
      if ( m_monitorProvider == null)
      {
        throw new ArgumentNullException( base.GetType().Name + " > monitorProvider");
      }
    }

    #endregion

    #region RAT client code
    /// <summary>
    /// Determines whether we're monitoring in normal mode or RAT mode, which collects active window
    /// control information via Shift+Ctrl+Mouseover, and after which is prints this output in the
    /// output window.  To be used by the RAT client.
    /// </summary>
    private bool InRemotingMode
    {
      get
      {
        // When the mode has not been set, it defaults to normal mode.
        if ( !m_inRemotingMode.HasValue)
        {
          m_inRemotingMode = false;
        }
        return m_inRemotingMode.Value;
      }
    }

    /// <summary>
    /// Startup the connections to the remoting server
    /// </summary>
    private void StartUpConnectionsToRemotingServer()
    {
      if ( !InRemotingMode) return;

      ConnectToServer();
      if ( TestDoesServerExist())
      {
        _connectedToRemoteServer = true;
      }

      if ( !_connectedToRemoteServer)
      {
        DisconnectFromServer();
      }
      string msg = string.Format(
        "In RAT Communication mode. Connection To RAT Server is {0}", _connectedToRemoteServer);
      AdvisorTraceSource.Instance.TraceDebug(msg);
    }

    /// <summary>
    /// Check if the server is up and we can connect
    /// </summary>
    /// <returns></returns>
    private bool TestDoesServerExist()
    {
      bool retn = false;
      try
      {
        Monitor.Communication.v1_0_IWindowMonitorCommunicator monCommunicator
          = (Monitor.Communication.v1_0_IWindowMonitorCommunicator)
            Activator.GetObject(typeof(Monitor.Communication.v1_0_IWindowMonitorCommunicator),
            Monitor.Communication.MonitorCommunicationValues.RemotingUriChannel());

        if ( monCommunicator != null)
        {
          // TestConnection is the first call that actually reaches the server, so failures show up
          // here as exceptions.
          retn = monCommunicator.TestConnection();
        }
      }
      catch( RemotingException rex)
      {
        _connectedToRemoteServer = true;
        AdvisorTraceSource.Instance.TraceDebug(string.Format(
          "Test Server Exists RemotingException> {0} \n ---> on port: {1}\n ---> channel: {2}",
          rex.Message, Monitor.Communication.MonitorCommunicationValues.FullRemotingUri(),
          Monitor.Communication.MonitorCommunicationValues.RemotingUriChannel()));
      }
      catch( Exception ex)
      {
        AdvisorTraceSource.Instance.TraceDebug(string.Format(
          "Test Server Exists Exception> {0}", ex.Message));
      }
      return retn;
    }

    /// <summary>
    /// Connect to the remoting server
    /// </summary>
    private void ConnectToServer()
    {
      try
      {
        // Channel names are unique within the process. An already registered channel with this
        // name is reused rather than registered again.
        IChannel channel = ChannelServices.GetChannel(CHANNEL_NAME);
        if ( channel != null)
        {
          _channel = channel as IpcClientChannel;
          AdvisorTraceSource.Instance.TraceDebug(string.Format(
            "ConnectToServer()> {0}", "Channel already started."));
          return;
        }

        BinaryClientFormatterSinkProvider clientProvider =
          new BinaryClientFormatterSinkProvider();

        IpcClientChannel channelCreated = //client to client
          new IpcClientChannel(CHANNEL_NAME, clientProvider);

        // The channel is registered with security turned off.
        ChannelServices.RegisterChannel(channelCreated, false);
        _channel = channelCreated;
        AdvisorTraceSource.Instance.TraceDebug(string.Format(
          "ConnectToServer()> {0}", "Connected."));
      }
      catch ( Exception ex)
      {
        AdvisorTraceSource.Instance.TraceDebug(string.Format(
          "ConnectToServer() Exception> {0}", ex.Message));
      }
    }

    /// <summary>
    /// Diconnect from the remoting server
    /// </summary>
    private void DisconnectFromServer()
    {
      if ( _channel != null)
      {
        ChannelServices.UnregisterChannel(_channel);
        _channel = null;
        AdvisorTraceSource.Instance.TraceDebug("DisconnectFromServer()> Disconnected our provider.");
      }
    }

    /// <summary>
    /// As a RAT client, we make some modifications to monitoring.  We will startup our remoting server
    /// connection and process an identification as a RAT client.
    /// </summary>
    /// <param name="windowDescr"></param>
    private void ProcessAsRemotingClient(IWindowIdent windowDescr)
    {
      //must see if shift+ctrl are down
      short shortRetn = GetKeyState( VK_SHIFT);
      // GetKeyState sets the high bit of its short result when the key is down. The short is
      // sign-extended, so a pressed key such as 0xFF80 gives 0xFFFFFF80, and masking with 0x8000
      // leaves 0x8000.
      bool shiftBtn = ((shortRetn & KEY_PRESSED) == KEY_PRESSED);
      if ( !shiftBtn) return;
      shortRetn = GetKeyState( VK_CONTROL);
      shiftBtn = ((shortRetn & KEY_PRESSED) == KEY_PRESSED);
      if ( !shiftBtn) return;

      //shift control is down so start up remoting again
      StartUpConnectionsToRemotingServer();
      // A send is made only when both Shift and Ctrl are down while focus changes, and only if the
      // server answered the connection test.
      if ( ! _connectedToRemoteServer) return;

      try
      {
        //and make call
        Monitor.Communication.v1_0_IWindowMonitorCommunicator monCommunicator
          = (Monitor.Communication.v1_0_IWindowMonitorCommunicator)
            Activator.GetObject(typeof(Monitor.Communication.v1_0_IWindowMonitorCommunicator),
              MonitorCommunicationValues.RemotingUriChannel());
        if ( monCommunicator != null)
        {
          GeneralDataPacket packet = new GeneralDataPacket(
            new KeyValuePair<string,string>[]
            {
              new KeyValuePair<string,string>( "TopWindow", windowDescr.GetIdentOfTopMostWindow().Id),
              new KeyValuePair<string,string>( "Control", windowDescr.GetIdentOfFieldWindow().Id)
            });
          monCommunicator.SendWindowId( packet);
        }
      }
      catch ( Exception ex)
      {
        AdvisorTraceSource.Instance.TraceDebug( string.Format(
          "ProcessAsRemotingClient() Exception> {0}", ex.Message));
      }
      finally
      {
        // The channel is unregistered after every attempt, so each send registers it again through
        // StartUpConnectionsToRemotingServer.
        DisconnectFromServer();
      }
    }

    #endregion

    /// <summary>
    /// Central synchronization class
    /// </summary>
    private MonitorLock m_monitorLock = new MonitorLock();

    /// <summary>
    /// Central synchronization class
    /// </summary>
    public MonitorLock MyMonitorLock {get { return m_monitorLock;}}

    #region IDisposable Members

    /// <summary>
    /// Dispose of this instance, releasing our Win32 API hook.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// The virtual method to handle the disposal logic.
    /// </summary>
    /// <param name="disposing">True causes managed objects also to be disposed off.
    /// False causes only unmanaged object to be disposed off.</param>
    protected virtual void Dispose(bool disposing)
    {
      // Dispose can be called more than once; later calls do nothing.
      if (!m_disposed)
      {
        if (disposing)
        {
          // Dispose managed objects here.
          m_msghook.Dispose();
          // The hook is disposed before the lock, so no callback that needs the lock should still
          // be running.
          m_monitorLock.Dispose();
        }
        // Assign the disposed flag.
        m_disposed = true;
      }
    }
    #endregion

    #region Private Members

    //--------------------- On Startup -----------
    private Msghook m_msghook;
    private IWindowIdentificationProviderFactory m_idProvider;
    private IWindowMonitorProviderFactory m_monitorProvider;

    /// <summary>
    /// Once initialized, it is the interface on how to monitor a window
    /// </summary>
    private IWindowMonitorsInterface m_monitorInterface;

    /// <summary>
    /// Check if this instance has been disposed of already.
    /// </summary>
    private bool m_disposed;

    /// <summary>
    /// Are we in a RAT instance
    /// </summary>
    private bool? m_inRemotingMode;

    /// <summary>
    /// The RAT mode ui rendering instance
    /// </summary>
    private InRemoteModeMessage m_msgBox = null;

    #endregion

    /// <summary>
    /// Actual internal win32 hook instructions
    /// </summary>
    /// <param name="osThreadId"></param>
    private void InitializeThread( uint osThreadId)
    {
      m_msghook = new Msghook();
      m_msghook.Attach( new Msghook.MsghookHandler( MsgMonitor.MsgProc),
        this, osThreadId);
      if ( InRemotingMode)
      {
        // A notice window is shown only in remoting mode. Its reference is dropped when the user
        // closes it.
        m_msgBox = new InRemoteModeMessage();
        m_msgBox.FormClosed += new FormClosedEventHandler(m_msgBox_FormClosed);
        m_msgBox.Msg = "In RAT Communication Mode.\n\nUse ctrl+shift while changing focus to send identification to RAT";
        m_msgBox.Show();
      }
    }

    private void m_msgBox_FormClosed(object sender, FormClosedEventArgs e)
    {
      m_msgBox = null;
    }

    private void SetMonitorInterfaceFromProvider()
    {
      if ( m_monitorProvider == null)
      {
        throw new InvalidOperationException(
          base.GetType().Name + " > monitorProvider is null");
      }
      // The monitor interface shares this class's lock object.
      m_monitorInterface = m_monitorProvider.GetWindowMonitorInterface( MyMonitorLock);
      if ( m_monitorInterface == null)
      {
        throw new InvalidOperationException(
          base.GetType().Name + " > monitor interface unavailable.");
      }
    }

    public override void Shutdown()
    {
      // State is cleared under the write lock before the base shutdown runs. Any error while
      // clearing is logged and not thrown, so the shutdown always continues.
      ClearCurrentState_Lock();

      base.Shutdown();
    }

    public override void ClearCurrentState_Lock()
    {
      try
      {
        MyMonitorLock.ClassLock.EnterWriteLock();
        ClearCurrentState();
      }
      catch ( Exception ex)
      {
        AdvisorTraceSource.Instance.TraceDebug(
          "MsgMonitor: Error occurred while clearing current state.  Message: " + ex.Message);
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitWriteLock();
      }
    }

    protected override void ClearCurrentState()
    {
      // Each collection is checked for null before it is cleared.
      if ( m_monitorInterface != null)
      {
        m_monitorInterface.ClearAll();
      }
      if ( m_topWindowObservers != null)
      {
        m_topWindowObservers.Clear();
      }
      if ( m_registeredObservEventQs != null)
      {
        m_registeredObservEventQs.Clear();
      }
      base.ClearCurrentState();
    }

    private IWindowMonitoring[] MonitorNewWindow_Lock(IWindowIdent newWindowIdent, bool forceMonitoring)
    {
      try
      {
        MyMonitorLock.ClassLock.EnterWriteLock();
        return MonitorNewWindow( newWindowIdent, forceMonitoring);
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// Monitor the new window and any other call backs from the chain
    /// </summary>
    /// <param name="newWindowIdent"></param>
    /// <param name="forceMonitoring" ></param>
    /// <returns></returns>
    private IWindowMonitoring[] MonitorNewWindow(IWindowIdent newWindowIdent, bool forceMonitoring)
    {
      // With no registered observers nothing is monitored, and the observer map is not updated,
      // even when forceMonitoring is true.
      if (m_registeredObservEventQs.Count() == 0) return null; //nobody interested

      IWindowIdent newWindowIdentT = newWindowIdent;
      if ( newWindowIdentT == null)
      {
        return null;
      }
      IWindowIdent topWindowIdent = newWindowIdentT.GetIdentOfTopMostWindow();
      WindowIdDescription topWindowDescription = new WindowIdDescription(
        topWindowIdent.Id, null);
      WindowIdDescription adjacentWindowToLook = !newWindowIdentT.IsTopWindow ?
        new WindowIdDescription(newWindowIdentT.TopWindowIdent.Id, null) : null;
      new WindowIdDescription( newWindowIdentT.Id, adjacentWindowToLook); 

      AdvisorTraceSource.Instance.TraceDebug(base.GetType().Name + string.Format(
        ": Request to Monitor. Top level id = {0}, Id={1}, Key={2}",
        topWindowDescription.Id, newWindowIdentT.Id, newWindowIdentT.Key));

      // An empty top-level or window id cannot be matched, so the window is neither monitored nor
      // recorded.
      if ( string.IsNullOrEmpty( topWindowDescription.Id) 
        || string.IsNullOrEmpty( newWindowIdentT.Id))
      {
        return null;
      }

      List<MsgNeededEventWrap> currentObserversForTopWindow = null;
      m_topWindowObservers.TryGetValue(topWindowIdent.Key, out currentObserversForTopWindow);
      List<MsgNeededEventWrap> newObserversForTopWindow = null;
      List<MsgNeededEventWrap> updatedObservsForTopWindow = null;
      GenerateUpdatedWindowToObservCollect( topWindowDescription, currentObserversForTopWindow,
        out newObserversForTopWindow, out updatedObservsForTopWindow);

      AdvisorTraceSource.Instance.TraceDebug(base.GetType().Name + string.Format(
        ": Number of updated observers for top window = {0}", updatedObservsForTopWindow.Count()));

      IWindowMonitoring[] windowsMonitored = null;

      bool atLeastOneObserverIsNeeded = updatedObservsForTopWindow.Any( item => item.IsNeeded);
      // Monitors are created when at least one observer wants this top window, or when the caller
      // forces it. Observers that were already stored also count toward this check.
      if ( atLeastOneObserverIsNeeded || forceMonitoring)
      {
        AdvisorTraceSource.Instance.TraceDebug(base.GetType().Name + string.Format(
          ": Call to add to collection. Top window id = {0}, Id={1}, Key={2}",
          topWindowDescription.Id, newWindowIdentT.Id, newWindowIdentT.Key));
        windowsMonitored = m_monitorInterface.AddIdentToCollect( newWindowIdentT);
      }

      // Message queues are attached only when the window already has a monitor, which may be one
      // created just above.
      if ( updatedObservsForTopWindow.Count() > 0)
      {
        UpdateWindowMonitorWithNewObserv( newWindowIdentT, updatedObservsForTopWindow);
      }
      // The map entry is always replaced, even with an empty list. An empty list still counts as
      // "already asked", so observers that refused are not asked again for this top window.
      AddObservsFromWindowToObservMap( topWindowIdent.Key, updatedObservsForTopWindow);
      return windowsMonitored;
    }

    private void GenerateUpdatedWindowToObservCollect(
      WindowIdDescription topWindowIdDesc, List<MsgNeededEventWrap> currentObserversForTopWindow,
      out List<MsgNeededEventWrap> newObservsForTopWindow,
      out List<MsgNeededEventWrap> updatedObservsForTopWindow)
    {
      newObservsForTopWindow = new List<MsgNeededEventWrap>();
      // The current list is copied so the list stored in the map changes only when
      // AddObservsFromWindowToObservMap replaces it with the updated one.
      updatedObservsForTopWindow = currentObserversForTopWindow == null ?
        new List<MsgNeededEventWrap>() :
        currentObserversForTopWindow.ToList<MsgNeededEventWrap>(); //copy
      
      // Each registered block is asked about the top window only once. Blocks that already have a
      // wrap for it, whether needed or not, are not asked again.
      foreach( MonitorEvents registeredEventBlock in m_registeredObservEventQs)
      {
        if ( currentObserversForTopWindow == null)
        {
          bool isTopWindowNeeded = registeredEventBlock.SendTopLevelIsNeeded(topWindowIdDesc);
          if ( isTopWindowNeeded)
          {
            MsgNeededEventWrap wrap1 = new MsgNeededEventWrap(isTopWindowNeeded, registeredEventBlock);
            newObservsForTopWindow.Add( wrap1);
            updatedObservsForTopWindow.Add( wrap1);
          }
        }
        else
        {
          MsgNeededEventWrap wrapT = currentObserversForTopWindow.FirstOrDefault( 
            que => que.MsgMonitorEventBlock == registeredEventBlock);
          // FirstOrDefault on a struct list returns a default wrap when nothing matches. A null
          // event block therefore means this observer has not yet been asked about this top
          // window.
          if ( wrapT.MsgMonitorEventBlock == null)
          {
            bool isTopWindowNeeded = registeredEventBlock.SendTopLevelIsNeeded(topWindowIdDesc);
            if ( isTopWindowNeeded)
            {
              MsgNeededEventWrap wrap1 = new MsgNeededEventWrap(isTopWindowNeeded, registeredEventBlock);
              newObservsForTopWindow.Add( wrap1);
              updatedObservsForTopWindow.Add( wrap1);
            }
          }
        }
      }
    }

    private void UpdateWindowMonitorWithNewObserv( IWindowIdent windowIdent, 
      List<MsgNeededEventWrap> observsForTopWindow)
    {
      IWindowMonitoring windowMonitor = null;
      IWindowMonitoring topWindowMonitor = null;

      windowMonitor = m_monitorInterface.GetMonitor( windowIdent.Key);
      if ( windowMonitor != null)
      {
        if ( !windowIdent.IsTopWindow)
        {
          topWindowMonitor = m_monitorInterface.GetMonitor(
            windowIdent.TopWindowIdent.Key);
        }
        foreach( MsgNeededEventWrap neededEvent in observsForTopWindow)
        {
          if ( neededEvent.IsNeeded)
          {
            if ( windowMonitor != null)
            {
              windowMonitor.AddMsqQueToCollect( neededEvent.MsgMonitorEventBlock.MonitorMsgQue);
            }
            if ( topWindowMonitor != null)
            {
              topWindowMonitor.AddMsqQueToCollect( neededEvent.MsgMonitorEventBlock.MonitorMsgQue);
            }
          }
        } //end foreach
      }
    }

    private void AddObservsFromWindowToObservMap( string key,
      List<MsgNeededEventWrap> observForWindow)
    {
      m_topWindowObservers[key] = observForWindow;
    }

    private void RemoveObservsFromWindowToObservMap( string key)
    {
      if ( m_topWindowObservers.ContainsKey( key))
      {
        // The key is kept with a null list instead of being removed. TryGetValue then returns
        // null, so the next focus on that top window asks every observer again.
        // UnRegisterFromMsgQueueLock skips these null entries.
        m_topWindowObservers[key] = null;
      }
    }

    private void FocusMsgHandler( IntPtr hwnd, IntPtr wparam, IntPtr lparam)
    {
      IWindowIdent newWindowIdent = m_idProvider.IdentifyWindowWithFocus( hwnd);
      
      IWindowMonitoring[] windowsMonitored = null;
      if ( newWindowIdent != null)
      {
        // The identify call and the monitor setup take the lock separately. MonitorNewWindow_Lock
        // releases it before the handler loop takes it again.
        windowsMonitored = MonitorNewWindow_Lock( newWindowIdent, false); //not required unless focus for msgMonitor
      }

      //set up the monitors for the communication blocks
      try
      {
        MyMonitorLock.ClassLock.EnterWriteLock();
        if ( windowsMonitored != null)
        {
          foreach ( IWindowMonitoring win in windowsMonitored)
          {
            if ( win.IsTopWindow)
            {
              win.MonitorTopWindowDestroyedHandler += 
                new MonitorTopWindowDestroyed( windowMonitor_MonitorTopWindowDestroyedHandlers);
              win.SendInitialShowMsgEvent();
            }
            // The destroyed handler and the initial show event are set up before the monitor
            // starts, so a top window that closes right away is still removed from the observer
            // map.
            win.StartMonitoring(); //must be after the register / unregister of top levels
          }
        }

        // Focus is set even when newWindowIdent is null or nothing new was monitored.
        m_monitorInterface.SetMonitorFocus( newWindowIdent);
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitWriteLock();
      }

      // The remoting send runs after the write lock is released, so IPC delays do not hold the
      // lock.
      if ( InRemotingMode)
      {
        ProcessAsRemotingClient( newWindowIdent);
      }
    }

    private void ActivateMsgHandler( IntPtr hwnd, bool activating)
    {
      IWindowIdent newWindowIdent = m_idProvider.IdentifyWindow( hwnd);

      if ( newWindowIdent != null)
      {
        IWindowMonitoring[] windowsMonitored = null;
        // Monitors are only created on activation. A deactivation only forwards
        // SendOnActivate(false) to a monitor that already exists.
        if ( activating)
        {
          windowsMonitored = MonitorNewWindow_Lock( newWindowIdent, false); //not required unless focus for msgMonitor
        }

        //set up the monitors for the communication blocks
        try
        {
          MyMonitorLock.ClassLock.EnterWriteLock();
          if ( windowsMonitored != null)
          {
            foreach ( IWindowMonitoring win in windowsMonitored)
            {
              if ( win.IsTopWindow)
              {
                win.MonitorTopWindowDestroyedHandler += 
                  new MonitorTopWindowDestroyed( windowMonitor_MonitorTopWindowDestroyedHandlers);
                win.SendInitialShowMsgEvent();
              }
              win.StartMonitoring(); //must be after the register / unregister of top levels
            }
          }

          //sets the activation
          {
            IWindowMonitoring windowMonitor = m_monitorInterface.GetMonitor( newWindowIdent.Key);
            if ( windowMonitor != null)
            {
              windowMonitor.SendOnActivate( activating);
            }
          }
        }
        finally
        {
          MyMonitorLock.ClassLock.ExitWriteLock();
        }
      }
    }

    private void windowMonitor_MonitorTopWindowDestroyedHandlers( string key)
    {
      RemoveObservsFromWindowToObservMap( key);
    }

    public void SendWindowConnectorEvent_Lock(IntPtr topWindowHwnd, string controlNameId, 
      string signalType, object arg)
    {
      try
      {
        MyMonitorLock.ClassLock.EnterWriteLock();
        // A signal is delivered only to the monitor that matches both the top window handle and
        // the control id. When no monitor matches, the signal is dropped.
        IWindowMonitoring monitor = m_monitorInterface.GetMatchingMonitor( topWindowHwnd, controlNameId);
        if ( monitor != null)
        {
          monitor.ProcessWindowSignal( signalType, arg);
        }
      }
      finally
      {
        MyMonitorLock.ClassLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// Our wndproc hook callback.
    /// </summary>
    /// <param name="msgRetnStruct">The return message struct from SendMessage calls.</param>
    /// <param name="msgReturnHandlerOwner">Who started this msghook. Should be us.</param>
    static internal void MsgProc(
      CWPRETSTRUCT msgRetnStruct,
      Object msgReturnHandlerOwner)
    {
      // The hook is attached in InitializeThread with this instance as owner, so the cast holds
      // for hooks this class sets up.
      MsgMonitor monitor = (MsgMonitor)msgReturnHandlerOwner;

      // Only focus and activation messages are acted on. Every other message seen by the hook
      // falls through to the default case and is ignored.
      switch (msgRetnStruct.message)
      {
          case (uint)WM.SETFOCUS:
            monitor.FocusMsgHandler( msgRetnStruct.hwnd, msgRetnStruct.wParam, msgRetnStruct.lParam);
            break;
          case (uint)WM.ACTIVATE: 
          {
            //stores the activation data
            ushort activationType = 
              Win32Internal.GetLowWord( 
                Win32Internal.GetIntPtrValueBasedOnSize( msgRetnStruct.wParam));
            bool activating =
              activationType == (uint) WA.ACTIVE || activationType == (uint) WA.CLICKACTIVE;
            monitor.ActivateMsgHandler( msgRetnStruct.hwnd, activating);
          }
            break;
          default:
            break;
      }
    }
  }
}
