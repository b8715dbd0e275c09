/*
 * Wraps a business-logic proposal detail record as a domain entity. The amount is exposed with its
 * sign flipped, the sales tax type is shifted by one, and the job and sales tax agency are exposed
 * as entity references that are built lazily and cached in fields. Setters write through to the
 * wrapped entity only when the value changes, then call PostPropertySet. DetachFromDataSource
 * clears the cached references so they are rebuilt from the wrapped entity on next access. Static
 * helpers translate domain property paths, filter values, filter expressions and sort orders into
 * wrapped-entity terms, handling this class's own properties and passing every other name to the
 * matching OrderDetail helper.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Linq;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// The attributes tie this type to the business-logic class it wraps and to its factory class.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.ProposalDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.ProposalDetailFactory))]
    public class ProposalDetail : OrderDetail, ISupportsJobs, ISalesTaxableLine
    {
        /// <summary>
        /// A null field means the reference has not been built yet. The getter fills it from
        /// JobRecordNumber, the setter stores the assigned reference, and DetachFromDataSource
        /// resets it to null.
        /// </summary>
        private EntityReference<Job> m_job;
        private EntityReference<SalesTaxAgency> m_salesTaxAgency;
        /// <summary>
        /// Caches the parent proposal's key. It stays null until ParentTransactionReference is
        /// first read.
        /// </summary>
        private EntityReference<Proposal> m_parentTransactionReference;

        /// <summary>
        /// Only the base class receives the wrapped entity. No cache fields are set here, so every
        /// reference property is built on first read.
        /// </summary>
        internal ProposalDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.ProposalDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Get the Key info for this ProposalDetail
        /// </summary>
        public new EntityReference<ProposalDetail> Key => (EntityReference<ProposalDetail>)this.KeyAsBaseType;

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from the wrapped entity's own keys, so it matches the record that
            // backs this object.
            return EntityReference.Create<ProposalDetail>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        /// The cast assumes the base holds the business-logic ProposalDetail given to the
        /// constructor.
        /// </summary>
        internal new Sage.Zenvato.BusinessLogic.ProposalDetail MyEntity => (Sage.Zenvato.BusinessLogic.ProposalDetail)this.WrappedEntity;

        public EntityReference<Proposal> ParentTransactionReference
        {
            get
            {
                // Once computed, the value is reused until DetachFromDataSource clears it.
                if (m_parentTransactionReference == null)
                {
                    if (Parent != null)
                    {
                        // The `as` cast yields null if the parent key is not a proposal reference.
                        // The field then stays null, and the next read tries again.
                        m_parentTransactionReference = Parent.Key as EntityReference<Proposal>;
                    }
                    else
                    {
                        // With no parent, the reference is built from TransactionReference.AnyKey
                        // instead of a real key.
                        m_parentTransactionReference = EntityReference.Create<Proposal>(TransactionReference.AnyKey);
                    }
                }
                return m_parentTransactionReference;
            }
        }

        public override decimal Amount
        {
            get
            {
                // The stored amount has the opposite sign. A stored -150 reads as 150, and setting
                // 200 stores -200.
                return -(this.MyEntity.Amount);
            }
            set
            {
                try
                {
                    // Unchanged values are skipped, so no write and no PostPropertySet
                    // notification happen.
                    if (this.Amount != value)
                    {
                        this.MyEntity.Amount = -value;
                        PostPropertySet("Amount", value);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from the wrapped entity is rethrown through ExceptionTranslator
                    // as a domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        public EntityReference<Job> JobReference
        {
            get
            {
                if (this.m_job == null)
                {
                    // The reference is built from whatever record number is stored, including 0
                    // when no job has been set.
                    this.m_job = EntityReference.Create<Job>(new KeyInfo<int>(this.MyEntity.JobRecordNumber));
                }

                return this.m_job;
            }
            set
            {
                // Comparing through the getter builds the cached reference first, so the first
                // assignment is compared against the stored job.
                if (this.JobReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        // GetKey returns null when the reference carries a key that is not an int.
                        // That case is reported as RecordNotFoundException rather than storing a
                        // wrong value.
                        KeyInfo<int> idInfo = value.GetKey<KeyInfo<int>>();
                        if (null != idInfo)
                        {
                            this.MyEntity.JobRecordNumber = idInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        // A null or empty reference clears the job by storing record number 0.
                        this.MyEntity.JobRecordNumber = 0;
                    }

                    // The assigned reference itself is cached. If it is null, the next read
                    // rebuilds the reference from the record number 0 stored above.
                    m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }

        public EntityReference<SalesTaxAgency> SalesTaxAgencyReference
        {
            get
            {
                if (this.m_salesTaxAgency == null)
                {
                    // The agency key is the string tax authority code stored on the wrapped
                    // entity.
                    this.m_salesTaxAgency = EntityReference.Create<SalesTaxAgency>(new KeyInfo<string>(this.MyEntity.TaxAuthorityCode));
                }

                return this.m_salesTaxAgency;
            }
            set
            {
                if (this.SalesTaxAgencyReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        var idInfo = value.GetKey<KeyInfo<string>>();
                        if (null != idInfo)
                        {
                            this.MyEntity.TaxAuthorityCode = idInfo.Key;
                        }
                        else
                        {
                            // A reference without a string key cannot name an agency, so nothing
                            // is written and an exception is thrown.
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        // Clearing the agency stores an empty code, mirroring the job's 0.
                        this.MyEntity.TaxAuthorityCode = string.Empty;
                    }

                    m_salesTaxAgency = value;
                    PostPropertySet("SalesTaxAgencyReference", value);
                }
            }
        }

        protected override void DetachFromDataSource()
        {
            // The cached references are dropped before the base detaches, so later reads rebuild
            // them from whichever wrapped entity is current.
            this.m_job = null;
            this.m_salesTaxAgency = null;
            this.m_parentTransactionReference = null;
            base.DetachFromDataSource();
        }

        internal static string MapProposalDetailPropertyPath(string propertyPath)
        {
            // The switch works on the last property name taken from the path. For example, "Key"
            // maps to the GUID column, and names not listed here are resolved by OrderDetail.
            string result = string.Empty;
            var propertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                case "Key":
                    result = "GUID";
                    break;

                case "Amount":
                    result = "Amount";
                    break;

                case "JobReference":
                    result = "JobRecordNumber";
                    break;

                case "SalesTaxAgencyReference":
                    result = "TaxAuthorityCode";
                    break;

                case "SalesTaxType":
                    result = "SalesTaxType";
                    break;

                default:
                    result = OrderDetail.MapOrderDetailPropertyPath(propertyPath);
                    break;
            }

            return result;
        }

        // Map proposaldetail property value into BLL property value
        internal static object TransformProposalDetailPropertyValue(string propertyPath, object value)
        {
            // newValue starts as the input, so a key that cannot be read below leaves the value
            // unchanged.
            object newValue = value;

            var propertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                // Transforms EntityReferences to its BLL equivalent
                case "Key":
                    if (value is EntityReference<ProposalDetail>)
                    {
                        // Only a Guid key is unwrapped. A reference with another key type passes
                        // through as the reference object.
                        KeyInfo<Guid> guidInfo = ((EntityReference<ProposalDetail>)value).GetKey<KeyInfo<Guid>>();
                        if (null != guidInfo)
                        {
                            newValue = guidInfo.Key;
                        }
                    }

                    break;

                case "JobReference":
                    if (value is EntityReference<Job>)
                    {
                        KeyInfo<int> intInfo = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
                        if (null != intInfo)
                        {
                            newValue = intInfo.Key;
                        }
                    }
                    else
                    {
                        // Filtering on a reference property with a raw value is rejected instead
                        // of being compared as-is.
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }

                    break;

                case "SalesTaxAgencyReference":
                    if (value is EntityReference<SalesTaxAgency>)
                    {
                        KeyInfo<string> intInfo = ((EntityReference<SalesTaxAgency>)value).GetKey<KeyInfo<string>>();
                        if (null != intInfo)
                        {
                            newValue = intInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }

                    break;
                case "SalesTaxType":
                    // The exposed number is one higher than the stored unsigned value.
                    if (value != null)
                    {
                        // A domain value of 3 becomes the stored 2. A value of 0 gives -1, which
                        // makes Convert.ToUInt32 throw an OverflowException.
                        newValue = Convert.ToUInt32(Convert.ToInt32(value) - 1);
                    }

                    break;
                default:
                    newValue = OrderDetail.TransformOrderDetailPropertyValue(propertyPath, value);
                    break;
            }

            return newValue;
        }

        internal static FilterExpression TranslateProposalDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression filter = null;
            var propertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                // Simple trivial case
                case "Key":
                    // The key and the reference columns compare the same in both layers, so their
                    // expressions pass through unchanged.
                    filter = propExpr;
                    break;

                case "Amount":
                    // Because the stored amount is negated, the expression is wrapped in
                    // NegatedProperty so comparisons use the domain sign.
                    filter = FilterExpression.NegatedProperty(propExpr);
                    break;

                case "JobReference":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    filter = propExpr;
                    break;

                default:
                    filter = OrderDetail.TranslateOrderDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return filter;
        }

        internal static SortExpression TranslateProposalDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sorter = null;
            var propertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (propertyName)
            {
                case "Key":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }

                    break;

                // The order is reversed because the column is negated. Stored values -50 and -200
                // sorted descending give domain 50 then 200, which is ascending.
                case "Amount":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }

                    break;

                case "JobReference":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }

                    break;

                default:
                    sorter = OrderDetail.TranslateOrderDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sorter;
        }

        /// <summary>
        /// Keys are wrapped-entity property names and values are domain property names. The table
        /// is used for lookups in both directions.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"Amount", "Amount"},
            {"JobRecordNumber", "JobReference"},
            {"TaxAuthorityCode", "SalesTaxAgencyReference"},
            {"SalesTaxType", "SalesTaxType"},
        };

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty;
            // Names missing from this table are resolved by the base class.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return propertyName;
        }

        internal static bool DoesProposalDetailPropertyExist(string propertyName)
        {
            // ContainsValue is used because the values hold domain names. It scans the table, then
            // falls back to the OrderDetail list.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesOrderDetailPropertyExist(propertyName));
        }

        #region ISalesTaxableLine Members

        decimal ISalesTaxableLine.AmountForTax
        {
            // Tax is computed from the domain-signed amount, not the negated stored value.
            get { return this.Amount; }
        }
        #endregion

        // Indirect property - accesses slice of wrapped entity
        /// <summary>
        /// Raw <c>enum</c> number value - do not use unless you know what you are doing!
        /// </summary>
        public Int32 SalesTaxType
        {
            // A stored 0 reads as 1.
            get { return Convert.ToInt32(this.MyEntity.SalesTaxType + 1); }
            set
            {
                try
                {
                    if (this.SalesTaxType != value)
                    {
                        // Setting 1 stores 0. Setting 0 or a negative value overflows
                        // Convert.ToUInt32, and that exception is translated below.
                        this.MyEntity.SalesTaxType = Convert.ToUInt32(value - 1);
                        PostPropertySet("SalesTaxType", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
    }
}
