/*
 * Exposes an advance cash disbursement detail line as a domain entity over a business-layer
 * CashDisbursementDetail, reusing the CashDisbursementDetail domain class for every data field. It
 * adds only a typed key and a cached reference to the owning advance disbursement, which is taken
 * from the parent entity when one is attached. The static query helpers handle the Key property
 * themselves and hand every other property path, value, filter and sort order to the
 * CashDisbursementDetail helpers. Its property-name table is empty, so name lookups and existence
 * checks fall through to the base class.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using DTDecimal = System.Decimal;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.DataTypes;
namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Detail-line entity whose parent is an advance disbursement; it wraps the same business-layer
    /// type as its base class.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass,typeof(global::Sage.Zenvato.BusinessLogic.CashDisbursementDetail))]
[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass,typeof(Sage.Zenvato.Domain.Factories.AdvanceCashDisbursementDetailFactory))]
public class AdvanceCashDisbursementDetail : CashDisbursementDetail
    {
        /// <summary>
        /// Cached parent reference; it is null until the first read, and reads keep computing it
        /// while it stays null.
        /// </summary>
        private EntityReference<AdvanceCashDisbursement> m_parentTransactionReference;
        #region Constructor(s)
        internal AdvanceCashDisbursementDetail(CompanyContext owningContext, global::Sage.Zenvato.BusinessLogic.CashDisbursementDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        #endregion
        #region Properties
        #region Identifier
        /// <summary>
        /// An object reference that can be used to store and GUIDR later.
        /// </summary>
        public EntityReference<AdvanceCashDisbursementDetail> Key
        {
            get
            {
                // The cast expects the base key to be an
                // EntityReference<AdvanceCashDisbursementDetail>, the type
                // GenerateKeyFromWrappedEntity creates.
                return (EntityReference<AdvanceCashDisbursementDetail>)KeyAsBaseType;
            }
        }
        #endregion Identifier
        #region Wrapping BLL                    
        /// <summary>
        /// Gets the KeyInfoBase instance for the currently wrapped BLL entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key comes from the key values the wrapped entity reports, so it follows the
            // wrapped record.
            return EntityReference.Create<AdvanceCashDisbursementDetail>(this.WrappedEntity.GetKeys());
        }
        /// <summary>
        /// The actual zenvato entity that is being wrapped.
        /// </summary>
        internal global::Sage.Zenvato.BusinessLogic.CashDisbursementDetail MyEntity
        {
            get
            {
                return (global::Sage.Zenvato.BusinessLogic.CashDisbursementDetail)WrappedEntity;
            }
        }
        #endregion Wrapping BLL
        #region Derived from Abstract Classes (e.g. BaseDomainEntity) 
        #endregion Derived from Abstract Classes
        #region Relationship(s)       
        /// <summary>
        /// Gets a reference to the ParentTransaction for this AdvanceCashDisbursementDetail instance.
        /// </summary>
        public EntityReference<AdvanceCashDisbursement> ParentTransactionReference
        {
            get
            {
                if (m_parentTransactionReference == null)
                {
                    // When Parent is set, its key is reused. The "as" cast yields null if that key
                    // is some other reference type, and the cache then stays empty, so the next
                    // read tries again.
                    if (Parent != null)
                    {
                        m_parentTransactionReference = Parent.Key as EntityReference<AdvanceCashDisbursement>;
                    }
                    else
                    {
                        // With no parent, a reference is built from TransactionReference.AnyKey
                        // and cached. Nothing in this class resets the field, so later reads
                        // return it even if a parent is attached afterwards.
                        m_parentTransactionReference = EntityReference.Create<AdvanceCashDisbursement>(TransactionReference.AnyKey);
                    }
                }

                return m_parentTransactionReference;
            }
        }
        #endregion Relationship(s)
        #region Client Setable Property(s)
        #endregion Client Setable Property(s)
        #endregion Properties
        #region Methods
        #region Derived from Abstract Classes (e.g. BaseDomainEntity) 
        #endregion Derived from Abstract Classes
        #region LINQ Helper(s)
        // Map providied domain property path to BLL property path
        internal static string MapAdvanceCashDisbursementDetailPropertyPath(string propertyPath)
        {
            string bllPropertyPath = string.Empty;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            // Key maps to "GUID"; every other name goes to the CashDisbursementDetail mapper along
            // with the full path.
            if (propertyName == "Key")
            {
                bllPropertyPath = "GUID";
            }
            else
            {
                // For everything else, try mapping to base class
                bllPropertyPath = CashDisbursementDetail.MapCashDisbursementDetailPropertyPath(propertyPath);
            }

            return bllPropertyPath;
        }
        // Translate domain property value to BLL property value based on domain property path
        internal static object TransformAdvanceCashDisbursementDetailPropertyValue(string propertyPath, object value)
        {
            // Starts as the input, so a Key reference whose GetKey returns null is passed through
            // unchanged.
            object propertyValue = value;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            if (propertyName == "Key")
            {
                // A Key filter value must be an EntityReference<AdvanceCashDisbursementDetail>,
                // and its Guid key is the value compared. Any other type, null included, raises
                // ArgumentException.
                if (value is EntityReference<AdvanceCashDisbursementDetail>)
                {
                    KeyInfo<Guid> bllKeyInfo = ((EntityReference<AdvanceCashDisbursementDetail>)value).GetKey<KeyInfo<Guid>>();
                    if (null != bllKeyInfo)
                    {
                        propertyValue = bllKeyInfo.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                // For everything else, try to transform via base class
                propertyValue = CashDisbursementDetail.TransformCashDisbursementDetailPropertyValue(propertyPath, value);
            }

            return propertyValue;
        }
        // Translate domain property filter expression to BLL property filter expression based on domain property path
        internal static FilterExpression TranslateAdvanceCashDisbursementDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression bllFilterExpression = null;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            if (propertyName == "Key")
            {
                // Key filters need no rewriting and are returned as they are.
                bllFilterExpression = propExpr;
            }
            else
            {
                bllFilterExpression = CashDisbursementDetail.TranslateCashDisbursementDetailPropertyFilterExpression(propExpr, propertyPath);
            }
            return bllFilterExpression;
        }
        // Translate domain property sorter SortExpression to BLL property SortExpression based on domain property path
        internal static SortExpression TranslateAdvanceCashDisbursementDetailSorter(string domainPropertyPath, string bllPropertyPath, Boolean isAscending)
        {
            SortExpression bllSorter = null;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);

            // The domain path only chooses the branch; the Key sort is built on bllPropertyPath
            // exactly as passed, in the requested direction.
            if (propertyName == "Key")
            {
                if (isAscending)
                {
                    bllSorter = SortExpression.OrderByAscending(bllPropertyPath);
                }
                else
                {
                    bllSorter = SortExpression.OrderByDescending(bllPropertyPath);
                }
            }
            else
            {
                bllSorter = CashDisbursementDetail.TranslateCashDisbursementDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
            }

            return bllSorter;
        }

        // Get the corresponding BLL property name from the domain property name
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainProperty = string.Empty;

            // The table is empty, so every name goes to the base override.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainProperty))
            {
                // if not found, try base class
                domainProperty = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return domainProperty;
        }

        // Check to see if the property exists
        internal static bool DoesAdvanceCashDisbursementDetailPropertyExist(string propertyName)
        {
            // ContainsValue on the empty table is false, so the result is just the
            // CashDisbursementDetail check.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                         CashDisbursementDetail.DoesCashDisbursementDetailPropertyExist(propertyName));
        }
        #endregion LINQ Helper(s)
        #region Static Helper Method(s) 
        /// <summary>
        /// Empty because this class adds no renamed properties. Key is handled directly in the
        /// helpers above and not through this table.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
        };
        #endregion Static Helper Method(s)
        #endregion Methods
    }
}
