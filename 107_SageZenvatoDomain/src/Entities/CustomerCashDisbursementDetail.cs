/*
 * Wraps a business-logic cash disbursement detail as a detail line of a CustomerCashDisbursement.
 * It adds a Key and a parent reference typed for that customer type. The static query helpers
 * handle only "Key" themselves and hand every other property name to the CashDisbursementDetail
 * versions. Its own property table is empty, so name lookups always resolve through the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.DataTypes;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents a Cash Disbursement Detail
    /// </summary>
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CashDisbursementDetail))]
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.CustomerCashDisbursementDetailFactory))]
    public class CustomerCashDisbursementDetail : CashDisbursementDetail
    {
        /// <summary>
        /// Holds the parent reference once it has been worked out. This class never clears it, so
        /// later reads return the first value found.
        /// </summary>
        EntityReference<CustomerCashDisbursement> m_parentTransactionReference;

        #region Construction
        internal CustomerCashDisbursementDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.CashDisbursementDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        { }

        /// <summary>
        /// Gets the GUID based key for this CustomerCashDisbursementDetail entity.
        /// </summary>
        public new EntityReference<CustomerCashDisbursementDetail> Key
        {
            // The cast relies on the base key being an
            // EntityReference<CustomerCashDisbursementDetail>, the type
            // GenerateKeyFromWrappedEntity below creates; any other type throws
            // InvalidCastException.
            get { return (EntityReference<CustomerCashDisbursementDetail>)this.KeyAsBaseType; }
        }
        #endregion

        #region IBaseGuidDomainEntity members
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from all the keys the wrapped entity reports, typed for this
            // customer detail class.
            return EntityReference.Create<CustomerCashDisbursementDetail>(this.WrappedEntity.GetKeys());
        }
        #endregion

        #region Parent property
        /// <summary>
        /// Returns the underlying PAW Business Logic entity object for this domain entity instance.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.CashDisbursementDetail MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.CashDisbursementDetail)this.WrappedEntity; }
        }

        /// <summary>
        /// Gets the reference to the <see cref="CustomerCashDisbursement"/> that this Cash Disbursement Detail belongs to.
        /// </summary>
        public new EntityReference<CustomerCashDisbursement> ParentTransactionReference
        {
            // Worked out lazily. When the parent is loaded its Key is used, and otherwise a
            // reference is built from any key of the base TransactionReference. If the parent's
            // key is not an EntityReference<CustomerCashDisbursement>, the as-cast gives null. The
            // field then stays null, so the next read computes it again.
            get
            {
                if (m_parentTransactionReference == null)
                {
                    if (this.Parent != null)
                    {
                        m_parentTransactionReference = this.Parent.Key as EntityReference<CustomerCashDisbursement>;
                    }
                    else
                    {
                        m_parentTransactionReference = EntityReference.Create<CustomerCashDisbursement>(base.TransactionReference.AnyKey);
                    }
                }

                return m_parentTransactionReference;
            }
        }

        #endregion

        #region IEntityFactory implementation	
        internal static string MapCustomerCashDisbursementDetailPropertyPath(string propertyPath)
        {
            string mappedPropertyPath = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // The key maps to the business-logic field "GUID"; all other names are mapped
                    // by CashDisbursementDetail.
                    mappedPropertyPath = "GUID";
                    break;

                default:
                    mappedPropertyPath = CashDisbursementDetail.MapCashDisbursementDetailPropertyPath(propertyPath);
                    break;
            }

            return mappedPropertyPath;
        }

        /// <summary>
        /// A "Key" filter value must be an EntityReference&lt;CustomerCashDisbursementDetail&gt;,
        /// and its Guid key replaces it. If the reference yields no Guid key, the reference is
        /// returned as given. A null value or any other type throws ArgumentException.
        /// </summary>
        internal static object TransformCustomerCashDisbursementDetailPropertyValue(string propertyPath, object value)
        {
            object transformedValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    if (value is EntityReference<CustomerCashDisbursementDetail>)
                    {
                        KeyInfo<Guid> paw = ((EntityReference<CustomerCashDisbursementDetail>)value).GetKey<KeyInfo<Guid>>();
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
                    transformedValue = CashDisbursementDetail.TransformCashDisbursementDetailPropertyValue(propertyPath, value);
                    break;
            }

            return transformedValue;
        }

        /// <summary>
        /// Key filters keep their expression unchanged, and only other names are rewritten by the
        /// base translator.
        /// </summary>
        internal static FilterExpression TranslateCustomerCashDisbursementDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression translatedFilterExpr = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    translatedFilterExpr = propExpr;
                    break;

                default:
                    translatedFilterExpr = CashDisbursementDetail.TranslateCashDisbursementDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return translatedFilterExpr;
        }

        /// <summary>
        /// Sorting by Key uses the already mapped business-logic path, ascending or descending by
        /// isAscending. Every other name is sorted as the base class decides.
        /// </summary>
        internal static SortExpression TranslateCustomerCashDisbursementDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortExpr = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if (isAscending)
                    {
                        sortExpr = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sortExpr = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                
                default:
                    sortExpr = CashDisbursementDetail.TranslateCashDisbursementDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sortExpr;
        }
        #endregion

        #region IDomainEntity implementation

        #region Member property lists
        /// <summary>
        /// The table is empty, so TryGetValue below always fails and the base lookup always runs,
        /// and ContainsValue is always false.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>() {
        };
        #endregion

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string property = string.Empty;

            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
            {
                // Each wrapped property name is resolved by CashDisbursementDetail.
                property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return property;
        }
        internal static bool DoesCustomerCashDisbursementDetailPropertyExist(string propertyName)
        {
            // The result depends only on the CashDisbursementDetail check, since this table is
            // empty.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                CashDisbursementDetail.DoesCashDisbursementDetailPropertyExist(propertyName);
        }
        #endregion
    }
}
