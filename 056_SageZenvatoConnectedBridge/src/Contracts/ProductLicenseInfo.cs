/*
 * Describes the default license sent with provisioning: the product name comes from a resource,
 * the license type from the current product flavor, and the expiry from whichever subscription
 * plan is current.
 */
using System;
using System.Text;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.Licensing;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IProductLicenseInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class ProductLicenseInfo : IProductLicenseInfo
    {
        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public Guid? ProductId {get; set;}

        #region Public properties implementation of IProductLicenseInfo
        public string Product
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeLicenseProduct"); }
        }

        public string ProductLicenseType
        {
            get { return FlavorManager.GetConnectedBridgeProductFlavor(); }
        }

        public DateTime Expires
        {
            get
            {
                // With a current Sage Drive plan its grace-period end date is used, truncated to
                // midnight; otherwise the end date of any current software subscription plan is
                // taken as it is returned, without Date applied.
                DateTime dt = SageDriveService.HasCurrentPlan() ? 
                    SageDriveService.EndDateWithGracePeriod.Date : 
                    SoftwareSubscriptionService.Instance.AnyCurrentPlanEndDate;
                return dt;
            }
        }
        #endregion
    }
}
