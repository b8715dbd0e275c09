using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.Advisor.Hook
{
    public class AdvisorHookProvider : IHookProvider
    {
        #region IHookProvider Members

        /// <summary>
        /// The CreateWindowEventHandler event is generated when the incoming
        /// message is a CreateWindow message rather than the simple HC_ACTION
        /// code.
        /// </summary>
        public event CreateWindowHandler WindowCreatedNonThreaded;

        /// <summary>
        /// The CreateWindowEventHandler event is generated when the incoming
        /// message is a CreateWindow message rather than the simple HC_ACTION
        /// code.
        /// </summary>
        public event CreateWindowHandler WindowCreated;

        /// <summary>
        /// The DestroyWindowEventHandler event is generated when the window is
        /// closing down and about to be destroyed.
        /// </summary>
        public event DestroyWindowHandler WindowDestroyed;

        /// <summary>
        /// The ActivateWindowEventHandler event is generated when the window
        /// identified is activated. Actived implies the SPA window has
        /// user focus and is on top. The message pump will be
        /// handling user input.
        /// </summary>
        public event ActivateWindowHandler WindowActivated;

        /// <summary>
        /// The MovedWindowEventHandler event is generated when the window
        /// identified is moved; changing the top, left and hence size of the
        /// window on the desktop.
        /// </summary>
        public event MovedWindowHandler WindowMoved;

        /// <summary>
        /// The HideItWindowEventHandler event does not have a matching Win32
        /// message, but identifies the difficult to catch wizard forms.
        /// </summary>
        public event HideItWindowHandler WindowHideIt;

        public event FocusWindowHandler WindowFocused;

        public event UsageEventHandler WindowUsed;

        public event ValueChangedEventHandler ValueChanged;

        public event InvokeActionServiceHandler InvokeActionService;

        public event CellValueChangedEventHandler CellValueChanged;

        public event UIElementInvokedHandler UIElementInvoked;

        public event WindowSignalEventHandler WindowSignalEvent;

        /// <summary>
        /// True when at least one of the listed events has a subscriber.
        /// </summary>
        public bool Used
        {
            get
            {
                // WindowHideIt and WindowSignalEvent are not checked, so a provider with only
                // those subscribers reports false.
                if (WindowCreated != null ||
                    WindowCreatedNonThreaded != null ||
                    WindowActivated != null ||
                    WindowFocused != null ||
                    WindowUsed != null ||
                    ValueChanged != null ||
                    WindowMoved != null ||
                    WindowDestroyed != null ||
                    InvokeActionService != null ||
                    CellValueChanged != null ||
                    UIElementInvoked != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool WantsFields { get; set; }

        /// <summary>
        /// Raises WindowCreatedNonThreaded directly on the calling thread; the threaded
        /// WindowCreated event is raised separately by OnCreateWindow.
        /// </summary>
        public virtual void OnCreateWindowNonThreaded(CreateWindowEventArgs e)
        {
            // The delegate is copied to a local first so that a handler removed on another thread
            // between the check and the call cannot leave a null to invoke.
            CreateWindowHandler createEvent = WindowCreatedNonThreaded;
            if (createEvent != null)
            {
                createEvent(this, e);
            }
        }

        /// <summary>
        /// This is really just a dispatch function to the Application
        /// infrastructure. 
        /// </summary>
        public virtual void OnCreateWindow(CreateWindowEventArgs e)
        {
            // The same copy-then-check pattern is used by every raise method below; a provider
            // with no subscribers raises nothing.
            CreateWindowHandler createEvent = WindowCreated;
            if (createEvent != null)
            {
                createEvent(this, e);
            }
        }

        public virtual void OnDestroyWindow(DestroyWindowEventArgs e)
        {
            DestroyWindowHandler destroyEvent = WindowDestroyed;
            if (destroyEvent != null)
            {
                destroyEvent(this, e);
            }
        }

        public virtual void OnActivateWindow(ActivateWindowEventArgs e)
        {
            ActivateWindowHandler activateEvent = WindowActivated;
            if (activateEvent != null)
            {
                activateEvent(this, e);
            }
        }

        public virtual void OnMoveWindow(MoveWindowEventArgs e)
        {
            MovedWindowHandler moveEvent = WindowMoved;
            if (moveEvent != null)
            {
                moveEvent(this, e);
            }
        }

        /// <summary>
        /// The argument is the window identification itself rather than an event args object,
        /// matching the HideItWindowHandler delegate.
        /// </summary>
        public virtual void OnWindowHideIt(ITopLevelWindowIdentification e)
        {
            HideItWindowHandler hideItEvent = WindowHideIt;
            if (hideItEvent != null)
            {
                hideItEvent(this, e);
            }
        }

        public virtual void OnFocusWindow(FocusWindowEventArgs e)
        {
            FocusWindowHandler focusEvent = WindowFocused;
            if (focusEvent != null)
            {
                focusEvent(this, e);
            }
        }

        public virtual void OnUsedWindow(UsageEventArgs e)
        {
            UsageEventHandler useEvent = WindowUsed;
            if (useEvent != null)
            {
                useEvent(this, e);
            }
        }

        public virtual void OnValueChanged(ValueChangedEventArgs e)
        {
            ValueChangedEventHandler valueEvent = ValueChanged;
            if (valueEvent != null)
            {
                valueEvent(this, e);
            }
        }

        public virtual void OnInvokeActionService(InvokeActionServiceEventArgs e)
        {
            InvokeActionServiceHandler invokeEvent = InvokeActionService;
            if (invokeEvent != null)
            {
                invokeEvent(this, e);
            }
        }

        public virtual void OnCellValueChanged(CellValueChangedEventArgs e)
        {
            CellValueChangedEventHandler changedEvent = CellValueChanged;
            if (changedEvent != null)
            {
                changedEvent(this, e);
            }
        }

        public virtual void OnUIElementInvoked(UIElementInvokedEventArgs e)
        {
            UIElementInvokedHandler invokedEvent = UIElementInvoked;
            if (invokedEvent != null)
            {
                invokedEvent(this, e);
            }
        }

        public virtual void OnWindowSignal(WindowSignalEventArgs e)
        {
            WindowSignalEventHandler signalEvent = WindowSignalEvent;
            if (signalEvent != null)
            {
                signalEvent(this, e);
            }
        }

        #endregion
    }
}
