/*
 * Refreshes the SageNetwork product subscription licences, but only when a user is logged in and
 * the connected bridge service reports that an update is due for the stored expiration date or
 * `force` is set. Before updating, it takes read-write single-user access to the entire database
 * and blocks until the background update finishes. Any exception is logged rather than thrown, and
 * the access is ended in the finally block only if it was actually acquired.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Sage.Collaboration;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.ConnectedBridge
{
    public static class ConnectedBridgeUtil
    {
        public static void UpdateSNSubscriptions(bool force)
        {
            SingleUserAccess singleUserAccess = null;

            try
            {
                // Check if the user can login before updating the SN licences.
                CollaborationUtil collUtil = CollaborationUtil.Instance;
                if (collUtil.IsUserLoggedIn(false, null))
                {
                    SageNetworkSystemPreferences snPrefs = new SageNetworkSystemPreferences();

                    // Check if need to update the SN licences.
                    if (ConnectedBridgeService.Instance.ShouldUpdateProductSubscriptionLicenses(snPrefs.SubscriptionExpirationDate, force))
                    {
                        // The update only runs while this exclusive access is held; if `Start`
                        // fails, the licences are left unchanged.
                        singleUserAccess = new SingleUserAccess(SingleUserAccess.Area.ReadWriteEntireDatabase);
                        if (singleUserAccess.Start())
                        {
                            // The update runs on a thread-pool task, and `.Result` blocks this
                            // caller until it completes; the returned value is discarded.
                            _ = Task.Run(() =>
                            {
                                // update licenses for SageNetwork
                                return ConnectedBridgeService.Instance.UpdateSNProductSubscriptionLicenses();

                            }).Result;
                        }
                        else
                        {
                            // Clearing the reference stops the finally block from calling `End` on
                            // access that was never started.
                            singleUserAccess = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string excStr = "Unexpected error updating SageNetwork expiry: " + e.ToString();
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.SageNetwork, excStr);
            }
            finally
            {
                // This is null if no update was needed, if the user was not logged in, or if
                // `Start` failed, so `End` runs only after a successful `Start`.
                if (singleUserAccess != null)
                {
                    singleUserAccess.End();
                }
            }
        }
    }
}
