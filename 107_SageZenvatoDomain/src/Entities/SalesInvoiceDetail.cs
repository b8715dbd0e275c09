using System;
using System.Collections.Generic;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// The class represents the SalesInvoiceDetail domain entity.
	/// </summary>
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.SalesInvoiceDetail))]
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Domain.Factories.SalesInvoiceDetailFactory))]
	public class SalesInvoiceDetail : AccountingInvoiceDetail, ISalesTaxableLine
	{
        EntityReference<ProposalDetail> m_proposalDetailReference;
        EntityReference<Transaction> m_relatedTransaction;
        EntityReference<SalesOrderDetail> m_salesOrderDetailReference;
        EntityReference<SalesTaxAgency> m_salesTaxAgency;

		internal SalesInvoiceDetail(CompanyContext owningContext, BusinessLogic.SalesInvoiceDetail zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}

		public new EntityReference<SalesInvoiceDetail> Key
		{
			get
			{
				return (EntityReference<SalesInvoiceDetail>)KeyAsBaseType;
			}
		}

		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			return EntityReference.Create<SalesInvoiceDetail>(WrappedEntity.GetKeys());
		}

		internal new BusinessLogic.SalesInvoiceDetail MyEntity
		{
			get
			{
				return (BusinessLogic.SalesInvoiceDetail)WrappedEntity;
			}
		}

        private EntityReference<SalesInvoice> m_parentTransactionReference;

        /// <summary>
        /// Returns a reference to the SalesInvoice parent for this SalesInvoiceDetail.
        /// </summary>
        public EntityReference<SalesInvoice> ParentTransactionReference
        {
            get
            {
                // Resolved once and cached; cleared only by DetachFromDataSource.
                if (m_parentTransactionReference == null)
                {
                    if (Parent != null)
                    {
                        // The "as" cast yields null if the parent's key is not a SalesInvoice
                        // reference, and the next get then tries again.
                        m_parentTransactionReference = Parent.Key as EntityReference<SalesInvoice>;
                    }
                    else
                    {
                        // With no parent loaded, the key is taken from the transaction reference
                        // instead of the parent object.
                        m_parentTransactionReference = EntityReference.Create<SalesInvoice>(TransactionReference.AnyKey);
                    }
                }

                return m_parentTransactionReference;
            }
        }

		///<summary>
		/// The amount of the SalesInvoiceDetail.
		/// </summary>
        /// <remarks>
        /// The amount is negated when returned by the property, both set and get methods. This is done
        /// because the BLL for SalesInvoiceDetail negates amounts whenever returned as a "side effect"
        /// of the conversion to interop quantity types.  That means that in all cases, clients using the
        /// BLL object through the Managed Interop layer will get the negated value of the amount.  Since
        /// the user interface code uses managed interop and the BLL, what the user interface shows clients
        /// is the negated value, so the user interface has been inconsistent with the SalesInvoice's
        /// SalesInvoiceDetail.Amount property, which means that displayed cost is not consistent with the
        /// value computed from cost*quantity.
        /// In the process of adding PropertyGroup mapping for the Domain SalesInvoiceDetail, make the amount
        /// property negated to compensate for the negation of the side effect... so that clients will get
        /// the correctly signed values in all cases.
        /// NOTE: users still need to account for the fact that the amount is negated by the BLL for returns.
        /// </remarks>
		public override decimal Amount
		{
			get
			{
				// Returns the sign-flipped wrapped amount, so a stored -150.00 reads as 150.00;
				// filters and sorts on Amount negate to match.
				return -MyEntity.Amount;
			}
			set
			{
				try
				{
                    // Compares against the negated getter, not the stored field, so writing back
                    // the value just read changes nothing and raises no notification.
                    if (Amount != value)
                    {
    					// Stores the negation: setting 150.00 writes -150.00 to the wrapped
    					// entity, which is what the getter flips back.
    					MyEntity.Amount = -value;
    					// Posts the caller's sign, not the stored one, so listeners see the same
    					// value the getter returns.
    					PostPropertySet("Amount", value);
                    }
				}
				catch (Exception error)
				{
					// Any business-layer failure leaves as a domain exception; the wrapped amount
					// may already be written if the failure came after the assignment.
					throw ExceptionTranslator.TranslateDomainException(this, error);
				}
			}
		}

		/// <summary>
		/// The Transaction to which the Quote is linked.
		/// </summary>
		public EntityReference<Transaction> RelatedTransactionReference
		{
			get
			{
                // Built once from the stored link and cached; a link of 0 still yields a
                // reference, not null.
                if (m_relatedTransaction == null)
                {
                    m_relatedTransaction = EntityReference.Create<Transaction>(new KeyInfo<int>(MyEntity.LinkToAnotherTrx));
                }
                return m_relatedTransaction;
			}
			set
			{
                // Compares references, not keys, so a new reference to the same transaction is
                // still written and posted.
                if (RelatedTransactionReference != value)
                {
                    // A null or empty reference clears the link to 0 rather than throwing.
                    if (value != null && (!value.IsEmpty))
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            MyEntity.LinkToAnotherTrx = key.Key;
                        }
                        else
                        {
                            // A reference that does not carry an int key is rejected before
                            // anything is written.
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        MyEntity.LinkToAnotherTrx = 0;
                    }
					// The cache holds the caller's reference, which may be null after clearing;
					// the next get then rebuilds it from the stored 0.
					m_relatedTransaction = value;
					PostPropertySet("RelatedTransactionReference", value);
                }
			}
		}

        /// <summary>
        /// Gets/sets the percentage of the Income account transaction that is deemed as retainage.
        /// </summary>
        /// <remarks>
        /// This does not apply/affect non-A/R transactions.
        /// </remarks>
        public Decimal RetainagePercent
        {
            get
            {
                return MyEntity.RetainagePercent;
            }
            set
            {
                try
                {
                    // Unchanged values skip both the write and the notification.
                    if (RetainagePercent != value)
                    {
                        MyEntity.RetainagePercent = value;
                        PostPropertySet("RetainagePercent", value);
                    }
                }
                catch (Exception error)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, error);
                }
            }
        }

		/// <summary>
		/// The SalesTaxAgency of the SalesInvoiceDetail.
		/// </summary>
		public EntityReference<SalesTaxAgency> SalesTaxAgencyReference
		{
			get
			{
				// Built once from the stored tax authority code and cached, even when that code is
				// empty.
				if (m_salesTaxAgency == null)
				{
					m_salesTaxAgency = EntityReference.Create<SalesTaxAgency>(new KeyInfo<string>(MyEntity.TaxAuthorityCode));
				}
				return m_salesTaxAgency;
			}
			set
			{
				// Compares references, not keys; a fresh reference to the same agency is written
				// again.
				if (SalesTaxAgencyReference != value)
				{
					if (value != null && (!value.IsEmpty))
					{
						KeyInfo<string> key = value.GetKey<KeyInfo<string>>();

						if (null != key)
						{
							MyEntity.TaxAuthorityCode = key.Key;
						}
						else
						{
							// Only string-keyed references are accepted; anything else fails
							// before the stored code changes.
							throw new RecordNotFoundException(value.ToString(), string.Empty);
						}
					}
					else
					{
						// Clearing stores an empty code rather than null.
						MyEntity.TaxAuthorityCode = string.Empty;
					}
					// Caches the caller's reference, which may be null; the next get rebuilds it
					// from the stored code.
					m_salesTaxAgency = value;
					PostPropertySet("SalesTaxAgencyReference", value);
				}
			}
		}

        /// <summary>
        /// Detach the domain entity from its data source.
        /// </summary>
        /// <remarks>
        /// Called when the domain entity is determined to be an orphan.  Note, it is
        /// very likely that the domain entity has already been completely removed
        /// from its data source.  This method gives it a chance to react by cleaning
        /// itself up and/or nullifying any pointers to the data source object.
        /// </remarks>
        protected override void DetachFromDataSource()
        {
            // Drops every cached reference so none points at a record that may already be gone;
            // each getter rebuilds from the wrapped entity if used again.
            m_proposalDetailReference = null;

            m_relatedTransaction = null;

            m_salesOrderDetailReference = null;

            m_salesTaxAgency = null;

            m_parentTransactionReference = null;

            // Own caches are cleared before the base detaches, while the wrapped entity may still
            // be reachable.
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Returns the string representing the mapped name of the propertyPath argument on this domain entity type.
        /// </summary>
        /// <remarks>
        /// This method is used in tandem by the <see cref="BaseDomainEntity.GetPropertyPath"/> method to produce
        /// mapped property paths for input into the <see cref="Sage.Zenvato.Domain.Factories.BaseEntityFactory{T}.GetBySaveStatus"/> method to ensure
        /// any instances found correlates to existing entities of this domain entity type, e.g.,
        /// NOT a different domain entity type like its peer <see cref="SalesInvoice"/>.
        /// For example, <see cref="Factories.GLAccountFactory.GetByAccountType"/> calls GetBySaveStatus
        /// with the "AccountType" property path. This method maps from the "AccountType" domain
        /// entity property path to the "Type" wrapped entity property path for/on the GLAccount
        /// domain entity type.
        /// </remarks>
        /// <param name="propertyPath">The propertyPath on this domain entity (concrete)type.</param>
        internal static string MapSalesInvoiceDetailPropertyPath(string propertyPath)
        {
            // Stays empty only if the ancestor mapping also returns empty for an unknown name.
            string mappedPropertyPath = string.Empty;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // The key filters and sorts on the wrapped GUID field, which matches the Guid
                    // key unwrapped in the value transform.
                    mappedPropertyPath = "GUID";
                    break;
                case "Amount":
                    mappedPropertyPath = "Amount";
                    break;
                case "RelatedTransactionReference":
                    // Domain names differ from stored names here; these pairs must stay in step
                    // with the wrapped-to-domain dictionary below.
                    mappedPropertyPath = "LinkToAnotherTrx";
                    break;
                case "RetainagePercent":
                    mappedPropertyPath = "RetainagePercent";
                    break;
                case "SalesTaxAgencyReference":
                    mappedPropertyPath = "TaxAuthorityCode";
                    break;
                case "SalesTaxType":
                    mappedPropertyPath = "SalesTaxType";
                    break;
                default:
                    // The property is found on an ancestor. Let it try to map it…
                    mappedPropertyPath = AccountingInvoiceDetail.MapAccountingInvoiceDetailPropertyPath(propertyPath);
                    break;
            }
            return mappedPropertyPath;
        }

        /// <summary>
        /// Transforms the property value of this concrete domain entity type that corresponds to the passed in propertyPath into an appropriate type.
        /// </summary>
        /// <param name="propertyPath">The property of interest for whom to transform the value.</param>
        /// <param name="value">The value about which to transform.</param>
        /// <returns>The transformed value.</returns>
        internal static object TransformSalesInvoiceDetailPropertyValue(string propertyPath, object value)
        {
            // Values for properties with no case here pass to the ancestor transform unchanged.
            object transformedValue = value;

            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Reference properties only accept their own typed reference; a raw key or a
                    // reference of another type throws, so filters cannot silently compare
                    // mismatched types.
                    if (value is EntityReference<SalesInvoiceDetail>)
                    {
                        KeyInfo<Guid> keyInfo = (value as EntityReference<SalesInvoiceDetail>).GetKey<KeyInfo<Guid>>();
                        // A reference whose key is not of the expected shape passes through
                        // untransformed rather than throwing.
                        if (null != keyInfo)
                        {
                            transformedValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "ProposalDetailReference":
                    if (value is EntityReference<ProposalDetail>)
                    {
                        // Proposal and sales order detail keys are three-part keys.
                        KeyInfo<int, uint, uint> keyInfo = (value as EntityReference<ProposalDetail>).GetKey<KeyInfo<int, uint, uint>>();
                        if (null != keyInfo)
                        {
                            transformedValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "RelatedTransactionReference":
                    if (value is EntityReference<Transaction>)
                    {
                        KeyInfo<int> keyInfo = (value as EntityReference<Transaction>).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            transformedValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesOrderDetailReference":
                    if (value is EntityReference<SalesOrderDetail>)
                    {
                        KeyInfo<int, uint, uint> keyInfo = (value as EntityReference<SalesOrderDetail>).GetKey<KeyInfo<int, uint, uint>>();
                        if (null != keyInfo)
                        {
                            transformedValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesTaxAgencyReference":
                    if (value is EntityReference<SalesTaxAgency>)
                    {
                        KeyInfo<string> keyInfo = (value as EntityReference<SalesTaxAgency>).GetKey<KeyInfo<string>>();
                        if (null != keyInfo)
                        {
                            transformedValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesTaxType":
                    // Domain values are one-based; the stored field is zero-based.
                    if (value != null)
                    {
                        transformedValue = Convert.ToUInt32(Convert.ToInt32(value) - 1);
                    }
                    break;
                default:
                    transformedValue = AccountingInvoiceDetail.TransformAccountingInvoiceDetailPropertyValue(propertyPath, value);
                    break;
            }
            return transformedValue;
        }

        /// <summary>
        /// Translates the expression (for this concrete domain entity type) into a BLL object FilterExpression instance representing that expression.
        /// </summary>
        /// <remarks>
        /// For example, <see cref="Factories.SalesInvoiceDetailFactory.GetByAmount"/> uses this method to translate an expression about the
        /// SalesInvoiceDetail.Amount property of this domain entity type into a BLL object filter expression.
        /// </remarks>
        /// <param name="propExpr">The full FilterExpression.PropertyFilterExpression instance.</param>
        /// <param name="propertyPath">The typed property path representing the target property.</param>
        /// <returns></returns>
        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression TranslateSalesInvoiceDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression bllFilterExpr = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    bllFilterExpr = propExpr;
                    break;
                case "Amount":
                    // Stored amounts carry the opposite sign, so the filter must compare against
                    // the negated stored field to match what callers see.
                    bllFilterExpr = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression.NegatedProperty(propExpr);
                    break;
                case "RelatedTransactionReference":
                case "RetainagePercent":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    bllFilterExpr = propExpr;
                    break;
                default:
                    // The property is found on an ancestor. Let it try to map it…
                    bllFilterExpr = AccountingInvoiceDetail.TranslateAccountingInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return bllFilterExpr;
        }

        /// <summary>
        /// Translates the passed in domain property path into a the correct SortExpression given ascending/descending.
        /// </summary>
        /// <remarks>
        /// For example, <see cref="Factories.SalesInvoiceDetailFactory.GetBySalesTaxAgency"/> uses this method to translate a SalesInvoiceDetail.SalesTaxAgencyReference sorting expression into a BLL object
        /// sort expression that has a bll mapped property path.
        /// </remarks>
        /// <param name="domainPropertyPath">The domain property path on which we are sorting.</param>
        /// <param name="bllPropertyPath">The mapped BLL object property path.</param>
        /// <param name="isAscending">True if ascending, false if descending.</param>
        /// <returns>The sort expression.</returns>
        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression TranslateSalesInvoiceDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression bllSortExpr = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    bllSortExpr = isAscending ? Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath) :
                        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "Amount":
                    // Reversed on purpose: negated stored amounts sort backwards, so ascending
                    // domain order is descending stored order.
                    bllSortExpr = isAscending ? Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath) :
                        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath);
                    break;
                case "RelatedTransactionReference":
                case "RetainagePercent":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    bllSortExpr = isAscending ? Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath) :
                        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    // The property is found on an ancestor. Let it try to map it…
                    bllSortExpr = AccountingInvoiceDetail.TranslateAccountingInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return bllSortExpr;
        }

        /// <summary>
        /// Keys are stored (wrapped) names, values are domain names. NOMAPPING_ entries keep the
        /// domain name listed for DoesSalesInvoiceDetailPropertyExist without matching any real
        /// stored field.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList =
                new Dictionary<string, string>()
                {
                        {"Amount", "Amount"},
                        {"NOMAPPING_ProposalDetailReference", "ProposalDetailReference"},
                        {"LinkToAnotherTrx", "RelatedTransactionReference"},
                        {"RetainagePercent", "RetainagePercent"},
                        {"NOMAPPING_SalesOrderDetailReference", "SalesOrderDetailReference"},
                        {"TaxAuthorityCode", "SalesTaxAgencyReference"},
                        {"SalesTaxType", "SalesTaxType"}
                };

        /// <summary>
		/// Returns the domain property name that corresponds to the wrapped entity property name argument.
		/// </summary>
		/// <remarks>
		/// Used to translate thrown Zenvato exceptions into the domain API.
		/// </remarks>
		/// <param name="wrappedPropertyName">The name of the BaseEntity property</param>
		/// <returns>The domain entity property that corresponds to the base entity property</returns>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
			string domainPropertyName = string.Empty;
            // Falls back to the base mapping for any stored name not listed here.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
            {
                domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
			return domainPropertyName;
        }

        /// <summary>
        /// Returns whether the propertyName passed in is a valid property on this entity.
        /// </summary>
        /// <param name="propertyName">The property to check.</param>
        /// <returns>True, if the property exists on this entity.</returns>
        internal static bool DoesSalesInvoiceDetailPropertyExist(string propertyName)
        {
            // Checks domain names, the dictionary values, before asking the ancestor.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                AccountingInvoiceDetail.DoesAccountingInvoiceDetailPropertyExist(propertyName);
        }

        decimal ISalesTaxableLine.AmountForTax
        {
            // The tax line sees the domain-signed amount, not the stored one.
            get { return this.Amount; }
        }

        int ISalesTaxableLine.SalesTaxType
        {
            get { return this.SalesTaxType; }
        }

        #region PtAccounting Internals from old PtAccountingLineItem.
        public EntityReference<SalesOrderDetail> SalesOrderDetailReference
        {
            get
            {
                //Prepare the _DSalesOrderDetailReference
                if (m_salesOrderDetailReference == null && MyEntity.AnotherTrxJournalExType == JournalExType.SalesOrderEx)
                {
                    m_salesOrderDetailReference = EntityReference.Create<SalesOrderDetail>(MyEntity.AnotherTrxDetailKey);
                }
                return m_salesOrderDetailReference;
            }
        }

        public EntityReference<ProposalDetail> ProposalDetailReference
        {
            get
            {
                //Prepare the _DProposalDetailReference
                if (m_proposalDetailReference == null && MyEntity.AnotherTrxJournalExType == JournalExType.ProposalEx)
                {
                    m_proposalDetailReference = EntityReference.Create<ProposalDetail>(MyEntity.AnotherTrxDetailKey);
                }
                return m_proposalDetailReference;
            }
        }

        /// <summary>
        /// Gets or sets the sales tax type applicable to the child instance of this parent object.
        /// </summary>
        public int SalesTaxType
        {
            get
            {
                // Stored values are zero-based and the domain ones one-based: stored 0 reads as 1.
                return Convert.ToInt32(MyEntity.SalesTaxType + 1);
            }
            set
            {
                if (this.SalesTaxType != value)
                {
                    // Domain 1 stores as 0; a value below 1 makes the unsigned conversion throw an
                    // OverflowException, and no notification is posted.
                    MyEntity.SalesTaxType = Convert.ToUInt32((value - 1));
                    PostPropertySet("SalesTaxType", value);
                }
            }
        }
        #endregion
	}
}
