/*
 * Wraps the business-logic GLPeriods entity. Accounting periods and account ID segments are built
 * on first read as collections of items over the entity's arrays. A change to any item is posted
 * again under an indexed path on this entity. Three account references are cached
 * EntityReference<Account> values over integer account fields, and a null or empty reference is
 * written as 0. DetachFromDataSource clears every cache, and the static helpers map these
 * properties for queries and unwrap integer account keys from filter values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// This entity contains various system wide defaults and fiscal period settings used within
	/// the application.
	/// </summary>
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.GLPeriods))]
	public sealed class GeneralLedgerDefaults : BaseDomainEntity
	{

		// Private fields
		private EntityReference<Account> m_BeginningBalanceEquityAccountReference;
		/// <summary>
		/// Lazily filled caches, like the field above. All of them are reset to null in
		/// DetachFromDataSource.
		/// </summary>
		private EntityReference<Account> m_CashAccountReference;
		private EntityReference<Account> m_RoundingAccountReference;
		private AccountingPeriodCollection m_AccountingPeriods;
		private AccountIDSegmentCollection m_AccountIDSegments;
		/// <summary>
		/// Gets the <see cref="AccountingPeriod"/> collection for the GeneralLedgerDefaults entity.
		/// </summary>
		public AccountingPeriodCollection AccountingPeriods
		{
			// Built only on the first read, with one AccountingPeriod per element of Periods, so
			// an empty array gives an empty collection. Later reads return the same collection
			// until the caches are cleared.
			get
			{
				// Check for first time
				if (m_AccountingPeriods == null)
				{
					List<AccountingPeriod> periodList = new List<AccountingPeriod>();
					for (int index = 0; index < MyEntity.Periods.Length; index++)
					{
						// Each item is given the Periods array and its own index, not a copy of
						// the values.
						var periodReturned = new AccountingPeriod(this.MyEntity.Periods, index);
						// The item's position is looked up when the event fires, not when it is
						// wired. A change to property P on the third item posts
						// "AccountingPeriods[2].P" with the item as the value.
						periodReturned.PropertyChanged += (sender, e) => this.PostPropertySet(string.Format("AccountingPeriods[{0}].{1}", this.AccountingPeriods.IndexOf((Sage.Zenvato.Domain.DataTypes.AccountingPeriod)sender), e.PropertyName), sender);
						periodList.Add(periodReturned);
					}

					m_AccountingPeriods = new AccountingPeriodCollection(periodList);
				}

				return m_AccountingPeriods;
			}
		}

		/// <summary>
		/// Gets the <see cref="AccountIDSegment"/> collection for the GeneralLedgerDefaults entity.
		/// </summary>
		public AccountIDSegmentCollection AccountIDSegments
		{
			get
			{
				// Check for first time
				if (m_AccountIDSegments == null)
				{
					List<AccountIDSegment> periodList = new List<AccountIDSegment>();
					// Same lazy pattern as AccountingPeriods, with one AccountIDSegment per
					// element of AccountSegments.
					for (int index = 0; index < MyEntity.AccountSegments.Length; index++)
					{
						var periodReturned = new AccountIDSegment(this.MyEntity.AccountSegments, index);
						// Posts a change on a segment as "AccountIDSegments[i].P", where i is the
						// segment's current position in the cached collection.
						periodReturned.PropertyChanged += (sender, e) => this.PostPropertySet(string.Format("AccountIDSegments[{0}].{1}", this.AccountIDSegments.IndexOf((Sage.Zenvato.Domain.DataTypes.AccountIDSegment)sender), e.PropertyName), sender);
						periodList.Add(periodReturned);
					}

					m_AccountIDSegments = new AccountIDSegmentCollection(periodList);
				}

				return m_AccountIDSegments;
			}
		}

		/// <summary>
		/// Gets a value to identify if the entity contains bad data. This occurs
		/// only when someone else uses the underlying GLPeriods object.
		/// </summary>
		public bool CacheHasExpired
		{
			get
			{
				// True once GLPeriods.Instance is another object than the one this wrapper holds.
				// In that case the cached values here may no longer match the current instance.
				return (MyEntity != Sage.Zenvato.BusinessLogic.GLPeriods.Instance);
			}
		}


		// Construction

		internal GeneralLedgerDefaults(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.GLPeriods zenvatoEntity)
			: base(owningContext, zenvatoEntity) { }

		/// <summary>
		/// Returns the underlying PAW Business Logic entity object for this domain entity instance.
		/// </summary>
		internal Sage.Zenvato.BusinessLogic.GLPeriods MyEntity
		{
			get { return (Sage.Zenvato.BusinessLogic.GLPeriods)this.WrappedEntity; }
		}

		#region Entity Reference Properties
		/// <summary>
		/// Gets or sets the reference to the <see cref="Account"/> being used as the Beginning Balance Equity Account.
		/// </summary>
		public EntityReference<Account> BeginningBalanceEquityAccountReference
		{
			get
			{
				if (m_BeginningBalanceEquityAccountReference == null)
				{
					// Built from the stored integer account number as it is, including 0 when no
					// account is set.
					m_BeginningBalanceEquityAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.BeginingBalanceEquityAccount));
				}
				return m_BeginningBalanceEquityAccountReference;
			}
			set
			{
				// Assigning a value equal to the current reference writes nothing and posts no
				// change.
				if (this.BeginningBalanceEquityAccountReference != value)
				{
					// A null or empty reference stores 0. The cache below then holds null, so the
					// next read rebuilds the reference from 0.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> keyInfo = value.GetKey<KeyInfo<int>>();
						if (null != keyInfo)
						{
							this.MyEntity.BeginingBalanceEquityAccount = keyInfo.Key;
						}
						else
						{
							// A reference without an integer key throws RecordNotFoundException
							// before anything is written, so the field and the cache keep their
							// old values.
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						this.MyEntity.BeginingBalanceEquityAccount = 0;
					}

					// The caller's instance is cached as it is, so later reads return it rather
					// than one rebuilt from the stored number.
					m_BeginningBalanceEquityAccountReference = value;
					this.PostPropertySet("BeginningBalanceEquityAccountReference", value);
				}
			}
		}
		/// <summary>
		/// Gets or sets the reference to the <see cref="Account"/> being used as the Cash Account.
		/// </summary>
		public EntityReference<Account> CashAccountReference
		{
			get
			{
				if (m_CashAccountReference == null)
				{
					// The same lazy build as for the beginning balance equity account, from the
					// CashAccount number.
					m_CashAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.CashAccount));
				}
				return m_CashAccountReference;
			}
			set
			{
				if (CashAccountReference != value)
				{
					// Null or empty stores 0, a reference with an integer key stores that key, and
					// anything else throws RecordNotFoundException without writing.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> keyInfo = value.GetKey<KeyInfo<int>>();
						if (null != keyInfo)
						{
							this.MyEntity.CashAccount = keyInfo.Key;
						}
						else
						{
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						this.MyEntity.CashAccount = 0;
					}

					m_CashAccountReference = value;
					this.PostPropertySet("CashAccountReference", value);
				}
			}
		}
		/// <summary>
		/// Gets or sets the reference to the <see cref="Account"/> being used as the Rounding Account.
		/// </summary>
		public EntityReference<Account> RoundingAccountReference
		{
			get
			{
				if (m_RoundingAccountReference == null)
				{
					// Built from RoundAccountNumber, which is the field the setter below writes.
					m_RoundingAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.RoundAccountNumber));
				}
				return m_RoundingAccountReference;
			}
			set
			{
				if (RoundingAccountReference != value)
				{
					// Follows the same rules as the other two account setters: 0 for null or
					// empty, the integer key otherwise, and RecordNotFoundException when there is
					// no integer key.
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> keyInfo = value.GetKey<KeyInfo<int>>();
						if (null != keyInfo)
						{
							this.MyEntity.RoundAccountNumber = keyInfo.Key;
						}
						else
						{
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						this.MyEntity.RoundAccountNumber = 0;
					}

					m_RoundingAccountReference = value;
					this.PostPropertySet("RoundingAccountReference", value);
				}
			}
		}
		#endregion

		// Internal methods
		/// <summary>
		/// Removes references to underlying BL object
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// The caches are cleared before the base detach, so the next read rebuilds them from
			// whatever entity is wrapped then.
			m_BeginningBalanceEquityAccountReference = null;
			m_CashAccountReference = null;
			m_RoundingAccountReference = null;
			m_AccountingPeriods = null;
			m_AccountIDSegments = null;

			base.DetachFromDataSource();
		}


		
		#region IEntityFactory implementation	
		/// <summary>
		/// Maps the reference properties to the integer fields they are stored in, for example
		/// "CashAccountReference" becomes "CashAccount", and "Key" becomes "Guid". Other names are
		/// mapped by BaseDomainEntity.
		/// </summary>
		internal static string MapGeneralLedgerDefaultsPropertyPath(string propertyPath)
		{
			string mappedPropertyPath = string.Empty;

			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					mappedPropertyPath = "Guid";
					break;
				case "BeginningBalanceEquityAccountReference":
					mappedPropertyPath = "BeginingBalanceEquityAccount";
					break;
				case "CashAccountReference":
					mappedPropertyPath = "CashAccount";
					break;
				case "RoundingAccountReference":
					mappedPropertyPath = "RoundAccountNumber";
					break;

				default:
					mappedPropertyPath = MapBaseDomainEntityPropertyPath(propertyPath);
					break;
			}

			return mappedPropertyPath;
		}

		/// <summary>
		/// For the three account references, the filter value must be an
		/// EntityReference&lt;Account&gt;, and its integer key replaces it. A reference without an
		/// integer key passes through unchanged, and null or any other type throws
		/// ArgumentException. "Key" has no case here and is transformed by BaseDomainEntity.
		/// </summary>
		internal static object TransformGeneralLedgerDefaultsPropertyValue(string propertyPath, object value)
		{
			object transformedValue = value;

			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "BeginningBalanceEquityAccountReference":
					if (value is EntityReference<Account>)
					{
						KeyInfo<int> paw = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
						if (null != paw)
						{
							transformedValue = paw.Key;
						}
					}
					else
					{
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;
				case "CashAccountReference":
					if (value is EntityReference<Account>)
					{
						KeyInfo<int> paw = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
						if (null != paw)
						{
							transformedValue = paw.Key;
						}
					}
					else
					{
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;
				case "RoundingAccountReference":
					if (value is EntityReference<Account>)
					{
						KeyInfo<int> paw = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
						if (null != paw)
						{
							transformedValue = paw.Key;
						}
					}
					else
					{
						throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				default:
					transformedValue = TransformBaseDomainEntityPropertyValue(propertyPath, value);
					break;
			}

			return transformedValue;
		}
		#endregion

		#region IDomainEntity implementation

		#region Member property lists
		/// <summary>
		/// Unlike Address, the two sides differ here: keys are business-logic field names and
		/// values are domain names. For example, GetPropertyFromWrappedProperty turns "Periods"
		/// into "AccountingPeriods", while DoesGeneralLedgerDefaultsPropertyExist checks the domain
		/// names.
		/// </summary>
		static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>() {
			{ "BeginingBalanceEquityAccount", "BeginningBalanceEquityAccountReference" },
			{ "CashAccount", "CashAccountReference" },
			{ "RoundAccountNumber", "RoundingAccountReference" },
			{ "Periods", "AccountingPeriods" },
			{ "AccountSegments", "AccountIDSegments" }
		};
		#endregion

		/// <summary>
		/// A wrapped name not found in the table is resolved by BaseDomainEntity.
		/// </summary>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string property = string.Empty;

			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
			{
				property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}

			return property;
		}
		internal static bool DoesGeneralLedgerDefaultsPropertyExist(string propertyName)
		{
			// Checks only the domain-name side of the table, then falls back to BaseDomainEntity.
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
				BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
		}
		#endregion
	}
}
