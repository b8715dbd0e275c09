/*
 * Bridges events from a COM connection-point source to .NET delegates. The provider takes the
 * source object in its constructor, but it finds the connection point only on the first add call.
 * Each add creates a new sink helper, advises it on the connection point, keeps the returned
 * cookie in the sink and stores the sink in a list. Each remove unadvises the first sink holding
 * an equal delegate. When the last sink goes, the provider releases the connection point and
 * returns to its uninitialised state. All add and remove calls run under the provider's own
 * monitor.
 */
namespace Interop.TalneTro {
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  ///SinkHelper for ISyncDriverEvents.
  ///</summary>
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class _ISyncDriverEvents_SinkHelper : _ISyncDriverEvents {
    /// <summary>
    /// The provider sets only one of the two delegate fields on each sink, so the callback whose
    /// field stays null does nothing.
    /// </summary>
    public _ISyncDriverEvents_UpdateStatusEventHandler m_UpdateStatusDelegate;

    public _ISyncDriverEvents_SyncStepsEventHandler m_SyncStepsDelegate;

    /// <summary>
    /// This is the cookie returned by Advise; the remove methods pass it to Unadvise to detach this
    /// sink.
    /// </summary>
    public int m_dwCookie;

    ///<summary>
    /// Handler for ISyncDriverEvents.UpdateStatus.
    ///</summary>
    public void UpdateStatus(int ulID, int ulMode, string bstrStatus) {
      // The null check is needed because a sink advised for SyncSteps also receives UpdateStatus
      // calls from the source.
      if (m_UpdateStatusDelegate != null)
        m_UpdateStatusDelegate(ulID, ulMode, bstrStatus);
    }

    ///<summary>
    /// Handler for ISyncDriverEvents.SyncSteps.
    ///</summary>
    public void SyncSteps(int ulStepCount) => m_SyncStepsDelegate?.Invoke(ulStepCount);

    /// <summary>
    /// The constructor is internal, so the provider creates the sinks and fills the cookie and
    /// delegate after Advise.
    /// </summary>
    internal _ISyncDriverEvents_SinkHelper() {
      m_dwCookie = 0;
      m_UpdateStatusDelegate = null;
      m_SyncStepsDelegate = null;
    }
  }

  ///<summary>
  ///Provider for ISyncDriverEvents exposing the Event interface. 
  ///</summary>
  internal sealed partial class _ISyncDriverEvents_EventProvider : _ISyncDriverEvents_Event, IDisposable {
    System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

    /// <summary>
    /// The list holds one sink per subscribed handler; it is null before the first add and again
    /// after the last remove.
    /// </summary>
    System.Collections.ArrayList m_aEventSinkHelpers;

    System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    private void Init() {
      System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
      // This is the IID of the event interface whose connection point is requested from the
      // container.
      Guid tmpIID = new Guid(0x3aa1ea94, 0x9380, 0x457d, 0x8e, 0xb4, 0x94, 0x0d, 0x63, 0x6a, 0xcd, 0x2f);

      // Find the connection point
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);

      m_ConnectionPoint = tmpConnectionPoint;
      // Init creates the list together with the connection point, so after Init both are non-null.
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }

    ///<summary>
    ///Event that implements [_ISyncDriverEvents.UpdateStatus].
    ///This event is fired when a notification arrived from the driver.
    ///</summary>
    public void add_UpdateStatus(_ISyncDriverEvents_UpdateStatusEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        // Init runs on the first subscription and again on the first subscription after every
        // handler has been removed.
        if (m_ConnectionPoint == null)
          Init();

        _ISyncDriverEvents_SinkHelper tmpSink = new _ISyncDriverEvents_SinkHelper();
        int cookie = 0;

        // If Advise throws, the sink is never added to the list, and the finally block still
        // releases the monitor.
        m_ConnectionPoint.Advise(tmpSink, out cookie);
        tmpSink.m_dwCookie = cookie;
        tmpSink.m_UpdateStatusDelegate = value;
        m_aEventSinkHelpers.Add(tmpSink);
      } finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    ///<summary>
    ///Event that implements [_ISyncDriverEvents.UpdateStatus].
    ///This event is fired when a notification arrived from the driver.
    ///</summary>
    public void remove_UpdateStatus(_ISyncDriverEvents_UpdateStatusEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers == null)
          return;

        // The count is taken before RemoveAt, so a value of 1 means the matched sink was the only
        // one and the list is now empty.
        int length = m_aEventSinkHelpers.Count;
        for (int i = 0; i < length; i++) {
          _ISyncDriverEvents_SinkHelper tmpSink = (_ISyncDriverEvents_SinkHelper) m_aEventSinkHelpers[i];
          // Only the first matching sink is removed, so a handler that was added twice needs two
          // remove calls.
          if (tmpSink.m_UpdateStatusDelegate != null && tmpSink.m_UpdateStatusDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
            // Releasing the connection point and nulling both fields makes the next add call Init
            // again.
            if (length <= 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      } finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    ///<summary>
    ///Event that implements [_ISyncDriverEvents.SyncSteps].
    ///This event is fired when a notification arrived from the driver.
    ///</summary>
    public void add_SyncSteps(_ISyncDriverEvents_SyncStepsEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if (m_ConnectionPoint == null)
          Init();

        _ISyncDriverEvents_SinkHelper tmpSink = new _ISyncDriverEvents_SinkHelper();
        int cookie = 0;

        m_ConnectionPoint.Advise(tmpSink, out cookie);
        tmpSink.m_dwCookie = cookie;
        tmpSink.m_SyncStepsDelegate = value;
        m_aEventSinkHelpers.Add(tmpSink);
      } finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    ///<summary>
    ///Event that implements [_ISyncDriverEvents.SyncSteps].
    ///This event is fired when a notification arrived from the driver.
    ///</summary>
    public void remove_SyncSteps(_ISyncDriverEvents_SyncStepsEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        // Removing a handler that was never added, or removing after everything is gone, returns
        // without doing anything.
        if (m_aEventSinkHelpers == null)
          return;

        int length = m_aEventSinkHelpers.Count;
        for (int i = 0; i < length; i++) {
          _ISyncDriverEvents_SinkHelper tmpSink = (_ISyncDriverEvents_SinkHelper) m_aEventSinkHelpers[i];
          // Sinks created for UpdateStatus have a null field here and are skipped.
          if (tmpSink.m_SyncStepsDelegate != null && tmpSink.m_SyncStepsDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
            if (length <= 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      } finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The cast throws InvalidCastException if the object lacks IConnectionPointContainer; no
    /// connection is made until an add.
    /// </summary>
    public _ISyncDriverEvents_EventProvider(object pCPC) {
      m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) pCPC;
    }

    public void Dispose() {
      // Dispose calls UnadviseAll first, then suppresses finalization.
      UnadviseAll();
      GC.SuppressFinalize(this);
    }
  }
}
