/*
 * Describes the HR product license sent with provisioning. The product code and license type come
 * from PriteBex string resources, and the expiry comes from the Sage Drive plan end date including
 * its grace period.
 */
using System;
using System.Text;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.Licensing;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IProductLicenseInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal partial class HRProductLicenseInfo : IProductLicenseInfo
    {
        #region Public properties implementation of IProductLicenseInfo

        public string Product
        {
            get { return ResourceManager.Instance.GetString("PriteBex.ConnectedBridgeProductCode"); }
        }

        public string ProductLicenseType
        {
            get { return ResourceManager.Instance.GetString("PriteBex.ConnectedBridgeProductLicenseType"); }
        }

        public DateTime Expires
        {
            // Date drops the time of day, so the expiry is always reported as midnight of the last
            // grace-period day.
            get { return SageDriveService.EndDateWithGracePeriod.Date; }
        }
        #endregion
    }
}
