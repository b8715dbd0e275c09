using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Remoting;
using MelmeNex.Shared.Logging;
using MelmeNex.Shared;

namespace MelmeNex.ClientWindowProvider
{
   public class NativeWindowWrapper : NativeWindow
    {
        /// <summary>
        /// Invoked just before the base WndProc will be executed. If the returned bool from 
        /// the delegate is true then the base WndProc will be executed. If it is false the message
        /// is effectively blocked from the windows processing.
        /// </summary>
        public PreWndProcMeth PreWndProcHandler;
        public delegate bool PreWndProcMeth(Message m);
        
        /// <summary>
        /// Invoked after the base WndProc is executed. 
        /// </summary>
        public PostWndProcMeth PostWndProcHandler;
        public delegate void PostWndProcMeth(Message m);
        /// <summary>
        /// Handler exceptions are swallowed so a failing hook never stops the window from
        /// processing messages.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            bool doChain = true;
            try
            {
                if (PreWndProcHandler != null)
                {
                   doChain = PreWndProcHandler(m);
                }
            }
            catch (Exception)
            { }
            
             if(doChain)
            {
               base.WndProc(ref m);
            }

            try
            { 
              if(PostWndProcHandler != null)
              {
                  PostWndProcHandler(m);
              }
            }
            catch (Exception)
            { }
        }
    }
}
