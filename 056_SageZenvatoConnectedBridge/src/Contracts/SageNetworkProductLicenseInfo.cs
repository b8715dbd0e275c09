/*
 * Describes the network product license: product code and license type come from network-specific
 * string resources, and the expiry from the Sage Drive grace-period end date.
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
    internal partial class SageNetworkProductLicenseInfo : IProductLicenseInfo
    {

        #region Public properties implementation of IProductLicenseInfo
        public string Product
        {
            get { return ResourceManager.Instance.GetString("SageNetwork.ConnectedBridgeProductCode"); }
        }

        public string ProductLicenseType
        {
            get { return ResourceManager.Instance.GetString("SageNetwork.ConnectedBridgeProductLicenseType"); }
        }

        public DateTime Expires
        {
            // Date drops the time of day, giving midnight of the last grace-period day.
            get { return SageDriveService.EndDateWithGracePeriod.Date; }
        }
        #endregion
    }
}
