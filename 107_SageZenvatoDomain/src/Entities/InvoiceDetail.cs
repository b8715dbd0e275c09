/*
 * Base domain wrapper for a business-logic invoice line: quantities and prices pass straight
 * through to the wrapped record, and the inventory item and unit of measure are shown as cached
 * entity references. Setting a reference writes its key into the wrapped record's key field (an
 * integer record number or a Guid) and clears that field when the reference is null or empty. The
 * static helpers map domain property paths, filter values, filters and sorts to wrapped-record
 * terms, sending anything unrecognised to TransactionDetail. DetachFromDataSource drops both
 * cached references so they are rebuilt from the record.
 */
using System;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Abstract, so only concrete invoice-line subclasses are created; the constructor passes the
    /// context and wrapped record on to TransactionDetail.
    /// </summary>
    public abstract class InvoiceDetail : TransactionDetail, IInventoryItemReference
    {
        internal InvoiceDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InvoiceDetail zenvatoEntity) : base(owningContext, zenvatoEntity)
        {
        }

        internal Sage.Zenvato.BusinessLogic.InvoiceDetail MyEntity
        {
            // A hard cast: if the wrapped entity is not a business-logic InvoiceDetail, this
            // throws InvalidCastException.
            get { return (Zenvato.BusinessLogic.InvoiceDetail)WrappedEntity; }
        }

        /// <remarks>
        /// This method will never return <b>null</b>, but its <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference.IsEmpty">IsEmpty</see> 
        /// property will return <b>true</b> if the <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference.Key">Key</see>
        /// property is a dirty instance of the related entity type being referenced.
        ///    <para>
        ///        This method will return a casted <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference">EntityReference</see> type.
        ///    </para>
        /// </remarks>
        public EntityReference InventoryItemReference
        {
            get {
                // Lazily builds the reference from the stored record number and caches it. A
                // record number of 0 still yields a reference object, not null.
                if (m_inventoryItemReference == null)
                {
                    m_inventoryItemReference = EntityReference.Create<InventoryItem>(new KeyInfo<int>(this.MyEntity.ItemRecordNumber));
                }
                return m_inventoryItemReference;
            }
            set {
                // Compares object identity with the getter's result, which may create the cached
                // reference first. A new reference object with the same key therefore still counts
                // as a change. The type check then rejects references that are not for
                // InventoryItem or a subclass of it, with TypeMismatchException.
                if(!object.ReferenceEquals(InventoryItemReference, value))
                {
                    // Okay, we have a new refernced entity, but is it the 
                    // right type?
                    if(null != value
                        && value.SpecializedType != typeof(InventoryItem)
                        && !value.SpecializedType.IsSubclassOf(typeof(InventoryItem)))
                    {
                        // No, it's not.
                        throw new TypeMismatchException("EntityReference is not the same type nor subclassed from -> InventoryItem");
                    }
                    
                    // Now that's settled, it's okay, so proceed with the assignmet
                    // be careful that it may be null which is okay, for optional
                    // references
                    if(null != value && !value.IsEmpty)
                    {
                        // Example: a reference keyed by KeyInfo<int> 42 sets ItemRecordNumber to
                        // 42 and becomes the cached reference.
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if(null != key)
                        {
                            this.MyEntity.ItemRecordNumber = key.Key;
                        }
                        else
                        {
                            // A non-empty reference with no integer key throws here, before the
                            // record or the cache is changed, so both keep their old values.
                            throw new RecordNotFoundException(value.ToString(),"");
                        }
                    
                    }
                    else
                    {
                        // Null or empty clears the item to record number 0. After a null
                        // assignment, the next get builds a fresh reference for 0.
                        this.MyEntity.ItemRecordNumber = 0;
                    }
                    // Assignment is done, set the member variable so that
                    // we don't do this extra work in the future.
                    m_inventoryItemReference = value;
                    // The cache is updated only after the record was written. This setter has no
                    // try/catch, so exceptions from the record are not translated.
                    PostPropertySet("InventoryItemReference", value);
                }
            }
        }

        public decimal Quantity
        {
            get { return MyEntity.Quantity; }
            set
            {
                // Same pattern as the other simple properties: write and notify only on a real
                // change, and translate any exception.
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.Quantity != value)
                    {
                        MyEntity.Quantity = value;
                        PostPropertySet("Quantity", value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        public decimal StockingQuantity
        {
            get { return MyEntity.StockingQuantity; }
            set
            {
                // Stock-unit quantity, kept separately from Quantity; the two fields are set
                // independently here.
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.StockingQuantity != value)
                    {
                        MyEntity.StockingQuantity = value;
                        PostPropertySet("StockingQuantity", value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        public decimal StockingUnitPrice
        {
            get { return MyEntity.StockingUnitPrice; }
            set
            {
                // Stock-unit price, set independently of UnitPrice.
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.StockingUnitPrice != value)
                    {
                        MyEntity.StockingUnitPrice = value;
                        PostPropertySet("StockingUnitPrice", value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        /// <remarks>
        /// This method will never return <b>null</b>, but its <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference.IsEmpty">IsEmpty</see> 
        /// property will return <b>true</b> if the <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference.Key">Key</see>
        /// property is a dirty instance of the related entity type being referenced.
        ///    <para>
        ///        This method will return a casted <see cref="Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic.EntityReference{T}">EntityReference</see> type.
        ///    </para>
        /// </remarks>
        public EntityReference<UnitOfMeasure> UnitOfMeasureReference
        {
			get
			{
				// Lazily built from the stored Guid and cached; an empty Guid still yields a
				// reference object.
				if (m_unitOfMeasure == null)
				{
					m_unitOfMeasure = EntityReference.Create<UnitOfMeasure>(new KeyInfo<Guid>(this.MyEntity.UnitMeasureGuID));
				}
				return m_unitOfMeasure;
			}
			set 
			{
				// Same identity test as InventoryItemReference, but with no type check, because
				// the property type already fixes it to UnitOfMeasure.
				if(!object.ReferenceEquals(UnitOfMeasureReference, value))
				{
					// Now that's settled, it's okay, so proceed with the assignmet
					// be careful that it may be null which is okay, for optional
					// references
					if(value != null && !value.IsEmpty)
					{
						KeyInfo<Guid> key = value.GetKey<KeyInfo<Guid>>();
						if(null != key)
						{
							// The reference's Guid key becomes the stored unit-of-measure id.
							this.MyEntity.UnitMeasureGuID = key.Key;
						}
						else
						{
							// A non-empty reference without a Guid key throws before anything is
							// stored.
							throw new RecordNotFoundException(value.ToString(),"");
						}

                    }
					else
					{
						// Null or empty clears the stored id to Guid.Empty.
						this.MyEntity.UnitMeasureGuID = Guid.Empty;
					}
					// Assignment is done, set the member variable so that
					// we don't do this extra work in the future.
					m_unitOfMeasure = value;
					// Reported under the domain name, after both the record and the cache are
					// updated.
					this.PostPropertySet("UnitOfMeasureReference", value);
				}
			}
        }

        public decimal UnitPrice
        {
            get { return MyEntity.UnitPrice; }
            set
            {
                // Same guarded write-and-notify pattern as the other simple properties.
                try
                {
                    // Unbound fields don't have getters that will recurse here.
                    if (this.UnitPrice != value)
                    {
                        MyEntity.UnitPrice = value;
                        PostPropertySet("UnitPrice", value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }
        protected override void DetachFromDataSource()
        {
            // Both cached references are cleared before the base detach, so the next reads rebuild
            // them from the record's current key fields.
            m_inventoryItemReference = null;
            m_unitOfMeasure = null;
            base.DetachFromDataSource();
        }
        /// <summary>
        /// Maps a domain property name to the wrapped record's field name. For example,
        /// "UnitOfMeasureReference" gives "UnitMeasureGuID". Unmatched names go to
        /// TransactionDetail.
        /// </summary>
        internal static string MapInvoiceDetailPropertyPath(string propertyPath)
        {
            string newPath = String.Empty;
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // The domain Key is stored in the wrapped field "GUID".
                    newPath = "GUID";
                    break;
                case "InventoryItemReference":
                    // A reference maps to the stored key field, so filters and sorts on it act on
                    // the raw record number.
                    newPath = "ItemRecordNumber";
                    break;
                case "Quantity":
                    newPath = "Quantity";
                    break;
                case "StockingQuantity":
                    newPath = "StockingQuantity";
                    break;
                case "StockingUnitPrice":
                    newPath = "StockingUnitPrice";
                    break;
                case "UnitOfMeasureReference":
                    newPath = "UnitMeasureGuID";
                    break;
                case "UnitPrice":
                    newPath = "UnitPrice";
                    break;
                default:
                    // Names not handled here, such as those declared by TransactionDetail, are
                    // mapped by it.
                    newPath = TransactionDetail.MapTransactionDetailPropertyPath(propertyPath);
                    break;
            }
            return newPath;
        }
        /// <summary>
        /// Turns filter values on reference properties into the raw key stored in the record; other
        /// properties go to TransactionDetail's transform.
        /// </summary>
        internal static object TransformInvoiceDetailPropertyValue(string propertyPath, object value)
        {
            object o = value;
            string p = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (p)
            {
                case "Key":
                    // Key accepts only EntityReference<InvoiceDetail>; anything else, null
                    // included, throws ArgumentException.
                    if(value is EntityReference<InvoiceDetail>)
                    {
                        KeyInfo<Guid> subkey = ((EntityReference<InvoiceDetail>)value).GetKey<KeyInfo<Guid>>();
                        if(null != subkey)
                        {
                            o = subkey.Key;
                        }
                    } 
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "InventoryItemReference":
                    // Accepts any EntityReference, generic or not, and pulls its integer key. For
                    // example, a reference keyed by 42 becomes 42.
                    if(value is EntityReference)
                    {
                        KeyInfo<int> subkey = ((EntityReference)value).GetKey<KeyInfo<int>>();
                        if(null != subkey)
                        {
                            o = subkey.Key;
                        }
                    } 
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "UnitOfMeasureReference":
                    // Only EntityReference<UnitOfMeasure> is accepted; its Guid key replaces the
                    // reference.
                    if(value is EntityReference<UnitOfMeasure>)
                    {
                        KeyInfo<Guid> subkey = ((EntityReference<UnitOfMeasure>)value).GetKey<KeyInfo<Guid>>();
                        if(null != subkey)
                        {
                            o = subkey.Key;
                        }
                    } 
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                default:
                    o = TransactionDetail.TransformTransactionDetailPropertyValue(propertyPath, value);
                    break;
            }
            return o;
            
        }
        /// <summary>
        /// Every property handled here keeps its filter expression unchanged; unknown names are
        /// translated by TransactionDetail.
        /// </summary>
        internal static FilterExpression TranslateInvoiceDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
			FilterExpression expr = null;
            switch(BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    expr = propExpr;
                    break;
				case "InventoryItemReference":
				case "Quantity":
				case "StockingQuantity":
				case "StockingUnitPrice":
				case "UnitOfMeasureReference":
				case "UnitPrice":
					expr = propExpr;
					break;
                default:
                    expr = TransactionDetail.TranslateTransactionDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return expr;
        }
        /// <summary>
        /// The domain path only picks the case; known properties always sort on bllPropertyPath in
        /// the requested direction.
        /// </summary>
        internal static SortExpression TranslateInvoiceDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression selector = null;
            switch(BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if(isAscending)
                    {
                        selector = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        selector = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
				// Sorting on a reference orders by whatever bllPropertyPath names, which
				// MapInvoiceDetailPropertyPath sets to the stored key field.
				case "InventoryItemReference":
				case "Quantity":
				case "StockingQuantity":
				case "StockingUnitPrice":
				case "UnitOfMeasureReference":
				case "UnitPrice":
					if(isAscending)
					{
						selector = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						selector = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
                default:
                    selector = TransactionDetail.TranslateTransactionDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return selector;
        }
        /// <summary>
        /// Reverse lookup from a wrapped field name to the domain name. For example,
        /// "ItemRecordNumber" gives "InventoryItemReference"; a miss asks TransactionDetail.
        /// </summary>
        internal override String GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string wrappedValue = string.Empty;
            if(!InvoiceDetail.s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out wrappedValue))
            {
				wrappedValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
			return wrappedValue;
        }
        /// <summary>
        /// Searches the values, which are domain names, then TransactionDetail's own list.
        /// </summary>
        internal static new bool DoesInvoiceDetailPropertyExist(string propertyName)
		{
            return (InvoiceDetail.s_propertyToWrappedPropertyList.ContainsValue(propertyName)
                    || TransactionDetail.DoesTransactionDetailPropertyExist(propertyName));
		}
        /// <summary>
        /// Keys are wrapped field names and values are domain names. The lookup above uses the keys
        /// and the existence check uses the values.
        /// </summary>
        static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String,String>
															  {
																  {"ItemRecordNumber", "InventoryItemReference"},
																  {"Quantity", "Quantity"},
																  {"StockingQuantity", "StockingQuantity"},
																  {"StockingUnitPrice", "StockingUnitPrice"},
																  {"UnitMeasureGuID", "UnitOfMeasureReference"},
																  {"UnitPrice", "UnitPrice"}
															  };
        /// <summary>
        /// Held as the non-generic EntityReference so that references typed as InventoryItem
        /// subclasses can be cached; null means it must be rebuilt from the record.
        /// </summary>
        private EntityReference m_inventoryItemReference;
        /// <summary>
        /// Null means the next UnitOfMeasureReference read rebuilds it from the stored Guid.
        /// </summary>
        private EntityReference<UnitOfMeasure> m_unitOfMeasure;
    }
}
