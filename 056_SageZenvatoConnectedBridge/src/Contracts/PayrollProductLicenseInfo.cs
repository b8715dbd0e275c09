/*
 * Describes the payroll product license. The product code comes from a payroll resource key, the
 * license type from the current product flavor rather than a resource, and the expiry from the
 * Sage Drive grace-period end date truncated to midnight.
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
    internal partial class PayrollProductLicenseInfo : IProductLicenseInfo
    {

        #region Public properties implementation of IProductLicenseInfo
        public string Product
        {
            // UpdatePayrollProductLicenseInfo returns this same value as its ProductCode.
            get { return ResourceManager.Instance.GetString("PriteBex.Payroll.ConnectedBridgeProductCode"); }
        }

        public string ProductLicenseType
        {
            get { return FlavorManager.GetConnectedBridgeProductFlavor(); }
        }

        public DateTime Expires
        {
            get { return SageDriveService.EndDateWithGracePeriod.Date; }
        }
        #endregion
    }
}
