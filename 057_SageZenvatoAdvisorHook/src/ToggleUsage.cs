using System;
using System.Windows.Forms;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.Advisor.Hook.HookThreading;
using MelmeNex.Old.Common;
using MelmeNex.Old.Utilities;

namespace Sage.Zenvato.Advisor.Hook
{
    // Description:
    //  The "checking" usage pattern will track the checking and unchecking of 
    // a window such as a button or checkbox.
    //
    // Invoked milestone -
    //  When the user presses the mouse button on the window or presses the
    // space bar while it is focused.
    //
    // Usage and value changed milestone - 
    //  When the window loses focus to a window of the same top level window
    // and the current checked value is not the same as the checked value
    // when the window got focus (the initial value).
    //
    // Any window that has a numeric value or can be interpreted as having
    // a numeric value of 1 when 'checked' and 0 for 'not checked' can use this
    // usage pattern. 
    //
    internal class ToggleUsage : UsagePattern
    {
        /// <summary>
        /// Checked value (0 or 1, or the raw BM_GETCHECK result) captured on focus; the value on
        /// leaving is compared with it to decide whether usage happened.
        /// </summary>
        protected int InitialValue { get; set; }
        /// <summary>
        /// Starts as Blur; becomes Focus only through OnSetFocus and returns to Blur only on a
        /// qualifying focus loss, so a repeated WM_SETFOCUS does not reset the value.
        /// </summary>
        protected States State { get; set; }


        internal ToggleUsage() : base() 
        {
            State = States.Blur;
        }

        internal ToggleUsage(NativeWindowSubclass windowSubclass) 
                            : base(windowSubclass)
        {
            State = States.Blur;
        }

        #region Overrides

        // Description:
        //  This method is called before the base window gets to seee the
        // message. 
        //
        // Post conditions:
        //  None.
        //
        internal override void PreWndMessage(Message m)
        {            
            // Do nothing, save queue for post.
        }

        // Description:
        //  This method is called after the base window has seen the
        // message.
        //
        // Post conditions:
        //  None
        // 
        internal override void PostWndMessage(Message m)
        {
            // Handled after the window has processed the message, so a click or space has already
            // changed the check state before anything here reads it.
            switch (m.Msg)
            {
                case (int)Win32.WndMessage.WM_SETFOCUS:
                {
                    // Guards against a second WM_SETFOCUS without an intervening blur, which would
                    // otherwise overwrite the focus state and lose the change.
                    if (State == States.Blur)
                    {
                        OnSetFocus();
                    }
                    break;
                }
                case (int)Win32.WndMessage.WM_KILLFOCUS:
                {
                    // Focus loss counts only while this window's top-level window is still in the
                    // foreground; switching to another application leaves State at Focus, so no
                    // usage is reported and the value keeps being compared on the next in-window
                    // blur.
                    IntPtr windowHandle = Win32.GetForegroundWindow();
                    
                    if ((windowHandle == WindowSubclass.TopLevelSubclass.WindowHandle) && 
                        (State == States.Focus))
                    {
                        State = States.Blur;

                        // Convert.ToInt32 on an int is a plain copy; e.g. initial 0, now 1,
                        // reports usage with 1 and a change from 0 to 1.
                        int curValue = Convert.ToInt32(GetValue());

                        if (curValue != InitialValue)
                        {
                            // Usage is queued before the value change, and both go into the same
                            // top-level thread manager queue.
                            OnUsage(curValue);
                            OnValueChanged(InitialValue, curValue);
                        }
                    }
                    break;
                }
                case (int)Win32.WndMessage.WM_LBUTTONDOWN:
                {
                    // This usage pattern only cares when there has been a mouse down
                    // event.
                    OnUIElementInvoked();
                    break;
                }
                case (int)Win32.WndMessage.WM_KEYDOWN:
                {
                    // Only the low 16 bits of WParam are kept as the virtual-key code.
                    Win32.VirtualKeys virtualKey = (Win32.VirtualKeys)((UInt16)m.WParam.ToInt32());
                    if (virtualKey == Win32.VirtualKeys.VK_SPACE)
                    {
                        // This usage pattern only cares when there is a Space on it.
                        OnUIElementInvoked();
                    }
                    break;
                }
            }
        }

