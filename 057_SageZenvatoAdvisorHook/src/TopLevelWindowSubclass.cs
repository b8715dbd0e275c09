/*
 * Attaches to a top-level native window as a NativeWindow subclass, reshapes some of its messages,
 * and turns window activity into events raised through HookProvider. WndProc sends the two private
 * messages to their own handlers and wraps every other message with PreWndProcHandler and
 * PostWndProcHandler around the original procedure. Child controls are found by automation
 * lookups, wrapped in NativeWindowSubclass objects and kept in the shared WindowList, which is
 * keyed by window handle. Slow lookups and most outgoing events are queued on ThreadMgr, so they
 * run later on its worker rather than inside the window procedure. The first activation of the
 * window starts the pre-subclassing of the menu, toolbar and fields.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Runtime.InteropServices;

using MelmeNex;
using MelmeNex.Old.Common;
using static MelmeNex.Old.Common.Win32;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.PublicInterfaces;
using MelmeNex.Old.Utilities;
using Sage.Zenvato.Advisor.Hook.HookThreading;

namespace Sage.Zenvato.Advisor.Hook
{
	/// <summary>
	/// Wraps a single top-level window. It is built with only a handle and identifiers; the
	/// provider, list and thread-manager properties must be set before Attach, because the message
	/// handlers dereference them.
	/// </summary>
	class TopLevelWindowSubclass : NativeWindow, IWindowSubclass
	{
		#region Private members

        /// <summary>
        /// Any child identifier containing this marker is treated as the menu: tracking requests
        /// for it get a tracker on the top window, and pre-subclassing goes through
        /// PreSubclassTheMenu.
        /// </summary>
        private const String MENU_FLAG = "|MENU|";

		// Window messages
		private const int WM_DESTROY = 0x0002;
		private const int WM_ACTIVATE = 0x0006;
		private const int WM_GETMINMAXINFO = 0x0024;
		private const int WM_WINDOWPOSCHANGED = 0x0047;
		private const int WM_SYSCOMMAND = 0x0112;

		// Activation states
		private const int WA_ACTIVE = 1;
		private const int WA_CLICKACTIVE = 2;

		// System commands
		private const int SC_SIZE = 0xF000;
		private const int SC_MOVE = 0xF010;
		private const int SC_DRAGMOVE = 0xF012;
		private const int SC_MAXIMIZE = 0xF030;

		// Keep track of the window position
		private RECT lRect_PreMaximize;		// This object will represent the window before our return size for maximized windows

		/// <summary>
		/// Set by OnActivated after the first real activation, so the launch sequence runs once per
		/// subclass instance.
		/// </summary>
		internal bool hasBeenActivatedOnce = false;

        /// <summary>
        /// Cached COM interface pointer for the host-event connector, created on first request by
        /// GetIUnknown_HostEventsToSubclass and zero until then.
        /// </summary>
        private nint _unkwn_HostToSubclass = IntPtr.Zero;
		#endregion
		#region Method Overrides
		/// <summary>
		/// Entry point for every message the subclassed window receives once Attach has called
		/// AssignHandle.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// Neither the private message nor the advisor-service message reaches the original
			// window procedure; each is handled here and answered with zero.
			if (m.Msg == AdvisorHookController.Win32PrivateMessage.ToInt32())
			{
				// Handle private message
				PrivateMesssageHandler(m);

				// Make sure return value is null
				m.Result = IntPtr.Zero;
			}
			else if (m.Msg == (int)AdvisorHookController.Win32InvokeAdvisorServiceMessage)
			{
				// handle advisor service invocation
				OnInvokeActionService(ref m);

				// Make sure return value is null
				m.Result = IntPtr.Zero;
			}
			else
			{
				// A false return means the pre-handler has already produced the answer
				// (WM_GETMINMAXINFO) or wants the command swallowed (size or move while
				// maximized). In that case the post-handler is skipped as well.
				bool bCallOriginalWndProc = PreWndProcHandler(ref m);
				if (bCallOriginalWndProc)
				{
					// The original window procedure may throw; log and carry on
					try {
						// Any exception from the original procedure is logged and not rethrown, so
						// the post-handler still runs for this message.
						base.WndProc(ref m);
					} catch (Exception exc) {
						String errorMessage = String.Format("WndProc Override> Window Identifier: {0}, Msg Nbr: {1}, Exception Message: {2}, Inner Exception: {3}",
							WindowIdentifier, m.Msg.ToString(), exc.Message, exc.InnerException != null ? exc.InnerException.ToString() : "no inner exception");
						IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, errorMessage);
					}

					// Runs after the original procedure, so it sees the final window state.
					// WM_DESTROY cleanup happens here only after the window has processed its own
					// destroy.
					PostWndProcHandler(m);
				}
			}
		}

		/// <summary>
		/// Returns true when the original window procedure should still run. Exceptions are logged
		/// and then default to true, so a failing handler falls back to normal processing.
		/// </summary>
		protected virtual bool PreWndProcHandler(ref Message m)
		{
			try {
				switch (m.Msg)
				{
					// Caps the maximized size so a maximized window leaves room for the learning
					// guide beside it.
					case WM_GETMINMAXINFO:
						bool bCallOriginalWndProc = true;
						Size maximizeSize = GetMaximizeWindowSize();
						// GetMaximizeWindowSize returns width 0 when there is no learning guide,
						// so in that case the message goes untouched to the original procedure.
						if (maximizeSize.Width > 0) // If the width is 0... well, there is something wrong. As a precaution, no size change.
						{
							// The original procedure runs first so that it fills MINMAXINFO with
							// its defaults. Only the maximized size is then replaced.
							base.WndProc(ref m);
							bCallOriginalWndProc = false;

							#region Modifying max sizes: Alternate Methods

							// Convert the pointer to a structure that we can deal with
							MINMAXINFO MyMinMaxInfo = (MINMAXINFO)m.GetLParam(typeof(MINMAXINFO));

							MINMAXINFO MyMinMaxInfoReturn = new MINMAXINFO();
							MyMinMaxInfoReturn.ptMaxPosition.x = MyMinMaxInfo.ptMaxPosition.x;		// Modify this line to whatever you want
							MyMinMaxInfoReturn.ptMaxPosition.y = MyMinMaxInfo.ptMaxPosition.y;		// Modify this line to whatever you want
							// The size is measured from the maximized origin. For example, a
							// usable width of 1620 with ptMaxPosition.x of -8 gives ptMaxSize.x =
							// 1620 - (-8) = 1628, so the right edge lands at 1620.
							MyMinMaxInfoReturn.ptMaxSize.x = (int)maximizeSize.Width - MyMinMaxInfo.ptMaxPosition.x;
							MyMinMaxInfoReturn.ptMaxSize.y = (int)maximizeSize.Height - MyMinMaxInfo.ptMaxPosition.y;
							MyMinMaxInfoReturn.ptMaxTrackSize.x = MyMinMaxInfo.ptMaxTrackSize.x;	// Modify this line to whatever you want
							MyMinMaxInfoReturn.ptMaxTrackSize.y = MyMinMaxInfo.ptMaxTrackSize.y;	// Modify this line to whatever you want
							MyMinMaxInfoReturn.ptMinTrackSize.x = MyMinMaxInfo.ptMinTrackSize.x;	// Modify this line to whatever you want
							MyMinMaxInfoReturn.ptMinTrackSize.y = MyMinMaxInfo.ptMinTrackSize.y;	// Modify this line to whatever you want
							MyMinMaxInfoReturn.ptReserved = MyMinMaxInfo.ptReserved;

							// Copy the structure back into the message result
							Marshal.StructureToPtr(MyMinMaxInfoReturn, m.LParam, true);

							// Prevent further processing during this message loop
							m.Result = IntPtr.Zero;

							#endregion
						}
						// False here tells WndProc that the original procedure has already run, so
						// it is not called a second time.
						return bCallOriginalWndProc;

					// The low bits of wParam are masked off inside OnSysCommand; a false result
					// swallows the command.
					case WM_SYSCOMMAND:
						return OnSysCommand(m.WParam.ToInt32());
				}
			} catch(System.Exception exc) {
				String errorMessage = String.Format("PreWndProcHandler> Window Identifier: {0}, Msg Nbr: {1}, Exception Message: {2}, Inner Exception: {3}",
							WindowIdentifier, m.Msg.ToString(), exc.Message, exc.InnerException != null ? exc.InnerException.ToString() : "no inner exception");
				IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, errorMessage);
			}

			return true;
		}

		/// <summary>
		/// Receives a copy of the message after the original procedure has run; the result it sets
		/// is not used.
		/// </summary>
		protected virtual void PostWndProcHandler(Message m)
		{
			try {
				switch (m.Msg)
				{
					case WM_WINDOWPOSCHANGED:
						// lParam points to the WINDOWPOS the system sent. It is marshaled into a
						// managed copy, which OnWindowPositioned reads through WinPosChangedArg.
						WINDOWPOS windowPos = (WINDOWPOS)m.GetLParam(typeof (WINDOWPOS));

						// Detemine Window coordinates
						WinPosChangedArg winPos = new WinPosChangedArg(m.HWnd, windowPos.x, windowPos.y,
							windowPos.cx,windowPos.cy, windowPos.hwndAfter,
							windowPos.flags);

						OnWindowPositioned(winPos);
						break;

					case WM_ACTIVATE:
					{
						// The activation state is in the low word of wParam. WA_ACTIVE (1) and
						// WA_CLICKACTIVE (2) count as activating; anything else, such as 0 for
						// inactive, is reported as deactivation.
						int lowWord = Win32.GetLowWord(m.WParam.ToInt32());

						OnActivated((lowWord == WA_ACTIVE || lowWord == WA_CLICKACTIVE));
						break;
					}
					case WM_DESTROY:
						OnDestroyed();
						// ReleaseHandle runs after OnDestroyed, so the cleanup events fire while
						// the subclass still owns the handle. After it, no further messages reach
						// this object.
						ReleaseHandle();
						break;

					case WM_SYSCOMMAND:
						// Runs only when the pre-handler let the command through. For SC_MAXIMIZE
						// that means the window has already maximized by this point.
						OnSysCommandPost(m.WParam.ToInt32());
						break;
				}
			} catch(System.Exception exc) {
				String errorMessage = String.Format("WndProcHandler> Window Identifier: {0}, Msg Nbr: {1}, Exception Message: {2}, Inner Exception: {3}",
							WindowIdentifier, m.Msg.ToString(), exc.Message, exc.InnerException != null ? exc.InnerException.ToString() : "no inner exception");
				IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, errorMessage);
			}
		}
		#endregion

        #region event receivers

		/// <summary>
		/// wParam is read as a pointer to an ActionServiceStruct and copied into a managed
		/// structure. The event is raised synchronously on the window's thread, not queued.
		/// </summary>
		private void OnInvokeActionService(ref Message m)
        {
            // Convert wParam to ActionServiceStruct
			ActionServiceStruct actionService = (ActionServiceStruct)Marshal.PtrToStructure(m.WParam, typeof(ActionServiceStruct));

			// raise the event
			HookProvider.OnInvokeActionService(new InvokeActionServiceEventArgs() 
			{	
				ActionService = actionService,
				TopLevelWindowIdentification = ReturnTopWindowInformation()
			});
        }

        /// <remarks>
        /// Message event generated when window takes focus. Sometimes, window is created and to buttons and labels are not 
        /// so when the window is activated for the first time we call dolaunch wich calls presubclass task list,toolbar and fields
        /// and henceforth performs the oppeations of its ancestor class
        /// </remarks>
        protected virtual void OnActivated(bool activating)
        {
			// Any exception here is swallowed, so a failure in the launch sequence, or in a
			// handler of the activate event, never reaches the window procedure.
			try
			{
				// Copy window information
				WindowPosition winPos = new WindowPosition(ReturnTopWindowInformation());			
				// The coordinates are read live from the window at the time of activation rather
				// than from the triggering message.
				winPos.Coordinates = Win32.GetWindowRectangle(WindowHandle);

				// Send event to anyone interested
				ActivateWindowEventArgs eWA = new ActivateWindowEventArgs();
				eWA.Activating = activating;
				eWA.Position = winPos;

				#region LaunchUp the Advisor
				// The launch sequence needs an actual activation. A deactivation before the first
				// activation leaves the flag false, so the launch still happens later.
				if(hasBeenActivatedOnce == false)
				{
					if (activating)
					{
						// DoOnCreated comes first so that the created event and the learning-guide
						// subscriptions exist before any child pre-subclassing starts.
						DoOnCreated();
                        PreSubclassMenu(PreSubclassFieldIds);
                        PreSubclassToolbar(PreSubclassFieldIds);
                        PreSubclassFields(PreSubclassFieldIds);
                        // Clearing the list makes any later pre-subclass calls return at once on
                        // their null check.
                        PreSubclassFieldIds = null;
                        hasBeenActivatedOnce = true;
					}
				}
				#endregion

				// Send Hook event
				HookProvider.OnActivateWindow(eWA);
			}
			catch(Exception exc) {}
        }

        /// <remarks>
        /// Window Position message is sent when the window is being created also.
        /// </remarks>
        protected virtual void OnWindowPositioned(WinPosChangedArg arg)
        {
			// Both branches can run for one WM_WINDOWPOSCHANGED. A move event is raised and then
			// activation handling follows, which may trigger the first-launch sequence in
			// OnActivated.
			try
			{
				// Handle Window Changed first
				if (!arg.NoMove ||
					!arg.NoSizeChange)
				{
					MoveWindowEventArgs eMoveWindow = new MoveWindowEventArgs();
					eMoveWindow.Coordinates = arg.WindowCoordinates;
					eMoveWindow.WindowElement = ReturnTopWindowInformation();

					HookProvider.OnMoveWindow(eMoveWindow);
				}

				// A position change without the no-activation flag is treated as an activation,
				// because the window can be activated without a WM_ACTIVATE being handled first.
				if (!arg.NoActivation)
				{
					OnActivated(true);
				}
			}
			catch(Exception exc) {}
		}

        /// <summary>
        /// Tears down this subclass when WM_DESTROY is handled. The steps are: host-event
        /// unsubscription, removal from WindowList, learning-guide unsubscription, then the destroy
        /// event. Exceptions are swallowed after the start log entry.
        /// </summary>
        protected virtual void OnDestroyed()
        {
			IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel1, "TopLevelWindowSubclass> DestroyHandler() - Start! Identifier: " + WindowIdentifier + " ->hwnd: " + WindowHandle);

			#region Destroy Window

			try
			{
				DetachHostWindowEvents();

				// Remove class from collection
                RemoveFromList();

                // LearningGuideAccess is an optional delegate. When it is null, or returns no
                // guide for this window, there are no learning-guide events to detach.
                if (this.RegistrationProvider.LearningGuideAccess != null)
                {
                    ILearningGuideUi lgUi = RegistrationProvider.LearningGuideAccess(ReturnTopWindowInformation());
                    if (lgUi != null)
                    {
                        DetachLearningGuideEvents(lgUi);
                    }
                }

				// Send event to anyone interested
                DestroyWindowEventArgs eDestroyWindow = new DestroyWindowEventArgs();
                eDestroyWindow.WindowIdentifier = WindowIdentifier;

				HookProvider.OnDestroyWindow(eDestroyWindow);

				IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "TopLevelWindowSubclass> DestroyHandler() - Done! Identifier: " + WindowIdentifier);
			}
			catch(Exception exc) {}

			#endregion
		}
		#endregion

		#region OnChangingHandlers

        /// <summary>
        /// Empty hook for derived classes; nothing in this class calls it.
        /// </summary>
        public virtual void OnCreated() { }


        /// <summary>
        /// Lets other code force the activation path, including the first-launch sequence, without
        /// a window message.
        /// </summary>
        internal void SendOnActivateEvent()
        {
            OnActivated(true);
        }


        /// <summary>
        /// Raises the created event and then subscribes to the learning guide's view-change events,
        /// so that a change in guide width can re-fit a maximized window.
        /// </summary>
        public virtual void DoOnCreated()
        {
            SendOnCreatedEvent();

            if (this.RegistrationProvider.LearningGuideAccess != null)
            {
                ILearningGuideUi lgUi = RegistrationProvider.LearningGuideAccess(ReturnTopWindowInformation());
                if (lgUi != null)
                {
                    AttachLearningGuideEvents(lgUi);
                }
            }
        }


        /// <summary>
        /// Raises the created event twice. It queues OnCreateWindow to run on the thread manager's
        /// worker, and immediately calls OnCreateWindowNonThreaded on the current thread. Each path
        /// gets its own args object.
        /// </summary>
        public virtual void SendOnCreatedEvent()
        {
            // A zero handle is a hard error here; the InvalidOperationException goes up to the
            // caller, and OnActivated swallows it during launch.
            if (WindowHandle == IntPtr.Zero)
            {
                throw new System.InvalidOperationException("TopLevelSubclass> OnCreated()> WindowHandle is null!");
            }

            // Send event to anyone interested
            CreateWindowEventArgs eCreateWindow = new CreateWindowEventArgs();
            eCreateWindow.WindowElement = ReturnTopWindowInformation();
            ThreadCommandLine threadCommandLine =
                new ThreadCommandLine(new ThreadCommandLine.ExecuteThisFunc(SendOnCreatedEventThreaded));
            threadCommandLine.Payload = eCreateWindow;

            ThreadCommand cmd = new ThreadCommand(threadCommandLine, true);
            this.ThreadMgr.AddToQue(cmd);

            CreateWindowEventArgs eCreateWindowMainThread = new CreateWindowEventArgs();
            eCreateWindowMainThread.WindowElement = ReturnTopWindowInformation();
            HookProvider.OnCreateWindowNonThreaded(eCreateWindowMainThread);
        }

        /// <summary>
        /// Runs on the thread manager's worker with the args queued by SendOnCreatedEvent; the 'as'
        /// cast gives null for any other payload.
        /// </summary>
        protected void SendOnCreatedEventThreaded(Object payload)
        {
            CreateWindowEventArgs eCreateWindow = payload as CreateWindowEventArgs;
            HookProvider.OnCreateWindow(eCreateWindow);
        }

        /// <summary>
        /// Returns false to swallow the system command. This happens only for size or move requests
        /// while the window is maximized.
        /// </summary>
        private bool OnSysCommand( int sysCommand )
        {
            // Prevent the window moving to a position deemed inappropriate
            switch( sysCommand & 0xFFF0 )
            {
                case SC_SIZE:
                case SC_MOVE:
                case SC_DRAGMOVE:
                {
                    // GetMaxMinState reads the show state from the window placement and falls back
                    // to Restore if that call fails, so a failed read lets the move through.
                    nCmdShow show = GetMaxMinState();

                    if(show == nCmdShow.Maximize)
                    {
                        return false;
                    }
                    break;
                }
                case SC_MAXIMIZE:
                {
                        // The pre-maximize rectangle is saved before the original procedure
                        // maximizes the window. OnSysCommandPost then sees a non-zero rectangle
                        // and repaints.
                        MelmeNex.Old.Common.Win32.GetWindowRect(WindowHandle, ref lRect_PreMaximize);

						//send an event to use and hide Advisor
						HookProvider.OnWindowHideIt(ReturnTopWindowInformation());
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// After a maximize that passed through OnSysCommand, invalidates and repaints the whole
        /// window, then clears the saved rectangle. The result is not used by the caller.
        /// </summary>
        private bool OnSysCommandPost( int sysCommand )
        {
            // The window should be sized back after being maximized
            switch( sysCommand & 0xFFF0 )
            {
                case SC_MAXIMIZE:
                {
                    if ( lRect_PreMaximize.Left != 0 || lRect_PreMaximize.Right != 0 )
                    {
						RECT lRect = new RECT();
						Win32.GetWindowRect(WindowHandle, ref lRect);

                        // The invalid rectangle is in client-style coordinates from (0,0) with the
                        // window's own size. For example, a maximized window at (-8,-8,1628,1048)
                        // gives (0,0,1636,1056).
                        RECT invalidRect = new RECT();
                        invalidRect.Left = 0;
                        invalidRect.Top = 0;
                        invalidRect.Right = invalidRect.Left + lRect.Width;
                        invalidRect.Bottom = invalidRect.Top + lRect.Height;

                        MelmeNex.Old.Common.Win32.CallInvalidateRect(WindowHandle, invalidRect, false);

                        // UpdateWindow forces the repaint to happen now rather than waiting for
                        // the next idle paint.
                        MelmeNex.Old.Common.Win32.UpdateWindow(WindowHandle);

                        // Zeroing the rectangle marks the maximize as handled, so a later maximize
                        // must capture a new rectangle first.
                        lRect_PreMaximize.Left = lRect_PreMaximize.Right = 0;
                        lRect_PreMaximize.Top = lRect_PreMaximize.Bottom = 0;
                    }

                    break;
                }
            }

            return true;
        }

		/// <summary>
		/// This is the handler for the private messages. 
		/// </summary>
		/// <remarks>
		/// This should be overriden by the applications.
		/// </remarks>
		/// <param name="m"></param>
		protected virtual void PrivateMesssageHandler(Message m)
		{
		}
		#endregion

        #region Properties

        /// <summary>
        /// Not referenced by this class apart from the TopLevelWindow property; child subclasses
        /// are given 'this' through their own TopLevelSubclass.
        /// </summary>
        public TopLevelWindowSubclass TopLevelSubclass { get; set; }
        /// <summary>
        /// Shared handle-keyed collection of subclassed windows. Children are added and removed
        /// here, and OnDestroyed removes this window's own entry.
        /// </summary>
        internal WindowSubClassCollection WindowList { get; set; }
        internal AdvisorRegistrationProvider RegistrationProvider { get; set; }
        internal AdvisorHookProvider HookProvider { get; set; }
        internal FocusThread FocusToRuleThread { get; set; }
        internal ThreadManager ThreadMgr { get; set; }
        internal IUnknownWindow UnknownWindowHandler { get; set; }
        /// <summary>
        /// Child identifiers to pre-subclass on first activation; OnActivated sets it to null
        /// afterwards.
        /// </summary>
        internal List<String> PreSubclassFieldIds { get; set; }

        #endregion

        #region ctors

		/// <summary>
		/// Hides NativeWindow.Handle inside this class, so any use of Handle here throws; code in
		/// this class must use WindowHandle.
		/// </summary>
		new private IntPtr Handle 
		{
			 get { throw new FieldAccessException("TopLevelSubclass> Trying to access base class Handle field!"); }
		}

		/// <summary>
		/// Only records the handle and identifiers. Subclassing starts when Attach is called.
		/// </summary>
		public TopLevelWindowSubclass( IntPtr handle, String windowIdentifier, String windowIdentifierSubtype, String className)
		{
			WindowHandle = handle;
            WindowIdentifier = windowIdentifier;
            WindowIdentifierSubtype = windowIdentifierSubtype;
            ClassName = className;
        }

        #endregion 

        #region methods

		/// <summary>
		/// Retrieves the size of the window accounting for the mainWindow screen
		/// and the LearningGuide.
		/// </summary>
		internal Size GetMaximizeWindowSize()
		{
			RECT appRect = new RECT();
			Win32.GetWindowRect(WindowHandle, ref appRect);
			System.Drawing.Rectangle appRectangle = appRect.ToRectangle();
			System.Drawing.Rectangle screen = Screen.GetWorkingArea(appRectangle);
			ILearningGuideUi lg = null;
			if (this.RegistrationProvider.LearningGuideAccess != null)
			{
				lg = RegistrationProvider.LearningGuideAccess(ReturnTopWindowInformation());
			}
			int appWidth = lg != null ? screen.Width - lg.GetWidth() : 0; //adjust maximized screen width to account for learning guide enabled state.
			return new Size(appWidth,screen.Height);
		}

		/// <summary>
		/// Gets the window's current MaxMin state
		/// </summary>
		internal nCmdShow GetMaxMinState()
		{
			WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
			// GetWindowPlacement needs the structure length filled in before the call.
			placement.Length = Marshal.SizeOf(placement);

			nCmdShow show = nCmdShow.Restore;
			if(MelmeNex.Old.Common.Win32.GetWindowPlacement(WindowHandle, ref placement))
			{
				show = (nCmdShow)placement.ShowCmd;
			}

			return show;
		}

		public IHookProvider GetIHookProvider()
		{
			return HookProvider;
		}



        /// <summary>
        /// This method generates the 
        /// IWindowEventConnector - COM WindowEventConnector interface, so this interface can be used by other classes
        /// and can be used to send events from Advisor Host to Adv Service dll. 
        /// </summary>
        internal IntPtr GetIUnknown_HostEventsToSubclass()
        {
            if (_unkwn_HostToSubclass == IntPtr.Zero)
            {
                WindowEventConnector hwec = new WindowEventConnector();
                // The connector's event is subscribed only on first creation. Later calls reuse
                // the cached pointer without subscribing again.
                _unkwn_HostToSubclass = Marshal.GetComInterfaceForObject(hwec, typeof(ICOMWindowEventConnector));

                //hook the subclass method to the event
                hwec.ReceiveHostWindowEvent += HostWinEvents_ReceiveHostWindowEvent;
            }

            #region  Now increment the unmanaged reference count as this function creates the unmanaged object

            if (_unkwn_HostToSubclass != IntPtr.Zero)
            {
                Marshal.AddRef(_unkwn_HostToSubclass);
            }

            #endregion

            return _unkwn_HostToSubclass;
        }

        /// <summary>
        /// If the child is already subclassed under this top window, the callback is invoked
        /// synchronously on the caller's thread. Otherwise an automation lookup is queued, and the
        /// callback fires only if that lookup finds the field and yields a subclass.
        /// </summary>
        public void RequestChildWindowForRead(String childWindowId, String topWindowId, FieldReadRequestCallback requesterCallback)
        { 
            // Find this window
            NativeWindowSubclass childWindow = EnumerateListForThisChildById(childWindowId);
            if (childWindow != null)
            {
                FieldInformation fieldInfo = childWindow.ReturnFieldInformation();

                FieldWindowReader reader = new FieldWindowReader(childWindow.Usage);

                requesterCallback(fieldInfo, reader);
                return;
            }

            // Making this asynch for now - I think it may be possible to cause a deadlock on the ipa
            // side if the call back is sync
            ReadReqPayload payLoad;
            // The handle list comes from EnumerateControlsOnWindow, which returns an empty list
            // here; derived classes supply the real controls.
            payLoad.hwndList = EnumerateControlsOnWindow();
            payLoad.requestCallback = requesterCallback;
            payLoad.fieldIdentifier = childWindowId;
            ThreadCommandLine threadCommandLine = new ThreadCommandLine(new ThreadCommandLine.ExecuteThisFunc(FieldReadRequestCallback));
            threadCommandLine.Payload = payLoad;

            ThreadCommand cmd = new ThreadCommand(threadCommandLine, true);
            this.ThreadMgr.AddToQue(cmd);
        }

        /// <summary>
        /// There are three cases. If the identifier equals the top window's id or contains the menu
        /// marker, the top window itself is tracked. If the child is already known, it is tracked
        /// directly. Otherwise the lookup is queued.
        /// </summary>
        public void RequestChildWindowForTracking(String childWindowId, String topWindowId, FieldTrackingRequestCallback requesterCallback)
        { 
            // Handle Tracking fields on the Window
            if ( topWindowId.CompareTo(childWindowId) == 0 || childWindowId.Contains(MENU_FLAG)) 
            {
                FieldInformation fieldInfo = new FieldInformation();
                fieldInfo.TopWindowIdentification = ReturnTopWindowInformation();

                WindowTracker trackr = new WindowTracker(WindowHandle);

                requesterCallback(fieldInfo, trackr);
            }

            // Find this window
            else if (EnumerateListForThisChildById(childWindowId) != null)
            {
                // The child is looked up a second time after the existence check in the else-if
                // condition.
                NativeWindowSubclass childWindow = EnumerateListForThisChildById(childWindowId);

                FieldInformation fieldInfo = childWindow.ReturnFieldInformation();

                WindowTracker trackr = new WindowTracker(childWindow.WindowHandle);

                requesterCallback(fieldInfo, trackr);
                return;
            }

            // Making this asynch for now - I think it may be possible to cause a deadlock on the ipa
            // side if the call back is sync
            else
            {
                TrackingReqPayload payLoad;
                payLoad.hwndList = EnumerateControlsOnWindow();
                payLoad.requestCallback = requesterCallback;
                payLoad.fieldIdentifier = childWindowId;
                ThreadCommandLine threadCommandLine = new ThreadCommandLine(new ThreadCommandLine.ExecuteThisFunc(FieldTrackingRequestCallback));
                threadCommandLine.Payload = payLoad;

                ThreadCommand cmd = new ThreadCommand(threadCommandLine, true);
                this.ThreadMgr.AddToQue(cmd);
            }
        }

        /// <summary>
        /// Queues the payload-taking overload with the identifiers. The handle list is left null
        /// here and filled on the worker only when some ids still need a lookup.
        /// </summary>
        public void PreSubclassFields(List<string> childWindowIds)
        {
            if (childWindowIds == null)
                return;

            GetUIElementsForFields payLoad;
            payLoad.hwndList = null;
            payLoad.fieldIdentifiers = childWindowIds;
            // Because ExecuteThisFunc takes an Object, this delegate binds to the
            // PreSubclassFields(Object) overload rather than recursing into this method.
            ThreadCommandLine threadCommandLine = new ThreadCommandLine(new ThreadCommandLine.ExecuteThisFunc(PreSubclassFields));
            threadCommandLine.Payload = payLoad;

            ThreadCommand cmd = new ThreadCommand(threadCommandLine, true);
            this.ThreadMgr.AddToQue(cmd);
        }

        /// <summary>
        /// Runs on the worker and keeps only the identifiers that have no subclass yet. For
        /// example, ids A, B and C with A already in WindowList leads to a lookup for B and C only.
        /// </summary>
        public void PreSubclassFields(Object payload)
        {
            GetUIElementsForFields fldsToGetSubclass = (GetUIElementsForFields)payload;

            if (fldsToGetSubclass.fieldIdentifiers == null)
                return;

            // check if already in list
            List<string> removeFromToPreSubclassList = new List<string>(3);
            foreach (String fldIdentifier in fldsToGetSubclass.fieldIdentifiers)
            {
                // Get the AutomationElement and NativeWindowSubclass
                NativeWindowSubclass childWindow = EnumerateListForThisChildById(fldIdentifier);
                if (childWindow == null)
                {
                    removeFromToPreSubclassList.Add(fldIdentifier);
                }
            }

            if (removeFromToPreSubclassList.Count > 0)
            {
                fldsToGetSubclass.hwndList = EnumerateControlsOnWindow();
                fldsToGetSubclass.fieldIdentifiers = removeFromToPreSubclassList;
                // Called directly, so the automation lookup and subclassing happen on the same
                // worker thread.
                PreSubclassFieldsCallback(fldsToGetSubclass);
            }
        }


        /// <summary>
        /// Worker-side half of RequestChildWindowForTracking. Only the first automation match is
        /// used, and an empty result means the requester is never called back.
        /// </summary>
        private void FieldTrackingRequestCallback(Object payload)
        {
            TrackingReqPayload payLoad = (TrackingReqPayload)payload;

            List<String> requestList = new List<string>(1);
            requestList.Add(payLoad.fieldIdentifier);

            AutomationQueryForHandle lookupForHandle = new AutomationQueryForHandle();
            List<UIElementQueryInfo> handlesForFieldIds = lookupForHandle.GetUiElementInfo(requestList, payLoad.hwndList);

            if (handlesForFieldIds.Count == 0)
                return;

            FieldInformation fieldInfo = null;
            WindowTracker trackr = null;

            NativeWindowSubclass childWindow = GetChildSubclassForRequest(handlesForFieldIds[0]);
            if (childWindow != null)
            {
                fieldInfo = childWindow.ReturnFieldInformation();

                trackr = new WindowTracker(childWindow.WindowHandle);
                payLoad.requestCallback(fieldInfo, trackr);
            }
        }


        /// <summary>
        /// Worker-side half of RequestChildWindowForRead, following the same first-match rule as
        /// the tracking callback.
        /// </summary>
        private void FieldReadRequestCallback(Object payload)
        {
            ReadReqPayload payLoad = (ReadReqPayload)payload;

            List<String> requestList = new List<string>(1);
            requestList.Add(payLoad.fieldIdentifier);

            AutomationQueryForHandle lookupForHandle = new AutomationQueryForHandle();
            List<UIElementQueryInfo> handlesForFieldIds = lookupForHandle.GetUiElementInfo(requestList, payLoad.hwndList);

             if (handlesForFieldIds.Count == 0)
                 return;

            FieldInformation fieldInfo = null;
            FieldWindowReader reader = null;

            NativeWindowSubclass childWindow = GetChildSubclassForRequest(handlesForFieldIds[0]);
            if (childWindow != null)
            {
                fieldInfo = childWindow.ReturnFieldInformation();

                reader = new FieldWindowReader(childWindow.Usage);
                payLoad.requestCallback(fieldInfo, reader);
            }
         }

        /// <summary>
        /// Subclasses every element the lookup returns. Each one goes through
        /// GetChildSubclassForRequest, which skips invalid or already-known handles.
        /// </summary>
        private void PreSubclassFieldsCallback(GetUIElementsForFields fldsToGetSubclass)
        {
            AutomationQueryForHandle lookupForHandle = new AutomationQueryForHandle();
            List<UIElementQueryInfo> handlesForFieldIds = lookupForHandle.GetUiElementInfo(fldsToGetSubclass.fieldIdentifiers, fldsToGetSubclass.hwndList);

            foreach (UIElementQueryInfo uiElement in handlesForFieldIds)
            {
                GetChildSubclassForRequest(uiElement);
            }
        }


        /// <summary>
        /// Returns a subclass for the element, or null. A new one is registered and attached, and
        /// the caller gets back an existing entry only when it belongs to this top-level window.
        /// </summary>
        protected NativeWindowSubclass GetChildSubclassForRequest(UIElementQueryInfo uiElement)
        {
            // Check to see if we've got a problem and a field Id came back null
            if( string.IsNullOrEmpty(uiElement.AutomationId) || uiElement.Handle == IntPtr.Zero)
            {
                return null;
            }

            NativeWindowSubclass childWindow = new NativeWindowSubclass(uiElement);
            childWindow.TopLevelSubclass = this;

            // TryAdd fails when the handle is already in WindowList, so only the first request for
            // a handle creates and attaches a subclass.
            if( WindowList.TryAdd(childWindow.WindowHandle, childWindow))
            {
                // Set up the provider - just in case
                AdvisorHookProvider hookProvider = new AdvisorHookProvider();
                FieldInformation fieldInfo = childWindow.ReturnFieldInformation();

                // OnNewField gives registered listeners the chance to fill the new hook provider.
                // Unlike the focus path, attachment goes ahead whether or not the provider was
                // used.
                RegistrationProvider.OnNewField(fieldInfo, hookProvider);

                AttachSubclassForNewField(childWindow, hookProvider, null);
            }
            else
            {
                // Make sure we've got a NativeWindow if we're not creating one here
                IWindowSubclass wSubclass = null;
                // The existing entry may be any IWindowSubclass; anything that is not a
                // NativeWindowSubclass comes back as null from the 'as' cast.
                WindowList.TryGetValue(uiElement.Handle, out wSubclass);

                childWindow = wSubclass as NativeWindowSubclass;
                if (childWindow != null && (childWindow.TopLevelSubclass != this))
                {
                    childWindow = null;
                }
            }

            return childWindow;
        }

        
        /// <summary>
        /// Calls PreSubclassTheMenu only when at least one requested id contains the menu marker;
        /// the base implementation does nothing.
        /// </summary>
        internal void PreSubclassMenu(List<string> childWindowIds)
        {
            if (childWindowIds == null)
                return;

            string menuWindowId = childWindowIds.Find(itm => itm.Contains(MENU_FLAG));
            if (string.IsNullOrEmpty(menuWindowId))
                return;

            PreSubclassTheMenu();
        }


        internal virtual void PreSubclassTheMenu()
        {
            
        }


        internal virtual void DetachMenus()
        {
            
        }


        /// <summary>
        /// Same pattern as the menu: a "|TOOLBAR|" id triggers the parameterless
        /// PreSubclassToolbar, which is empty here.
        /// </summary>
        internal void PreSubclassToolbar(List<string> childWindowIds)
        {
            if (childWindowIds == null)
                return;

            if (!childWindowIds.Exists(itm => itm.Contains("|TOOLBAR|")))
                return;

            PreSubclassToolbar();
        }


        internal virtual void PreSubclassToolbar()
        {

        }


        internal virtual void DetachToolbar()
        {
            
        }


        /// <summary>
        /// Searches WindowList for the child under this window's identifier; returns null if
        /// nothing is found or the match is not a NativeWindowSubclass.
        /// </summary>
        internal NativeWindowSubclass EnumerateListForThisChildById(String childWindowId)
        {
            return WindowList.FindChildForParent(WindowIdentifier, childWindowId) as NativeWindowSubclass;
        }


        /// <summary>
        /// The base version knows no controls and returns an empty list; the automation lookups
        /// receive whatever a derived class returns.
        /// </summary>
        internal virtual List<IntPtr> EnumerateControlsOnWindow()
        {
            return new List<IntPtr>();
        }


        /// <summary>
        /// Starts receiving messages for the window and registers this subclass in
        /// Win32WindowSubclass.
        /// </summary>
        internal virtual void Attach()
        {
			AssignHandle(WindowHandle);
			Win32WindowSubclass.Add(this);
        }

        /// <summary>
        /// Called when a field gains focus. The field is added to WindowList at once, so a repeated
        /// focus on the same handle returns early. The usage pattern sees OnSetFocus on the current
        /// thread, and identification and hooking are left to the queued NewFocusFieldCallback.
        /// </summary>
        internal virtual void NewFieldHasFocus(IntPtr fieldHwnd)
        {
            if(!HookProvider.WantsFields)
                return;

			NativeWindowSubclass fieldSubclass = null;

            if( WindowList.ContainsKey( fieldHwnd ) )
            {
                return;
            }

            UIElementQueryInfo uiElement = new UIElementQueryInfo(fieldHwnd);
            fieldSubclass = new NativeWindowSubclass(uiElement);

            string message = "TopLevelSubclass> NewFieldHasFocus()> for:\n Top Window: " + WindowIdentifier + ", Field hwnd: " + fieldHwnd.ToString("X") + 
                "\n Class: " + fieldSubclass.ClassName + "\n ThreadId: " + Thread.CurrentThread.ManagedThreadId;
            IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, message);

			// Keep subclass window
			fieldSubclass.TopLevelSubclass = this;
            // Try to add the element to the collection
            if( !WindowList.TryAdd( fieldSubclass.WindowHandle, fieldSubclass ))
            {
                // If we're here it's because we found a bogus windowhandle in the IUIAutomation call.
                return;
            }

            // The usage pattern may be null; the queued payload carries it either way, and
            // AttachSubclassForNewField later passes it on as the initial state.
            UsagePattern startUsage = UsagePatterns.GetUsagePatterns(fieldSubclass.WindowHandle, fieldSubclass.ClassName, UnknownWindowHandler);

            if (startUsage != null)
            {
                // set the subclass so the usage will have access
                startUsage.WindowSubclass = fieldSubclass;

                // call on it to do this.OnSetFocus()
                startUsage.OnSetFocus(); 
            }

            // Create Thread command - ask threaded subroutine to request the call

            ThreadCommandLine threadCommandLine = new ThreadCommandLine(new ThreadCommandLine.ExecuteThisFunc(NewFocusFieldCallback));
            NewFieldPayload newFieldObject;
            newFieldObject.fieldSubclass = fieldSubclass;
            newFieldObject.usage = startUsage;
            threadCommandLine.Payload = newFieldObject;

            ThreadCommand cmd = new ThreadCommand(threadCommandLine, true);
            this.ThreadMgr.AddToQue(cmd);

        }
        


        /// <summary>
        /// Worker-side half of NewFieldHasFocus. It fills the element's automation info and drops
        /// fields with no identifier. It hooks the field only if a listener used the hook provider,
        /// then walks up the field's ancestors whether or not it was hooked.
        /// </summary>
        protected void NewFocusFieldCallback(Object payLoad)
        {
            NativeWindowSubclass fldWindow = null;
			try
			{
                NewFieldPayload newFieldObject = (NewFieldPayload)payLoad;
                fldWindow = newFieldObject.fieldSubclass;

				AutomationQueryForUiElement lAutomation = new AutomationQueryForUiElement();
				lAutomation.GetUiElementInfo(fldWindow.UIElement);
					
				// Force one hooked event - otherwise the initial value of a field may never get triggered for some classes
                AdvisorHookProvider hookProvider = new AdvisorHookProvider();
				FieldInformation fldInfo = fldWindow.ReturnFieldInformation();

				// A field without an automation identifier cannot be matched by listeners, so its
				// placeholder entry is taken out of WindowList.
				if (string.IsNullOrEmpty(fldInfo.WindowIdentifier))
				{
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "TopLevelSubclass> NewFocusFieldCallback()> Removing with no Id> Field Info hwnd: " + fldWindow.WindowHandle.ToString("X") + ", field: " + fldInfo.WindowIdentifier
                        + ", class: " + fldInfo.ClassName + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);

                    WindowList.Remove(fldWindow.WindowHandle);
				}
				else
				{
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "TopLevelSubclass> NewFocusFieldCallback()> Is anyone interested?\n TopWindow: " + WindowIdentifier + ", Field Info hwnd: " + fldWindow.WindowHandle.ToString("X") + ", field: " + fldInfo.WindowIdentifier 
                        + ", class: " + fldInfo.ClassName + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);
				
					RegistrationProvider.OnNewField(fldInfo, hookProvider);

					// Only do the subclassing if someone is interested in this control.
					if(hookProvider.Used)
					{
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel1, "TopLevelSubclass> NewFocusFieldCallback()> Subclass field for:\n TopWindow: " + WindowIdentifier + ", field hwnd: " + fldWindow.WindowHandle.ToString("X") + ", field: " + fldInfo.WindowIdentifier
                            + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);

						// Attach a hook procedure
                        AttachSubclassForNewField(fldWindow, hookProvider, newFieldObject.usage);

						// It will be forced to focus and this event will fire again (but the first time just ignore it
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "TopLevelSubclass> Subclass complete, forcing Focus for:\n TopWindow: " + WindowIdentifier + ", field hwnd: " + fldWindow.WindowHandle.ToString("X") + ", field: " + fldInfo.WindowIdentifier
                            + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);
                        // Refocusing sends the newly hooked field its focus handling again, so
                        // listeners see the field's initial state.
                        fldWindow.FocusHandler(false);
					}
					else
					{
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "TopLevelSubclass> NewFocusFieldCallback()> Hookproc not used. Removing:\n TopWindow: " + WindowIdentifier + ", field hwnd: " + fldWindow.WindowHandle.ToString("X") + ", field: " + fldInfo.WindowIdentifier
                            + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);

                        WindowList.Remove(fldWindow.WindowHandle);
					}

					// Ancestors are checked even when the field itself was not hooked, because a
					// listener may want a parent container instead.
					WalkAncestryAndHookUsedFields(fldWindow.WindowHandle);
				}
			}
			catch(Exception exc)
            {
                // On failure the field's subclass is shut down and removed from WindowList.
                // ThreadAbortException is not logged.
                if (fldWindow != null)
                {
                    fldWindow.OnDestroyedHandler();

                    WindowList.Remove(fldWindow.WindowHandle);
                }

				if(!(exc is ThreadAbortException))
				{
                    string exceptionMessage = "TopLevelSubclass> NewFocusFieldCallback()> Exception on:\n TopWindow: " + WindowIdentifier + ", hwnd: " + fldWindow.WindowHandle.ToString("X") + ", window Id: " + fldWindow.WindowIdentifier;
					IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, exceptionMessage);
				}
			}
        }

        /// <summary>
        /// Returns false when the hook provider cannot be attached; the field is then shut down
        /// through OnDestroyedHandler and not subclassed.
        /// </summary>
        protected bool AttachSubclassForNewField(NativeWindowSubclass fieldWindow, AdvisorHookProvider hookProvider, UsagePattern initialStateUsage)
        {
            bool attachOkay = true;
            if (fieldWindow.AttachHookProvider(hookProvider))
            {
                // Initialize the usage the way IPA wants it
                fieldWindow.InitializeUsagePatterns(initialStateUsage, UnknownWindowHandler);

                fieldWindow.Attach();
            }
            else
            {
                fieldWindow.OnDestroyedHandler();
                attachOkay = false;
            }

            return attachOkay;
        }
        
        
        /// <summary>
        /// Climbs at most two levels above the field, because the loop runs for iC = 1 and 2. It
        /// stops at a zero handle, at this top window or at an invalid window. Ancestors that are
        /// already known are skipped but the climb continues past them.
        /// </summary>
        protected void WalkAncestryAndHookUsedFields(IntPtr fieldHwnd)
        {
            if (fieldHwnd == IntPtr.Zero)
            {
                return;
            }

            IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "TopLevelSubclass> WalkAncestryAndHook() for:\n TopWindow: " + WindowIdentifier + ", field hwnd: " + fieldHwnd.ToString("X") + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);

            NativeWindowSubclass parentFldWindow = null;
            try
            {
                IntPtr anchestorHwnd = fieldHwnd;
                for (int iC = 1; iC < 3; iC++)
                {
                    parentFldWindow = null;

                    anchestorHwnd = Win32.GetParentAtThisLevel(anchestorHwnd, 1);
                    if (anchestorHwnd == IntPtr.Zero || anchestorHwnd == WindowHandle)
                    {
                        break;
                    }

                    if (!WindowList.ContainsKey(anchestorHwnd))
                    {
                        // Determine we have a valid window
                        if (!Win32.IsWindow(anchestorHwnd))
                        {
                            break;
                        }

                        AutomationQueryForHandle lookupForHandle = new AutomationQueryForHandle();
                        UIElementQueryInfo handleForFieldIds = lookupForHandle.GetUiElementInfo(anchestorHwnd);

                        parentFldWindow = new NativeWindowSubclass(handleForFieldIds);

                        parentFldWindow.TopLevelSubclass = this;

                        FieldInformation fldInfo = parentFldWindow.ReturnFieldInformation();
                        // Ancestors with no identifier, or with no listener using the provider,
                        // are left unsubclassed and are not added to WindowList.
                        if (!string.IsNullOrEmpty(fldInfo.WindowIdentifier))
                        {
                            AdvisorHookProvider hookProvider = new AdvisorHookProvider();

                            RegistrationProvider.OnNewField(fldInfo, hookProvider);

                            // Only do the subclassing if someone is interested in this control.
                            if (hookProvider.Used)
                            {
                                IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "TopLevelSubclass> WalkAncestryAndHook()> Created new subclass for:\n TopWindow: " + WindowIdentifier + ", field hwnd: " + parentFldWindow.WindowHandle.ToString("X") + ", field: " + parentFldWindow.WindowIdentifier 
                                    + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);

                                // Add to collection
                                if (WindowList.TryAdd(parentFldWindow.WindowHandle, parentFldWindow))
                                {
                                    AttachSubclassForNewField(parentFldWindow, hookProvider, null);
                                }
                                else
                                {
                                    parentFldWindow.OnDestroyedHandler();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Only the ancestor being processed when the exception occurred is cleaned up;
                // ancestors handled in earlier passes stay subclassed.
                if (parentFldWindow != null)
                {
                    // cleanup and remove from collection
                    parentFldWindow.OnDestroyedHandler();
                    WindowList.Remove(parentFldWindow.WindowHandle);
                }
            }
        }


        protected void RemoveFromList()
        {
            WindowList.Remove(WindowHandle);
        }


        /// <summary>
        /// Unsubscribes this subclass from the host-event connector behind the cached COM pointer,
        /// found by mapping the pointer back to its managed object. It does nothing if the pointer
        /// was never created or the object is not an IWindowEventConnector.
        /// </summary>
        protected void DetachHostWindowEvents()
        {
            #region Release the IUnkwn_HostToSubclass object for this window subclass

            if (_unkwn_HostToSubclass != IntPtr.Zero)
            {
                // First get the instance of the setup flag object generated for this instance of WindowSubclass
                // of HookProvider class
                Object obj = Marshal.GetObjectForIUnknown(_unkwn_HostToSubclass);
                // cast the object to the IWindowEventConnector interface as IWindowEventConnector is a COM interface
                IWindowEventConnector wec = obj as MelmeNex.Old.PublicInterfaces.IWindowEventConnector;

                if (wec != null)
                {
                    wec.ReceiveHostWindowEvent -= HostWinEvents_ReceiveHostWindowEvent;
                }
            }
            #endregion
        }


        /// <summary>
        /// Builds a new information object on each call, wrapping only this subclass; events carry
        /// this rather than the raw handle.
        /// </summary>
        internal TopWindowInformation ReturnTopWindowInformation()
        {
            TopWindowInformation winInfo = new TopWindowInformation();
            winInfo.Subclass = this;

            return winInfo;
        }


        protected virtual void AttachLearningGuideEvents(ILearningGuideUi lg)
        {
            lg.ChangedToButtonEvent += lg_ViewingStateChanged;
            lg.ChangedToMessageEvent += lg_ViewingStateChanged;
        }

        protected virtual void DetachLearningGuideEvents(ILearningGuideUi lg)
        {
            lg.ChangedToButtonEvent -= lg_ViewingStateChanged;
            lg.ChangedToMessageEvent -= lg_ViewingStateChanged;
        }

        /// <summary>
        /// Hiding and then re-maximizing makes the system ask for WM_GETMINMAXINFO again, so the
        /// maximized size is recomputed with the guide's new width.
        /// </summary>
        protected virtual void HandleLearningGuideWidthChange(ILearningGuideUi lg)
        {
            //if host is maxized then phantom out and redisplay so the window resizes
			//to fit the new constraints imposed by the LG display change.
			nCmdShow state = GetMaxMinState();
            if (state == nCmdShow.Maximize)
            {
               ShowWindow(WindowHandle, (int)nCmdShow.Hide);
               ShowWindow(WindowHandle, (int)nCmdShow.Maximize); 
            }
        }

		/// <summary>
		/// Shared handler for both guide view changes; a source that is not an ILearningGuideUi
		/// arrives as null.
		/// </summary>
		private void lg_ViewingStateChanged(Object src)
		{
            HandleLearningGuideWidthChange(src as ILearningGuideUi);
		}

		#endregion

		#region Properties
		public String WindowIdentifier { get; protected set; }
		public String WindowIdentifierSubtype { get; internal set; }
        public IntPtr WindowHandle { get; protected set; }
		public String ClassName { get; private set; }

		/// <summary>
		/// Always false, which marks this as the top-level window in the IWindowSubclass
		/// collection.
		/// </summary>
		public bool IsChildWindow
		{
			get { return false; }
		}

		public IWindowSubclass TopLevelWindow
		{
			get { return TopLevelSubclass; }
			// The setter casts, so assigning an IWindowSubclass that is not a
			// TopLevelWindowSubclass throws InvalidCastException.
			set { TopLevelSubclass = (TopLevelWindowSubclass)value; }
		}
		#endregion

        #region Events

        /// <summary>
        /// Reports an invoked UI element by identifier. The field information carries only the id
        /// and the top window, and the event is raised later on the worker.
        /// </summary>
        internal virtual void UIElementInvoked(String uiElementIdentifier)
        {
            // Send the event
            UIElementInvokedEventArgs eventArgs = new UIElementInvokedEventArgs();
            FieldInformation fieldInfo = new FieldInformation();
            fieldInfo.WindowIdentifier = uiElementIdentifier;
            fieldInfo.TopWindowIdentification = ReturnTopWindowInformation();
            eventArgs.WindowElement = fieldInfo;

            ThreadCommandLine threadCommandLine = 
                new ThreadCommandLine(new ThreadCommandLine.ExecuteThisFunc(SendUIElementInvokedEvent));
            threadCommandLine.Payload = eventArgs;

            ThreadCommand cmd = new ThreadCommand(threadCommandLine, true);
            this.ThreadMgr.AddToQue(cmd);
        }

        protected void SendUIElementInvokedEvent(Object payload)
        {
            UIElementInvokedEventArgs eventArgs = payload as UIElementInvokedEventArgs;
            HookProvider.OnUIElementInvoked(eventArgs);
        }

        /// <summary>
        /// This callback prepares and sends a window Signal Event args object to the IPA
        /// </summary>
        /// <param name="sender">the COM wrapper to the active COM obect</param>
        /// <param name="signalName">the Signal name</param>
        /// <param name="arg">the Parameter passed related to this event</param>
        protected void HostWinEvents_ReceiveHostWindowEvent(MelmeNex.Old.PublicInterfaces.IWindowEventConnector sender,
                                                              String signalName, Object arg)
        {
            bool bPostSaveLogic = false;
            // Special Events genrated from Advisor Host
            // Check For Validity of Data Saved
            if (signalName.Contains("PostSave") || signalName.CompareTo("PayrollCheckPrinted") == 0)
            {
                bPostSaveLogic = true;
            }

            if (arg == null)
            {
                if (bPostSaveLogic)
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel3, "TopLevelSubclass> ReceivedHostEventSignal> null argument:\n TopWindow: " + WindowIdentifier + ", signal: " + signalName);
                    return;
                }
                else if (signalName.Contains("PostLoad"))
                {
                    return;
                }
            }

            // An empty Guid argument drops the signal whatever its name, and it is logged only for
            // save signals.
            if (arg is Guid && (Guid)arg == Guid.Empty)
            {
                if (bPostSaveLogic)
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel3, "TopLevelSubclass> ReceivedHostEventSignal> Invalid argument:\n TopWindow: " + WindowIdentifier + ", signal: " + signalName + ", arg: " + arg);
                }

                return;
            }

            WindowSignalEventArgs e = new WindowSignalEventArgs();
            e.Payload = arg;
            e.SignalID = signalName;
            e.WindowElement = ReturnTopWindowInformation();

            // The signal is queued rather than raised here, so the host's call returns without
            // waiting for the listeners.
            ThreadCommandLine threadCommandLine =
                new ThreadCommandLine(new ThreadCommandLine.ExecuteThisFunc(SendSignalEvent));
            threadCommandLine.Payload = e;

            ThreadCommand cmd = new ThreadCommand(threadCommandLine, true);
            this.ThreadMgr.AddToQue(cmd);
        }

        /// <summary>
        /// Worker-side half of the signal path; the 'as' cast gives null for a payload of any other
        /// type.
        /// </summary>
        protected void SendSignalEvent(Object payload)
        {
            WindowSignalEventArgs e = payload as WindowSignalEventArgs;
            HookProvider.OnWindowSignal(e);
        }
        #endregion
    }
}
