using System;
using System.Threading;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Domain.Events;

/// <summary>
/// Class to wrap the .net Timer.
/// </summary>
internal class EventTimer : IDisposable
{
    #region Member variables
    // Create the timer as a singleton.
    private static EventTimer s_instance;
    private static readonly object s_instanceLock = new object();
    /// <summary>
    /// The timer and handlers are static while the instance is a lazy singleton; disposing any
    /// instance stops the single shared timer.
    /// </summary>
    private static System.Threading.Timer m_timer;
    private static SafeDelegate m_timerEventHandlers;

    public const int s_timerInterval = 60000; // every 60 seconds

    // anti-reentrancy flag
    private int m_inTimerCallback;
    #endregion

    #region Singleton Instance
    /// <summary>
    /// EventTimer singleton instance.
    /// </summary>
    public static EventTimer Instance
    {
        get
        {
            // Lazy creation under a lock, so two threads that race here build only one
            // instance.
            lock (s_instanceLock)
            {
                if (s_instance == null)
                {
                    s_instance = new EventTimer();
                }
            }
            return s_instance;
        }
    }
    #endregion

    #region Constructors
    private EventTimer()
    {
        // Initialize anti-reentrancy flag
        m_inTimerCallback = 0;

        // Due time 0 fires the first tick at once, then every 60000 ms.
        m_timer = new Timer(this.EventTimerCallback, null, 0, EventTimer.s_timerInterval);
    }
    #endregion

    #region Destructor
    ~EventTimer()
    {
        this.Dispose();
    }
    #endregion

    #region OnEventTimerEvent
    /// <summary>
    /// Raises the <see cref="EventTimerEvent"/> event.
    /// </summary>
    /// <param name="e"></param>
    private static void OnEventTimerEvent(object sender, EventArgs e)
    {
        // Handlers are copied to a local first, so a subscriber that unsubscribes concurrently
        // cannot null the field between the check and the call.
        var timerClone = m_timerEventHandlers;
        if (timerClone != null)
            timerClone.InvokeSafe(new object[] { sender, e });
    }
    #endregion

    /// <summary>
    /// EventTimerEventHandler delegate definition used for the <see cref="EventTimerEvent"/>.
    /// </summary>
    public delegate void EventTimerEventHandler(object sender, EventArgs e);

    #region EventTimer event member
    /// <summary>
    /// The time will expire periodically, and this event will be raised
    /// during each timer tick.
    /// </summary>
    public event EventTimerEventHandler EventTimerEvent
    {
        // CombineUnique means adding the same handler twice still registers it only once.
        add { m_timerEventHandlers = SafeDelegate.CombineUnique(m_timerEventHandlers, value); }
        remove { m_timerEventHandlers = SafeDelegate.Remove(m_timerEventHandlers, value); }
    }
    #endregion

    #region Methods

    #region Dispose
    // Dispose the event timer cleanly.
    public void Dispose()
    {
        if (m_timer != null)
        {
            // Turn off the timer
            m_timer.Change(-1, -1);
            m_timer.Dispose();
            m_timer = null;
        }
        // Suppress finalization since we've explicitly disposed of our resources.
        GC.SuppressFinalize(this);
    }
    #endregion

    #region EventTimerCallback
    /// <summary>
    /// Called on each timer tick; raises the <see cref="EventTimerEvent"/> event unless a
    /// previous callback is still running. Exceptions raised by the handlers are swallowed.
    /// </summary>
    /// <param name="source"></param>
    private void EventTimerCallback(object source)
    {
        // Prevent this method from doing multiple nested entrances
        if (Interlocked.Exchange(ref m_inTimerCallback, 1) != 0)
        {
            // A previous callback is still in this method.  This means that the 
            // previous callback had to yield.  Now that we're back in, we can exit.
            return;
        }

        try
        {

            // Send any asynchronous requests now.
            OnEventTimerEvent(source, EventArgs.Empty);
        }
        catch
        {
            //Swallow the exception.
        }
        finally
        {
            // Set anti-reentrancy flag back to idle
            Interlocked.Exchange(ref m_inTimerCallback, 0);
        }
    }
    #endregion

    #endregion
}
