/*
 * Wraps a business-logic OrderDetail entity as a domain line item and exposes its amounts,
 * quantities, prices, inventory item and unit of measure. Each property reads from and writes to
 * MyEntity, and setters report real changes through PostPropertySet. The two entity references are
 * built lazily from the stored key, cached in fields, and cleared when the entity detaches from
 * its data source. Static routing methods map domain property names to business-logic names,
 * convert filter values, and build sort expressions, passing any unlisted name on to
 * TransactionDetail. A private dictionary maps business-logic names back to domain names for
 * change routing and property-existence checks.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Provides support for OrderDetail objects (all line item transactions including order, purchase, invoice, quote, ...).
    /// </summary>
    public abstract class OrderDetail : TransactionDetail, IInventoryItemReference
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="owningContext">The Company context to which the OrderDetail belongs.</param>
        /// <param name="zenvatoEntity">The Zenvato BLL entity to be wrapped.</param>
        internal OrderDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.OrderDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        //
        // Private properties
        //
        /// <summary>
        /// Gets the OrderDetail subclass specific wrapped object.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.OrderDetail MyEntity
        {
            // The cast relies on the wrapped entity being the business-logic OrderDetail given to
            // the constructor; any other type would make every property access throw
            // InvalidCastException.
            get { return (Sage.Zenvato.BusinessLogic.OrderDetail)WrappedEntity; }
        }

        #region OrderDetailSpecialization

        public decimal AmountReceived
        {
            get
            {
                return MyEntity.AmountReceived;
            }
            set
            {
                try
                {
                    // Comparing first means an unchanged value writes nothing to the entity and
                    // raises no PostPropertySet notification.
                    if (AmountReceived != value)
                    {
                        MyEntity.AmountReceived = value;
                        PostPropertySet("AmountReceived", value);
                    }
                }
                catch (Exception exception)
                {
                    // Any failure from the business-logic setter is rethrown as the domain
                    // exception produced by the translator, with this line item as context.
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        /// <summary>
        /// Null means the reference has not been built yet; DetachFromDataSource resets it so the
        /// next read rebuilds it from ItemRecordNumber.
        /// </summary>
        private EntityReference m_inventoryItemReference;
        public EntityReference InventoryItemReference
        {
            get
            {
                if (m_inventoryItemReference == null)
                {
                    // A reference is built even when ItemRecordNumber is 0, and it is cached, so
                    // repeated reads return the same instance until the property is set or the
                    // entity detaches.
                    m_inventoryItemReference = EntityReference.Create<InventoryItem>(new KeyInfo<int>(MyEntity.ItemRecordNumber));
                }
                return m_inventoryItemReference;
            }
            set
            {
                // Casting both sides to object forces a reference comparison, so a distinct
                // reference to the same item still counts as a change and is written through.
                if (((object) InventoryItemReference) != ((object) value))
                {
                    // Only null, InventoryItem, or a subclass of InventoryItem is accepted; any
                    // other type throws before the entity or the cache is touched.
                    if (value != null && value.SpecializedType != typeof(InventoryItem) && !(value.SpecializedType.IsSubclassOf(typeof(InventoryItem))))
                    {
                        throw new TypeMismatchException("EntityReference is not the same type nor subclassed from -> InventoryItem");
                    }

                    // A null or empty reference clears the item by storing record number 0, which
                    // the getter later wraps as a reference with key 0.
                    if (value != null && !value.IsEmpty)
                    {
                        // The reference must carry an int key; if GetKey returns null,
                        // RecordNotFoundException is thrown and neither the entity nor the cache
                        // changes.
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.ItemRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.ItemRecordNumber = 0;
                    }
                    // The caller's own instance is cached, so the next read returns it instead of
                    // building a new one from the record number.
                    m_inventoryItemReference = value;
                    PostPropertySet("InventoryItemReference", value);
                }
            }
        }

        public decimal Quantity
        {
            get
            {
                return MyEntity.Quantity;
            }
            set
            {
                try
                {
                    if (Quantity != value)
                    {
                        // The owning Order copies this value into StockingQuantity whenever a
                        // normal row with a positive row number is added or updated.
                        MyEntity.Quantity = value;
                        PostPropertySet("Quantity", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public decimal QuantityReceived
        {
            get
            {
                return MyEntity.QtyReceived;
            }
            set
            {
                try
                {
                    if (QuantityReceived != value)
                    {
                        MyEntity.QtyReceived = value;
                        PostPropertySet("QuantityReceived", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public decimal StockingQuantity
        {
            get
            {
                return MyEntity.StockingQuantity;
            }
            set
            {
                try
                {
                    if (StockingQuantity != value)
                    {
                        // The owning Order overwrites this from Quantity when a normal row is
                        // added or updated, so a value set here directly does not survive the next
                        // such update.
                        MyEntity.StockingQuantity = value;
                        PostPropertySet("StockingQuantity", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public decimal StockingQuantityReceived
        {
            get
            {
                return MyEntity.StockingQtyReceived;
            }
            set
            {
                try
                {
                    if (StockingQuantityReceived != value)
                    {
                        MyEntity.StockingQtyReceived = value;
                        PostPropertySet("StockingQuantityReceived", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public decimal StockingUnitPrice
        {
            get
            {
                return MyEntity.StockingUnitPrice;
            }
            set
            {
                try
                {
                    if (StockingUnitPrice != value)
                    {
                        // The owning Order overwrites this from UnitPrice on the same add and
                        // update events that sync StockingQuantity.
                        MyEntity.StockingUnitPrice = value;
                        PostPropertySet("StockingUnitPrice", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        private EntityReference<UnitOfMeasure> m_unitOfMeasure;
        public EntityReference<UnitOfMeasure> UnitOfMeasure
        {
            get
            {
                if (m_unitOfMeasure == null)
                {
                    // With no unit set, the key is Guid.Empty; Order.ValidateUnitOfMeasure reports
                    // an error only when this reference is non-null and its Guid is not empty.
                    m_unitOfMeasure = EntityReference.Create<UnitOfMeasure>(new KeyInfo<Guid>(MyEntity.UnitMeasureGuid));
                }
                return m_unitOfMeasure;
            }
            set
            {
                // No type check is needed here because the generic property type already restricts
                // values to UnitOfMeasure references.
                if (UnitOfMeasure != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        // The reference must carry a Guid key; a null key throws
                        // RecordNotFoundException and leaves the stored Guid and the cache
                        // unchanged.
                        KeyInfo<Guid> key = value.GetKey<KeyInfo<Guid>>();
                        if (null != key)
                        {
                            MyEntity.UnitMeasureGuid = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // Clearing stores Guid.Empty, which the getter turns back into a reference
                        // that Order validation treats as having no unit of measure.
                        MyEntity.UnitMeasureGuid = Guid.Empty;
                    }
                    m_unitOfMeasure = value;
                    PostPropertySet("UnitOfMeasure", value);
                }
            }
        }

        public decimal UnitPrice
        {
            get
            {
                return MyEntity.UnitPrice;
            }
            set
            {
                try
                {
                    if (UnitPrice != value)
                    {
                        MyEntity.UnitPrice = value;
                        PostPropertySet("UnitPrice", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        #endregion

        //
        // Public Methods
        //
        #region Detached Operations

        //
        // Protected overridden methods
        //
        /// <summary>
        /// Resets the transaction detail from the data source; called before detaching the transaction from its DataSource.
        /// </summary>
        protected  override void DetachFromDataSource()
        {
            // Dropping both cached references makes later reads rebuild them from the entity's
            // stored keys rather than return stale instances.
            this.m_inventoryItemReference = null;
            this.m_unitOfMeasure = null;

            // The caches are cleared before the base detach, so the base step never runs while the
            // old references are still cached.
            base.DetachFromDataSource();
        }

        #endregion // Detached Operations


        #region Property Routing Overloads

        /// <summary>
        /// Gets the list of TransactionDetail property names that match the wrapped property names.
        /// </summary>
        internal static string MapOrderDetailPropertyPath(string propertyPath)
        {
            string mappedPropertyPath = string.Empty;
            // Only the final property name in the path is used to choose a mapping; for example
            // "QuantityReceived" becomes "QtyReceived" and "UnitOfMeasure" becomes
            // "UnitMeasureGuid".
            string name = GetPropertyNameFromPropertyPath(propertyPath);

            switch (name)
            {
                case "Key":
                    // The domain Key of a line item is stored in the business-logic GUID column.
                    mappedPropertyPath = "GUID";
                    break;

                case "AmountReceived":
                    mappedPropertyPath = "AmountReceived";
                    break;

                case "InventoryItemReference":
                    // The item reference is filtered and sorted by its int record number column,
                    // not by the referenced entity.
                    mappedPropertyPath = "ItemRecordNumber";
                    break;

				case "Quantity":
                    mappedPropertyPath = "Quantity";
                    break;

				case "QuantityReceived":
                    mappedPropertyPath = "QtyReceived";
                    break;

				case "StockingQuantity":
                    mappedPropertyPath = "StockingQuantity";
                    break;

				case "StockingQuantityReceived":
                    mappedPropertyPath = "StockingQtyReceived";
                    break;

				case "StockingUnitPrice":
                    mappedPropertyPath = "StockingUnitPrice";
                    break;

                case "UnitOfMeasure":
                    mappedPropertyPath = "UnitMeasureGuid";
                    break;

				case "UnitPrice":
                    mappedPropertyPath = "UnitPrice";
                    break;

                //
                // After making specific mappings, route to base class. This will also handle auto-generated mappings.
                //
                default:
                    // Names not listed here go to TransactionDetail, which also covers the
                    // generated mappings.
                    mappedPropertyPath = TransactionDetail.MapTransactionDetailPropertyPath(propertyPath);
                    break;
            }

            return mappedPropertyPath;
        }

        /// <summary>
        /// Transforms the specified property value.
        /// </summary>
        internal static object TransformOrderDetailPropertyValue(string propertyPath, object value)
        {
            //
            // Handle any OrderDetail-specific transformations, fall back to base class.
            //
            object transformedValue = value;
            // Filter values for reference properties are reduced to their raw key so they can be
            // compared with the mapped column.
            string name = GetPropertyNameFromPropertyPath(propertyPath);

            switch (name)
            {
                case "Key":
                    // Key filters require an EntityReference of OrderDetail; if the reference has
                    // no Guid key, the original object is returned unchanged rather than a Guid.
                    if (value is EntityReference<OrderDetail>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<OrderDetail>) value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                        {
                            transformedValue = key.Key;
                        }
                    }
                    else
                    {
                        // A plain value such as a bare Guid is rejected, so callers must always
                        // wrap key filters in an EntityReference.
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }

                    break;

                case "InventoryItemReference":
                    // Any non-generic EntityReference is accepted here, and its int key becomes
                    // the ItemRecordNumber filter value; a reference with no int key passes
                    // through unchanged.
                    if (value is EntityReference)
                    {
                        KeyInfo<int> key = ((EntityReference) value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            transformedValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }

                    break;
				
				// Unit of measure filters unwrap to the Guid stored in UnitMeasureGuid, so
				// filtering on an empty reference compares against Guid.Empty.
				case "UnitOfMeasure":
                    if (value is EntityReference<UnitOfMeasure>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<UnitOfMeasure>) value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                        {
                            transformedValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }

                    break;

                default:
                    // All other properties, including the plain numeric ones in this class, rely
                    // on TransactionDetail for value conversion.
                    transformedValue = TransactionDetail.TransformTransactionDetailPropertyValue(propertyPath, value);
                    break;
            }

            return transformedValue;
        }

        /// <summary>
        /// Translates the specified service filter expression.
        /// </summary>
        internal static FilterExpression TranslateOrderDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression filterExpression = null;
            // Properties this class owns keep the incoming property expression as it is; only
            // unlisted names are rebuilt by the base class.
            string name = GetPropertyNameFromPropertyPath(propertyPath);

            switch (name)
            {
                case "Key":
                    filterExpression = propExpr;
                    break;

                // Specially handled mappings
                case "AmountReceived":
                case "InventoryItemReference":
                case "Quantity":
                case "QuantityReceived":
                case "StockingQuantity":
                case "StockingQuantityReceived":
                case "StockingUnitPrice":
                case "UnitOfMeasure":
                case "UnitPrice":
                    filterExpression = propExpr;
                    break;

                //
                // After making specific mappings, route to base class. This will also handle auto-generated mappings.
                //
                default:
                    filterExpression = TransactionDetail.TranslateTransactionDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return filterExpression;
        }

        /// <summary>
        /// Translates the specified service sorting expression.
        /// </summary>
        internal static SortExpression TranslateOrderDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortExpression = null;
            // The sort is built on bllPropertyPath, the already-mapped column name, while the
            // domain path only selects which branch applies.
            string name = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (name)
            {
                case "Key":
                    if (isAscending)
                    {
                        sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                // Specially handled mappings
                case "AmountReceived":
                case "InventoryItemReference":
                case "Quantity":
                case "QuantityReceived":
                case "StockingQuantity":
                case "StockingQuantityReceived":
                case "StockingUnitPrice":
                case "UnitOfMeasure":
                case "UnitPrice":
                    // For example, sorting on "Quantity" with isAscending false yields a
                    // descending sort on the business-logic column passed in.
                    if (isAscending)
                    {
                        sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                //
                // After making specific mappings, route to base class. This will also handle auto-generated mappings.
                //
                default:
                    // Unlisted names use the TransactionDetail sorter, which also covers generated
                    // mappings.
                    sortExpression = TransactionDetail.TranslateTransactionDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sortExpression;
        }

        #endregion // Property Routing Overloads

        //
        // Internal overridden methods
        //
        #region Property Zenvato Domain-BLL Property Mapping

        // BLL-to-Domain Wrapped property-to-Domain property mappings
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
            {"AmountReceived", "AmountReceived"},
            {"ItemRecordNumber", "InventoryItemReference"},
            {"Quantity", "Quantity"},
            {"QtyReceived", "QuantityReceived"},
            {"StockingQuantity", "StockingQuantity"},
            {"StockingQtyReceived", "StockingQuantityReceived"},
            {"StockingUnitPrice", "StockingUnitPrice"},
            {"UnitMeasureGuid", "UnitOfMeasure"},
            {"UnitPrice", "UnitPrice"}
        };

        /// <summary>
        /// Gets the Domain property name for the specified wrapped property.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainProperty = string.Empty;

            // Keys are business-logic names and values are domain names, so "QtyReceived" yields
            // "QuantityReceived"; on a miss TryGetValue sets the output to null and the base class
            // supplies the name.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainProperty))
            {
                domainProperty = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return domainProperty;
        }

        /// <summary>
        /// Determines whether the specified property name corresponds to a data property.
        /// </summary>
        internal static bool DoesOrderDetailPropertyExist(string propertyName)
        {
            // ContainsValue searches the domain-name side, so "UnitOfMeasure" is found here while
            // "UnitMeasureGuid" is only true if the TransactionDetail check recognises it.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesTransactionDetailPropertyExist(propertyName));
        }
        #endregion // Property Zenvato Domain-BLL Property Mapping
    }
}
