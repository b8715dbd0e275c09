using System;
using MelmeNex.Old.Common;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Hook the CWP_RET_HOOK event to handle Window Messages callbacks
    /// after they've been processed.
    /// It was necessary to allow returning of data values to the calling
    /// HookProc when Methods were invoked via SendMessage().
    /// </summary>
    internal class WndMsgReturnHook : IDisposable
    {
        /// <summary>
        /// Native thread ID, not a managed thread ID; the hook sees only messages of this thread.
        /// </summary>
        public uint OsThreadId { get; private set; }
        private IntPtr _hhook;
        /// <summary>
        /// The delegate is kept in a field because native code holds a pointer to it; if it were
        /// collected, the next callback would crash.
        /// </summary>
        private Win32.HookProc _HookCallbackDelegate;
        private HookProcHandler _WndMsgReturnProcHandler;

        #region construction/destruction
        public WndMsgReturnHook() { }
        #endregion

        #region IDisposable members
        private bool disposed;

        public bool IsHookAlreadyCreated {
            get {
                return (_hhook != IntPtr.Zero);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); 
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                this.Detach();
                disposed = true;
            }
        }
        #endregion

        #region internal methods
        public delegate void HookProcHandler(IntPtr CWPRETSTRUCTData);

		/// <summary>
		/// Returns false if SetWindowsHookEx failed; a second Attach without Detach loses track of
		/// the first hook handle.
		/// </summary>
		public bool Attach(HookProcHandler proc, uint os_threadId)
        {
            if (proc == null)
                throw new ArgumentNullException("WndMsgReturnHook> proc cannot be null.");
            // Zero would make SetWindowsHookEx hook every thread on the desktop, which this class
            // does not support.
            if (os_threadId == 0)
                throw new ArgumentNullException("WndMsgReturnHook> thread id cannot be null.");

            OsThreadId = os_threadId;

            _WndMsgReturnProcHandler = proc;

            // NOTE: the hook-procs are kept out in
            // variables as delegates to prevent the GC
            // from collecting them and causing crash bugs!
            _HookCallbackDelegate = new Win32.HookProc(this.HookCallback);
			
            // Set the hook to the calling thread (NOT all threads, as the "0" at the end indicates)....
            _hhook = Win32.SetWindowsHookEx(
                Win32.HookType.WH_CALLWNDPROCRET,
                _HookCallbackDelegate,
                IntPtr.Zero, // BUG IN 64-BIT WINDOWS OS  - SHOULD BE GetModuleHandle. Resolved by passing zero here insead of GetInstanceHandle....
                OsThreadId); // ...for the init thread that was passed to us.

            return _hhook != IntPtr.Zero;
        }

        /// <summary>
        /// Unhooks the windows hook.
        /// </summary>
        /// <returns>True if successful.</returns>
        public bool Detach()
        {
            bool unhookresult = true;
			// UnhookWindowsHookEx runs only for a live handle, so Detach can be called more than
			// once and reports true when nothing was hooked.
			if (_hhook != IntPtr.Zero)
            {
                unhookresult = Win32.UnhookWindowsHookEx(_hhook);
                _hhook = IntPtr.Zero;
            }
			_HookCallbackDelegate = null;
			_WndMsgReturnProcHandler = null;
			
            return unhookresult;
        }

        /// <summary>
        /// Runs on the hooked thread after each window procedure returns; lParam points at a
        /// CWPRETSTRUCT.
        /// </summary>
        public int HookCallback(Int32 code, IntPtr wParam, IntPtr lParam)
        {
            // if code == 0, then wParam indicates that lParam is a message
            // issued by us--see the Win32 API docs on SetWindowsHookEx...
            if (code == 0)
            { 
                // Negative codes must skip processing and go straight to CallNextHookEx, as the
                // hook contract requires.
                _WndMsgReturnProcHandler(lParam);
            }
            
            // Always chains, so other hooks on the thread still see each message.
            return Win32.CallNextHookEx(_hhook, code, wParam, lParam);
        }
        #endregion
    }
}
