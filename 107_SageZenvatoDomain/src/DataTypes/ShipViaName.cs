using System.Collections;
using System.Collections.Generic;

using Sage.Zenvato.Domain.Collections;

namespace Sage.Zenvato.Domain.DataTypes
{
    /// <summary>
    /// Transitional classed used to spoof the data binding mechanisms into working.
    /// Ideally the consumer should be able to immediately interact with the ShipViaName objects
    /// that are part of the list returned by CompanyContext.ShipViaNames. In order to do that we need
    /// to eliminate the use of strings to represent the shipping methods completely. The following class provides that bridge.
    /// </summary>
    /// <remarks>
    /// <para>Conceptually, this class should fully encapsulate a ShipViaName. However, it does not yet have the ability alter the 
    /// ShipViaName that it presently represents. Hopefully this design decision will be corrected in the near future and this class
    /// should not exist in its current form. It is meant to be a transitional class to help us determine the usability of the model. </para>
    /// </remarks>
    public sealed class ShipViaName : IndexedItem<string>
    {
        #region Constructors
        /// <summary>
        /// The list is viewed through the non-generic IList; if the as cast yields null, any later
        /// Value access fails.
        /// </summary>
        internal ShipViaName(IList<string> referencedCollection, int bindingIndex) : base(referencedCollection as IList, bindingIndex)
        {
        }
        #endregion


        #region Public Members
        public string Name
        {
            get { return Value; }
            set 
            {
                if (value != Name)
                {
                    // Writes the string straight into the list slot, renaming the shipping method
                    // at that position.
                    Value = value;
                    PostPropertySet("Name", value);
                }
            }
        }

        public int Number
        {
            // Zero-based, matching PaymentMethodName and not SalesTaxType.
            get { return this.BindingIndex; }
        }
        #endregion

    }
}
