/*
 * Monitors a control that may belong to a composite tree of control monitors, and treats focus for
 * that tree as one unit. Gaining focus is forwarded up to the root's pattern adapter; when focus
 * is lost, the root reports first and each child adapter is then reset. LostFocusChangeSearch,
 * called by FocusMonitor, walks the tree by window handle to decide whether focus has really left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
namespace MelmeNex.ClientWindowProvider
{
    public class Win32ControlMonitor : Win32WindowMonitor
    {
      /// <summary>
      /// Filled by SetCompositeRelationshipToChildren; the parent link is what routes focus calls
      /// to the root.
      /// </summary>
      private List<Win32ControlMonitor> m_compositeChildren = new List<Win32ControlMonitor>();
        private Win32ControlMonitor m_compositeParent=null;

        internal virtual void SetCompositeRelationshipToChildren(WinMonitorBase[] compositeChildren)
        {
            foreach (WinMonitorBase child in compositeChildren)
            {
                Win32ControlMonitor cntrlMon = child as Win32ControlMonitor;              
                if (cntrlMon != null)
                {
                    // Only Win32ControlMonitor entries are linked, and an entry already listed is
                    // skipped, so repeated calls add no duplicates.
                    if (m_compositeChildren.IndexOf(cntrlMon) == -1)
                    {
                        cntrlMon.m_compositeParent = this;
                        m_compositeChildren.Add(cntrlMon);
                    }

                }

            }
        }

        /// <summary>
        /// Does nothing on activation, replacing the base behaviour for controls.
        /// </summary>
        protected override void OnActivated(bool activating)
        {
        }

        #region FocusMonitor methods
        internal override void LostFocus()
        {
            if (m_compositeParent == null)
            {
                if (PatternAdapter != null)
                {
                    PatternAdapter.LostOfFocus();
                }
            }
            else
            {
                // The parent runs first, so a child's lost focus reaches the root adapter before
                // this child's adapter is reset.
                m_compositeParent.LostFocus();
                if (PatternAdapter != null)
                {
                    PatternAdapter.LostOfFocusReset();
                }
            }
        }
        internal override void HasFocus()
        {
            if (m_compositeParent == null)
            {
                if (PatternAdapter != null)
                {
                    PatternAdapter.HasFocus();
                }
            }
            else
            {
                m_compositeParent.HasFocus();
            }
        }

        internal override bool LostFocusChangeSearch(WinMonitorBase newFocusMonitor)
        {
            bool doIssueLostMonitor = false;
            if (newFocusMonitor == null)
            {
                //no newValues posted, issue Lost
                doIssueLostMonitor = true;
            }
            else
            {
                Win32WindowMonitor newFocus = newFocusMonitor as Win32WindowMonitor;
                // newFocusMonitor must be a Win32WindowMonitor, or reading Hwnd throws. Matching
                // is by Hwnd; Id is passed along but never compared.
                IntPtr newHwnd = newFocus.Hwnd;
                string newId = newFocus.Id;

                WinMonitorBase newFocusFoundInCompositeTree = WalkUpCompositeChain(newHwnd, newId, null);
                if (newFocusFoundInCompositeTree == null)
                {
                    newFocusFoundInCompositeTree = WalkDownCompositeChain(newHwnd, newId);
                    if (newFocusFoundInCompositeTree == null)
                    {
                        doIssueLostMonitor = true;
                    }
                }
            }

            if (doIssueLostMonitor)
            {
                LostFocus();
            }

            // True means focus left the tree and FocusMonitor should switch; false keeps this
            // monitor current without a LostFocus or HasFocus call.
            return doIssueLostMonitor;
        }

        /// <summary>
        /// Searches this node, then the subtrees of its other children, then repeats from the
        /// parent while skipping the branch it came from. Example: with root P over A and B,
        /// A.WalkUpCompositeChain for B's handle checks A and its children, then P, skips A and
        /// finds B.
        /// </summary>
        protected virtual WinMonitorBase WalkUpCompositeChain(IntPtr hwnd, string Id, WinMonitorBase childThatCalled)
        {
            if (Hwnd == hwnd)
            {
                return this;
            }
            if (m_compositeChildren != null)
            {
              for (int i = 0; i < m_compositeChildren.Count(); i++)
                {
                  if (m_compositeChildren[i] != childThatCalled)
                  {
                    WinMonitorBase child = m_compositeChildren[i].WalkDownCompositeChain(hwnd, Id);
                    if (child != null)
                    {
                      return child;
                    }
                  }
                }

              if (m_compositeParent != null)
              {
                return m_compositeParent.WalkUpCompositeChain(hwnd, Id, this);
              }
            }             
            return null;
        }

        /// <summary>
        /// Depth-first search of this node and its descendants, where the first match wins.
        /// </summary>
        protected virtual WinMonitorBase WalkDownCompositeChain(IntPtr hwnd, string Id)
        {
            if (Hwnd == hwnd)
            {
                return this;
            }

            if (m_compositeChildren != null) 
            {
              for (int i = 0; i < m_compositeChildren.Count(); i++)
              {
                  WinMonitorBase child = m_compositeChildren[i].WalkDownCompositeChain(hwnd, Id);
                    if (child != null)
                    {
                        return child;
                    }
              }
            }
            
            return null;
        }
        #endregion
    }
}
