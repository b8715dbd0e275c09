/*
 * Event data naming the category of the popup whose menu was requested.
 */
using System;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    public class ContextMenuRequestEventArgs : EventArgs
    {
        public string Category { get; set; }

    }
}
