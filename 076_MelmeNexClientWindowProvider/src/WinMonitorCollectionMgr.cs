/*
 * Keeps one flat map from ident keys to window monitors, covering top windows, their controls and
 * composite children, and builds missing monitors on request. AddIdentToCollect creates monitors
 * through WinMonitorBase and gives top-window and control monitors this manager's thread and
 * concurrency objects before storing them. Lookups search by key, by Id or by top-window handle.
 * SetMonitorFocus passes the monitor found for an ident to the FocusMonitor. Monitors leave the
 * map through PerformMonitorDestroyedDuties or ClearAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelmeNex.WindowMonitor.Types;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using MelmeNex.Core;
using MelmeNex.ResourceIdentityProvider;

namespace MelmeNex.ClientWindowProvider
{
    public class WinMonitorCollectionMgr : IWindowMonitorsInterface
    {
        #region Members
        /// <summary>
        /// Holds which monitor has focus; SetMonitorFocus feeds it.
        /// </summary>
        internal FocusMonitor m_focusMonitor;
        private MonitorLock m_monitorLock;
        /// <summary>
        /// Keyed by IWindowIdent.Key and holds top-window and control monitors side by side, so
        /// keys must be unique across both kinds.
        /// </summary>
        private Dictionary<string, WinMonitorBase> m_winCollect = new Dictionary<string, WinMonitorBase>(6);
        /// <summary>
        /// Created per manager and, together with m_taskConcurrencyMgr, handed to
        /// WinMonitorBase.SetThreading for each new top-window and control monitor.
        /// </summary>
        private ApplicationEventThreadMgr m_threadMgr = new ApplicationEventThreadMgr();
        private OrderedConcurrencyMgr m_taskConcurrencyMgr = ApplicationEventThreadMgr.GetSingleOrderedConcurrencyManagementObject();
        private bool m_disposed;
        #endregion

        #region initialization
        public WinMonitorCollectionMgr(MonitorLock myLock)
        {
           m_monitorLock = myLock;
           m_focusMonitor = new FocusMonitor(this);
        }
        #endregion

        #region Properties
        internal WindowMonitor.Types.MonitorLock MyMonitorLock
        {
            get { return m_monitorLock; }
        }
        #endregion

        #region IDisposable Members 
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only records the disposed state; later calls change nothing, and no monitors are
        /// released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                m_disposed = true;
            }
        }
        #endregion

        #region IMonitor Members
        public void SetMonitorFocus(IWindowIdent newFocusIdent)
        {
            // A null ident and a key not in the map both give a null monitor, which FocusMonitor
            // passes to the current holder's LostFocusChangeSearch as focus leaving.
            WinMonitorBase mntr = (newFocusIdent == null) ? null : (WinMonitorBase)GetMonitor(newFocusIdent.Key);
            m_focusMonitor.SetNewFocus(mntr);
         }
        #endregion

        #region IMonitorCollection Members

        public bool WindowIsMonitored(IWindowIdent windowIdent)
        {
            return (windowIdent == null) ? false : m_winCollect.ContainsKey(windowIdent.Key);
        }
        public IWindowMonitoring GetMonitor(string key)
        {
            WinMonitorBase monitor = null;
            if (key != null)
            {
                m_winCollect.TryGetValue(key, out monitor);
            }
            return monitor;
        }
        public IWindowMonitoring GetMonitorViaId(string id)
        {
            WinMonitorBase monitor = null;
            // Linear scan; when Ids are duplicated, the result depends on the dictionary's
            // enumeration order.
            KeyValuePair<string,WinMonitorBase> foundKvp = m_winCollect.FirstOrDefault(kv => { bool returnValue = false; if (kv.Value.Id == id) { returnValue = true; } return returnValue; });
            // The default pair has a null key, which no stored entry can have, so this test
            // separates found from not found.
            if (!foundKvp.Equals(default(KeyValuePair<string, WinMonitorBase>)))
            {
                monitor = foundKvp.Value;
            }
            return monitor;
        }

        public IWindowMonitoring GetTopWindowMonitorViaHwnd(IntPtr hwnd)
        {
            WinMonitorBase monitor = null;
            KeyValuePair<string, WinMonitorBase> foundKvp = m_winCollect.FirstOrDefault(
                kv => {
                    bool returnValue = false;
                    // Only top-window entries that are Win32WindowMonitor instances are compared
                    // by Hwnd.
                    if (kv.Value.IsTopWindow)
                    {
                        Win32WindowMonitor win32Mon = kv.Value as Win32WindowMonitor;
                        if(win32Mon != null && win32Mon.Hwnd == hwnd)
                        {
                            returnValue = true;
                        }
                        
                    }
                    return returnValue; });
            if (!foundKvp.Equals(default(KeyValuePair<string, WinMonitorBase>)))
            {
                monitor = foundKvp.Value;
            }
            return monitor;
        }

        public IWindowMonitoring GetMatchingMonitor(IntPtr topWindowHwnd, string id)
        {
            IWindowMonitoring returnValue = null;
            //if id is null then we have to be a top window monitor so just return the result of our GetTopWindowMonitorViaHwnd call
            if (id == null)
            {
                returnValue = GetTopWindowMonitorViaHwnd(topWindowHwnd); 
            }
            else 
            {
                IWindowMonitoring found = GetMonitorViaId(id);
                if (found != null)
                {
                    // A control found by Id is returned only if its own top window has the given
                    // handle; a top-window match by Id is rejected.
                    if (found.IsTopWindow != true && ((WinMonitorBase)found).TopWindow.GetHwnd() == topWindowHwnd)
                    {
                        returnValue = found;
                    }
                }
            }

            return returnValue; 
        }

        /// <summary>
        /// Throws ArgumentNullException on null, and InvalidOperationException when a needed
        /// monitor is missing and its ident does not implement IContainsMonitorBuilderInfo. The
        /// result lists only monitors created by this call: a control in an unknown window gives
        /// [top, control], a second control in that window gives [control], and a repeat gives an
        /// empty array.
        /// </summary>
        public IWindowMonitoring[] AddIdentToCollect(IWindowIdent windowIdent)
        {
            if (windowIdent == null)
            {
                throw new ArgumentNullException(GetType().Name + "windowIdent");
            }
            List<IWindowMonitoring> monitors = new List<IWindowMonitoring>(2);

            // A control ident is resolved to its top window first, so the top-window monitor
            // exists before any control is attached to it.
            IWindowIdent ident = (windowIdent.IsTopWindow) ? windowIdent : windowIdent.TopWindowIdent;

            bool isAdd = false;
            WinMonitorBase topWindow = FindKeyIdForTopWindow(ident);
            if (topWindow == null)
            {
                IContainsMonitorBuilderInfo bldrBldr = ident as IContainsMonitorBuilderInfo;
                if(bldrBldr != null)
                {
                   topWindow = WinMonitorBase.CreateNewWinMonitor(ident, bldrBldr.MonitorBuilderInfo, this);
                   WinMonitorBase.SetThreading(topWindow, m_threadMgr, m_taskConcurrencyMgr); 
                   isAdd = true;
                }
            }
            if(topWindow == null)
            {
                throw new InvalidOperationException(GetType().Name + "Could not generate top window monitor for:" + ident.Id);
            }        
            if (isAdd)
            {
                m_winCollect.Add(ident.Key, topWindow);
                monitors.Add(topWindow);
            }

            // Top-window requests finish here with zero or one monitor.
            if (windowIdent.IsTopWindow)
            {
                return monitors.ToArray();
            }


            bool isControlAdd = false;
            // Unlike the top-window path, an existing control is reused without comparing Ids.
            WinMonitorBase controlMonitor = (WinMonitorBase)GetMonitor(windowIdent.Key);
            if (controlMonitor == null)
            {
                IContainsMonitorBuilderInfo bldrBldr = windowIdent as IContainsMonitorBuilderInfo;
                if (bldrBldr != null)
                {
                    controlMonitor = WinMonitorBase.CreateNewWinMonitor(windowIdent, bldrBldr.MonitorBuilderInfo, this);
                    WinMonitorBase.SetThreading(controlMonitor, m_threadMgr, m_taskConcurrencyMgr); 
                    // Threading and the link to topWindow through SetParentChildRelationship are
                    // set before the control enters the map.
                    WinMonitorBase.SetParentChildRelationship(topWindow,controlMonitor);
                    isControlAdd = true;
                }
            }
           if(controlMonitor == null)
            {
                throw new InvalidOperationException(GetType().Name + "Could not generate top window monitor for:" + windowIdent.Id);
            }        
            if (isControlAdd)
            {
                m_winCollect.Add(windowIdent.Key, controlMonitor);
                monitors.Add(controlMonitor);
            }
           if (windowIdent.HasCompositeChildren)
           {
               // One reused single-element array carries each new child to
               // SetCompositeRelationship, linking it under controlMonitor.
               WinMonitorBase[] myParent = new WinMonitorBase[1];
               foreach (IWindowIdent childIdent in windowIdent.CompositeChildren)
               {
                   bool isChildControlAdd = false;
                   WinMonitorBase childControl = (WinMonitorBase)GetMonitor(childIdent.Key);
                   // Children already in the map are left as they are and are not linked again.
                   if (childControl == null)
                   {
                       IContainsMonitorBuilderInfo bldrBldr = childIdent as IContainsMonitorBuilderInfo;
                       if (bldrBldr != null)
                       {
                           childControl = WinMonitorBase.CreateNewWinMonitor(childIdent, bldrBldr.MonitorBuilderInfo, this);
                           WinMonitorBase.SetParentChildRelationship(topWindow, childControl);
                           myParent[0] = childControl;
                           WinMonitorBase.SetCompositeRelationship(controlMonitor, myParent);
                           isChildControlAdd = true;
                       }
                   }
                   if (isChildControlAdd && childControl != null)
                   {
                       // New composite children are stored in the map but not added to the
                       // returned array.
                       m_winCollect.Add(childIdent.Key, childControl);
                   }
               }
           }
                    
         return monitors.ToArray();
          }

        public void ClearAll()
        {
             // Each monitor runs its own ClearAll first, and entries leave the map only after all
             // have been cleared.
             foreach(WinMonitorBase mon in m_winCollect.Values)
            {
               mon.ClearAll(); 
            }          
            m_winCollect.Clear();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Returns the stored monitor for the ident's key, or null when there is none, when the
        /// ident is null, or when it lacks IContainsMonitorBuilderInfo. A stored monitor whose Id
        /// differs from the ident's causes an InvalidOperationException rather than being replaced.
        /// </summary>
        private WinMonitorBase FindKeyIdForTopWindow(IWindowIdent windowIdent)
        {
            if (windowIdent == null)
            {
                return null;
            }
            WinMonitorBase monitor = null;
            IContainsMonitorBuilderInfo bldrBldr = windowIdent as IContainsMonitorBuilderInfo;
            if (bldrBldr != null)
            {
                WinMonitorBase checkId = (WinMonitorBase)GetMonitor(windowIdent.Key);
                if (checkId != null)
                {
                    if (windowIdent.Id.CompareTo(checkId.Id) != 0)
                    {
                        throw new InvalidOperationException(GetType().Name + "Id change during add to collection.");
                    }
                    else
                    {
                        monitor = checkId;
                    }
                }
            }
            return monitor;
        }

        /// <summary>
        /// Removes the destroyed monitor's entry by its Key and writes a debug trace with its Key
        /// and Id.
        /// </summary>
        internal void PerformMonitorDestroyedDuties(WinMonitorBase monitor)
        {
            RemoveMonitor(monitor.Key);
            AdvisorTraceSource.Instance.TraceDebug(GetType().Name + ": In MonitorDestroy. Removed monitor with Key: " + monitor.Key + ", Id: " + monitor.Id);
        }
        private void RemoveMonitor(string key)
        {
            // A key not in the map is ignored.
            if (m_winCollect.ContainsKey(key))
            {
                m_winCollect.Remove(key);
            }
        }

        #endregion
    }
}
