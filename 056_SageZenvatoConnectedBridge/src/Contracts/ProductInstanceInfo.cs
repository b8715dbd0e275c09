/*
 * Provides the default product instance description used when no product variant applies. Name and
 * both product codes come from string resources, and the instance also carries a one-entry license
 * list and two nullable identifiers that callers may assign. ProvisionAccountInfo and
 * ProvisionUserInfo each return a new instance of it.
 */
using System;
using System.Collections.Generic;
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
    internal class ProductInstanceInfo : IProductInstanceInfo
    {

        #region Public properties implementation of IProductInstanceInfo

            public string Name
            {
                // Force Connected Service name so MA is ok.
                get { return ResourceManager.Instance.GetString("ConnectedServicesProductName"); }
            }

            /// <summary>
            /// ProductCode and PrimaryProductCode read the same key, so here they are always equal,
            /// unlike the HR, payroll and network variants.
            /// </summary>
            public string ProductCode
            {
                get { return ResourceManager.Instance.GetString("ConnectedBridgeProductCode"); }
            }

            public string PrimaryProductCode
            {
                get { return ResourceManager.Instance.GetString("ConnectedBridgeProductCode"); }
            }

            /// <summary>
            /// ProductId and TenantId are null until a caller assigns them.
            /// </summary>
            public Guid? ProductId
            {
                get;
                set;
            }

            public Guid? TenantId
            {
                get;
                set;
            }

            public IList<IProductLicenseInfo> ProductLicenses
            {
                // A fresh list is built on each read, so changes to a returned list are not kept.
                get { return new List<IProductLicenseInfo> { new ProductLicenseInfo() }; }
            }
            #endregion
        }
    }
