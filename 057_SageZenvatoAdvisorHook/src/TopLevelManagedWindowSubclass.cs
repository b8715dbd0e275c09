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
    internal class TopLevelManagedWindowSubclass : TopLevelWindowSubclass
    {   
        private Form m_ManagedForm;
        internal Form ManagedForm
        {
            get { return m_ManagedForm; }
        }

        private const int TOOLBAR_SEARCH_LEVEL_LIMIT = 3;

        private List<IntPtr> _enumeratedHwndList;
        private MainMenuWatcher _mainMenu;
        private ToolStrip _toolbar;

        public TopLevelManagedWindowSubclass(IntPtr handle, string windowIdentifier, string windowIdentifierSubtype, string className)
            : base(handle, windowIdentifier, windowIdentifierSubtype, className)
        {
            m_ManagedForm = (Form)Control.FromHandle(handle);
            if (m_ManagedForm != null)
                m_ManagedForm.FormClosing += ManagedFormClosingHandler;
        }

        internal override void PreSubclassTheMenu()
        {
            // Hook the menu watcher up.
            _mainMenu = new MainMenuWatcher(ManagedForm.Menu);

            // Hook the menu watcher up when a menu is invoked.
            _mainMenu.MenuInvoked += new MainMenuWatcher.MenuInvokedHandler(this.MainMenu_MenuInvoked);
        }

        #region Toolbar callback and work

        internal override void DetachMenus()
        {
            if (_mainMenu != null)
            {
                _mainMenu.DetachAll();
            }
        }

        internal void MainMenu_MenuInvoked(MainMenuWatcher sentBy, string menuIdentifier)
        {
            menuIdentifier = String.Format("|{0}|{1}", "MENU", menuIdentifier);
            UIElementInvoked(menuIdentifier);
        }
        #endregion ToolBar stuff




        internal override void PreSubclassToolbar()
        {
            // Hook the toolbar buttons up.
            _toolbar = FindToolbar(ManagedForm, 0);
            
            if (_toolbar != null)
            {
                foreach (ToolStripItem tsi in _toolbar.Items)
                {
                    if (tsi is ToolStripButton)
                    {
                        (tsi as ToolStripButton).Click += new EventHandler(ToolbarButtonClickHandler);
                    }
                }
            }
        }
        internal override void DetachToolbar()
        {
            // Unhook the toolbar buttons.            
            if (_toolbar != null)
            {
                foreach (ToolStripItem tsi in _toolbar.Items)
                {
                    if (tsi is ToolStripButton)
                    {
                        (tsi as ToolStripButton).Click -= new EventHandler(ToolbarButtonClickHandler);
                    }
                }
            }

        }

        private void ToolbarButtonClickHandler(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;

            if (button != null)
            {
                UIElementInvoked(button.Name);
            }
        }

        internal ToolStrip FindToolbar(Control parent, int level)
        {
            ToolStrip retToolbar = null;
            ToolStrip workToolbar;

            if (parent != null && level < TOOLBAR_SEARCH_LEVEL_LIMIT)
            {
                foreach (Control pControl in parent.Controls)
                {
                    if (pControl is ToolStrip)
                    {
                        retToolbar = pControl as ToolStrip;
                        return retToolbar;
                    }
                }

                // If we got here then this level did not have a toolbar.
                // Lets look deeper.
                if (++level < TOOLBAR_SEARCH_LEVEL_LIMIT)
                {
                    foreach (Control pControl in parent.Controls)
                    {
                        workToolbar = FindToolbar(pControl, level);
                        if (workToolbar != null)
                        {
                            retToolbar = workToolbar;
                            return retToolbar;
                        }
                    }
                }
            }

            return null;
        }

        private void ManagedFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            // Another closing handler may still cancel, so wait until the form has closed.
            m_ManagedForm.FormClosed -= ManagedFormClosedHandler;
            m_ManagedForm.FormClosed += ManagedFormClosedHandler;
        }

        private void ManagedFormClosedHandler(object sender, FormClosedEventArgs e)
        {
            // We are no longer needed as the window has closed.
            DetachToolbar();
            DetachMenus();

            // Detach from the form now.
            m_ManagedForm.FormClosing -= ManagedFormClosingHandler;
            m_ManagedForm.FormClosed -= ManagedFormClosedHandler;
        }

        #region LearningGuide Width Modifications

        protected override void HandleLearningGuideWidthChange(ILearningGuideUi lg)
        {
            Win32.nCmdShow showState = GetMaxMinState();
          
            if (showState == Win32.nCmdShow.SW_SHOWMAXIMIZED)
            {            
                m_ManagedForm.Visible = false;
                m_ManagedForm.Visible = true;
            }
        }
        #endregion 

        protected override bool PreWndProcHandler(ref Message m)
        {
            if (_mainMenu != null)
            {
                _mainMenu.WndMessage(m);
            }
            
            return base.PreWndProcHandler(ref m);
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

                TopLevelManagedWindowSubclass.EnumChildWindows(this.Handle, this.ChildWindowEnumProc, IntPtr.Zero);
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
