using System;
using System.Threading;
using System.Windows.Forms;

using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using Sage.Zenvato.Advisor.Hook.HookThreading;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Subclass of a field (child control) of a subclassed top-level window: it is named by the
    /// UI Automation id of the control, lets the control's usage pattern see each message before
    /// and after the control's own window procedure, and reports focus to its hook provider.
    /// </summary>
    internal class NativeWindowSubclass : NativeWindow, IWindowSubclass
    {
        internal NativeWindowSubclass(UIElementQueryInfo uiElement)
        {
            UIElement = uiElement;
        }

        #region Properties

        internal UIElementQueryInfo UIElement { get; private set; }

        /// <summary>
        /// The usage pattern of the control; set by InitializeUsagePatterns.
        /// </summary>
        internal UsagePattern Usage { get; private set; }

        internal TopLevelWindowSubclass TopLevelSubclass { get; set; }

        internal AdvisorHookProvider HookProvider { get; private set; }

        public String WindowIdentifier
        {
            get { return UIElement.AutomationId; }
        }

        /// <summary>
        /// Fields have no subtype.
        /// </summary>
        public String WindowIdentifierSubtype
        {
            get { return null; }
        }

        public IntPtr WindowHandle
        {
            get { return UIElement.Handle; }
        }

        public String ClassName
        {
            get { return UIElement.ClassName; }
        }

        public IWindowSubclass TopLevelWindow
        {
            get { return TopLevelSubclass; }
            set { TopLevelSubclass = (TopLevelWindowSubclass)value; }
        }

        /// <summary>
        /// Always true: this type represents a field of a top-level window.
        /// </summary>
        public bool IsChildWindow
        {
            get { return true; }
        }

        #endregion

        #region Set up and tear down

        /// <summary>
        /// Takes the provider that the engines subscribed to for this field; false when there is
        /// none to report to.
        /// </summary>
        internal bool AttachHookProvider(AdvisorHookProvider hookProvider)
        {
            if (hookProvider == null)
            {
                return false;
            }
            HookProvider = hookProvider;
            return true;
        }

        /// <summary>
        /// Picks the usage pattern for the control's type; a pattern that already followed the
        /// control since it took focus hands over its starting value.
        /// </summary>
        internal void InitializeUsagePatterns(UsagePattern initialStateUsage, IUnknownWindow unknownWindowHandler)
        {
            UsagePattern usage = UsagePatterns.GetUsagePatterns(UIElement.Handle, ClassName, unknownWindowHandler);
            usage.WindowSubclass = this;
            if (initialStateUsage != null)
            {
                usage.SetInitialValueFrom(initialStateUsage);
            }

            GridUsage gridUsage = usage as GridUsage;
            if (gridUsage != null)
            {
                gridUsage.AttachAdapter();
            }
            Usage = usage;
        }

        /// <summary>
        /// Puts this subclass in front of the control's window procedure.
        /// </summary>
        internal void Attach()
        {
            AssignHandle(WindowHandle);
            Win32WindowSubclass.Add(this);
        }

        /// <summary>
        /// Stops following the control: the grid adapter is let go and the window procedure given
        /// back. The caller removes the entry from the window list.
        /// </summary>
        internal void OnDestroyedHandler()
        {
            GridUsage gridUsage = Usage as GridUsage;
            if (gridUsage != null)
            {
                gridUsage.DetachAdapter();
            }
            Win32WindowSubclass.DeleteProc(this);
        }

        #endregion

        #region Messages

        protected override void WndProc(ref Message m)
        {
            UsagePattern usage = Usage;
            if (usage != null)
            {
                usage.PreWndMessage(m);
            }

            base.WndProc(ref m);

            try
            {
                if (usage != null)
                {
                    usage.PostWndMessage(m);
                }

                switch (m.Msg)
                {
                    case (int)Win32.WndMessage.WM_SETFOCUS:
                        FocusHandler(true);
                        break;

                    case Win32.WM_DESTROY:
                        OnDestroyedHandler();
                        if (TopLevelSubclass != null && TopLevelSubclass.WindowList != null)
                        {
                            TopLevelSubclass.WindowList.Remove(WindowHandle);
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Trace, String.Format("NativeWindowSubclass> WndProc> Field: {0}, Msg Nbr: {1}, Exception Message: {2}",
                    WindowIdentifier, m.Msg, exc.Message));
            }
        }

        /// <summary>
        /// Reports that the field has the focus. From the control's window procedure the report is
        /// queued to the top window's worker threads, like every other field event; a caller that
        /// already runs on a worker thread reports it at once.
        /// </summary>
        internal void FocusHandler(bool queued)
        {
            if (HookProvider == null)
            {
                return;
            }

            FocusWindowEventArgs focusArgs = new FocusWindowEventArgs();
            focusArgs.WindowElement = ReturnFieldInformation();
            focusArgs.Text = Win32.GetTextFromWindow(WindowHandle);

            if (queued && TopLevelSubclass != null && TopLevelSubclass.ThreadMgr != null)
            {
                ThreadCommandLine tcp = new ThreadCommandLine(SendFocusEvent);
                tcp.Payload = focusArgs;
                TopLevelSubclass.ThreadMgr.AddToQue(new ThreadCommand(tcp, true));
            }
            else
            {
                SendFocusEvent(focusArgs);
            }
        }

        private void SendFocusEvent(object payload)
        {
            IPALogger.Instance.WriteEvent(LogFile.RecordType.WndProcLevel2, "NativeWindowSubclass> Focus on field: " + WindowIdentifier + ", ThreadId: " + Thread.CurrentThread.ManagedThreadId);
            HookProvider.OnFocusWindow(payload as FocusWindowEventArgs);
        }

        #endregion

        /// <summary>
        /// The identification of this field as the engines see it: its id and class, the top
        /// window it is on and its hook provider.
        /// </summary>
        internal FieldInformation ReturnFieldInformation()
        {
            FieldInformation fieldInfo = new FieldInformation();
            fieldInfo.WindowIdentifier = WindowIdentifier;
            fieldInfo.ClassName = ClassName;
            fieldInfo.HookProvider = HookProvider;
            if (TopLevelSubclass != null)
            {
                fieldInfo.TopWindowIdentification = TopLevelSubclass.ReturnTopWindowInformation();
            }
            return fieldInfo;
        }
    }
}
