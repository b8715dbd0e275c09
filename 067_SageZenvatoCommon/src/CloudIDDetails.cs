/*
 * Static relay that raises DisplayCloudID with the caller's sender and arguments when a handler is
 * subscribed, and otherwise does nothing.
 */
using System;

namespace Sage.Zenvato.Common
{
    public static class CloudIDDetails
    {
        public static event System.EventHandler<DisplayCloudIDEventArgs> DisplayCloudID;

        public static void OnDisplayCloudID(Object sender, DisplayCloudIDEventArgs e)
        {
            if(DisplayCloudID != null)
            {
                DisplayCloudID(sender, e);
            }
        }
    }
}
