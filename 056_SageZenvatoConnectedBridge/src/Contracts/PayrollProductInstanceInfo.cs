using System.Text;

using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Banking.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Newtonsoft.Json;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IProductInstanceInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal partial class PayrollProductInstanceInfo : IProductInstanceInfo
    {

        #region Public properties implementation of IProductInstanceInfo

        /// <summary>
        /// Name is kept as the connected-services product name rather than a payroll name, like the
        /// other variants.
        /// </summary>
        public string Name
        {
            // Force Connected Service name so MA is ok.
            get { return ResourceManager.Instance.GetString("ConnectedServicesProductName"); }
        }

        /// <summary>
        /// Only this code marks the instance as payroll; the primary code stays the main product
        /// code.
        /// </summary>
        public string ProductCode
        {
            get { return ResourceManager.Instance.GetString("PriteBex.Payroll.ConnectedBridgeProductCode"); }
        }

        public string PrimaryProductCode
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeProductCode"); }
        }
        #endregion
    }
}
