/*
 * Supplies the product instance description for the network variant, reading each value from
 * string resources by key on every property read. Name and PrimaryProductCode share their keys
 * with the other instance classes, so only ProductCode distinguishes this product.
 */
using System.Text;

using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Banking.BusinessLogic;
using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    internal partial class SageNetworkProductInstanceInfo : IProductInstanceInfo
    {
        #region Public properties implementation of IProductInstanceInfo
        public string Name
        {
            get { return ResourceManager.Instance.GetString("ConnectedServicesProductName"); }
        }

        public string ProductCode
        {
            // Same key as SageNetworkProductLicenseInfo.Product, so instance and license report
            // one product code.
            get { return ResourceManager.Instance.GetString("SageNetwork.ConnectedBridgeProductCode"); }
        }

        public string PrimaryProductCode
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeProductCode"); }
        }
        #endregion
    }
}
