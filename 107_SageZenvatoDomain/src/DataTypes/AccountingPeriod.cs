/*
 * Presents one from/to date pair, stored at a fixed index of a shared list, as a bindable object.
 * Each setter writes into the list entry and raises PropertyChanged only when the date actually
 * changes.
 */
using System;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

using pta = Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.DataTypes
{
    public sealed class AccountingPeriod : IndexedItem<Sage.Zenvato.DataTypes.FromToDateData>
    {
        #region Constructors
        internal AccountingPeriod(System.Collections.IList referencedCollection, int bindingIndex)
            : base(referencedCollection, bindingIndex)
        {
        }
        #endregion


        #region Public Members
        public DateTime From
        {
            get { return Value.From; }
            set
            {
                // No check ties From to To, so a From later than To is stored as given.
                if (value != From)
                {
                    Value.From = value;
                    PostPropertySet("From", value);
                }
            }
        }

        public DateTime To
        {
            get { return Value.To; }
            set
            {
                if (value != To)
                {
                    Value.To = value;
                    PostPropertySet("To", value);
                }
            }
        }

        #endregion
    }
}
