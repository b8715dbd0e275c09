using System;
using System.Linq;
using System.Reflection;

using BLL = Sage.Zenvato.BusinessLogic;
using BUS = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using DAL = Sage.Zenvato.DataAccess;
using DT = Sage.Zenvato.DataTypes;
using ERR = Sage.Zenvato.Domain.Exceptions;
using FACT = Sage.Zenvato.Domain.Factories;
using FRK = Sage.DALRONO.RALNONO.Framework;
using FRKC = Sage.DALRONO.RALNONO.Framework.Common;
using FWLoadModifiers = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.LoadModifiers;
using FWRelatedFrameworkTypesAttribute = Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute;


namespace Sage.Zenvato.Domain
{
	/// <summary>
	/// The domain model operates within the context of a single, open Zenvato Company.  For somewhat awkward historical
	/// reasons, opening a company for use in the domain was not encapsulated in the domain, and the domain requires an
	/// outside provider of an already open business logic layer company connection to operate.
	/// </summary>
	public abstract partial class CompanyContext
		: BUS.ContextBase, System.IDisposable
	{
		/// <summary>
		/// Kept for derived contexts; this class never reads it after the constructor stores it.
		/// </summary>
		protected GlobalContext m_globalContext;

		private DefaultGroup m_Defaults;
		private ServiceGroup m_Services;

		/// <summary>
		/// Supply the path information to the current company
		/// </summary>
		protected abstract string CompanyPath { get; }
		// Note that this should remain as an abstract get only

		internal Sage.Zenvato.BusinessLogic.CompanyContext WrappedContext { get; set; }
		/// <summary>
		/// Non-null only while this context holds a company-in-use flag; PostClose and
		/// ChangeCompanyAccessLevel end it and reset it to null.
		/// </summary>
		protected Sage.Zenvato.InterOp.Managed.SingleUserAccess CompanyAccessMode { get; set; }

		/// <summary>
		/// The factory group is created before anything else so that Factories is never null on a
		/// constructed context, even before the company is open.
		/// </summary>
		public CompanyContext(GlobalContext domainGlobalContext)
		{
			// We don't bother storing the target business logic company context here, since it isn't really necessary given
			// the ambient nature of the BLL, but keep it in mind because there are potential issues regarding the lack of a 
			// strongly typed connection.  This probably means that the rules detecting which context is in use need to
			// be fairly simple, or we'll be fighting the lack of that connection all the time.
			Factories = new FactoryGroup(this);

			// Keep a reference to the global context.
			m_globalContext = domainGlobalContext;
		}



		#region Exclusive access
		/// <summary>
		/// Returns false, without throwing, when no business logic context is wrapped or the
		/// company access lock cannot be taken; throws when the flag itself cannot be set.
		/// </summary>
		internal bool StartExclusiveAccess()
		{
			return ChangeCompanyAccessLevel(true);
		}

		internal bool EndExclusiveAccess()
		{
			return ChangeCompanyAccessLevel(false);
		}
		#endregion

		/// <summary>
		/// Hides the base FactoriesBase with the concrete type; the cast holds only because the
		/// constructor always stores a FactoryGroup, so a setter given any other group would break
		/// this getter.
		/// </summary>
		public new FactoryGroup Factories
		{
			get { return (FactoryGroup)base.FactoriesBase; }
			protected set { base.FactoriesBase = value; }
		}

		/// <summary>
		/// Created on first use and kept for the life of the context, so CloseInternal touching
		/// Defaults after closing can build an empty group just to close it.
		/// </summary>
		public DefaultGroup Defaults
		{
			get
			{
				if(m_Defaults == null)
				{
					m_Defaults = new DefaultGroup(this);
				}
				return m_Defaults;
			}
		}

		public ServiceGroup Services
		{
			get
			{
				if(m_Services == null)
				{
					m_Services = new ServiceGroup(this);
				}
				return m_Services;
			}
		}
		/// <summary>
		/// This method is at this level because it needs to access private 
		/// instances of GlobalContext and FactoryGroup.
		/// This is needed now (7/29/09) because the earlier mechanism in place
		/// depended on a FactoryDescriptionAttribute but the new Entity scheme
		/// replaced that with a RelatedFrameworkTypesAttribute.
		/// </summary>
		/// <typeparam name="ENTITY_TYPE"></typeparam>
		/// <returns></returns>
		internal FACT.EntityFactoryBase<ENTITY_TYPE> GetEntityFactory<ENTITY_TYPE>() where ENTITY_TYPE : Entities.BaseDomainEntity
		{
			// Only the Sync relation on the entity type names its factory; with several Sync
			// attributes the last one found wins, and with none a null is passed on.
			Type t = typeof(ENTITY_TYPE);

			object[] attribs = t.GetCustomAttributes(typeof(FWRelatedFrameworkTypesAttribute), false);
			FWRelatedFrameworkTypesAttribute theFactoryType = null;

			foreach (FWRelatedFrameworkTypesAttribute aDescriptionAttrib in attribs)
			{
				// In case there is confusion, Sync comes from the generic categories available for a Attribute...that's where
				// DataAccess came from.
				if (aDescriptionAttrib.Relation == FWRelatedFrameworkTypesAttribute.Category.FactoryClass)
				{
					theFactoryType = aDescriptionAttrib;
				}
			}

			// The cast throws if the factory registered for the attribute is not an
			// EntityFactoryBase of this entity type.
			return (FACT.EntityFactoryBase<ENTITY_TYPE>)GetInitializingFactory<ENTITY_TYPE>(theFactoryType);
		}

		/// <summary>
		/// Null or empty modifiers give null, not an empty set, so callers must treat null as "no
		/// sorting or filtering".
		/// </summary>
		internal FWLoadModifiers TranslateToBLLFilters(FWLoadModifiers modifiers)
		{
			// If filters are null or empty then return null. Otherwise get the FactoryGroup
			// and use it to return the modified Query.
			if (modifiers == null || modifiers.IsEmpty)
			{
				return null;
			}
			return Factories.TranslateLoadModifiers(modifiers);
		}

		/// <summary>
		/// All three groups are closed, including lazily created ones that were never used.
		/// </summary>
		protected override void CloseInternal()
		{
			Factories.CloseFactories();
			Defaults.CloseFactories();
			Services.CloseFactories();
		}

		/// <summary>
		/// The access flag is ended before the wrapped reference is dropped, because once
		/// WrappedContext is null no new flag can be taken for this company.
		/// </summary>
		protected override void PostClose()
		{
			if (CompanyAccessMode != null)
			{
				CompanyAccessMode.End();
				CompanyAccessMode = null;
			}

			// The ownership of the underlying BLL context resides outside the domain,
			// so just drop the reference.
			if (WrappedContext != null)
			{
				WrappedContext = null;
			}

			base.PostClose();
		}

		/// <summary>
		/// The short-lived CompanyAccess lock serializes the switch between shared and exclusive
		/// use; the using block releases it whether the flag is set or an exception is thrown.
		/// </summary>
		protected bool ChangeCompanyAccessLevel(bool exclusive)
		{
			bool accessChanged = false;

			if (WrappedContext != null)
			{
				using (Sage.Zenvato.InterOp.Managed.SingleUserAccess accessLock = new Sage.Zenvato.InterOp.Managed.SingleUserAccess(Sage.Zenvato.InterOp.Managed.SingleUserAccess.Area.CompanyAccess))
				{
					Sage.Zenvato.InterOp.Managed.SingleUserAccess.LockMode lockMode = Sage.Zenvato.InterOp.Managed.SingleUserAccess.LockMode.Normal;
					// StartSilent failing leaves the current access mode untouched and returns
					// false.
					if (accessLock.StartSilent(lockMode, CompanyPath))
					{
						// The old flag is always released before asking for the new one, so a
						// failed request leaves the company with no flag at all rather than the
						// previous mode.
						if (CompanyAccessMode != null)
						{
							CompanyAccessMode.End();
							CompanyAccessMode = null;
						}

						// A null result means the requested level was refused, which is reported
						// as an exception instead of false.
						CompanyAccessMode = WrappedContext.FlagCompanyInUse(exclusive);
						if (CompanyAccessMode == null)
						{
							if (exclusive)
							{
								throw new ERR.CompanyExclusiveAccessException("Company can not be opened for exclusive access.");
							}
							throw new ERR.CompanySharedAccessException("Company can not be opened for shared access.");
						}

						accessChanged = true;
					}
				}
			}

			return accessChanged;
		}

		#region Object Disposal
		protected bool IsDisposed { get; private set; }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only records disposal; releasing the company flag happens in PostClose, not here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
				IsDisposed = true;
			}
		}
		#endregion

		/// <summary>
		/// Module defaults are cached per type in FactoryList but rebuilt whenever the cached
		/// instance reports CacheHasExpired.
		/// </summary>
		public sealed class DefaultGroup
			: BUS.ContextBase.FactoryGroupBase
		{
			internal DefaultGroup(CompanyContext owner) : base(owner) {}

			private void AssertOpenCompany()
			{
				AssertOpenContext();
			}

			private CompanyContext MyCompany
			{
				get { return (CompanyContext)OwningContext; }
			}

			public Entities.GeneralLedgerDefaults GeneralLedger
			{
				get
				{
					AssertOpenCompany();
					Type defaultsType = typeof(Entities.GeneralLedgerDefaults);
					// Expiry is checked on every read, so a caller holding an older reference can
					// keep using stale defaults while later reads get a fresh instance.
					if (!FactoryList.ContainsKey(defaultsType) || ((Entities.GeneralLedgerDefaults)FactoryList[defaultsType]).CacheHasExpired)
					{
						FactoryList[defaultsType] = new Entities.GeneralLedgerDefaults(MyCompany, BLL.GLPeriods.Instance);
					}
					return (Entities.GeneralLedgerDefaults)FactoryList[defaultsType];
				}
			}

			public Entities.InventoryDefaults Inventory
			{
				get
				{
					AssertOpenCompany();
					Type defaultsType = typeof(Entities.InventoryDefaults);
					if (!FactoryList.ContainsKey(defaultsType) || ((Entities.InventoryDefaults)FactoryList[defaultsType]).CacheHasExpired)
					{
						FactoryList[defaultsType] = new Entities.InventoryDefaults(MyCompany, BLL.InvDefaults.Instance);
					}
					return (Entities.InventoryDefaults)FactoryList[defaultsType];
				}
			}

			public Entities.JobDefaults Job
			{
				get
				{
					AssertOpenCompany();
					Type defaultsType = typeof(Entities.JobDefaults);
					if (!FactoryList.ContainsKey(defaultsType) || ((Entities.JobDefaults)FactoryList[defaultsType]).CacheHasExpired)
					{
						FactoryList[defaultsType] = new Entities.JobDefaults(MyCompany, BLL.JobDefaults.Instance);
					}
					return (Entities.JobDefaults)FactoryList[defaultsType];
				}
			}

			public Entities.PayablesDefaults Payables
			{
				get
				{
					AssertOpenCompany();
					Type defaultsType = typeof(Entities.PayablesDefaults);
					if (!FactoryList.ContainsKey(defaultsType) || ((Entities.PayablesDefaults)FactoryList[defaultsType]).CacheHasExpired)
					{
						FactoryList[defaultsType] = new Entities.PayablesDefaults(MyCompany, BLL.APDefaults.Instance);
					}
					return (Entities.PayablesDefaults)FactoryList[defaultsType];
				}
			}

			public Entities.ReceivablesDefaults Receivables
			{
				get
				{
					AssertOpenCompany();
					Type defaultsType = typeof(Entities.ReceivablesDefaults);
					if (!FactoryList.ContainsKey(defaultsType) || ((Entities.ReceivablesDefaults)FactoryList[defaultsType]).CacheHasExpired)
					{
						FactoryList[defaultsType] = new Entities.ReceivablesDefaults(MyCompany, BLL.ARDefaults.Instance);
					}
					return (Entities.ReceivablesDefaults)FactoryList[defaultsType];
				}
			}
		}

		/// <summary>
		/// Services are created once per type and never refreshed while the company stays open.
		/// </summary>
		public sealed class ServiceGroup
			: BUS.ContextBase.FactoryGroupBase
		{
			internal ServiceGroup(CompanyContext owner) : base(owner) {}

			private void AssertOpenCompany()
			{
				AssertOpenContext();
			}

			private CompanyContext MyCompany
			{
				get { return (CompanyContext)OwningContext; }
			}

			public EntitlementService Entitlement
			{
				get
				{
					AssertOpenCompany();
					Type serviceType = typeof(EntitlementService);
					if (!FactoryList.ContainsKey(serviceType))
					{
						FactoryList[serviceType] = new EntitlementService(MyCompany);
					}
					return (EntitlementService)FactoryList[serviceType];
				}
			}

			public PricingService Pricing
			{
				get
				{
					AssertOpenCompany();
					Type serviceType = typeof(PricingService);
					if (!FactoryList.ContainsKey(serviceType))
					{
						FactoryList[serviceType] = new PricingService(MyCompany);
					}
					return (PricingService)FactoryList[serviceType];
				}
			}

			public ReferenceNumberService ReferenceNumber
			{
				get
				{
					AssertOpenCompany();
					Type serviceType = typeof(ReferenceNumberService);
					if (!FactoryList.ContainsKey(serviceType))
					{
						FactoryList[serviceType] = new ReferenceNumberService(MyCompany);
					}
					return (ReferenceNumberService)FactoryList[serviceType];
				}
			}
		}
	}
}
