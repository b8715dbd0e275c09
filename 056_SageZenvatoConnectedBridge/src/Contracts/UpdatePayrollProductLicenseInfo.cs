/*
 * Extends the payroll license description with the identifiers needed to update a payroll
 * subscription's licenses, so product, license type and expiry are inherited from
 * PayrollProductLicenseInfo. The subscription and license IDs are read from PriteBex system
 * preferences through a new preferences object on each access.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.Licensing;
using Sage.ConnectedBridge.API;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the IProductLicenseInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class UpdatePayrollProductLicenseInfo : PayrollProductLicenseInfo, IUpdateProductSubscriptionLicensesInfo
    {

        #region Public properties implementation of IProductLicenseInfo
        public Guid? ProductSubscriptionId
        {
            get
            {
                Guid? guid = null;

                Sage.Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences priteBexSysPref = new Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences();
                // Null when no payroll subscription ID is stored; a stored value that is not a
                // GUID string makes new Guid throw FormatException.
                if (!string.IsNullOrEmpty(priteBexSysPref.PYProductSubscriptionId))
                    guid = new Guid(priteBexSysPref.PYProductSubscriptionId);

                return guid;
            }
        }

        public string ProductCode
        {
            // Returns the inherited Product, so ProductCode and Product always read the same
            // payroll resource key.
            get { return this.Product; }
        }

        public Guid? ProductLicenseId
        {
            get 
            {
                Guid? guid = null;

                Sage.Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences priteBexSysPref = new Zenvato.BusinessLogic.PriteBex.PriteBexSystemPreferences();
                // Same rule as ProductSubscriptionId, applied to the stored payroll license ID.
                if (!string.IsNullOrEmpty(priteBexSysPref.PYProductLicenseId))
                    guid = new Guid(priteBexSysPref.PYProductLicenseId);

                return guid;
            }
        }


        #endregion //IUpdateProductSubscriptionLicenseInfo


    }
}
