using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="Address"/> entities over the DHO list its parent holds.
    /// </summary>
    public class AddressList : ZenvatoEntityList
    {
        public AddressList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return Address.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Address(this, "Data", (AddressDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(Address entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(Address entity)
        {
            ListInterface.Remove(entity);
        }

        /// <summary>
        /// The address in the slot the type names (its number: 0 the bill-to or mail-to address, then
        /// the ship-to or remit-to ones). A slot the record has no address in yet gets a new, empty
        /// one, added to the list, so that callers can fill it in.
        /// </summary>
        public Address GetByTypeCode(System.Enum typeCode)
        {
            uint slot = System.Convert.ToUInt32(typeCode);
            foreach (Address address in this)
            {
                if (address.SlotNumber == slot)
                {
                    return address;
                }
            }
            Address added = new Address(this, "Data");
            added.SlotNumber = slot;
            Add(added);
            return added;
        }

        /// <summary>The address whose Guid is given; null when the list holds none.</summary>
        public Address GetByKey(System.Guid guid)
        {
            foreach (Address address in this)
            {
                if (address.Guid == guid)
                {
                    return address;
                }
            }
            return null;
        }

        public new Address this[int index]
        {
            get { return (Address)ListInterface[index]; }
            set { ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return AddressDLO.Instance; }
        }
    }
}
