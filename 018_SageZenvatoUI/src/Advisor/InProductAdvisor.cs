using System;
using System.Runtime.InteropServices;
using MelmeNex.Old.PublicInterfaces;
using Sage.Zenvato.Advisor.Hook;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// The program's in-product advisor: the advisor manager that watches the program's windows
    /// (057), made when the advisor starts. Parts of the program tell it what happens in a window
    /// (SendHostWindowEventsToAdvisor); the saved-tips side hears through SavedMessageNotifier when
    /// the user's rule changes and usage data are in.
    /// </summary>
    public class InProductAdvisor
    {
        /// <summary>The identifier the advisor knows the program's main window by.</summary>
        public const string ZenvatoMainWindowId = "MainWindow";

        public InProductAdvisor(AdvisorManager manager)
        {
            Manager = manager;
            SavedMessageNotifier = new SavedMessageNotifier();
            Instance = this;
        }

        /// <summary>The advisor of this run; null until the advisor starts.</summary>
        public static InProductAdvisor Instance { get; private set; }

        public AdvisorManager Manager { get; }

        public SavedMessageNotifier SavedMessageNotifier { get; }

        /// <summary>
        /// Raises a named signal on a host window's event connector, for the rules that wait for
        /// it; nothing happens while the advisor is not running or doesn't know the window.
        /// </summary>
        public static void SendHostWindowEventsToAdvisor(string windowId, IntPtr hwnd, string signalName, object arg)
        {
            AdvisorManager manager = Instance?.Manager;
            if (manager == null) return;

            IntPtr unknown = manager.GetIUnknownForHostWindowEventsToAdvisor(windowId, hwnd);
            if (unknown == IntPtr.Zero) return;
            try
            {
                if (Marshal.GetObjectForIUnknown(unknown) is ICOMWindowEventConnector connector)
                {
                    connector.throwNamedEvent(signalName, arg);
                }
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        /// <summary>The text of the saved-tips menu entry that opens the advice history.</summary>
        public static string GetAdvisorBookmark_ContextMenuShowHistory()
        {
            return ResourceManager.Instance.GetString("Advisor.Bookmark.ContextMenu.ShowHistory", false);
        }
    }

    /// <summary>Tells the saved-tips side that the advisor's data has changed.</summary>
    public class SavedMessageNotifier
    {
        /// <summary>The user's rule changes (hidden or re-shown tips) were applied to the rules.</summary>
        public event EventHandler RuleModsApplied;

        /// <summary>The advisor usage data of the company was loaded.</summary>
        public event EventHandler UsageDataLoaded;

        public void NotifyThatRuleModsAreApplied()
        {
            RuleModsApplied?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyThatUsageDataHasBeenLoaded()
        {
            UsageDataLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
