using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Zenvato.BusinessLogic.Collections;
using BLLEntity = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// Business Domain representation of the Zenvato Business Logic entity
	/// <see cref="BLLEntity.VendorCreditMemoDetail">VendorCreditMemoDetail</see>
	/// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLLEntity.VendorCreditMemoDetail))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorCreditMemoDetailFactory))]
	public class VendorCreditMemoDetail : AccountingInvoiceDetail
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="VendorCreditMemoDetail"/> class
		/// </summary>
		/// <param name="owningContext">The owning context</param>
		/// <param name="zenvatoEntity">The entity.</param>
		internal VendorCreditMemoDetail(CompanyContext owningContext, BLLEntity.VendorCreditMemoDetail zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}

		#endregion

		#region Domain Framework Implementations

		/// <summary>
		/// Returns a <see cref="EntityReference{VendorCreditMemoDetail}">EntityReference</see> to this instance
		/// </summary>
		/// <value></value>
		public new EntityReference<VendorCreditMemoDetail> Key
		{
			// The base key comes from GenerateKeyFromWrappedEntity below, so this cast holds for
			// every instance of this class.
			get { return (EntityReference<VendorCreditMemoDetail>)this.KeyAsBaseType; }
		}

		/// <summary>
		/// Generates a key from the wrapped entity.
		/// </summary>
		/// <returns><see cref="EntityReference{VendorCreditMemoDetail}">EntityReference</see>
		/// associated with this entity instance</returns>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			return EntityReference.Create<VendorCreditMemoDetail>(this.WrappedEntity.GetKeys());
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets a reference to the underlying Business Layer entity
		/// </summary>
		/// <value>The entity instance as <see cref="BLLEntity.VendorCreditMemoDetail">VendorCreditMemoDetail</see></value>
		internal BLLEntity.VendorCreditMemoDetail MyEntity
		{
			get { return (BLLEntity.VendorCreditMemoDetail)this.WrappedEntity; }
		}

		/// <summary>
		/// Gets a <see cref="EntityReference{VendorCreditMemo}"/>  to this instance's parent.
		/// </summary>
		/// <value>A <see cref="EntityReference{VendorCreditMemo}"/>  to this instance's parent.</value>
		public EntityReference<VendorCreditMemo> ParentTransactionReference
		{
			get
			{
				if (m_parentTransactionReference == null)
				{
					if (this.Parent != null)
					{
						// The as cast yields null if the parent's key is of another type. The
						// cache then stays null and the key is looked up again on the next call.
						m_parentTransactionReference = this.Parent.Key as EntityReference<VendorCreditMemo>;
					}
					else
					{
						// Without a parent object, the reference is built from whatever key
						// TransactionReference holds.
						m_parentTransactionReference = EntityReference.Create<VendorCreditMemo>(this.TransactionReference.AnyKey);
					}
				}
				return m_parentTransactionReference;
			}
		}

		/// <summary>
		/// Gets or sets the amount for this detail line.
		/// </summary>
		/// <value>A decimal representing the amount.</value>
		/// <exception cref="DomainException">Raised if an error occurs while setting a value in the underlying Business Layer.</exception>
		public override decimal Amount
		{
			// Amounts are stored negated. A stored -50 reads as 50, and setting 50 stores -50.
			get { return -MyEntity.Amount; }

			set
			{
				try
				{
					// The comparison uses domain-signed values, so setting the current amount
					// writes nothing and raises no notification.
					if (this.Amount != value)
					{
						MyEntity.Amount = -value;
						this.PostPropertySet("Amount", value);
					}
				}
				catch (Exception e)
				{
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		/// <summary>
		/// For Vendor Credit Memos, indicates the <see cref="PurchaseInvoice"/> to which this line is applying credit.
		/// </summary>
		/// <value>A <see cref="EntityReference{Account}"/> to the <see cref="PurchaseInvoice"/>.</value>
		/// <exception cref="DomainException">Raised if an error occurs while setting a value in the underlying Business Layer.</exception>
		public EntityReference<PurchaseInvoice> PurchaseInvoiceReference
		{
			get
			{
				if (this.m_purchaseInvoiceReference == null)
				{
					// A link value of 0 means no purchase invoice. The getter still returns a
					// reference built from key 0.
					this.m_purchaseInvoiceReference = EntityReference.Create<PurchaseInvoice>(new KeyInfo<Int32>(MyEntity.LinkToAnotherTrx));
				}

				return this.m_purchaseInvoiceReference;
			}

			set
			{
				if (this.PurchaseInvoiceReference != value)
				{
					// A null or empty reference removes the link by storing 0, the same value that
					// ApplyToPurchasesLines treats as unlinked.
					if (value != null && (value.IsEmpty == false))
					{
						KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

						if (null != key)
						{
							this.MyEntity.LinkToAnotherTrx = key.Key;
						}
						else
						{
							// A reference whose key is not a single Int32 is rejected before
							// anything is stored, so the link and the cache stay unchanged.
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						this.MyEntity.LinkToAnotherTrx = 0;
					}

					this.m_purchaseInvoiceReference = value;

					this.PostPropertySet("PurchaseInvoiceReference", value);
				}
			}
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Performs actions when this Zenvato entity wrapper is detached from its (BLL) data source.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// Cached references point at current BLL data, so they are cleared before detaching
			// and rebuilt lazily on the next access.
			this.m_purchaseInvoiceDetailReference = null;
			this.m_purchaseInvoiceReference = null;
			this.m_parentTransactionReference = null;

			base.DetachFromDataSource();
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Maps the vendor credit memo detail property path.
		/// </summary>
		/// <param name="propertyPath">The property path.</param>
		/// <returns></returns>
		internal static string MapVendorCreditMemoDetailPropertyPath(string propertyPath)
		{
			string bllPropertyName = string.Empty;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				case "Key":
					// Detail keys filter on the line GUID, which matches the Guid key that
					// TransformVendorCreditMemoDetailPropertyValue extracts.
					bllPropertyName = "GUID";
					break;

				case "Amount":
					bllPropertyName = "Amount";
					break;

				case "PurchaseInvoiceReference":
					// PurchaseInvoiceReference is stored as LinkToAnotherTrx, the same field its
					// getter and setter use.
					bllPropertyName = "LinkToAnotherTrx";
					break;

				default:
					bllPropertyName = MapAccountingInvoiceDetailPropertyPath(propertyPath);
					break;
			}

			return bllPropertyName;
		}

		/// <summary>
		/// Transforms the vendor credit memo detail property value.
		/// </summary>
		/// <param name="propertyPath">The property path.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentException"></exception>
		internal static object TransformVendorCreditMemoDetailPropertyValue(string propertyPath, object value)
		{
			object bllValue = value;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				case "Key":
					if (value is EntityReference<VendorCreditMemoDetail>)
					{
						KeyInfo<Guid> keyInfo = ((EntityReference<VendorCreditMemoDetail>)value).GetKey<KeyInfo<Guid>>();

						if (null != keyInfo)
						{
							bllValue = keyInfo.Key;
						}
					}
					else
					{
						throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				case "PurchaseInvoiceDetailReference":
					if (value is EntityReference<PurchaseInvoiceDetail>)
					{
						// A purchase invoice detail key has three parts, an Int32 and two UInt32
						// values, matching the stored AnotherTrxDetailKey.
						KeyInfo<Int32, UInt32, UInt32> keyInfo = ((EntityReference<PurchaseInvoiceDetail>)value).GetKey<KeyInfo<Int32, UInt32, UInt32>>();

						if (null != keyInfo)
						{
							// If the reference lacks the expected key type, the reference itself
							// is passed through unchanged.
							bllValue = keyInfo.Key;
						}
					}
					else
					{
						throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				case "PurchaseInvoiceReference":
					if (value is EntityReference<PurchaseInvoice>)
					{
						KeyInfo<Int32> keyInfo = ((EntityReference<PurchaseInvoice>)value).GetKey<KeyInfo<Int32>>();

						if (null != keyInfo)
						{
							bllValue = keyInfo.Key;
						}
					}
					else
					{
						throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				default:
					bllValue = TransformAccountingInvoiceDetailPropertyValue(propertyPath, value);
					break;
			}
			return bllValue;
		}

		/// <summary>
		/// Translates the vendor credit memo detail property filter expression.
		/// </summary>
		/// <param name="propExpr">The property expr.</param>
		/// <param name="propertyPath">The property path.</param>
		/// <returns></returns>
		internal static FilterExpression TranslateVendorCreditMemoDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			FilterExpression bllExpression = null;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				case "Key":
				case "PurchaseInvoiceReference":
					// These fields keep their domain sign in storage, so the expression is used as
					// is.
					bllExpression = propExpr;
					break;

				case "Amount":
				case "Quantity":
					// Amount and Quantity are stored negated, so the comparison is applied to the
					// negated stored value. For example, Amount > 10 must match a stored -15.
					bllExpression = FilterExpression.NegatedProperty(propExpr);
					break;
				default:
					bllExpression = TranslateAccountingInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
					break;
			}
			return bllExpression;
		}

		/// <summary>
		/// Translates the vendor credit memo detail sorter.
		/// </summary>
		/// <param name="domainPropertyPath">The domain property path.</param>
		/// <param name="bllPropertyPath">The BLL property path.</param>
		/// <param name="isAscending">if set to <c>true</c> [is ascending].</param>
		/// <returns></returns>
		internal static SortExpression TranslateVendorCreditMemoDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression bllExpression = null;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);
			switch (propertyName)
			{
				case "Key":
				case "PurchaseInvoiceReference":
					if (isAscending)
					{
						bllExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						bllExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;

				case "Amount":
				case "Quantity":
					if (isAscending)
					{
						// With negated storage, ascending domain order is descending stored order.
						// Domain amounts 10 and 15 are stored as -10 and -15; stored descending
						// (-10, -15) gives domain order 10, 15.
						bllExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					else
					{
						bllExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					break;

				default:
					bllExpression = TranslateAccountingInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}
			return bllExpression;
		}

		/// <summary>
		/// Returns the domain property that corresponds to the specified property in the wrapped entity.
		/// </summary>
		/// <param name="wrappedPropertyName"></param>
		/// <returns></returns>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string domainPropertyName = String.Empty;
			// Names mapped here win over the base mapping; any other name falls through to the
			// accounting invoice detail mapping.
			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
			{
				domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}
			return domainPropertyName;
		}

		/// <summary>
		/// Determines if a vendor credit memo detail instance property with the specified propertyName exists
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>true if the property exists on this instance; otherwise; false</returns>
		internal static bool DoesVendorCreditMemoDetailPropertyExist(String propertyName)
		{
			// The dictionary values are the domain names, so this searches values, not keys.
			return VendorCreditMemoDetail.s_propertyToWrappedPropertyList.ContainsValue(propertyName) || AccountingInvoiceDetail.DoesAccountingInvoiceDetailPropertyExist(propertyName);
		}
		#endregion

		#region Private Members

		private EntityReference<PurchaseInvoiceDetail> m_purchaseInvoiceDetailReference;
		private EntityReference<PurchaseInvoice> m_purchaseInvoiceReference;
		private EntityReference<VendorCreditMemo> m_parentTransactionReference;

		#endregion

		#region Overrides

		/// <summary>
		/// Gets the quantity for this Vendor Credit Memo detail line item (reversing the storage negativity for display)
		/// </summary>
		public new decimal Quantity
		{
			get
			{
				// This hides the base Quantity and flips the stored sign. A stored -3 reads as 3.
				return -this.MyEntity.Quantity;
			}
		}
		#endregion

		#region Private members
		/// <summary>
		/// Keys are wrapped names and values are domain names. The filter, sort and transform
		/// methods rely on these same names.
		/// </summary>
		private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
		{
			{ "Amount", "Amount"},
			{ "AnotherTrxDetailKey", "PurchaseInvoiceDetailReference"},
			{ "LinkToAnotherTrx", "PurchaseInvoiceReference"}
		};

		#endregion

		#region Public Properties

		/// <summary>
		///Gets a <see cref="EntityReference{PurchaseInvoiceDetail}"/> to the PurchaseInvoiceDetail associated with thiis credit memo detail
		///</summary>
		///<returns><see cref="EntityReference{PurchaseInvoiceDetail}"/>.</returns>
		public EntityReference<PurchaseInvoiceDetail> PurchaseInvoiceDetailReference
		{
			get
			{
				// A reference is built only when the linked transaction is a vendor payment or
				// invoice. For any other type the getter returns null, unless a reference was
				// already cached.
				if (this.MyEntity.AnotherTrxJournalExType == JournalExType.PurchaseEx && this.m_purchaseInvoiceDetailReference == null)
				{
					this.m_purchaseInvoiceDetailReference = EntityReference.Create<PurchaseInvoiceDetail>(this.MyEntity.AnotherTrxDetailKey);
				}

				return this.m_purchaseInvoiceDetailReference;
			}
		}
		#endregion
	}
}
