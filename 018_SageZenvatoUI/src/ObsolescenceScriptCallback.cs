/*
 * Extends the services script callback with two methods that page script can call through COM,
 * each wrapping a native interop call for obsolete services.
 */
using System;

using System.Windows.Forms;
using System.Runtime.InteropServices;

using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Licensing;
using Sage.DALRONO.RALNONO.Framework.Common;

using Sage.Zenvato.Activation;
using Sage.Zenvato.InternetProducts.PawWebLib;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// AutoDual together with ComVisible generates a COM class interface, so script in the hosted
    /// page can call these public methods.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ObsolescenceScriptCallback : ServicesScriptCallback
    {
        public ObsoleteInfo GetObsoleteServices()
        {
            // The arrays start empty, so if the interop call throws before filling them, the
            // returned ObsoleteInfo holds empty lists rather than null.
            string[] infoNames = new string[0];
            DateTime[] grace1Dates = new DateTime[0];
            string[] info2Names = new string[0];
            DateTime[] grace2Dates = new DateTime[0];
            string[] info3Names = new string[0];
            DateTime[] grace3Dates = new DateTime[0];

            try
            {
                ServicesInterop.GetObsoleteServiceListInterop(out infoNames, out grace1Dates, out info2Names, out grace2Dates, out info3Names, out grace3Dates);
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.PTWCollaboration, ex.ToString());
            }

            return new ObsoleteInfo(infoNames, grace1Dates, info2Names, grace2Dates, info3Names, grace3Dates);
        }

        /// <summary>
        /// No catch here: an interop failure propagates to the script that called it.
        /// </summary>
        public void SetObsolescenceGracePeriod()
        {
            ServicesInterop.SetObsolescenceGracePeriod();
        }
    }  
}
