using System;
using System.Text;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using System.IO;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IProductSubscriptionInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    public class ProductSubscriptionInfo : IProductSubscriptionInfo
    {
        #region Private properties

        /// <summary>
        /// Customer's cloud billing acctid
        /// </summary>
        protected string BillingIdentifierForCustomer
        {
            get
            {
                string acctId = SerialNumberManager.Instance.CustomerID;

                // Any failure, such as an unreadable file or auth model, is swallowed and leaves
                // acctId at the last value assigned before the failure.
                try
                {
                    //attempt to contact the connected bridge staging using our serial as the acctID
                    //if the service is hosted. 
                    if (!Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient.Instance.AuthModel.IsProduction)
                    {
                        acctId = SerialNumberManager.Instance.CurrentSerialNumber.Replace("-", string.Empty); ;
                                  
                        string filePath = Path.Combine(ZenvatoPaths.DataPath, "acctid.txt");

                        if(File.Exists(filePath))
                        {
                            // The file text is used exactly as read, with no trimming, so a
                            // trailing newline becomes part of the id.
                            acctId = File.ReadAllText(filePath);
                        }                        
                    }
                }
                catch
                {
                }
                return acctId;

            }
        }
        #endregion
        #region Public properties implementation of IProductSubscriptionInfo
        /// <summary>
        /// The unique identifier for the end customer within the product's domain.
        /// </summary>
        public virtual string ManagingAccountId
        {
            // All the other ids derive from this one, so changing it changes SubscriptionId and
            // BackOfficeId as well.
            get { return BillingIdentifierForCustomer;  }
        }

        /// <summary>
        /// A unique identifier for the product subscription within the product's domain.
        /// </summary>
        public virtual string SubscriptionId
        {
            get 
            {
                // Subclasses that override ManagingAccountId change this value too, because it
                // goes through the virtual property.
                return ManagingAccountId; //PRG doesn't care much.   
            }
        }

        public string Origin
        {
            get 
            {
                // A fixed origin value is sent for every product variant.
                return "internet";  //PRG doesn't care much.
            }
        }

        /// <summary>
        /// For downstream billing the customer in the BO requires to be clearly identifiable
        /// the backOfficeId is what we will send to commerce to ID this customer later in the process.
        /// </summary>
        public virtual string BackOfficeId
        {
            get
            {
                // Equal to ManagingAccountId unless a subclass overrides one of them.
                return ManagingAccountId;
            }
        }

        public string BackOfficeSource
        {
            get { return ResourceManager.Instance.GetString("ConnectedBridgeBackOfficeSource"); }
        }
        #endregion
    }
}
