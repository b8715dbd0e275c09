namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.Domain.Entities;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

    /// <summary>
    /// Use this factory class to create or load Address objects.
    /// </summary>
    public class AddressFactory : EntityFactoryBase<Address>
    {
        /// <summary>
        /// Do not use this constructor, it is used internally. Use the properties on CompanyContext instead.
        /// </summary>
        internal AddressFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>An address is made for a customer, vendor or transaction: use Create(initializingData).</summary>
        public override Address Create()
        {
            throw new NotSupportedException("Supplied argument type not recognized");
        }

        /// <summary>
        /// Creates an Address object using the argument object to fill in some properties
        /// </summary>
        /// <param name="initializingData">Object to use for initializing the new Address. Can be any supported type: 
        /// BusinessLogic.Address
        /// </param>
        /// <returns>A new Address object</returns>
        public override Address Create(object initializingData)
        {
            AssertOpenCompany();
            Address entity = null;
            if (initializingData is BusinessLogic.Address)
            {
                // A nonzero customer record number marks a customer address; zero, meaning no
                // customer, sends the address to the vendor factory instead.
                if (((BusinessLogic.Address)initializingData).CustomerRecordNumber != 0)
                {
                    entity = MyCompany.Factories.CustomerAddressFactory.Create(initializingData);
                }
                else
                {
                    entity = MyCompany.Factories.VendorAddressFactory.Create(initializingData);
                }
            }
            else
            {
                // Only business-layer addresses can be wrapped, and null is rejected here as well.
                throw new ArgumentException("Supplied argument type not recognized", "initializingData");
            }
            return entity;
        }

        /// <summary>
        /// Loads an Address persisted at the database and identified by the given key.
        /// </summary>
        /// <param name="key">Uniquely identifies an Address at the database.</param>
        /// <returns>A new Address</returns>
        /// <exception cref="System.ArgumentException">
        /// The argument key must be of type EntityKey, and it must have been created for Address objects.
        /// </exception>
        public override Address Load(EntityReference key)
        {
            Address entity = null;
            // A reference for Address or any subclass, such as a customer or vendor address, is
            // accepted.
            if (key.SpecializedType.Equals(typeof(Address)) || key.SpecializedType.IsSubclassOf(typeof(Address)))
            {
                entity = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Address.", "key");
            }
            return entity;
        }

        internal override Address Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            // No open-company check is made on this path; the loaded address is routed by Create
            // to the customer or vendor factory.
            BusinessLogic.Address bizObj = new BusinessLogic.Address();
            bizObj.Load(keyInfo);
            return this.Create(bizObj);
        }
    }
}
