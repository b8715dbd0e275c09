/*
 * Resolves native window handles to UI Automation elements and runs every lookup under one static
 * lock. The static DoGetInfo and DoFindInfo wrappers wait up to ten seconds for the lock, then
 * call the virtual GetInfo or FindInfo. If the wait times out, they return null. Both instance
 * methods get a cache request from the overridable GetMainRequest and pass it to
 * GetWindowUsingAutomation, which activates it around AutomationElement.FromHandle. Since the base
 * GetMainRequest returns null, the base class finds nothing unless a subclass supplies a request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Automation;
using System.Linq;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Looking up window identifiers takes a long time because
    /// of UI Automation inefficiencies. Pay the big up-front cost
    /// once during a scan, and cache everything.
    /// </summary>
    internal class AutomationQuery
    {
        #region private members
        /// <summary>
        /// Static, so lookups from every instance, subclass and thread run one at a time.
        /// </summary>
        private static object _automationLock = new object();

        internal struct ElementSearchResults
        {
            public IntPtr handle;
            public AutomationElement autoElem;
            /// <summary>
            /// Same as default: a zero handle and no element.
            /// </summary>
            public static ElementSearchResults Empty {
                get
                {
                    ElementSearchResults ret = new ElementSearchResults();
                    ret.autoElem = null;
                    ret.handle = IntPtr.Zero;
                    return ret;
                }
            }
        }

        #endregion


        /// <summary>
        /// Subclasses must override this, since a null request makes GetWindowUsingAutomation
        /// return null for every handle.
        /// </summary>
        protected virtual CacheRequest GetMainRequest()
        {
            return null;
        }

        #region static methods
        internal static AutomationElement DoGetInfo(AutomationQuery autoQuery, IntPtr handle)
        {
            // Waits at most 10000 ms, so a null result can mean either that the lookup failed or
            // that the lock stayed busy.
            if (Monitor.TryEnter(_automationLock, 10000)) {
                try
                {
                    return autoQuery.GetInfo(handle);
                }
                finally
                {
                    Monitor.Exit(_automationLock);
                }
            }
            return null;
        }

        protected virtual AutomationElement GetInfo(IntPtr handle)
        {
            try
            {
                CacheRequest request = GetMainRequest();
                AutomationElement autoElemMenu = GetWindowUsingAutomation(handle, request);
                return autoElemMenu;
                    
            }
            catch (ElementNotAvailableException)
            {
            }
            catch (Exception)
            {
                // do not raise Exceptions in this method, it will cause havoc
            }

            return null;
        }
        #endregion

        #region static methods

        internal static List<ElementSearchResults> DoFindInfo(AutomationQuery autoQuery,
            List<string> findIdentifiers, List<IntPtr>handleList)
        {
            if (Monitor.TryEnter(_automationLock, 10000)) {
                try
                {
                    return autoQuery.FindInfo(findIdentifiers, handleList);
                }
                finally
                {
                    Monitor.Exit(_automationLock);
                }
            }
            return null;
        }

        public List<ElementSearchResults> FindInfo(List<string> findIdentifiers,
            List<IntPtr>handleList)
        {
            // If an exception escapes the loop, the matches found before it are still returned and
            // the remaining handles are skipped.
            var ret = new List<ElementSearchResults>(3);

            try
            {
                CacheRequest request = GetMainRequest();

                foreach (IntPtr handle in handleList)
                {
                    AutomationElement autoElem = GetWindowUsingAutomation(
                        handle, request);
                    // Matches only on the cached AutomationId, so the request must include that
                    // property. A handle that appears twice in handleList is added twice.
                    if (autoElem != null && findIdentifiers.Any(i =>
                        i == autoElem.Cached.AutomationId))
                    {
                        var findRet = new AutomationQuery.ElementSearchResults();
                        findRet.handle = handle;
                        findRet.autoElem = autoElem;

                        ret.Add(findRet);
                    }
                }
            }
            catch (ElementNotAvailableException)
            {
            }
            catch (Exception)
            {
                // do not raise Exceptions in this method, it will cause havoc
            }

            return ret;
        }
        #endregion

        #region helper methods

        private static System.Windows.Automation.AutomationElement GetWindowUsingAutomation(
            System.IntPtr hwnd, System.Windows.Automation.CacheRequest request)
        {
            // A zero handle or a missing request returns null without calling UI Automation.
            if (hwnd == System.IntPtr.Zero || request == null)
            {
                return null;
            }

            System.Windows.Automation.AutomationElement autoElem = null;

            // While the request is active, FromHandle prefetches the requested properties into
            // Cached. Disposing the request ends that scope.
            using (request.Activate())
            {
                autoElem = System.Windows.Automation.AutomationElement.FromHandle(hwnd);
            }

            return autoElem;
        }
        #endregion
    }

}
