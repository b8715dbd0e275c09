/*
 * Holds one quantity discount record: a Guid key, ID, description, inactive flag, calculation and
 * rounding settings, and per-tier discount, minimum quantity, quantity-set and price-level arrays.
 * The framework key is built from QtyDiscGuid, and every listed property is reported as belonging
 * to group 0, so whether it counts as loaded depends only on whether group 0 has been loaded. The
 * four arrays are allocated with zeroed elements on their first read. Clone copies them, so a
 * clone and its original never share an array.
 */
using System;
using System.Diagnostics;

using Sage.Zenvato.DataTypes;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Summary description for QuantityDiscountDHO.
    /// </summary>
    [Serializable]
    public class QuantityDiscountDHO : ZenvatoDHO
    {
        // Sizes of the tier arrays: five discount tiers (Discount, MinQuantity, QuantitySet) and ten
        // price levels (PriceLevelSelected), as the arrays below are allocated.
        public const int MAX_DISCOUNT = 5;
        public const int MAX_PRICE_LEVELS = 10;
        public QuantityDiscountDHO() { }

        #region Overrides

        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            // Reading Key goes through the QtyDiscGuid getter, so asking a new object for its key
            // also assigns it a freshly generated Guid.
            get { return (new KeyInfo<Guid>(QtyDiscGuid)); }
        }

        /// <summary>
        /// Every property this class declares maps to group 0. Any other name, including a
        /// different letter case such as "description", returns -1 so that callers fall back to the
        /// base class handling.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "CalcMethod": return 0;
                case "Description": return 0;
                case "Discount": return 0;
                case "ID": return 0;
                case "Inactive": return 0;
                case "MinQuantity": return 0;
                case "PriceLevelSelected": return 0;
                case "QtyDiscGuid": return 0;
                case "QuantitySet": return 0;
                case "Revision": return 0;
                case "RoundingCents": return 0;
                case "RoundingMethod": return 0;
                default: return -1;
            }
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // For example, "MinQuantity" gives 0 and is answered by whether group 0 has been
            // loaded, while an unknown name gives -1 and is passed to the base implementation.
            int group = GetGroupNumber(propertyName);
            if (group >= 0)
                return base.HasGroupBeenLoaded(group);
            else
                return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            // The base clone gives the copy the same array references, so each non-null array is
            // replaced below. Element types are decimal and ushort, so Array.Clone yields fully
            // independent copies. A null array stays null in the clone and is allocated on its
            // first read there.
            QuantityDiscountDHO result = (QuantityDiscountDHO)base.Clone();
            // clone any properties that are reference type
            if (m_discount != null)
                result.m_discount = (decimal[])m_discount.Clone();
            // clone any properties that are reference type
            if (m_minQuantity != null)
                result.m_minQuantity = (decimal[])m_minQuantity.Clone();
            // clone any properties that are reference type
            if (m_priceLevelSelected != null)
                result.m_priceLevelSelected = (ushort[])m_priceLevelSelected.Clone();
            // clone any properties that are reference type
            if (m_quantitySet != null)
                result.m_quantitySet = (ushort[])m_quantitySet.Clone();
            return (result);
        }

        #endregion // Overrides

        #region Public Properties

        public QuantityDiscountCalculationMethod CalcMethod
        {
            [DebuggerStepThrough()]
            get { return (m_calcMethod); }
            [DebuggerStepThrough()]
            set { m_calcMethod = value; }
        }

        public string Description
        {
            [DebuggerStepThrough()]
            get { return (m_description); }
            [DebuggerStepThrough()]
            set { m_description = value; }
        }

        public decimal[] Discount
        {
            get
            {
                // The five elements match MAX_DISCOUNT. The setter checks neither length nor null,
                // and assigning null makes the next read allocate a fresh zeroed array.
                if (null == m_discount) { m_discount = new decimal[5]; }
                return (m_discount);
            }
            [DebuggerStepThrough()]
            set { m_discount = value; }
        }

        public string ID
        {
            [DebuggerStepThrough()]
            get { return (m_id); }
            [DebuggerStepThrough()]
            set { m_id = value; }
        }

        public bool Inactive
        {
            [DebuggerStepThrough()]
            get { return (m_inactive); }
            [DebuggerStepThrough()]
            set { m_inactive = value; }
        }

        public decimal[] MinQuantity
        {
            get
            {
                // Minimum quantities use the same five-tier length as Discount, so index i of both
                // arrays describes the same tier.
                if (null == m_minQuantity) { m_minQuantity = new decimal[5]; }
                return (m_minQuantity);
            }
            [DebuggerStepThrough()]
            set { m_minQuantity = value; }
        }

        public ushort[] PriceLevelSelected
        {
            get
            {
                // Ten elements, matching MAX_PRICE_LEVELS rather than the five used by the tier
                // arrays.
                if (null == m_priceLevelSelected) { m_priceLevelSelected = new ushort[10]; }
                return (m_priceLevelSelected);
            }
            [DebuggerStepThrough()]
            set { m_priceLevelSelected = value; }
        }

        public Guid QtyDiscGuid
        {
            get
            {
                // Guid.Empty means the key is unset. The first read generates a Guid and stores
                // it, so later reads return the same value. Setting Guid.Empty makes the next read
                // generate a new one.
                if (m_qtyDiscGuid.Equals(Guid.Empty)) { m_qtyDiscGuid = Guid.NewGuid(); }
                return (m_qtyDiscGuid);
            }
            [DebuggerStepThrough()]
            set { m_qtyDiscGuid = value; }
        }

        public ushort[] QuantitySet
        {
            get
            {
                // Five elements, one for each discount tier, matching MAX_DISCOUNT.
                if (null == m_quantitySet) { m_quantitySet = new ushort[5]; }
                return (m_quantitySet);
            }
            [DebuggerStepThrough()]
            set { m_quantitySet = value; }
        }

        public decimal RoundingCents
        {
            [DebuggerStepThrough()]
            get { return (m_roundingCents); }
            [DebuggerStepThrough()]
            set { m_roundingCents = value; }
        }

        public QuantityDiscountRoundingMethod RoundingMethod
        {
            [DebuggerStepThrough()]
            get { return (m_roundingMethod); }
            [DebuggerStepThrough()]
            set { m_roundingMethod = value; }
        }

        #endregion // Public Properties

        #region Private Members

        /// <summary>
        /// Both enums start at their zero value. The arrays stay null and the Guid stays empty
        /// until their getters first run.
        /// </summary>
        private QuantityDiscountCalculationMethod m_calcMethod = 0;
        private string m_description = string.Empty;
        private decimal[] m_discount = null;
        private string m_id = string.Empty;
        private bool m_inactive = false;
        private decimal[] m_minQuantity = null;
        private ushort[] m_priceLevelSelected = null;
        private Guid m_qtyDiscGuid = Guid.Empty;
        private ushort[] m_quantitySet = null;
        private decimal m_roundingCents = 0m;
        private QuantityDiscountRoundingMethod m_roundingMethod = 0;

        #endregion // Private Members
    }
}
