/*
 * Base for a window wrapper of either technology; MakeWinEntity picks the subtype from the handle.
 */
using System;

namespace MelmeNex.ResourceIdentityProvider
{
    public abstract class WinEntity
    {
        public abstract Techkind WindowTechnology { get; }
        public abstract string Key { get; }

        public bool? IsTopWindow { get; protected set; }

        public abstract WinEntity GetTopWindowEntity();

        /// <summary>
        /// Never returns null: a WPF handle yields a WinEntityWpf that keeps no handle, and any
        /// other handle yields a WinEntity32 with IsTopWindow set.
        /// </summary>
        public static WinEntity MakeWinEntity(IntPtr hwnd)
        {
            WinEntity wEntity = null;

            if (!MelmeNex.Shared.WpfSupport.IsWpfFromHwnd(hwnd))
            {
                WinEntity32 w32Entity = WinEntity32.MakeEntity32(hwnd);
                wEntity = w32Entity;
            }
            else
            {
                WinEntityWpf wpfEntity = new WinEntityWpf();
                wEntity = wpfEntity;
            }

            return wEntity;
        }
    }
}
