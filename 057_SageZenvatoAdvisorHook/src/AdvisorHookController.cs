using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using System.Threading;

using Sage.Zenvato.Advisor.Hook.HookThreading;
using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace Sage.Zenvato.Advisor.Hook
{
    public class AdvisorHookController : IDisposable
    {
        #region Fields & Properties

        #region Protected Fields
        protected bool _disposed;
        #endregion

        #region Public Properties
        public List<String> ListMultiUseWindows { get; set; }
        #endregion

        #region Internal Properties
        internal WindowSubClassCollection WindowList { get; set; }
        #endregion

        #region Private Properties
        private uint HookedThreadId { get; set; }

        #region Public Members
        public AdvisorRegistrationProvider RegistrationProvider { get; set; }
        #endregion

        #region Private Members
        protected FocusThread FocusToRuleThread {get; set;}
        private WndMsgReturnHook Win32MsgReturnHook { get; set; }
        #endregion

        #region Internal Members
        /// <summary>
        /// The registered message ids are shared by every controller, because they are static and
        /// set again on each construction.
        /// </summary>
        internal static IntPtr Win32PrivateMessage { get; private set; }
        internal ThreadManager ThreadMgr { get; private set; }
        #endregion
        #endregion


        public static IntPtr Win32InvokeAdvisorServiceMessage { get; private set; }
        public MelmeNex.Old.Interfaces.StatusCode AdvisorStatus { get; set; }
        internal IUnknownWindow UnknownWindowHandler { get; set; }
        #endregion

        #region Private Methods

        /// <summary>
        /// RegisterWindowMessageW returns the same id for the same string anywhere in the session,
        /// so the hooked windows and this controller agree on the ids.
        /// </summary>
        protected static void RegisterPrivateWin32Messages()
        {
            // This message is used to pump the LG HookController
            string wMsgGeneric = AdvisorLGMessages.WM_LEARNING_GUIDE_DISPATCHER;
            Win32PrivateMessage = Win32.RegisterWindowMessageW(wMsgGeneric);

            // This message informs the Hook that it can allow the registration of external services
            string AdvisorApiEnable = "InvokeAdvisorServiceMessage";
            Win32InvokeAdvisorServiceMessage = Win32.RegisterWindowMessageW(AdvisorApiEnable);
        }

        private void Initialize()
        {
            // Maps each window handle to its subclass, so a window is never subclassed twice.
            WindowList = new WindowSubClassCollection(50);
            RegistrationProvider = new AdvisorRegistrationProvider();
            FocusToRuleThread = new FocusThread();
            ThreadMgr = new ThreadManager();
            RegisterPrivateWin32Messages();
        }
        #endregion

        public AdvisorHookController()
        {
            Initialize();
            ListMultiUseWindows = new List<String>();
        }

        #region Protected Methods
        #region Virtual Public Methods
        /// <summary>
        /// Hooks into the specified thread to start listening.
        /// </summary>
        /// <param name="threadId">The thread id.</param>
        /// <returns>True if no error, and false if an error was encountered. </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="threadId"/> was 0</exception>
        public virtual bool StartHook(uint threadId)
        {
            // Throws an ArgumentNullException for a zero id even though the value is not a
            // reference.
            if (threadId == 0)
                throw new ArgumentNullException("RegisterHostWindow()> os thread id cannot be 0!");

            HookedThreadId = threadId;

            try
            {
                // While any status flag is set, no hook is installed, yet true is returned.
                // RemoveStatus installs the hook later.
                if (this.AdvisorStatus == 0) // Advisor is not disabled
                {
                    Win32MsgReturnHook = new WndMsgReturnHook();

                    return Win32MsgReturnHook.Attach(new WndMsgReturnHook.HookProcHandler(this.WndHookCallbackReturnFunction), 
                                                     HookedThreadId);
                }
                else
                    return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
            catch (System.Exception)//Catch any other general exceptions that may have happened.
            {
            }
            finally
            {
                // Runs on every path, so the log records whether a hook exists; returning true
                // while disabled still logs an error.
                if (Win32MsgReturnHook == null || !Win32MsgReturnHook.IsHookAlreadyCreated)
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "* * * Advisor NOT able to listen to current thread * * *");
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Information, "* * * Advisor started listening on current thread * * *");
                }
            }
            
            // Reached only when Attach throws.
            return false;
            
        }

        /// <summary>
        /// Cleans up all our listeners.
        /// </summary>
        public virtual void ShutdownListeners()
        {
            try //Since this is the last call we do before we unhook our dlls, we do not want to throw any exceptions.  A lot of the 
                //following code is can throw underhanded exceptions.  It is not in our control, we hope, to fix the problem.  We still
                //need to unhook the dll though.
            {
                // The thread manager is stopped in two stages around the unhook, so message
                // processing ends before the threads are disposed.
                ThreadMgr.Shutdown_Stage1();

                // remove message processing hook (this will unhook us)
                if (Win32MsgReturnHook != null)
                    Win32MsgReturnHook.Detach();

                // remove any window hooks (this will remove our registry entries)
                Win32WindowSubclass.DeleteProc(null);

                // finally, make sure the threads exit (dispose of them)
                ThreadMgr.Shutdown_Stage2();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                //Currently, catch this and don't care.  We still need to unload the dll!
            }
            catch (System.Exception)//Catch any major exceptions like NullReferenceExceptions.
            {
                //Currently, catch this and don't care.  We still need to unload the dll!
            }
        }

        /// <summary>
        /// Cleans up all our IRegistrationProviders.
        /// </summary>
        public virtual void ShutdownEngines()
        {
            try
            {
                // A throwing engine handler stops the remaining handlers of the multicast event
                // from running.
                RegistrationProvider.OnEngineShutdown();
            }
            catch (System.Exception)
            {
                //Nothing we can do.  Hopefully the exception will be reported later.
            }
        }
        
        #endregion

        #region Internal Methods
        /// <summary>
        /// Get the IUnknown reference of the top-most window associated with the identifier.  If the
        /// window is not known yet, it is subclassed first.
        /// </summary>
        /// <param name="windowId"></param>
        /// <param name="handle"></param>
        public IntPtr GetIUnknownForHostWindowEventsToSubclass(String windowId, IntPtr handle)
        {
            IntPtr hWnd = IntPtr.Zero;
            
            try
            {
                // Lookup is by identifier, whereas the subclass checks use the handle.
                IWindowSubclass localWindow = WindowList.FindWindowById(windowId);

                if (localWindow == null)
                {
                    //It's unknown, so we need to subclass it and attempt to find it again.
                    this.SubclassTopWindow(windowId, handle, /*forceRegister*/false);
                    // Still null when the NewWindow handlers declined the window or no identifier
                    // could be made.
                    localWindow = WindowList.FindWindowById(windowId);

                    //This is really bad, something unexpected failed, since the top window couldn't be subclassed.
                    if (localWindow == null)
                    {
                        return IntPtr.Zero;
                    }
                }

                TopLevelWindowSubclass tLevel = localWindow as TopLevelWindowSubclass;

                if (tLevel != null)
                    hWnd = tLevel.GetIUnknown_HostEventsToSubclass();
            }
            catch (System.Exception)//Don't know what has happened, but we need to handle it.
            {
            }

            return hWnd;
        }

        /// <summary>
        /// Attempts to subclass the top window for the given handle.  If unsuccessful the method simply returns
        /// and no action is taken.
        /// </summary>
        /// <param name="windowName">The name of the window being subclassed.</param>
        /// <param name="handle">The handle for the window.</param>
        public void SubclassTopWindow(String windowName, IntPtr handle, bool forceRegister)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }

            // The class name is read from the live window before the overload below runs.
            string className = Win32.GetWindowClassName(handle);

            SubclassTopWindow(windowName, handle, className, forceRegister);
        }

        /// <summary>
        /// Fires when a window is created that is on a thread that Advisor is listening to.
        /// </summary>
        /// <param name="args">The information about the window that was created.</param>
        protected virtual void OnWindowCreated(WinCreateArg args)
        {
            this.SubclassTopWindow(args.Name, args.WindowHandle, args.ClassName, false);

            // House cleaning runs on a pool thread so the hooked UI thread is not held up.
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoThreadedControllerHouseCleaning));
        }

        /// <summary>
        /// Does all the work to subclass the top windows.
        /// </summary>
        /// <param name="windowName">The name of the window.</param>
        /// <param name="handle">The handle of the window.</param>
        protected virtual void SubclassTopWindow(string windowName, IntPtr handle, string className, bool forceRegister)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }

            // Checked again in InitializeTopLevelSubclass, because the registration handlers run
            // in between.
            if (WindowList.ContainsKey(handle))
            {
                return; //We never subclass a window twice.
            }

            //Create a unique identifer for this window and subclass it.
            string identifier = string.Empty;
            // A capacity of 255 limits how much text the window can write back.
            StringBuilder value = new StringBuilder(255);

            //If the window returns a Message String, that means the window is used for multiple rules.  So we need to retrieve this property to determine the unique identifer.
            Win32.SendMessage_WithStringLParam(handle, (uint)Win32PrivateMessage.ToInt32(), 
                2, value);

            //If we have a property, let's use this as the window identifier, otherwise set it as the type.
            if (!String.IsNullOrEmpty(value.ToString().Trim()))
            {
                string messageString = value.ToString();
                identifier = GenerateWindowId(messageString);
            }
            else
            {
                //Set the identifier to the type.
                identifier = GenerateWindowId(windowName);
                
                // Windows without a usable identifier are never offered to the engines.
                if (string.IsNullOrEmpty(identifier))
                {
                    return;
                }
            }

            IHookProvider hookProvider = new AdvisorHookProvider();

            // The subclass object is created before the engines decide. It is attached only if one
            // of them marks the hook provider as used.
            TopLevelWindowSubclass tLevelSubclass = CreateTopLevelWindowSubclass(handle,
                identifier, null, className);

            TopWindowInformation topwindow = tLevelSubclass.ReturnTopWindowInformation();

            List<string> preSubclassFields = null;
            //fire event that we need to notify all the engines of
            this.RegistrationProvider.OnNewWindow(topwindow, hookProvider, forceRegister, ref preSubclassFields);

            // Only windows at least one engine has claimed are added to WindowList.
            if (((AdvisorHookProvider)hookProvider).Used)
            {
                //We will only call the subclass if any NewWindow event handlers decide they want to use the window.
                this.InitializeTopLevelSubclass(tLevelSubclass, (AdvisorHookProvider)hookProvider, preSubclassFields);
            }          
        }

        protected virtual void OnWindowFocused(IntPtr hWnd)
        {
            // A focused handle that is itself a known top window is ignored; only its child fields
            // are passed on.
            if (WindowList.ContainsKey(hWnd))
            {
                return; //We never subclass a window twice.
            }

            IntPtr topLevel = Win32.GetTopMostForThisChild(hWnd);

            if (topLevel == IntPtr.Zero)
            {
                return;
            }

            IWindowSubclass aSubclass = null;
            // Fields whose top window was never subclassed are ignored.
            if (WindowList.TryGetValue(topLevel, out aSubclass))
            {
                TopLevelWindowSubclass tSubclass = aSubclass as TopLevelWindowSubclass;
                if (tSubclass != null)
                {
                    tSubclass.NewFieldHasFocus(hWnd);
                }
            }
        }

        /// <summary>
        /// Creates the top level subclass matching the kind of the specified window.
        /// </summary>
        /// <param name="windowIdentifier">The window identifier.  The use of the window, like what rules to run on it.</param>
        internal TopLevelWindowSubclass CreateTopLevelWindowSubclass(IntPtr hwnd, string windowIdentifier, string windowIdentifierSubtype, string className)
        {
            TopLevelWindowSubclass tLevel = null;

            // Control.FromHandle finds only Forms windows from this process, so everything else
            // falls to the doc view or Win32 branches.
            System.Windows.Forms.Form form = System.Windows.Forms.Control.FromHandle(hwnd) as System.Windows.Forms.Form;

            if (form != null)
            {
                tLevel = new TopLevelManagedWindowSubclass(hwnd, windowIdentifier, windowIdentifierSubtype, className);
            }
            else if (Win32.IsDocView(hwnd))
            {
                tLevel = new ViewWindowSubclass(hwnd, windowIdentifier, className);
            }
            else 
            {
                tLevel = new TopLevelWin32WindowSubclass(hwnd, windowIdentifier, windowIdentifierSubtype, className);
            }
            return tLevel;
        }

        /// <summary>
        /// Finalizes the subclass of a top level window.
        /// </summary>
        /// <param name="subClass">The Window to subclass.</param>
        /// <param name="hookProvider">The hook provider.</param>
        /// <param name="preSubclassFields">The pre subclass fields.</param>
        internal void InitializeTopLevelSubclass(TopLevelWindowSubclass subClass,
            AdvisorHookProvider hookProvider, List<string> preSubclassFields)
        {
            IPALogger.Instance.WriteEvent(LogFile.RecordType.Information,
                string.Format("+++InitializeTopWindowSubclass+++> Subclass new Top Level Window for:\n Top Window: {0}\n Field hwnd: {1}\n ThreadId: {2}",
                subClass.WindowIdentifier, subClass.WindowHandle.ToString("X"), Thread.CurrentThread.ManagedThreadId));
            
            // A second caller for the same handle returns here and its subclass is never attached.
            if (WindowList.ContainsKey(subClass.WindowHandle))
            {
                return; //This window was subclassed by another thread.
            }

            subClass.HookProvider = hookProvider;
            subClass.RegistrationProvider = RegistrationProvider;
            subClass.WindowList = WindowList;
            subClass.FocusToRuleThread = FocusToRuleThread;
            subClass.ThreadMgr = ThreadMgr; //allow the window subclasses access to the thread manager

            subClass.UnknownWindowHandler = UnknownWindowHandler;
            subClass.PreSubclassFieldIds = preSubclassFields;
            // The window is added to the list before OnCreated and Attach, so a message that comes
            // in again during attach finds it already present.
            WindowList.Add(subClass.WindowHandle, subClass);

            subClass.OnCreated();
            subClass.Attach();
        }

        protected virtual string GenerateWindowId(string windowName)
        {
            return MessagingHelper.GenerateWindowsIdentiferFromName(windowName);
        }

        internal virtual void DoThreadedControllerHouseCleaning(object state)
        {
            //Override as you like.
        }

        /// <summary>
        /// Hook callback processing the messages of the thread that has subclassed windows
        /// </summary>
        /// <param name="CWPRETSTRUCTData"></param>
        protected void WndHookCallbackReturnFunction(IntPtr CWPRETSTRUCTData)
        {
            try
            {
                // Each message is handled only after the call returns, so for WM_CREATE lResult
                // and the window's initial state are available.
                if (CWPRETSTRUCTData != IntPtr.Zero)
                {
                    // marshal the structure back to the call back thunker
                    Win32.CWPRETSTRUCT hookStruct = (Win32.CWPRETSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(CWPRETSTRUCTData, typeof(Win32.CWPRETSTRUCT));

                    // now test the message!!
                    if (hookStruct.hwnd != IntPtr.Zero)
                    {
                        Win32.Win32Message msg = (Win32.Win32Message)hookStruct.message;
                        switch (msg)
                        {
                        case Win32.Win32Message.WM_CREATE:
                            bool IsValidWindow = true;

                            {
                                string className = Win32.GetWindowClassName(hookStruct.hwnd);

                                // Dialogs are skipped at creation and picked up at WM_INITDIALOG
                                // instead, once their controls exist.
                                if (Win32.IsDialogWindow(hookStruct.hwnd) && !Win32.IsDocView(hookStruct.hwnd))
                                {
                                    IsValidWindow = false;
                                }
                                else if (Win32.IsChildWindow(hookStruct.hwnd))
                                {
                                    // CheckBoxes are seen as windows in Vista and Win7
                                    if (className != "#32770")
                                    {
                                        IsValidWindow = false;
                                    }
                                }
                            }
                            
                            if (IsValidWindow)
                            {
                                Win32.CREATESTRUCT cStruct = (Win32.CREATESTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(hookStruct.lParam, typeof(Win32.CREATESTRUCT));
                                // Windows of 1 pixel or less, or with no instance handle, are
                                // ignored as invisible helpers.
                                if (cStruct.hInstance != IntPtr.Zero && cStruct.cx > 1 && cStruct.cy > 1)
                                {
                                    WinCreateArg args = new WinCreateArg(hookStruct.hwnd, new System.Drawing.Point(cStruct.x, cStruct.y),
                                   new System.Drawing.Size(cStruct.cx, cStruct.cy), cStruct.hInstance, cStruct.hwndParent, Win32.GetTextFromWindow(hookStruct.hwnd),
                                   Win32.GetWindowClassName(hookStruct.hwnd), hookStruct.lResult);
                                    args.IsModal = false;
                                    this.OnWindowCreated(args);
                                }
                            }
                                
                            break;
                            
                        case Win32.Win32Message.WM_SETFOCUS:
                            this.OnWindowFocused(hookStruct.hwnd);
                            break;
                            
                        case Win32.Win32Message.WM_INITDIALOG:
                            {
                                // Dialogs take their size from the window rectangle, because no
                                // CREATESTRUCT exists at this point.
                                if (Win32.IsDialogWindow(hookStruct.hwnd) && !Win32.IsDocView(hookStruct.hwnd))
                                {
                                    Win32.RECT rect = new Win32.RECT();
                                    if (Win32.GetWindowRect(hookStruct.hwnd, ref rect))
                                    {
                                        WinCreateArg args = new WinCreateArg(hookStruct.hwnd, rect.Location, rect.Size,
                                            IntPtr.Zero, Win32.GetParent(hookStruct.hwnd), Win32.GetTextFromWindow(hookStruct.hwnd),
                                            Win32.GetWindowClassName(hookStruct.hwnd), hookStruct.lResult);
                                        this.OnWindowCreated(args);
                                    }
                                }
                            }
                            break;
                            
                        default:
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Exception, "WndHookCallbackReturnFunction: caught unexpected exception:\n" + e.ToString()); 
            }

        }

        #endregion

        #endregion

        #region Public Methods
        #region Interface methods
        /// <summary>
        /// Raised in order to set the advisor status, and detach from the thread.
        /// The method takes a StatusCode as an argument. If the Hook is capable of detaching from the thread, it will, and the argument's value
        /// will be set in the StatusCode field. Otherwise, the method only sets the status flag.
        /// </summary>
        /// <param name="status"></param>
        public void ApplyStatus(StatusCode status)
        {
            // Any status flag disables the advisor; it is detached only on the change from no
            // flags to some flags.
            bool fWasInactive = (this.AdvisorStatus == StatusCode.None);
          
            // Flags add up, so each one must be removed separately before the advisor listens
            // again.
            this.AdvisorStatus |= status;

            if (fWasInactive && this.AdvisorStatus != StatusCode.None && Win32MsgReturnHook != null)
                Win32MsgReturnHook.Detach();
        }

        /// <summary>
        /// Method raises the removal of a status code.  Once no status remains, the hook listens to the thread again.
        /// </summary>
        /// <param name="status"></param>
        public void RemoveStatus(StatusCode status)
        {
            // And binds tighter than or. Flags are cleared if any exist, or if the hook was never
            // created but a thread id is known.
            if (this.AdvisorStatus != StatusCode.None || Win32MsgReturnHook == null && HookedThreadId > 0)
            {
                // Clears only the given bits and leaves the other flags in place.
                this.AdvisorStatus &= ~status; // this is what happens, safely, implicitly. source: http://msdn.microsoft.com/es-es/library/system.enum.hasflag.aspx
                
                if (this.AdvisorStatus == StatusCode.None) 
                {
                    // The controller has not been initialized
                    if (Win32MsgReturnHook != null) 
                    {
                        // Control is initialized but detached
                        if (Win32MsgReturnHook.IsHookAlreadyCreated)
                            Win32MsgReturnHook.Detach();
                        Win32MsgReturnHook.Attach(new WndMsgReturnHook.HookProcHandler(this.WndHookCallbackReturnFunction),
                                                    HookedThreadId);
                    }
                    else // Win32MsgReturnHook is null
                        this.StartHook(this.HookedThreadId);
                }
            }
        }

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Running a second time does nothing. ThreadMgr and the hook are nulled even on the
            // finalizer path.
            if (this._disposed == false)
            {
                if (disposing == true)
                {
                    ThreadMgr.Dispose();

                    if(Win32MsgReturnHook != null)
                    {
                        Win32MsgReturnHook.Detach();
                        Win32MsgReturnHook.Dispose();
                    }
                }

                ThreadMgr = null;
                Win32MsgReturnHook = null;

                _disposed = true;
            }
        }
        #endregion
        #endregion

    }
}
