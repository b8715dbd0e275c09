using System;
using System.Collections.Generic;
using System.Linq;
using MelmeNex.Old;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using MelmeNex.Old.Common;
using System.Windows.Automation;
using Sage.Zenvato.Advisor.PublicInterfaces;
using System.Security.Permissions;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Thin facade over AdvisorHookController; every instance member is a no-op or returns a
    /// default when the controller is null.
    /// </summary>
    public class AdvisorManager : IManager, IDisposable
    {

        private AdvisorHookController m_hookController = null;

        public List<string> strListMultiUseWindows { get; set; }

        /// <summary>
        /// Adds a status flag to the status collection
        /// </summary>
        public void AddAdvisorStatus(StatusCode code)
        {
            if (m_hookController != null)
            {
                m_hookController.ApplyStatus(code);
            }
        }

        /// <summary>
        /// Removes a status flag from the status collection
        /// </summary>
        public void RemoveAdvisorStatus(StatusCode code)
        {
            if (m_hookController != null)
            {
                m_hookController.RemoveStatus(code);
            }
        }

        /// <summary>
        /// Gets the status flags for Advisor
        /// </summary>
        public StatusCode GetAdvisorStatus()
        {

            if (m_hookController != null)
            {
                return m_hookController.AdvisorStatus;
            }

            // Unknown signals that no controller exists, as opposed to an empty set of flags.
            return StatusCode.Unknown;
        }

        public AdvisorManager()
        {
            m_hookController = new AdvisorHookController();
            strListMultiUseWindows = new List<string>();
        }

        #region IManager Members

        /// <summary>
        /// Starts the hooking mechanism on the current thread
        /// </summary>
        public bool BeginListeningOnCurrentThread()
        {
            IPALogger.Instance.WriteEvent(LogFile.RecordType.RuleInformation, "Attempting to start main application hook");
            bool bSuccess = false;

            if (m_hookController != null)
            {
                // The list is handed over by reference at hook start, so entries added to
                // strListMultiUseWindows before this call are seen by the controller; replacing
                // the property afterwards has no effect on the running hook.
                m_hookController.ListMultiUseWindows = strListMultiUseWindows;
                // The hook is bound to the calling thread's id, so this must run on the thread
                // that owns the application's windows.
                bSuccess = m_hookController.StartHook(Win32.GetCurrentThreadId());
            }
            return bSuccess;
        }

        /// <summary>
        /// Shuts down the listeners and the engines for Advisor
        /// </summary>
        public void ShutdownCurrentThread()
        {
            try
            {
                if (m_hookController != null)
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.RuleInformation, "Starting shutdown of listeners and engines");

                    // Listeners are stopped before engines so no window event reaches an engine
                    // that is already shut down.
                    m_hookController.ShutdownListeners();
                    m_hookController.ShutdownEngines();
                    
                }
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Gets the registration provider for Advisor.
        /// </summary>
        /// <returns>RegistrationProvider object</returns>
        public IRegistrationProvider GetAdvisorRegistrationProvider()
        {
            if (m_hookController != null)
            {
                return m_hookController.RegistrationProvider;
            }

            return null;
        }

        /// <summary>
        /// Manually subclasses the window, provides the window title, and a pointer to the window handle
        /// </summary>
        /// <param name="windowName">Window title</param>
        /// <param name="hwnd">Window handle of the window</param>
        public void SubclassTopWindow(string windowName, IntPtr hwnd)
        {
            try
            {
                // A zero handle cannot be subclassed, so the call is ignored rather than passed
                // on.
                if (m_hookController == null || hwnd == IntPtr.Zero)
                {
                    return;
                }

                m_hookController.SubclassTopWindow(windowName, hwnd, true);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Returns a new in-product Advisor engine.
        /// </summary>
        public static IIpaRuleEngine GetNewInProductAdvisorEngine()
        {
            return LearningGuideRuleEngine.GetRuleEngine();
        }

        /// <summary>
        /// Returns a new Advisor engine with its rule services registered.
        /// </summary>
        public static IRuleEngine GetNewAdvisorEngine()
        {
            // Rule services are registered before the engine is returned so callers receive a
            // ready engine.
            RuleEngine retEngine = new RuleEngine();
            retEngine.RegisterRuleServices();

            return retEngine;
        }

        /// <summary>
        /// Provides a callback for unknown windows.
        /// </summary>
        /// <param name="unknownWindowHandler">Callback for unknown windws</param>
        public void SetUnknownWindowCallback(IUnknownWindow unknownWindowHandler)
        {
            if (m_hookController != null)
            {
                m_hookController.UnknownWindowHandler = unknownWindowHandler;
            }
        }
        #endregion

        /// <summary>
        /// Provides advisor a custom IUnknown interface.
        /// </summary>
        /// <param name="controlType">Type of control advisor needs to talk to specified by controlType</param>
        /// <returns>IntPrt containing a pointer to the custom IUnknown interface.</returns>
        public IntPtr GetIUnknownForWindow(string controlType)
        {
            // Get the IUnknown implementation for this object.
            IntPtr punk = System.IntPtr.Zero;
            
            // Matching ignores case, so "Grid" and "GRID" also work; any other control type
            // returns IntPtr.Zero.
            if (String.Compare(controlType, "grid", true) == 0)
            {
                // Each call creates a new grid object with empty headings and row data; the caller
                // owns the returned interface pointer and its reference count.
                GridAccessible ga = new GridAccessible();
                punk = System.Runtime.InteropServices.Marshal.GetComInterfaceForObject(ga, typeof(IGridCOMAccessible));
            }

            return punk;
        }

        /// <summary>
        /// Provides advisor an IUnknown interface for the events of a host window.
        /// </summary>
        /// <param name="windowId">Identifier of the host window</param>
        /// <param name="handle">Window handle of the host window</param>
        /// <returns>IntPrt containing a pointer to the IUnknown interface.</returns>
        public IntPtr GetIUnknownForHostWindowEventsToAdvisor(string windowId, IntPtr handle)
        {
            IntPtr ptr = System.IntPtr.Zero;
            if(m_hookController != null)
            {
                ptr = m_hookController.GetIUnknownForHostWindowEventsToSubclass(windowId, handle);
            }
            
            return ptr;
        }

        #region IDisposable Members

        private bool _disposed = false;

        /// <summary>
        /// Display interface to release managed and unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources.
            Dispose(true);

            // Instruct garbage collector to not call destructor because
            // we already cleaned up all resources.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of the resources (if the Boolean parameter is true) that the object is using. 
        /// </summary>
        /// <param name="disposing">
        /// A Boolean value that indicates whether this method is being called from the IDispose.Dispose method.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Only reached once per instance because of the _disposed check; the
                    // controller created in the constructor is released here and every other
                    // member still null-checks it.
                    m_hookController.Dispose();
                }
            }

            // Set even when called from a finalizer path with disposing false, so a later
            // Dispose(true) will not release the controller.
            _disposed = true;
        }

        #endregion
    }
}
