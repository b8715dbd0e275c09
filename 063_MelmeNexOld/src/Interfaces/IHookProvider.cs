using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The IHookProvider interface defines the methods that individual hook/event providers must implement in order to
    /// register for each window.
    /// </summary>
    public interface IHookProvider
    {

        /// <summary>
        /// Subscribe: Window create: this comes non-threaded which is an enormous benefit for Winforms
        /// to collect UI Element info
        /// </summary>
        event CreateWindowHandler WindowCreatedNonThreaded;

        /// <summary>
        /// Subscribe: Window create
        /// </summary>
        event CreateWindowHandler WindowCreated;

        /// <summary>
        /// Subscribe: Window activate
        /// </summary>
        event ActivateWindowHandler WindowActivated;

        /// <summary>
        /// Subscribe: Window destroy
        /// </summary>
        event DestroyWindowHandler WindowDestroyed;

        /// <summary>
        /// Subscribe: Window focus
        /// </summary>
        event FocusWindowHandler WindowFocused;

        /// <summary>
        /// Subscribe: Window move or size
        /// </summary>
        event MovedWindowHandler WindowMoved;

        /// <summary>
        /// Subscribe: Window hideit ((cf) "Actor" windows)
        /// </summary>
        event HideItWindowHandler WindowHideIt;

        /// <summary>
        /// Subscribe: Window used
        /// </summary>
        event UsageEventHandler WindowUsed;

        /// <summary>
        /// Subscribe: Action service
        /// </summary>
        event InvokeActionServiceHandler InvokeActionService;

        /// <summary>
        /// Subscribe: Value changed
        /// </summary>
        event ValueChangedEventHandler ValueChanged;

        /// <summary>
        /// Subscribe: Cell Value changed
        /// </summary>
        event CellValueChangedEventHandler CellValueChanged;

        /// <summary>
        /// Subscribe: UIElement invoked (e.g., depressing a button.)
        /// </summary>
        event UIElementInvokedHandler UIElementInvoked;

        /// <summary>
        /// Subscribe: Window signal event args
        /// </summary>
        event WindowSignalEventHandler WindowSignalEvent;

        /// <summary>
        /// Publish: Window create
        /// </summary>
        void OnCreateWindow(CreateWindowEventArgs e);

        /// <summary>
        /// Publish: Window destroy
        /// </summary>
        void OnDestroyWindow(DestroyWindowEventArgs e);

        /// <summary>
        /// Publish: Window activate
        /// </summary>
        void OnActivateWindow(ActivateWindowEventArgs e);

        /// <summary>
        /// Publish: Window move
        /// </summary>
        void OnMoveWindow(MoveWindowEventArgs e);

        /// <summary>
        /// Publish: Window focus
        /// </summary>
        void OnFocusWindow(FocusWindowEventArgs e);

        /// <summary>
        /// Publish: Window used
        /// </summary>
        void OnUsedWindow(UsageEventArgs e);

        /// <summary>
        /// Publish: Action service
        /// </summary>
        void OnInvokeActionService(InvokeActionServiceEventArgs e);

        /// <summary>
        /// Publish: Value changed
        /// </summary>
        void OnCellValueChanged(CellValueChangedEventArgs e);

        /// <summary>
        /// Publish: Window signal
        /// </summary>
        void OnWindowSignal(WindowSignalEventArgs e);

        //
        // Don't bother to provide OnValueChanged; VariablesMgr provides it once the caller
        // uses the set_ accessor to set the value.
        //
        // Also, there is no OnHideItWindow method because only the rule engine needs to
        // publish the hideit event.
        //

        /// <summary>
        /// Publish: UIElement invoked
        /// </summary>
        void OnUIElementInvoked(UIElementInvokedEventArgs e);

        /// <summary>
        /// Optmize the use of fields
        /// </summary>
        bool WantsFields { get; set; }
    }
}
