namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.Domain;
    using Sage.Zenvato.Domain.Entities;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// This class represents a factory that creates instances of Contact(s)
    /// in the Domain model.
    /// <remarks>
    /// Contacts in the domain model are based on the Entity pattern so only
    /// one factory will load Contacts across all Contact Types.
    /// </remarks>
    /// </summary>
    public class ContactFactory : EntityFactoryBase<Contact>
    {
        #region Constructors (1 method)

        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        /// <param name="owningContext">
        /// The CompanyContext that owns this factory instance
        /// </param>
        internal ContactFactory(CompanyContext owningContext)
            : base(owningContext)
        { }

        #endregion

        #region Public Methods (2 methods)
        
        /// <summary>
        /// Creates an empty Contact
        /// </summary>
        /// <remarks>
        /// For now we don't support creating instances of Contact because they are
        /// polymorphic.
        /// </remarks>
        /// <returns>A new Contact</returns>
        public override Contact Create()
        {
            // Contact is polymorphic, so a new one has to come from CustomerContactFactory or
            // VendorContactFactory; this always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates an instance of Contact from the supplied intializingData
        /// </summary>
        /// <param name="initializingData">The object from which to create the Contact.</param>
        /// <returns>The Contact</returns>
        public override Contact Create(object initializingData)
        {
            // Unlike the other factories this asserts an open context rather than an open company
            // before using MyCompany.Factories.
            this.AssertOpenContext();
            Contact contact = null;

            // A wrapped Contact becomes a customer contact and a wrapped Address becomes a vendor
            // contact; any other type, including null, throws.
            if (initializingData is Sage.Zenvato.BusinessLogic.Contact)
            {
                contact = this.MyCompany.Factories.CustomerContactFactory.Create(initializingData);
            }
            else if (initializingData is Sage.Zenvato.BusinessLogic.Address)
            {
                contact = this.MyCompany.Factories.VendorContactFactory.Create(initializingData);
            }
            else
            {
                throw new System.ArgumentException(
                    "Supplied argument type not recognized",
                    "initializingData");
            }

            return contact;
        }

        /// <summary>
        /// Loads a contact.
        /// </summary>
        /// <remarks>
        /// Since Contacts can be one of two pre-determined Types this
        /// takes advantage of that to return the correct contact.
        /// </remarks>
        /// <param name="key">An EntityReference that represents the Contact to load.</param>
        /// <returns>The Contact referred to by the EntityReference</returns>
        public override Contact Load(EntityReference key)
        {
            Contact loadedContact = null;

            // The type check accepts Contact and its subclasses; a subclass other than
            // CustomerContact or VendorContact passes the check but returns null.
            if (key.SpecializedType.Equals(typeof(Contact)) || key.SpecializedType.IsSubclassOf(typeof(Contact)))
            {
                if (key.SpecializedType.Equals(typeof(CustomerContact)))
                {
                    loadedContact = this.MyCompany.Factories.CustomerContactFactory.Load(key);
                }
                else if (key.SpecializedType.Equals(typeof(VendorContact)))
                {
                    loadedContact = this.MyCompany.Factories.VendorContactFactory.Load(key);
                }
                else if (key.SpecializedType.Equals(typeof(Contact)))
                {
                    // A reference typed only as Contact does not say which kind it is, so the
                    // key-based load below has to probe both stores.
                    loadedContact = this.Load(key.AnyKey);
                }
            }
            else
            {
                throw new System.ArgumentException(
                    "Load requires an EntityReference that refers to a Contact.",
                    "key");
            }
            
            return loadedContact;
        }

        /// <summary>
        /// Loads a Contact
        /// </summary>
        /// <param name="keyInfo">An object that represents the underlying entity key.</param>
        /// <returns>The Contact referred to by the key.</returns>
        internal override Contact Load(KeyInfoBase keyInfo)
        {
            Contact loadedContact = null;

            // The key is tried as a customer contact first; RecordNotFoundException is swallowed
            // so that a missing record falls through to the vendor lookup.
            try
            {
                var wrappedContact = new Sage.Zenvato.BusinessLogic.Contact();
                wrappedContact.Load(keyInfo);
                loadedContact = this.MyCompany.Factories.CustomerContactFactory.Create(wrappedContact);
            }
            catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
            {
            }

            // Reached only when the customer lookup found nothing. A failure to load the address
            // is not caught, so a key matching neither kind raises the address layer's error.
            if (loadedContact == null)
            {
                var wrappedAddress = new Sage.Zenvato.BusinessLogic.Address();
                wrappedAddress.Load(keyInfo);
                loadedContact = this.MyCompany.Factories.VendorContactFactory.Create(wrappedAddress);
            }

            return loadedContact;
        }

        #endregion
    }
}
