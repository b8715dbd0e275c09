/*
 * Manages the advisor bubble messages shown over one top-level window, keyed by the control id
 * each bubble targets. ShowBubble first checks the action's message file and window. It then hooks
 * the window's destroy and move callbacks and lets the service veto a bubble that would join
 * existing ones. If allowed, it creates and stores a BubbleMessage, replaces the message-monitor
 * subscription with a fresh queue, and starts the bubble. Bubble events are forwarded to the
 * owning BubbleActionService. A destroyed bubble is removed from m_bubblesInWindow before its
 * post-execution event fires. Window moves re-track every bubble, window destruction closes them
 * all and drops this manager from the service, and a WindowIdChanged message closes bubbles tied
 * to the old id.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using MelmeNex.Core;
using System.Windows.Forms;
using System.Xml.Linq;

using MelmeNex.Shared;
using MelmeNex.Core.MsgMonitorTypes;
using MelmeNex.Shared.Logging;


namespace MelmeNex.Services
{
    /// <summary />
    public class BubbleActionManager
    {
        /// <summary>
        /// Owning service: it receives forwarded bubble events, collision checks and post-execution
        /// results, and holds the BubbleManagers map this manager removes itself from.
        /// </summary>
        private BubbleActionService m_MessageService;

        /// <summary />
        public String TopWindowKey { get; private set; }
        /// <summary />
        public String TopWindowId { get; private set; }
        /// <summary />
        private IMsgMonitorToEngine WinMsgMonitor { get; set; }
        /// <summary>
        /// Live bubbles keyed by their target ControlId, one bubble per key; every access that
        /// adds, removes or snapshots entries locks the dictionary itself.
        /// </summary>
        private Dictionary<String, BubbleMessage> m_bubblesInWindow = new Dictionary<string, BubbleMessage>();
        /// <summary>
        /// The single current message-monitor subscription; each new bubble replaces it after
        /// unregistering the previous one, and DetachHookProvider unregisters it.
        /// </summary>
        private MonitorEvents m_msgMonitorEvents;

        /// <summary />
        public BubbleActionManager(String topWindowKey, String topWindowId, BubbleActionService MessageService, IMsgMonitorToEngine winMsgMonitor)
        {
            TopWindowKey = topWindowKey;
            TopWindowId = topWindowId;
            m_MessageService = MessageService;
            WinMsgMonitor = winMsgMonitor;

            // Only the monitor is checked; the other arguments are stored as given, and a null
            // monitor makes construction throw ArgumentNullException.
            if (WinMsgMonitor == null)
            {
                throw new ArgumentNullException("Win Message Monitor is null");
            }
        }

        /// <summary>
        /// Runs on every window move so each stored bubble can follow its target control.
        /// </summary>
        private void TrackControls()
        {
            foreach (KeyValuePair<String, BubbleMessage> entry in m_bubblesInWindow)
            {
                entry.Value.Track();
            }
        }

        /// <summary>
        /// Runs when the parent window is destroyed: closes all bubbles and unhooks, then removes
        /// this manager from the service's BubbleManagers under TopWindowKey.
        /// </summary>
        private void OnParentWindowClose(WindowEventCallbacks winEventCallbacks)
        {
            Cleanup(winEventCallbacks);
            m_MessageService.BubbleManagers.Remove(TopWindowKey);
        }

        private void CloseAllBubbles()
        {
            String[] keys = null;

            // Keys are copied under the lock so bubbles can be closed outside it, and entries may
            // be removed meanwhile (as DetachBubble does) without breaking the loop.
            lock (m_bubblesInWindow)
            {
                keys = new String[m_bubblesInWindow.Keys.Count];
                m_bubblesInWindow.Keys.CopyTo(keys, 0);
            }

            if (keys != null)
            {
                foreach (String key in keys)
                {
                    BubbleMessage bubble = m_bubblesInWindow[key];
                    bubble.Close();
                }
            }
        }

        private void AttachHookProvider(WindowEventCallbacks winEventCallbacks)
        {
            if (winEventCallbacks != null)
            {
                // Removing before adding leaves exactly one subscription of each handler even when
                // ShowBubble runs many times for the same window.
                winEventCallbacks.WindowDestroyEvent -= new WindowEventCallbacks.WindowDestroyHandler(WindowDestroyedEventHandler);
                winEventCallbacks.WindowMovedEvent -= new WindowEventCallbacks.WindowMovedHandler(WindowMovedEventHandler);
                winEventCallbacks.WindowDestroyEvent += new WindowEventCallbacks.WindowDestroyHandler(WindowDestroyedEventHandler);
                winEventCallbacks.WindowMovedEvent += new WindowEventCallbacks.WindowMovedHandler(WindowMovedEventHandler);             
            }
        }

        private void DetachHookProvider(WindowEventCallbacks winEventCallbacks)
        {
            if (winEventCallbacks != null)
            {
                winEventCallbacks.WindowDestroyEvent -= new WindowEventCallbacks.WindowDestroyHandler(WindowDestroyedEventHandler);
                winEventCallbacks.WindowMovedEvent -= new WindowEventCallbacks.WindowMovedHandler(WindowMovedEventHandler);

                // The monitor subscription is released only when a callbacks block is passed; with
                // null nothing is detached.
                WinMsgMonitor.UnRegisterFromMsgQueue(m_msgMonitorEvents);
            }
        }

        /// <summary>
        /// Undoes the wiring done in ShowBubble: drops the bubble's ControlId entry if still
        /// present and unsubscribes all six handlers.
        /// </summary>
        private void DetachBubble(BubbleMessage bubble)
        {
            lock (m_bubblesInWindow)
            {
                if (m_bubblesInWindow.ContainsKey(bubble.ActionData.WndID.ControlId))
                {
                    m_bubblesInWindow.Remove(bubble.ActionData.WndID.ControlId);
                }
            }

            bubble.BookmarkingMessage -= new AdvisorMessageClickedHandler(bubble_Bookmarking);
            bubble.CanShowMessage -= new AdvisorMessageHandler(bubble_CanShowMessage);
            bubble.PostShowMessage -= new AdvisorMessageHandler(bubble_PostShowMessage);
            bubble.MessageElementClicked -= new AdvisorMessageClickedHandler(bubble_MessageElementClicked);
            bubble.MessageClosed -= new AdvisorMessageClosedHandler(bubble_Closed);
            bubble.MessageDestroyed -= new AdvisorMessageClosedHandler(bubble_Destroyed);
        }

        /// <summary />
        public void ShowBubble(ActionDataContainer action)
        {

            // Every failure below ends with action.Result set to Failure and
            // FirePostActionExecution called, either directly or in the catch blocks at the end;
            // ActionData of another type makes the cast throw and lands in the general catch.
            try
            {
                bool validated = true;

                BubbleActionData data = (BubbleActionData)action.ActionData;

                WindowActionEventDescription desc = action.EventDescription as WindowActionEventDescription;

                if (desc == null)
                {
                    throw new ArgumentNullException(this.GetType().Name + ": No window event description trying to show bubble.");
                }

                try
                {
                    // Loading the message file acts as a format check: malformed XML fails the
                    // action here and skips display through validated, while other load errors,
                    // such as a missing file, fall to the outer catch.
                    XElement content = XElement.Load(data.AbsoluteMessagePath);
                }
                catch (System.Xml.XmlException ex)
                {
                    AdvisorTraceSource.Instance.TraceError("There is a problem with the format of the message trying to display " + data.AbsoluteMessagePath + ". This has caused the following error:" + ex.ToString());
                    validated = false;
                    action.Result = ActionResult.Failure;
                    m_MessageService.FirePostActionExecution(action);
                }

                if (validated)
                {
                    // Bubbles are keyed by ControlId, so a null or empty id is refused with an
                    // ApplicationException.
                    if (!String.IsNullOrEmpty(data.WndID.ControlId))
                    {
                        IntPtr parentHwnd = WinMsgMonitor.GetHwndForTopWindowViaId(desc.TopWindowId);

                        // Display goes ahead when the monitor returns no handle (zero) for the id
                        // or returns a live window; any other handle throws
                        // BubbleMessageException, which the first catch handles without tracing.
                        if (parentHwnd == IntPtr.Zero || Win32Internal.IsWindow(parentHwnd))
                        {
                            if (desc.AvailWindowEvents == null)
                            {
                                throw new ApplicationException("Window Event Block cannot be null.");
                            }

                            // Hooks destroy and move notifications before the bubble is created,
                            // so this window's callbacks reach this manager.
                            AttachHookProvider(desc.AvailWindowEvents);

                            bool cancelMessage = false; // note: having more than 1 bubble for a window will cancel the current message and not display it.
                            int count = 0;
                            IWin32Window lastBubbleWindow = null;

                            lock (m_bubblesInWindow)
                            {
                                count = m_bubblesInWindow.Count; // note: this is just an optimization so we don't have to lock the bubble group again to determine if we should check for a single bubble.
                                
                                if (count > 0)
                                {
                                    // note: grab the last element in the list. a bubble message would have put this element in the top window's bubble group.
                                    lastBubbleWindow = m_bubblesInWindow.Values.Last();
                                }
                            }

                            // Example: with one bubble already shown, count is 1, so the service
                            // raises the collision event with that last bubble; a handler setting
                            // Cancel makes this action fail and no new bubble is created.
                            if (count >= 1)
                            {
                                AdvisorMessageCollisionEventArgs e = new AdvisorMessageCollisionEventArgs();
                                e.Action = action;
                                e.LastBubbleWindow = lastBubbleWindow;

                                m_MessageService.OnAdvisorMessageCollisionEvent(this, e); // fire an event in case the client applications wants to check for collisions / multiple bubbles

                                cancelMessage = e.Cancel;

                                if (cancelMessage)
                                {
                                    action.Result = ActionResult.Failure;
                                    m_MessageService.FirePostActionExecution(action);
                                }
                            }
                         
                            BubbleMessage bubble = null;

                            lock (m_bubblesInWindow)
                            {
                                // A second action aimed at a ControlId already in use is only
                                // traced; no bubble is made and no result is posted on this path.
                                if (!m_bubblesInWindow.ContainsKey(data.WndID.ControlId))
                                {
                                    if (!cancelMessage)
                                    {
                                        bubble = new BubbleMessage(action);
                                        // The delay comes from the action data and is set before
                                        // the bubble is asked for its target control below.
                                        bubble.InitialDelay = data.InitialDelay;

                                        bubble.BookmarkingMessage += new AdvisorMessageClickedHandler(bubble_Bookmarking);
                                        bubble.CanShowMessage += new AdvisorMessageHandler(bubble_CanShowMessage);
                                        bubble.PostShowMessage += new AdvisorMessageHandler(bubble_PostShowMessage);
                                        bubble.MessageElementClicked += new AdvisorMessageClickedHandler(bubble_MessageElementClicked);
                                        bubble.MessageClosed += new AdvisorMessageClosedHandler(bubble_Closed);
                                        bubble.MessageDestroyed += new AdvisorMessageClosedHandler(bubble_Destroyed);

                                        m_bubblesInWindow.Add(data.WndID.ControlId, bubble);
                                    }
                                }
                                else
                                {
                                    AdvisorTraceSource.Instance.TraceError(String.Format("Message cannot be displayed because the controlId, {0}, is already being used in the dictionary as a key by a different bubble message", data.WndID.ControlId));
                                }
                            }

                            if (bubble != null)
                            {
                                // Each queue gets its own name from the class name, ControlId and
                                // current local time.
                                MsgQue queue = new MsgQue(this.GetType().Name + "#" + data.WndID.ControlId + "#" + DateTime.Now.ToString());
                                queue.MsgEventsAddedHandler += new MsgQue.MsgQue_EventsAdded(queue_MsgEventsAddedHandler);

                                // Only one subscription per manager is kept: the previous one is
                                // unregistered before the new queue replaces it, so id-change
                                // messages arrive through the latest queue only.
                                if (m_msgMonitorEvents != null)
                                {
                                    WinMsgMonitor.UnRegisterFromMsgQueue(m_msgMonitorEvents);
                                }

                                m_msgMonitorEvents = new MonitorEvents(queue);
                                // The monitor asks this handler whether a top window is needed;
                                // ApplicationMonitor_NewWindow says yes only for TopWindowId.
                                m_msgMonitorEvents.TopLevelIsNeededHandler += new MonitorEvents.TopLevelIsNeeded(ApplicationMonitor_NewWindow);

                                WinMsgMonitor.RegisterToMsgQueue(m_msgMonitorEvents);

                                // The bubble is started only after it is stored in
                                // m_bubblesInWindow and the monitor subscription is in place.
                                bubble.RequestTargetControl();
                            }
                        }
                        else
                        {
                            throw new BubbleMessageException("Parent handle is invalid.");
                        }
                    }
                    else
                    {
                        throw new ApplicationException("Invalid target control id for bubble.");
                    }
                }
            }
            catch (BubbleMessageException)
            {
                // BubbleMessageException fails the action without tracing; any other exception
                // also fails it and is traced in full.
                action.Result = ActionResult.Failure;
                m_MessageService.FirePostActionExecution(action);
            }
            catch (Exception e)
            {
                action.Result = ActionResult.Failure;
                m_MessageService.FirePostActionExecution(action);
                AdvisorTraceSource.Instance.TraceError("Unexpected exception is caught:\n" + e.ToString());
            }
        }

        /// <summary />
        public void Cleanup()
        {
            // Public teardown: looks up this window's callback block by TopWindowKey and runs the
            // same cleanup as a window close, but does not remove the manager from the service.
            WindowEventCallbacks callbacks = WinMsgMonitor.GetWindowEventsBlock(this.TopWindowKey);
            Cleanup(callbacks);
        }

        /// <summary />
        protected virtual void Cleanup(WindowEventCallbacks winEventCallbacks)
        {
            CloseAllBubbles();
            DetachHookProvider(winEventCallbacks);
        }

        /// <summary>
        /// Closes bubbles still bound to oldId when the window's id changes to something other than
        /// TopWindowId, then adopts newId.
        /// </summary>
        private void HandleIdChange(string oldId, string newId)
        {
            KeyValuePair<string, BubbleMessage>[] bubbles = null;

            try
            {
                lock (m_bubblesInWindow)
                {
                    if (String.Compare(this.TopWindowId, newId) != 0)
                    {
                        IEnumerable<KeyValuePair<string, BubbleMessage>> results = m_bubblesInWindow.Where(pair =>
                        {
                            WindowActionEventDescription desc = pair.Value.ActionDataContainer.EventDescription as WindowActionEventDescription;

                            if (desc == null)
                            {
                                throw new ArgumentNullException(this.GetType().Name + ": No Event Description during change id.");
                            }

                            if (desc.TopWindowId == oldId)
                            {
                                return true;
                            }

                            return false;
                        });

                        bubbles = results.ToArray();
                    }
                }

                if (bubbles != null)
                {
                    foreach (KeyValuePair<String, BubbleMessage> pair in bubbles)
                    {
                        // Closing happens outside the lock, on the snapshot array.
                        pair.Value.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceError(this.GetType().Name + ": Exception handling id change.\n" + ex.ToString());
            }

            // bubbles is non-null whenever the compare branch ran, even with zero matches, so
            // TopWindowId becomes newId. If the ids already match, or a bubble lacks a window
            // description so the lambda throws during ToArray, TopWindowId is left unchanged.
            if (bubbles != null)
            {
                TopWindowId = newId;
            }
        }

        #region Events

        /// <summary>
        /// The handlers below forward bubble events to the owning service; the closed and clicked
        /// handlers pass only the event args, and only when the sender is a BubbleMessage.
        /// </summary>
        private void bubble_Bookmarking(object sender, AdvisorMessageClickedEventArgs args)
        {
            m_MessageService.DoBookmarkingMessage(sender, args);
        }

        private void bubble_PostShowMessage(object sender, AdvisorEventArgs e)
        {
            m_MessageService.DoAdvisorMessagePostShow(sender, e);
        }

        private void bubble_CanShowMessage(object sender, AdvisorEventArgs e)
        {
            m_MessageService.OnAdvisorMessageCanShow(sender, e);
        }

        private void bubble_Closed(object sender, AdvisorMessageCloseEventArgs e)
        {
            BubbleMessage bubble = sender as BubbleMessage;

            if (bubble != null)
            {
                m_MessageService.DoAdvisorMessageClosed(e);
            }
        }

        private void bubble_Destroyed(object sender, AdvisorMessageCloseEventArgs e)
        {
            try
            {
                BubbleMessage bubble = sender as BubbleMessage;

                if (bubble != null)
                {
                    // The result is set and the bubble detached before the post-execution event,
                    // so listeners see the final result and the ControlId is free for a new
                    // bubble; any exception here is swallowed.
                    bubble.SetActionResult();

                    DetachBubble(bubble);

                    m_MessageService.FirePostActionExecution(bubble.ActionDataContainer);
                }
            }
            catch (Exception)
            {

            }
        }

        private void bubble_MessageElementClicked(object sender, AdvisorMessageClickedEventArgs e)
        {
            BubbleMessage bubble = sender as BubbleMessage;

            if (bubble != null)
            {
                m_MessageService.DoAdvisorMessageElementClicked(e);
            }
        }

        /// <summary>
        /// A sender that is not a WindowEventCallbacks passes null, which skips unhooking in
        /// DetachHookProvider but still closes bubbles and removes the manager.
        /// </summary>
        private void WindowDestroyedEventHandler(object sender, String Key)
        {
            WindowEventCallbacks winDispatch = sender as WindowEventCallbacks;
            OnParentWindowClose(winDispatch);
        }

        private void WindowMovedEventHandler(String Key, GeneralEventArgs args)
        {
            TrackControls();
        }

        /// <summary>
        /// Example: with TopWindowId "A", an id "A" sets isNeeded to true and any other id leaves
        /// it false.
        /// </summary>
        private void ApplicationMonitor_NewWindow(IWindowIdDescription iddesc, ref bool isNeeded)
        {
            isNeeded = false;

            if (String.Compare(iddesc.Id, this.TopWindowId) == 0)
            {
                isNeeded = true;
            }
        }

        private void queue_MsgEventsAddedHandler(string eventType)
        {
            // Drains every queued message under the subscription's lock; the loop ends when
            // TryRemoveMsgEventFromQueue yields null.
            lock (m_msgMonitorEvents)
            {
                while (true)
                {
                    MsgEvent msgEvent = null;
                    m_msgMonitorEvents.MonitorMsgQue.TryRemoveMsgEventFromQueue(out msgEvent);

                    if (msgEvent == null)
                    {
                        break;
                    }

                    var contents = msgEvent.Contents as MsgEventType_GeneralContent;

                    // Enum.Parse throws ArgumentException when EventType names no MsgEventTypes
                    // member; only WindowIdChanged is acted on, and other events are just
                    // dequeued.
                    var msgEventType = (MsgEventTypes)Enum.Parse(typeof(MsgEventTypes), msgEvent.EventType);

                    if (msgEventType == MsgEventTypes.WindowIdChanged)
                    {
                        // The event's Args must carry OldValue and CurrentValue; the as casts turn
                        // non-string values into null.
                        String oldId = contents.Args["OldValue"] as String;
                        String curId = contents.Args["CurrentValue"] as String;

                        HandleIdChange(oldId, curId);
                    }
                }
            }
        }

        #endregion
    }
}
