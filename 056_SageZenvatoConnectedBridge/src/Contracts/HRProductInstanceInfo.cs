/*
 * Supplies the product instance description for the HR variant, reading each value from string
 * resources by key on every property read. Name and PrimaryProductCode use the same keys as the
 * default, payroll and network instance classes, so only ProductCode, taken from a PriteBex key,
 * marks the HR product.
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
    internal partial class HRProductInstanceInfo : IProductInstanceInfo
    {
        #region Public properties implementation of IProductInstanceInfo
        public string Name
        {
            get { return ResourceManager.Instance.GetString("ConnectedServicesProductName"); }
        }

        public string ProductCode
        {
            get { return ResourceManager.Instance.GetString("PriteBex.ConnectedBridgeProductCode"); }
        }

        public string PrimaryProductCode
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeProductCode"); }
        }
        #endregion
    }
}
