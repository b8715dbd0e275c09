using System;
using System.Collections.Generic;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    // The members that 075's IProductInstanceInfo and IProductLicenseInfo have gained since these
    // product variants were written; they follow the general ProductInstanceInfo and
    // ProductLicenseInfo: ids stay null until a caller sets them, and each instance lists the one
    // licence of its own product.
    internal partial class HRProductInstanceInfo
    {
        public Guid? ProductId { get; set; }

        public Guid? TenantId { get; set; }

        public IList<IProductLicenseInfo> ProductLicenses
        {
            get { return new List<IProductLicenseInfo> { new HRProductLicenseInfo() }; }
        }
    }

    internal partial class PayrollProductInstanceInfo
    {
        public Guid? ProductId { get; set; }

        public Guid? TenantId { get; set; }

        public IList<IProductLicenseInfo> ProductLicenses
        {
            get { return new List<IProductLicenseInfo> { new PayrollProductLicenseInfo() }; }
        }
    }

    internal partial class SageNetworkProductInstanceInfo
    {
        public Guid? ProductId { get; set; }

        public Guid? TenantId { get; set; }

        public IList<IProductLicenseInfo> ProductLicenses
        {
            get { return new List<IProductLicenseInfo> { new SageNetworkProductLicenseInfo() }; }
        }
    }

    internal partial class HRProductLicenseInfo
    {
        public Guid? ProductId { get; set; }
    }

    internal partial class PayrollProductLicenseInfo
    {
        public Guid? ProductId { get; set; }
    }

    internal partial class SageNetworkProductLicenseInfo
    {
        public Guid? ProductId { get; set; }
    }
}
