using System.Collections.Generic;
using System.Windows.Forms;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Keeps the windows whose window procedure the advisor replaced, so that every one of them
    /// can be given back its own procedure before the hook goes away.
    /// </summary>
    internal static class Win32WindowSubclass
    {
        private static readonly List<NativeWindow> s_subclassed = new List<NativeWindow>();

        internal static void Add(NativeWindow window)
        {
            lock (s_subclassed)
            {
                // Windows that gave their procedure back on WM_DESTROY are dropped here.
                s_subclassed.RemoveAll(w => w.Handle == System.IntPtr.Zero);
                if (!s_subclassed.Contains(window))
                {
                    s_subclassed.Add(window);
                }
            }
        }

        /// <summary>
        /// Gives the window its own procedure back; null does it for every subclassed window.
        /// </summary>
        internal static void DeleteProc(NativeWindow window)
        {
            List<NativeWindow> release = new List<NativeWindow>();
            lock (s_subclassed)
            {
                if (window == null)
                {
                    release.AddRange(s_subclassed);
                    s_subclassed.Clear();
                }
                else if (s_subclassed.Remove(window))
                {
                    release.Add(window);
                }
            }

            foreach (NativeWindow subclassed in release)
            {
                if (subclassed.Handle != System.IntPtr.Zero)
                {
                    subclassed.ReleaseHandle();
                }
            }
        }
    }
}
