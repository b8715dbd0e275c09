using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="Contact"/> entities over the DHO list its parent holds.
    /// </summary>
    public class ContactList : ZenvatoEntityList, System.Collections.Generic.IEnumerable<Contact>
    {
        public ContactList(EntityDHOList dhos) : base(dhos)
        {
        }

        public ContactList(bool wantsPages, bool async) : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.ContactDHODataSource(async)), wantsPages)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return Contact.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Contact(this, "Data", (ContactDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(Contact entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(Contact entity)
        {
            ListInterface.Remove(entity);
        }

        /// <summary>The contact marked primary, or null when none is.</summary>
        public Contact GetPrimaryContact()
        {
            foreach (Contact contact in (System.Collections.IEnumerable)this)
            {
                if (contact.IsPrimaryContact)
                {
                    return contact;
                }
            }
            return null;
        }

        public new Contact this[int index]
        {
            get { return (Contact)ListInterface[index]; }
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
            get { return ContactDLO.Instance; }
        }

        // The entities in list order, for the LINQ callers (069).
        System.Collections.Generic.IEnumerator<Contact> System.Collections.Generic.IEnumerable<Contact>.GetEnumerator()
        {
            foreach (Contact entity in (System.Collections.IEnumerable)this) yield return entity;
        }
    }
}