        public override void OnSetFocus()
        {
            State = States.Focus;
            base.OnSetFocus();            
        }

        public override void SetInitialState()
        {
            // Reads the live check state; nothing in this class calls it, so the caller decides
            // when the baseline is taken.
            InitialValue = Convert.ToInt32(GetValue());
        }

        /// <summary>
        /// Copies both the baseline value and the focus state, so a replacement pattern carries on
        /// as if it had seen the original WM_SETFOCUS. A source of another pattern type is ignored
        /// and leaves this one unchanged.
        /// </summary>
        public override void SetInitialValueFrom(UsagePattern sourceUsage)
        {
            ToggleUsage checkingUsage = sourceUsage as ToggleUsage;
            if (checkingUsage != null)
            {
                InitialValue = checkingUsage.InitialValue;
                State = checkingUsage.State;
            }
        }

        public override Object GetInitialValue()
        {
            return InitialValue;
        }

        #endregion

        // Description:
        //  This method will find out the state of the this window either
        // checked or not checked.
        //
        // 'Checked' will have numeric value of 1 and 'not checked' gets a
        // 0 value.
        //
        // Pre conditions:
        //  None
        //
        // Post conditions:
        //  None
        //
        internal int GetValue()
        {
            // Init to not checked.
            int value = 0;

            // Managed CheckBox gives a bool and is folded to 1 or 0; any other window falls back
            // to BM_GETCHECK, whose result is passed through as is and can be 2 for an
            // indeterminate button.
            Control control = Control.FromHandle(WindowSubclass.WindowHandle);
            if (control != null && control is CheckBox)
            {
                // We really want to register 1 or 0, not 1 or 2 msg response.
                value = (control as CheckBox).Checked ? 1 : 0;
            }
            else
            {
                // Send the message to the window to see the state of the BUTTON.
                value = (int)Win32.SendMessage(WindowSubclass.WindowHandle, (uint)Win32.ButtonMessages.BM_GETCHECK, IntPtr.Zero, IntPtr.Zero);
            }

            return value;
        }

        // Description:
        //  This method will create a thread command to either add it to a queue
        // or run on a the HOOK thread and send information about a usage to the
        // subscriber of this window.
        //
        // Pre conditions:
        //  None
        //
        // Post conditions:
        //  None
        //
        protected void OnUsage(int curValue)
        {
            // With no subscriber nothing is built or queued; the send callbacks later dereference
            // HookProvider without a check, so they depend on it still being set when the command
            // runs.
            if (WindowSubclass.HookProvider != null)
            {
                UsageEventArgs usageArgs = new UsageEventArgs();
                usageArgs.WindowElement = WindowSubclass.ReturnFieldInformation();
                usageArgs.CurrentValue = curValue;
                
                // The window information is captured now, at the moment of the message, not when
                // the queued command later runs.
                ThreadCommandLine tcp = new ThreadCommandLine(SendUsageEvent);
                tcp.Payload = usageArgs;

                ThreadCommand usageTCP = new ThreadCommand(tcp, true);
                
                WindowSubclass.TopLevelSubclass.ThreadMgr.AddToQue(usageTCP);
            }            
        }


        // Description:
        //  This method will send a ThreadCommand to a queue or send then
        // the hook thread.  The payload should contain information about
        // the usage and the opinion of the subscriber will be asked when
        // the usage comes off the queue.     
        //
        // Win32.HOOKS does not care except if it needs to send it back 
        // to the ThreadCommand.
        //
        // Pre conditions:
        //  None
        //
        // Post conditions:
        //  None
        //
        protected void SendUsageEvent(object payload)
        {
            // Downcast to the correct item.
            UsageEventArgs usageArgs = payload as UsageEventArgs;

            // Ask the subscriber.
            WindowSubclass.HookProvider.OnUsedWindow(usageArgs);
        }
               

