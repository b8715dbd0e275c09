/*
 * Presents one sales tax type's name and taxable flag, stored at a fixed index of a shared list,
 * as a bindable object. Each setter writes into the list entry and notifies only when the value
 * actually changes. Number gives the position in the list counted from one.
 */
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

using pta = Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.DataTypes
{
    public sealed class SalesTaxType : IndexedItem<Sage.Zenvato.DataAccess.SalesTypeDetailData>
    {
        #region Constructors
        internal SalesTaxType(System.Collections.IList referencedCollection, int bindingIndex)
            : base(referencedCollection, bindingIndex)
        {
        }
        #endregion


        #region Public Members
        public string Name
        {
            get { return Value.SalesTypeName; }
            set
            {
                if (value != Name)
                {
                    Value.SalesTypeName = value;
                    PostPropertySet("SalesTypeName", value);
                }
            }
        }

        public bool Taxable
        {
            get { return Value.Taxable; }
            set
            {
                if (value != Taxable)
                {
                    Value.Taxable = value;
                    PostPropertySet("Taxable", value);
                }
            }
        }

        /// <summary>
        /// One-based: the entry at binding index 0 reports Number 1.
        /// </summary>
        public int Number
        {
            get { return BindingIndex + 1; }
        }
        #endregion
    }
}
