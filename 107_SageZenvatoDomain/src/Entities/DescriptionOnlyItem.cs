/*
 * Represents an inventory item that carries only descriptions: it has no price levels and no sales
 * account, and it ignores writes to that account. It adds purchase and sales description
 * properties that read and write the wrapped business-logic item's PurchaseDescription and
 * SalesDescription. The static helpers map paths, values, filters and sorts for Key and the two
 * descriptions, and pass every other property to the matching InventoryItem helper. The name
 * dictionary here is keyed by wrapped names, which decides how the reverse lookup and the
 * existence check match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Validations;

namespace Sage.Zenvato.Domain.Entities
{
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.DescriptionOnlyItemFactory))]
    public sealed class DescriptionOnlyItem : InventoryItem
    {
        /// <summary>
        /// Callers get null here, not an empty list, so they must check for null before iterating.
        /// </summary>
        public override List<PriceLevel> PriceLevels
        {
            get { return null; }
        }

        /// <summary>
        /// Writes are discarded, so reads give null whatever was assigned.
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            get { return null; }
            set { /* no-op */ }
        }

        internal DescriptionOnlyItem(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        
        /// <summary>
        /// 'new' hides the base Key with a reference typed to this class. The 'as' cast yields null
        /// when the base key has another type.
        /// </summary>
        public new EntityReference<DescriptionOnlyItem> Key
        {
            get { return base.KeyAsBaseType as EntityReference<DescriptionOnlyItem>; }
        }

        /// <summary>
        /// Typing the key to DescriptionOnlyItem is what lets Key's cast succeed.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<DescriptionOnlyItem>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// This is null when the wrapped entity is not a business-logic InventoryItem, and the
        /// description properties would then throw.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            get { return this.WrappedEntity as Sage.Zenvato.BusinessLogic.InventoryItem; }
        }

        //
        // properties

        public string DescriptionForPurchases
        {
            get
            {
                // The value is read straight from the wrapped item with no conversion.
                return MyEntity.PurchaseDescription;
            }
            set
            {
                try
                {
                    // string != compares by value, so setting equal text skips the write and the
                    // notice.
                    if (this.DescriptionForPurchases != value)
                    {
                        this.MyEntity.PurchaseDescription = value;
                        this.PostPropertySet(nameof(DescriptionOnlyItem.DescriptionForPurchases), value);
                    }
                }
                catch (System.Exception exception)
                {
                    // Failures in the wrapped setter or PostPropertySet come out as the translated
                    // domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public string DescriptionForSales
        {
            get
            {
                return MyEntity.SalesDescription;
            }
            set
            {
                try
                {
                    // This follows the same skip-if-unchanged and translate-on-failure pattern as
                    // the purchase description.
                    if (this.DescriptionForSales != value)
                    {
                        this.MyEntity.SalesDescription = value;
                        this.PostPropertySet(nameof(DescriptionOnlyItem.DescriptionForSales), value);
                    }
                }
                catch (System.Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        /// <summary>
        /// Key maps to "Guid" and the descriptions map to their wrapped names. Other names go to
        /// InventoryItem's mapping.
        /// </summary>
        internal static string MapDescriptionOnlyItemPropertyPath(string propertyPath)
        {
            string retval = string.Empty;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(DescriptionOnlyItem.Key): retval = "Guid"; break;
                case nameof(DescriptionOnlyItem.DescriptionForPurchases): retval = "PurchaseDescription"; break;
                case nameof(DescriptionOnlyItem.DescriptionForSales): retval = "SalesDescription"; break;

                default: retval = InventoryItem.MapInventoryItemPropertyPath(propertyPath); break;
            }

            return retval;
        }


        /// <summary>
        /// For Key, the Guid is taken out of the entity reference. A reference without Guid key
        /// info passes through unchanged, and any other value, null included, throws
        /// ArgumentException.
        /// </summary>
        internal static object TransformDescriptionOnlyItemPropertyValue(string propertyPath, object value)
        {
            object retval = value;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(DescriptionOnlyItem.Key):
                    {
                        var keyProperty = value as EntityReference<DescriptionOnlyItem>;
                        if (keyProperty != null)
                        {
                            var entityKey = keyProperty.GetKey<KeyInfo<System.Guid>>();

                            if (null != entityKey)
                            {
                                retval = entityKey.Key;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException,
                                                                      propertyPath));
                        }
                        break;
                    }
                default: retval = InventoryItem.TransformInventoryItemPropertyValue(propertyPath, value); break;
            }

            return retval;
        }

        /// <summary>
        /// The descriptions are stored as they are, so their filters pass through unchanged like
        /// Key's.
        /// </summary>
        internal static FilterExpression TranslateDescriptionOnlyItemPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression retval = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(DescriptionOnlyItem.Key): retval = propExpr; break;
                case nameof(DescriptionOnlyItem.DescriptionForPurchases):
                case nameof(DescriptionOnlyItem.DescriptionForSales):
                    {
                        retval = propExpr;
                        break;
                    }
                default: retval = InventoryItem.TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath); break;
            }

            return retval;
        }

        /// <summary>
        /// Key and both descriptions keep the requested direction because no value is transformed
        /// on storage.
        /// </summary>
        internal static SortExpression TranslateDescriptionOnlyItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression retval = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case nameof(DescriptionOnlyItem.Key):
                    {
                        if (isAscending)
                        {
                            retval = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            retval = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                case nameof(DescriptionOnlyItem.DescriptionForPurchases):
                case nameof(DescriptionOnlyItem.DescriptionForSales):
                    {
                        if (isAscending)
                        {
                            retval = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            retval = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                default: retval = InventoryItem.TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }

            return retval;
        }

        /// <summary>
        /// Keyed by the wrapped name with the domain name as the value, for example
        /// "SalesDescription" maps to DescriptionForSales.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = 
            new Dictionary<string, string>
            {
                { "PurchaseDescription", nameof(DescriptionOnlyItem.DescriptionForPurchases) },
                { "SalesDescription", nameof(DescriptionOnlyItem.DescriptionForSales) }
            };

        /// <summary>
        /// A wrapped name in the dictionary gives its domain name, and any other name falls back to
        /// InventoryItem.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retval = string.Empty;

            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retval))
            {
                retval = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return retval;
        }

        internal static bool DoesDescriptionOnlyItemPropertyExist(string propertyName)
        {
            // ContainsValue matches the domain-side names here, so "DescriptionForSales" is found
            // in the dictionary while "SalesDescription" can only match through InventoryItem's
            // check.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || InventoryItem.DoesInventoryItemPropertyExist(propertyName));
        }
    }
}
