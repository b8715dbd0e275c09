/*
 * Presents one custom field's label and enabled flag, stored at a fixed index of a shared list, as
 * a bindable object. Each setter writes into the list entry and raises PropertyChanged only when
 * the value actually changes.
 */
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

using pta = Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.DataTypes
{
    public sealed class CustomFieldDefinition : IndexedItem<Sage.Zenvato.DataAccess.CustomFieldData>
    {
        #region Constructors
        internal CustomFieldDefinition(System.Collections.IList referencedCollection, int bindingIndex) : base(referencedCollection, bindingIndex)
        {
        }
        #endregion


        #region Public Members
        public string Label
        {
            get { return Value.Label; }
            set 
            {
                // A string comparison by value, so assigning an equal label is a no-op and raises
                // no event.
                if (value != Label)
                {
                    Value.Label = value;
                    PostPropertySet("Label", value);
                }
            }
        }

        public bool Enabled
        {
            get { return Value.Enabled; }
            set
            {
                if (value != Enabled)
                {
                    Value.Enabled = value;
                    PostPropertySet("Enabled", value);
                }
            }
        }
        #endregion
    }
}
