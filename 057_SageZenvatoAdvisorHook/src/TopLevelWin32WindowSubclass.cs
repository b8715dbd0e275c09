using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Common;
using MelmeNex.Old.Utilities;

namespace Sage.Zenvato.Advisor.Hook
{
    internal class TopLevelWin32WindowSubclass : TopLevelWindowSubclass
    {
        private List<IntPtr> _enumeratedHwndList;

        public TopLevelWin32WindowSubclass(IntPtr handle, string windowIdentifier, string windowIdentifierSubtype, string className)
            : base (handle, windowIdentifier, windowIdentifierSubtype, className)
        {
        }

        public override void OnCreated()
        {
            // Focus may already have been given to a child during window creation.
            IntPtr focus = Win32.GetFocus();
            if (focus != IntPtr.Zero && !WindowList.ContainsKey(focus))
            {
                int nLevels = Win32.NbrLevelsToParentForThisChild(focus, this.Handle, 12);
                if (nLevels > -1)
                {
                    NewFieldHasFocus(focus);
                }
            }
            base.OnCreated();
        }

        #region Window Control Enum

        /// <summary>
        /// Enumerate the Controls in the Window
        /// </summary>
        /// <returns>Control window handles</returns>
        internal override List<IntPtr> EnumerateControlsOnWindow()
        {
            try
            {
                this._enumeratedHwndList = new List<IntPtr>(50);

                TopLevelWin32WindowSubclass.EnumChildWindows(this.Handle, this.ChildWindowEnumProc, IntPtr.Zero);
            }
            catch (Win32Exception win32ex)
            {
#if DEBUG
                    string errmsg = win32ex.Message;            // stub to stop warnings.
#endif
            }
            catch (Exception ex)
            {
#if DEBUG
                string errmsg = ex.Message;                 // stub to stop warnings
#endif
            }

            return this._enumeratedHwndList;
        }

        #endregion

        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        internal static extern bool EnumChildWindows(IntPtr hwnd, WindowEnumProc func, IntPtr lParam);

        public delegate int WindowEnumProc(IntPtr hwnd, IntPtr lparam);

        /// <summary>
        /// ChildWindowEnumProc
        /// <para>Has the task of adding the window handle to an internal list for processing at the request of the <see cref="HookInterface"/></para>
        /// </summary>
        /// <param name="hwnd"><see cref="IntPtr"/> to return</param>
        /// <param name="lparam"><see cref="IntPtr"/> from <see cref="EnumChildWindows"/></param>
        /// <returns>Enumeration should continue</returns>
        protected virtual int ChildWindowEnumProc(IntPtr hwnd, IntPtr lparam)
        {
            if (hwnd != IntPtr.Zero)
            {
                try
                {
                    _enumeratedHwndList.Add(hwnd);
                }
                catch (Win32Exception win32ex)
                {
#if DEBUG
                    string errmsg = win32ex.Message;            // stub to stop warnings.
#endif
                }
                catch (Exception ex)
                {
#if DEBUG
                    string errmsg = ex.Message;                 // stub to stop warnings
#endif

                }
            }

            return 1;       // continue
        }
    }
}
