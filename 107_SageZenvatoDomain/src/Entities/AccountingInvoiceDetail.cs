using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Zenvato = Sage.Zenvato;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This is the base for line items on customer and vendor invoices. It adds only a Guid-based
    /// Key over the InvoiceDetail mappings.
    /// </summary>
    public abstract class AccountingInvoiceDetail : InvoiceDetail
    {
        internal AccountingInvoiceDetail(CompanyContext owningContext, Zenvato.BusinessLogic.AccountingInvoiceDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        internal new Zenvato.BusinessLogic.AccountingInvoiceDetail MyEntity
        {
            get
            {
                return (Zenvato.BusinessLogic.AccountingInvoiceDetail)WrappedEntity;
            }
        }

        #region Implements Internal experimental Contract for ValidatingComponent functionality

        /// <summary>
        /// Maps the domain property name to corresponding BLL property name for the specific domain entity.
        /// </summary>
        /// <param name="propertyPath">Name of the domain property to map.</param>
        /// <returns>The mapped 'string' name of the BLL property.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new string MapAccountingInvoiceDetailPropertyPath(string propertyPath)
        {
            String BLLPropertyString = String.Empty;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                case "Key":
                    {
                        // A detail line's Key maps to its own "GUID" column, not the parent
                        // journal GUID.
                        BLLPropertyString = "GUID";
                        break;
                    }
                default:
                    {
                        BLLPropertyString = InvoiceDetail.MapInvoiceDetailPropertyPath(propertyPath);
                        break;
                    }
            }
            return BLLPropertyString;

        }
        /// <summary>
        /// Transforms the given property's value from domain type to the type accepted by the underlying BLL implementation.
        /// </summary>
        /// <param name="propertyPath">Name of the domain's property being transformed.</param>
        /// <param name="value">The 'object' to transform.</param>
        /// <returns>The transformed 'object' to be used in underlying BLL implementation.</returns>
        internal static new object TransformAccountingInvoiceDetailPropertyValue(string propertyPath, object value)
        {
            object newValue = value;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            if (domainPropertyName == "Key")
            {
                // The key filter value must be an EntityReference of exactly this generic type. A
                // reference without a Guid key info is passed through unchanged.
                if (value is EntityReference<AccountingInvoiceDetail>)
                {
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid> guidKeyInfo = ((EntityReference<AccountingInvoiceDetail>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>>();
                    if (null != guidKeyInfo)
                    {
                        newValue = guidKeyInfo.Key;
                    }
                }
                else
                {
                    // Any other value, including null, is rejected for Key filters.
                    throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                // Everything except Key is transformed by the InvoiceDetail rules.
                newValue = InvoiceDetail.TransformInvoiceDetailPropertyValue(propertyPath, value);
            }
            return newValue;
        }
        /// <summary>
        /// Translates FilterExpressions from the domain entities to use BLL entities.
        /// </summary>
        /// <param name="propExpr"> the filter expression </param>
        /// <returns> the FilterExpression by Domain Entity Property Name</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new FilterExpression TranslateAccountingInvoiceDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression fe = null;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                // Key filters are passed through as given; only the path mapping differs.
                case "Key":
                    {
                        fe = propExpr;
                        break;
                    }
                default:
                    {
                        fe = InvoiceDetail.TranslateInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
                        break;
                    }
            }
            return fe;

        }
        /// <summary>
        /// Translates from sorting entity to return the SortExpression by BLL property name
        /// </summary>
        /// <param name="domainPropertyPath">is the domain entity property</param>
        /// <param name="bllPropertyPath">is the bll entity property</param>
        /// <param name="isAscending">is True will return Sorted in ascending order, False will return Sorted in descending order</param>
        /// <returns>the SortExpression by BLL property name</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new SortExpression TranslateAccountingInvoiceDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression se = null;

            String domainPropertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (domainPropertyName)
            {
                // The key sorts on whatever BLL path the caller resolved, in the requested
                // direction.
                case "Key":
                    {
                        if (isAscending)
                        {
                            se = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            se = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                default:
                    {
                        se = InvoiceDetail.TranslateInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                        break;
                    }
            }
            return se;
        }
        /// <summary>
        /// Maintains the collection of known BLL to Domain property conversions
        /// </summary>
        private static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String, String>()
        {
            { "GUID", "Key" },
        };
        /// <summary>
        /// Does the specified domain property name exist.
        /// </summary>
        /// <param name="propertyName">is the domain entity property to check</param>
        /// <returns>Return True if the domain property exists, otherwise false</returns>
        internal static new bool DoesAccountingInvoiceDetailPropertyExist(string propertyName)
        {
            // Names not in the map fall back to the InvoiceDetail check.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || InvoiceDetail.DoesInvoiceDetailPropertyExist(propertyName));
        }
        /// <summary>
        /// Returns the wrapped property name that corresponds to the given business object's property name.
        /// </summary>
        /// <param name="wrappedPropertyName">Name of the property of the BLL entity.</param>
        /// <returns>The domain follwoing entities property name.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            String propertyName = String.Empty;
            // Names not in the map are decided by the base mapping.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return propertyName;
        }
        #endregion Implements Internal experimental Contract for ValidatingComponent functionality 

    }
}