        // Description:
        //  This method will create a thread command to either add it to a queue
        // or run on a the HOOK thread and send information about a value changed to the
        // subscriber of this window.
        //
        // Pre conditions:
        //  None
        //
        // Post conditions:
        //  None
        //
        protected void OnValueChanged(int preValue, int curValue)
        {
            // Same null guard and queuing as OnUsage; preValue is the focus-time baseline, not the
            // value before the last click.
            if (WindowSubclass.HookProvider != null)
            {
                ValueChangedEventArgs valuechangedArgs = new ValueChangedEventArgs();
                valuechangedArgs.WindowElement = WindowSubclass.ReturnFieldInformation();
                valuechangedArgs.PreValue = preValue;
                valuechangedArgs.CurrentValue = curValue;
                
                ThreadCommandLine tcp = new ThreadCommandLine(SendValueChangedEvent);
                tcp.Payload = valuechangedArgs;

                ThreadCommand valuechangedTCP = new ThreadCommand(tcp, true);
                
                WindowSubclass.TopLevelSubclass.ThreadMgr.AddToQue(valuechangedTCP);
            }            
        }
        // Description:
        //  This method will send a ThreadCommand to a queue or send then
        // the hook thread.  The payload should contain information about
        // the usage and the opinion of the subscriber will be asked when
        // the value changed comes off the queue.     
        //
        // Win32.HOOKS does not care except if it needs to send it back 
        // to the ThreadCommand.
        //
        // Pre conditions:
        //  None
        //
        // Post conditions:
        //  None
        //
        protected void SendValueChangedEvent(object payload)
        {
            // Downcast to the correct item.
            ValueChangedEventArgs valuechangedArgs = payload as ValueChangedEventArgs;

            // Ask the subscriber.
            WindowSubclass.HookProvider.OnValueChanged(valuechangedArgs);
        }
        

        #region UIElement Invoked - Mouse Look Up / Invoke Command

        // Description: 
        //  This method will create a the thread command find out
        // what menu this toolbar/menu command maps to as well as ask the
        // subscriber if it cares.  This will give the subscriber a chance
        // later to pull up a sink dialog.  Not the operation as clicking
        // on the menu.
        //
        // Pre conditions:
        //  None
        //
        // Post conditions:
        //  A ThreadCommand is run.
        //
        protected void OnUIElementInvoked()
        {
            // Raised on every left mouse down and space key, whether or not the check state
            // changes afterwards.
            if (WindowSubclass.HookProvider != null)
            {
                UIElementInvokedEventArgs uieiArgs = new UIElementInvokedEventArgs();
                uieiArgs.WindowElement = WindowSubclass.ReturnFieldInformation();
                
                // Need to send back the pointer of the command such that the main menu
                // can look up what the name of the command is to send back.
                ThreadCommandLine tcp = new ThreadCommandLine(SendUIElementInvoked);
                tcp.Payload = uieiArgs;

                ThreadCommand uieiCommand = new ThreadCommand(tcp, true);

                // Get the context of the window's toplevel window.
                WindowSubclass.TopLevelSubclass.ThreadMgr.AddToQue(uieiCommand);
            }
        }

        // Description:
        //  This method calls the HookProvider to find out if the
        // subscriber cares about this mouse down event on a window
        // that can be interpretted as a button to be invoked.
        //
        // It will also give a chance for the hook later to pull up a
        // sink dialog because the user has just pressed the button.
        //
        // Pre conditions:
        //  The ThreadCommand given by the OnUIElementInvoked calls
        // this method.
        // 
        // Post conditions:
        //  None                
        //
        protected void SendUIElementInvoked(object payload)
        {
            // Unpack the ThreadCommand input.
            UIElementInvokedEventArgs args = payload as UIElementInvokedEventArgs;

            IPALogger.Instance.WriteEvent(LogFile.RecordType.Debug, String.Format("ToggleUsage sending UIElementInvoke event for {0}.", args.WindowElement.WindowIdentifier));

            // Runs from the queue, not from the window procedure that saw the click or key press.
            WindowSubclass.HookProvider.OnUIElementInvoked(args);            
        }

        #endregion
        /// <summary>
        /// Same 0, 1 or raw BM_GETCHECK result as GetValue, boxed as an int.
        /// </summary>
        public override Object GetControlValue()
        {
            return GetValue();
        }


        protected enum States
        {
            Focus,
            Blur
        }
    }
}
