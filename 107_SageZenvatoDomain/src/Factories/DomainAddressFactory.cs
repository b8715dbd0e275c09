using System;
using System.Diagnostics.CodeAnalysis;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Address = Sage.Zenvato.BusinessLogic.Address;
using NameAndAddress = Sage.Zenvato.BusinessLogic.NameAndAddress;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// Factory class for creating instances of <see cref="DomainAddress"/>.
	/// </summary>
	public class DomainAddressFactory : EntityFactoryBase<DomainAddress>
	{
		internal DomainAddressFactory(CompanyContext owningContext)
			: base(owningContext)
		{

		}

		/// <summary>An address is made for a customer, vendor or transaction: use Create(initializingData).</summary>
		public override DomainAddress Create()
		{
		    throw new NotSupportedException("Supplied argument type not recognized");
		}

		/// <summary>
		/// Create an instance of <see cref="DomainAddress"/> initialized with the provided data.
		/// </summary>
		/// <param name="initializingData">Data to initialize the new instance with.  Types understood are
		/// <see cref="Address"/>.</param>
		public override DomainAddress Create(
			Object initializingData)
		{
			AssertOpenCompany();
            DomainAddress entity = null;

            // Stored addresses with a nonzero customer record number become customer addresses,
            // and all others, including zero, become vendor addresses.
            if (initializingData is Address)
            {
                if (((Address)initializingData).CustomerRecordNumber != 0)
                {
                    entity = MyCompany.Factories.CustomerAddressFactory.Create(initializingData);
                }
                else
                {
                    entity = MyCompany.Factories.VendorAddressFactory.Create(initializingData);
                }
            }
            else if (initializingData is NameAndAddress)
            {
                entity = MyCompany.Factories.TransactionAddressFactory.Create(initializingData);
            }
            else
            {
            	// Unlike the other factories this one has no empty Create fallback, so unknown
            	// input and null throw.
            	throw new ArgumentException("Supplied argument type not recognized", "initializingData");
            }

            return entity;
		}

		/// <summary>
		/// Load an instance of <see cref="DomainAddress"/> referred to by key.
		/// </summary>
		/// <param name="key">EntityReference that refers to an Address.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "LoadBegin should always work")]
		public override DomainAddress Load(EntityReference key)
		{
			DomainAddress pte = null;

            // Any reference whose type is this address type or a subclass is accepted, so
            // customer, vendor and transaction address references all load here.
            if (key.SpecializedType.Equals(typeof(DomainAddress)) || key.SpecializedType.IsSubclassOf(typeof(DomainAddress)))
            {
                pte = this.Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Address.", "key");
            }

            return pte;
		}

		/// <summary>
		/// The result type is chosen by Create from the loaded record's customer record number, not
		/// from the reference type.
		/// </summary>
		internal override DomainAddress Load(KeyInfoBase keyInfo)
		{
			Address pteAddress = new Address();
			pteAddress.Load(keyInfo);
			return this.Create(pteAddress);
		}
	}
}
