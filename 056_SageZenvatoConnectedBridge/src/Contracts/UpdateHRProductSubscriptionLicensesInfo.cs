/*
 * Supplies the HR subscription and license identifiers used when updating a product subscription's
 * licenses. Both identifiers are read from PriteBex system preferences, with a new preferences
 * object built on each read. The product code, license type and expiry use the same sources as
 * HRProductLicenseInfo, so both describe the HR license alike.
 */
using System;
using System.Text;
using Sage.Zenvato.Collaboration;
using Sage.ConnectedBridge.API;


namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IUpdateProductSubscriptionLicensesInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class UpdateHRProductSubscriptionLicensesInfo : IUpdateProductSubscriptionLicensesInfo
    {

        #region Public properties implementation of IUpdateProductSubscriptionLicenseInfo
        public Guid? ProductSubscriptionId
        {
            get
            {
                Guid? guid = null;

                Sage.Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences priteBexSysPref = new Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences();
                // An empty stored ID yields null; a non-empty value must be a GUID string, or new
                // Guid throws FormatException.
                if (!string.IsNullOrEmpty(priteBexSysPref.HRProductSubscriptionId))
                    guid = new Guid(priteBexSysPref.HRProductSubscriptionId);

                return guid;
            }
        }

        public string ProductCode
        {
            get { return Sage.Zenvato.Common.ResourceManager.Instance.GetString("PriteBex.ConnectedBridgeProductCode"); }
        }

        public string ProductLicenseType
        {
            get { return Sage.Zenvato.Common.ResourceManager.Instance.GetString("PriteBex.ConnectedBridgeProductLicenseType"); }
        }

        public DateTime Expires
        {
            // Truncated to midnight, matching the expiry that HRProductLicenseInfo reports.
            get { return Sage.Zenvato.BusinessLogic.SageDriveService.EndDateWithGracePeriod.Date; }
        }


        public Guid? ProductLicenseId
        {
            get
            {
                Guid? guid = null;

                Sage.Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences priteBexSysPref = new Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences();
                // Same rule as ProductSubscriptionId, applied to the stored HR license ID.
                if (!string.IsNullOrEmpty(priteBexSysPref.HRProductLicenseId))
                    guid = new Guid(priteBexSysPref.HRProductLicenseId);

                return guid;
            }
        }


        #endregion //IUpdateProductSubscriptionLicenseInfo


    }
}
