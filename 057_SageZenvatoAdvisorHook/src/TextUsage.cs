using System;
using System.Windows.Forms;

using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.Advisor.Hook.HookThreading;

namespace Sage.Zenvato.Advisor.Hook
{
    // Description:
    //  The "text" usage pattern follows a window whose value is its text, such as an edit box.
    //
    // Usage and value changed milestone -
    //  When the window loses focus to a window of the same top level window and its text is not
    // the text it had when it got focus (the initial value).
    //
    internal class TextUsage : UsagePattern
    {
        /// <summary>
        /// Value captured on focus; the value on leaving is compared with it.
        /// </summary>
        protected object InitialValue { get; set; }

        /// <summary>
        /// True between taking the focus and a qualifying focus loss.
        /// </summary>
        protected bool HasFocus { get; set; }

        internal TextUsage() : base() { }

        internal override void PreWndMessage(Message m)
        {
            // Nothing to do before the window has seen the message.
        }

        internal override void PostWndMessage(Message m)
        {
            switch (m.Msg)
            {
                case (int)Win32.WndMessage.WM_SETFOCUS:
                    if (!HasFocus)
                    {
                        OnSetFocus();
                    }
                    break;

                case (int)Win32.WndMessage.WM_KILLFOCUS:
                    // Switching to another application is not a use of the field.
                    if (HasFocus && Win32.GetForegroundWindow() == WindowSubclass.TopLevelSubclass.WindowHandle)
                    {
                        HasFocus = false;
                        ReportIfChanged();
                    }
                    break;
            }
        }

        public override void OnSetFocus()
        {
            HasFocus = true;
            base.OnSetFocus();
        }

        public override void SetInitialState()
        {
            InitialValue = GetValue();
        }

        public override void SetInitialValueFrom(UsagePattern sourceUsage)
        {
            TextUsage textUsage = sourceUsage as TextUsage;
            if (textUsage != null)
            {
                InitialValue = textUsage.InitialValue;
                HasFocus = textUsage.HasFocus;
            }
        }

        public override object GetInitialValue()
        {
            return InitialValue;
        }

        public override object GetControlValue()
        {
            return GetValue();
        }

        /// <summary>
        /// The text of the window: read from the control itself for a Forms control, else asked
        /// of the window.
        /// </summary>
        internal virtual object GetValue()
        {
            Control control = Control.FromHandle(WindowSubclass.WindowHandle);
            if (control != null)
            {
                return control.Text;
            }
            return Win32.GetTextFromWindow(WindowSubclass.WindowHandle);
        }

        /// <summary>
        /// Reports usage and the change of value when the value is not the initial one any more,
        /// and takes the new value as the initial one.
        /// </summary>
        protected void ReportIfChanged()
        {
            object curValue = GetValue();
            if (!Equals(curValue, InitialValue))
            {
                object preValue = InitialValue;
                InitialValue = curValue;
                OnUsage(curValue);
                OnValueChanged(preValue, curValue);
            }
        }

        protected void OnUsage(object curValue)
        {
            if (WindowSubclass.HookProvider != null)
            {
                UsageEventArgs usageArgs = new UsageEventArgs();
                usageArgs.WindowElement = WindowSubclass.ReturnFieldInformation();
                usageArgs.CurrentValue = curValue;

                ThreadCommandLine tcp = new ThreadCommandLine(payload => WindowSubclass.HookProvider.OnUsedWindow(payload as UsageEventArgs));
                tcp.Payload = usageArgs;
                WindowSubclass.TopLevelSubclass.ThreadMgr.AddToQue(new ThreadCommand(tcp, true));
            }
        }

        protected void OnValueChanged(object preValue, object curValue)
        {
            if (WindowSubclass.HookProvider != null)
            {
                ValueChangedEventArgs valueChangedArgs = new ValueChangedEventArgs();
                valueChangedArgs.WindowElement = WindowSubclass.ReturnFieldInformation();
                valueChangedArgs.PreValue = preValue;
                valueChangedArgs.CurrentValue = curValue;

                ThreadCommandLine tcp = new ThreadCommandLine(payload => WindowSubclass.HookProvider.OnValueChanged(payload as ValueChangedEventArgs));
                tcp.Payload = valueChangedArgs;
                WindowSubclass.TopLevelSubclass.ThreadMgr.AddToQue(new ThreadCommand(tcp, true));
            }
        }
    }
}
