using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
    /// <summary>Data source for the MiniAccount records.</summary>
    public class MiniAccountDHODataSource : DHODataSource
    {
        public MiniAccountDHODataSource() : this(false) { }

        public MiniAccountDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniAccountDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniAccountDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniBudget records.</summary>
    public class MiniBudgetDHODataSource : DHODataSource
    {
        public MiniBudgetDHODataSource() : this(false) { }

        public MiniBudgetDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniBudgetDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniBudgetDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniCostCode records.</summary>
    public class MiniCostCodeDHODataSource : DHODataSource
    {
        public MiniCostCodeDHODataSource() : this(false) { }

        public MiniCostCodeDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniCostCodeDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniCostCodeDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniEmployee records.</summary>
    public class MiniEmployeeDHODataSource : DHODataSource
    {
        public MiniEmployeeDHODataSource() : this(false) { }

        public MiniEmployeeDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniEmployeeDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniEmployeeDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniJob records.</summary>
    public class MiniJobDHODataSource : DHODataSource
    {
        public MiniJobDHODataSource() : this(false) { }

        public MiniJobDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniJobDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniJobDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniPhase records.</summary>
    public class MiniPhaseDHODataSource : DHODataSource
    {
        public MiniPhaseDHODataSource() : this(false) { }

        public MiniPhaseDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniPhaseDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniPhaseDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniUserTaxTable records.</summary>
    public class MiniUserTaxTableDHODataSource : DHODataSource
    {
        public MiniUserTaxTableDHODataSource() : this(false) { }

        public MiniUserTaxTableDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniUserTaxTableDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniUserTaxTableDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniCustomer records.</summary>
    public class MiniCustomerDHODataSource : DHODataSource
    {
        public MiniCustomerDHODataSource() : this(false) { }

        public MiniCustomerDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniCustomerDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniCustomerDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniVendor records.</summary>
    public class MiniVendorDHODataSource : DHODataSource
    {
        public MiniVendorDHODataSource() : this(false) { }

        public MiniVendorDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniVendorDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniVendorDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniInventoryItem records.</summary>
    public class MiniInventoryItemDHODataSource : DHODataSource
    {
        public MiniInventoryItemDHODataSource() : this(false) { }

        public MiniInventoryItemDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniInventoryItemDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniInventoryItemDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniSalesTaxAuthority records.</summary>
    public class MiniSalesTaxAuthorityDHODataSource : DHODataSource
    {
        public MiniSalesTaxAuthorityDHODataSource() : this(false) { }

        public MiniSalesTaxAuthorityDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniSalesTaxAuthorityDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniSalesTaxAuthorityDLO.Instance; }
        }
    }

    /// <summary>Data source for the MiniSalesTaxCode records.</summary>
    public class MiniSalesTaxCodeDHODataSource : DHODataSource
    {
        public MiniSalesTaxCodeDHODataSource() : this(false) { }

        public MiniSalesTaxCodeDHODataSource(bool async) : base(async) { }

        protected override System.Type ItemType
        {
            get { return typeof(MiniSalesTaxCodeDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return MiniSalesTaxCodeDLO.Instance; }
        }
    }
}
