/*
 * Tracks which popups of a WinForms MainMenu are open and reports clicked items as pipe-separated
 * paths such as "File|Save As". Each WM_INITMENUPOPUP creates a PopupMenu linked through _prev to
 * the popup beneath it, forming a stack topped by _topMenu. Each WM_UNINITMENUPOPUP pops the top
 * into _removedMenus. Popped menus keep their click handlers until the next popup opens or
 * DetachAll runs, so a click that arrives after the close is still reported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MelmeNex.Old.Common;

namespace Sage.Zenvato.Advisor.Hook
{
    internal class MainMenuWatcher
    {
        private const int WM_INITMENUPOPUP = 0x0117;
        private const int WM_UNINITMENUPOPUP = 0x0125;

        public delegate void MenuInvokedHandler(MainMenuWatcher sentBy, string menuIdentifier);
        public event MenuInvokedHandler MenuInvoked;

        /// <summary>
        /// Popped menus whose handlers are still attached, awaiting DetachEvents.
        /// </summary>
        List<PopupMenu> _removedMenus = new List<PopupMenu>(2);
        private MainMenu _menu;
        private PopupMenu _topMenu;

        internal MainMenuWatcher(MainMenu menu)
        {
            _menu = menu;
        }

        internal void DetachAll()
        {
            UnintializeRemovedMenus();
        }

        internal void WndMessage(Message m)
        {
            switch (m.Msg)
            {
                case WM_INITMENUPOPUP:
                    Int32 lParam = m.LParam.ToInt32();
                    // The low word of lParam is the zero-based position, within its parent, of the
                    // item whose drop-down is opening.
                    Int32 itemIndex = Win32.GetLowWord(lParam);
                    MapMenu(itemIndex, m.WParam);
                    break;
                case WM_UNINITMENUPOPUP:
                    UnmapMenu(m.WParam);
                    break;
            }
        }

        protected void MapMenu(int idx, IntPtr menuHandle)
        {
            // Detaching and then replacing the list ensures each popped menu is detached only
            // once.
            UnintializeRemovedMenus();
            _removedMenus = new List<PopupMenu>(2);

            // The index resolves against the open popup's items if there is one, otherwise against
            // the main bar; with File open, idx 2 picks File's third item.
            MenuItem rootMenuItem = (_topMenu != null) ? _topMenu._menu.MenuItems[idx] : _menu.MenuItems[idx];

            // Passes the delegate's current value, so handlers added to MenuInvoked later are not
            // seen by this popup.
            PopupMenu newMenu = new PopupMenu(idx, menuHandle, rootMenuItem, _topMenu, MenuInvoked);

            _topMenu = newMenu;

            _topMenu.AttachEvents();
        }

        protected void UnmapMenu(IntPtr menuHandle)
        {
            // Pops the top whichever handle is closing.
            if (_topMenu != null)
            {
                _removedMenus.Add(_topMenu);
                _topMenu = _topMenu._prev;
            }
        }

        protected void UnintializeRemovedMenus()
        {
            for (int i = _removedMenus.Count - 1; i > -1; i--)
            {
                _removedMenus[i].DetachEvents();
            }
        }
    }

    internal class PopupMenu
    {
        internal MenuItem _menu;

        internal Int32 _idx;
        internal IntPtr _menuHandle;
        internal PopupMenu _prev;

        /// <summary>
        /// Set once the MenuItem is disposed; later clicks are then ignored.
        /// </summary>
        bool hasBeenDisposed = false;

        private event MainMenuWatcher.MenuInvokedHandler MenuInvoked;

        internal PopupMenu(int idx, IntPtr menuHandle, MenuItem thisMenu, PopupMenu prevMenu, MainMenuWatcher.MenuInvokedHandler menuInvokedHandlers)
        {
            _idx = idx;
            _menuHandle = menuHandle;
            _menu = thisMenu;
            _prev = prevMenu;

            MenuInvoked = menuInvokedHandlers;

            _menu.Disposed += new EventHandler(Menu_Disposed);
        }

        private void Menu_Disposed(object sender, EventArgs e)
        {
            hasBeenDisposed = true;
        }

        /// <summary>
        /// Built recursively down the _prev chain with ampersands stripped: "&amp;File" gives
        /// "File", and its child "Save &amp;As" gives "File|Save As".
        /// </summary>
        public string MenuIdentifier
        {
            get
            {
                string itemText = _menu.Text.Replace("&", String.Empty);

                if (_prev != null)
                {
                    itemText = String.Format("{0}|{1}", _prev.MenuIdentifier, itemText);
                }

                return itemText;
            }
        }

        internal void AttachEvents()
        {
            foreach (MenuItem mi in _menu.MenuItems)
            {
                mi.Click += new EventHandler(MenuItem_Click);
            }
        }

        internal void DetachEvents()
        {
            foreach (MenuItem mi in _menu.MenuItems)
            {
                mi.Click -= new EventHandler(MenuItem_Click);
            }

            // Also drops the Disposed subscription, so the menu item no longer references this
            // popup.
            _menu.Disposed -= Menu_Disposed;
        }

        internal string CreateMenuIdentifier(string clickedItemText)
        {
            string identifier;
            identifier = String.Format("{0}|{1}", MenuIdentifier, clickedItemText.Replace("&", String.Empty));
            return identifier;
        }

        protected virtual void OnMenuItemInvoked(string clickedItemText)
        {
            if (MenuInvoked != null)
            {
                // The sender is passed as null, not the watcher.
                MenuInvoked(null, CreateMenuIdentifier(clickedItemText));
            }
        }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            if (hasBeenDisposed)
            {
                return;
            }

            MenuItem mi = sender as MenuItem;

            if (mi != null)
            {
                OnMenuItemInvoked(mi.Text);
            }
        }
    }
}
