/*
 * Wraps a business-logic check detail row so that its item reference, quantities, prices and unit
 * of measure can be used as domain properties. Each setter writes through to MyEntity and then
 * reports the change with PostPropertySet. The reference properties are built lazily from the
 * row's record number or Guid and cached until DetachFromDataSource clears them. The static
 * helpers turn domain property names, filter values and sort requests into the BLL's names. Names
 * not listed here fall back to TransactionDetail. The dictionary maps the other way, from wrapped
 * BLL names back to domain names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;

using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
  public abstract class CheckDetail : TransactionDetail, IInventoryItemReference
  {
    /// <summary>
		/// The inventory item associated with the detail line.
		/// </summary>
    private EntityReference m_inventoryItemReference;
    public EntityReference InventoryItemReference
    {
      get
      {
        if (m_inventoryItemReference == null)
        {
          // Built once from the row's current ItemRecordNumber; a row with no item gives a
          // reference holding key 0. Later changes to ItemRecordNumber that bypass this setter are
          // not seen until DetachFromDataSource clears the cache.
          m_inventoryItemReference = EntityReference.Create<InventoryItem>(new KeyInfo<int>(this.MyEntity.ItemRecordNumber));
        }
        return m_inventoryItemReference;
      }
      set
      {
        // Reading through the getter here makes sure the cache exists before the comparison, so an
        // unchanged value skips both the write and the notification.
        if (InventoryItemReference != value)
        {
          // Null skips the type check. Otherwise only InventoryItem or one of its subclasses is
          // accepted.
          if (value != null && value.SpecializedType != typeof(InventoryItem) && !value.SpecializedType.IsSubclassOf(typeof(InventoryItem)))
          {
            throw new Exceptions.TypeMismatchException("EntityReference is not the same type nor subclassed from -> InventoryItem");
          }
          // A null or empty reference clears the link by storing record number 0.
          if (value != null && !value.IsEmpty)
          {
            KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
            if (key != null)
            {
              this.MyEntity.ItemRecordNumber = key.Key;
            }
            else
            {
              // A non-empty reference that yields no int key cannot be stored as a record number,
              // so it is rejected rather than silently cleared.
              throw new RecordNotFoundException(value.ToString(), String.Empty);
            }
          }
          else
          {
            this.MyEntity.ItemRecordNumber = 0;
          }
          // The cache keeps exactly what was passed, even null. After a null set, the next read
          // rebuilds a reference from record number 0.
          m_inventoryItemReference = value;
          this.PostPropertySet("InventoryItemReference", value);
        }
      }
    }

    /// <summary>
		/// The quantity of the detail line.
		/// </summary>
    public decimal Quantity
    {
      get { return this.MyEntity.Quantity; }
      set
      {
        try
        {
          // Equal values skip both the write and the notification. Any failure from the
          // business-logic row is rethrown in translated form.
          if (this.Quantity != value)
          {
            this.MyEntity.Quantity = value;
            this.PostPropertySet("Quantity", value);
          }
        }
        catch (Exception ex)
        {
          throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
        }
      }
    }

    /// <summary>
		/// The quantity of Inventory items being purchased in the stocking unit of measure.
		/// </summary>
    public decimal StockingQuantity
    {
      get { return this.MyEntity.StockingQuantity; }
      set
      {
        try
        {
          // Check.OnDetailAdded and Check.OnDetailUpdated copy Quantity into this property on
          // Normal rows with a positive RowNumber. A value set directly on such a row can
          // therefore be overwritten by the next update.
          if (this.StockingQuantity != value)
          {
            this.MyEntity.StockingQuantity = value;
            this.PostPropertySet("StockingQuantity", value);
          }
        }
        catch (Exception ex)
        {
          throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
        }
      }
    }

    /// <summary>
		/// The price will be being paid for a single unit of Inventory in the stocking unit of measure.
		/// </summary>
    public decimal StockingUnitPrice
    {
      get { return this.MyEntity.StockingUnitPrice; }
      set
      {
        try
        {
          // Like StockingQuantity, this is overwritten from UnitPrice by Check's line-item update
          // on Normal rows with a positive RowNumber.
          if (this.StockingUnitPrice != value)
          {
            this.MyEntity.StockingUnitPrice = value;
            this.PostPropertySet("StockingUnitPrice", value);
          }
        }
        catch (Exception ex)
        {
          throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
        }
      }
    }

    /// <summary>
    /// The unit of measure of inventory item.  this is an optional reference to the inventoryitem
    /// </summary>
    private EntityReference<UnitOfMeasure> m_unitOfMeasure;
    public EntityReference<UnitOfMeasure> UnitOfMeasure
    {
      get
      {
        if (m_unitOfMeasure == null)
        {
          // The row's Guid is wrapped even when it is Guid.Empty, so a freshly read detail returns
          // a reference rather than null. Check.ValidateUnitOfMeasure relies on a non-empty Guid
          // here to reject the save.
          m_unitOfMeasure = EntityReference.Create<UnitOfMeasure>(new KeyInfo<Guid>(this.MyEntity.UnitMeasureGuid));
        }
        return m_unitOfMeasure;
      }
      set
      {
        if (UnitOfMeasure != value)
        {
          // A null or empty reference stores Guid.Empty. Check.ValidateUnitOfMeasure then treats
          // the line as having no unit of measure.
          if (value != default(EntityReference<UnitOfMeasure>) && !value.IsEmpty)
          {
            KeyInfo<Guid> key = value.GetKey<KeyInfo<Guid>>();
            if (key != null)
            {
              this.MyEntity.UnitMeasureGuid = key.Key;
            }
            else
            {
              // A non-empty reference without a Guid key cannot be written to UnitMeasureGuid, so
              // it is rejected.
              throw new RecordNotFoundException(value.ToString(), String.Empty);
            }
          }
          else
          {
            this.MyEntity.UnitMeasureGuid = System.Guid.Empty;
          }
          m_unitOfMeasure = value;
          this.PostPropertySet("UnitOfMeasure", value);
        }
      }
    }

    /// <summary>
    /// Domain mapping to BLL type
    /// </summary>
    internal Sage.Zenvato.BusinessLogic.CheckDetail MyEntity
    {
      get
      {
        return WrappedEntity as Sage.Zenvato.BusinessLogic.CheckDetail;
      }
    }
    /// <summary>
		/// For a Detail line of type Item, this is the price for a single unit of that item.  
    /// The unit will be based on the stocking unit of measure. 
		/// </summary>
    public decimal UnitPrice
    {
      get { return this.MyEntity.UnitPrice; }
      set
      {
        try
        {
          if (this.UnitPrice != value)
          {
            this.MyEntity.UnitPrice = value;
            this.PostPropertySet("UnitPrice", value);
          }
        }
        catch (Exception ex)
        {
          throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
        }
      }
    }
    #region overrides for nested entities
    /// <summary>
    /// Clears both cached references so the next read rebuilds them from the wrapped row's values.
    /// </summary>
    protected override void DetachFromDataSource()
    {
      this.m_inventoryItemReference = null;
      this.m_unitOfMeasure = null;
      base.DetachFromDataSource();
    }
    #endregion
    internal CheckDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.CheckDetail zenvatoEntity)
      : base(owningContext, zenvatoEntity)
    {
    }
    /// <summary>
    /// Keys are business-logic property names and values are domain property names. Lookups by key
    /// serve GetPropertyFromWrappedProperty, and value scans serve DoesCheckDetailPropertyExist.
    /// </summary>
    private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
    {
      {"ItemRecordNumber", "InventoryItemReference"},
      {"Quantity", "Quantity"},
      {"StockingQuantity", "StockingQuantity"},
      {"StockingUnitPrice", "StockingUnitPrice"},
      {"UnitMeasureGuid", "UnitOfMeasure"},
      {"UnitPrice", "UnitPrice"}
    };
    /// <summary>
    /// Maps a domain property to its business-logic column. For example, a path whose name is
    /// UnitOfMeasure maps to UnitMeasureGuid, and Key maps to GUID. Any other name is resolved by
    /// TransactionDetail.
    /// </summary>
    internal static string MapCheckDetailPropertyPath(string propertyPath)
    {
      string mappedString = string.Empty;
      switch (GetPropertyNameFromPropertyPath(propertyPath))
      {
        case "Key":
          mappedString = "GUID";
          break;
        case "InventoryItemReference":
          mappedString = "ItemRecordNumber";
          break;
        case "Quantity":
          mappedString = "Quantity";
          break;
        case "StockingQuantity":
          mappedString = "StockingQuantity";
          break;
        case "StockingUnitPrice":
          mappedString = "StockingUnitPrice";
          break;
        case "UnitOfMeasure":
          mappedString = "UnitMeasureGuid";
          break;
        case "UnitPrice":
          mappedString = "UnitPrice";
          break;
        default:
          mappedString = TransactionDetail.MapTransactionDetailPropertyPath(propertyPath);
          break;
      }
      return mappedString;

    }

    /// <summary>
    /// Convert the given value to
    /// the type expected by the BLL layer property identified by the property path
    /// </summary>
    /// <param name="propertyPath"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    internal static object TransformCheckDetailPropertyValue(string propertyPath, object value)
    {
      object transformedValue = value;
      string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
      switch (propertyName)
      {
        // A filter on Key must use an EntityReference<CheckDetail>. The reference is reduced to
        // its Guid key to match the GUID column, and any other value type raises
        // ArgumentException.
        case "Key":
          if (value is EntityReference<CheckDetail>)
          {
            KeyInfo<Guid> refKey = ((EntityReference<CheckDetail>)value).GetKey<KeyInfo<Guid>>();
            if (null != refKey)
            {
              transformedValue = refKey.Key;
            }
          }
          else
          {
            throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
          }
          break;
        case "InventoryItemReference":
          {
            // Any EntityReference is accepted here. It is reduced to its int key, which is the
            // form ItemRecordNumber stores.
            if (value is EntityReference)
            {
              KeyInfo<int> refKey = ((EntityReference)value).GetKey<KeyInfo<int>>();
              if (null != refKey)
              {
                transformedValue = refKey.Key;
              }
            }
            else
            {
              throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
            }
            break;
          }
        case "UnitOfMeasure":
          {
            // Reduced to the Guid key so it compares against UnitMeasureGuid.
            if (value is EntityReference<UnitOfMeasure>)
            {
              KeyInfo<Guid> refKey = ((EntityReference<UnitOfMeasure>)value).GetKey<KeyInfo<Guid>>();
              if (null != refKey)
              {
                transformedValue = refKey.Key;
              }
            }
            else
            {
              throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
            }
            break;
          }
        // All other properties, including the plain decimal ones listed in the mapping, are
        // converted by TransactionDetail.
        default:
          transformedValue = TransactionDetail.TransformTransactionDetailPropertyValue(propertyPath, value);
          break;
      }
      return transformedValue;
    }
    /// <summary>
    /// Convert the given value to
    /// the type expected by the BLL layer property identified by the property path
    /// </summary>
    /// <param name="propExpr">A PropertyFilterExpression containing existing values that will be mapped if the proper name is located.</param>
    /// <param name="propertyPath">The property name to transform to a BLLName.</param>
    /// <returns></returns>
    internal static FilterExpression TranslateCheckDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      FilterExpression returnName =  null;
      switch (GetPropertyNameFromPropertyPath(propertyPath))
      {
        // For Key and the properties declared in this class, the filter expression is returned
        // unchanged. Any other name is translated by TransactionDetail.
        case "Key":
          returnName = propExpr;
          break;

        case "InventoryItemReference":
        case "Quantity":
        case "StockingQuantity":
        case "StockingUnitPrice":
        case "UnitOfMeasure":
        case "UnitPrice":
          returnName = propExpr;
          break;

        default:
          returnName = TransactionDetail.TranslateTransactionDetailPropertyFilterExpression(propExpr, propertyPath);
          break;
      }
      return returnName;
    }

    /// <summary>
    /// Takes an Domain Name and returns the appropriately BLL sorter.
    /// </summary>
    /// <param name="domainPropertyPath">Name as it appears in EntityName class.</param>
    /// <param name="bllPropertyPath">Returns as the BLL Name.</param>
    /// <param name="isAscending">Is the sort ascending?</param>
    /// <returns>Filter created from sort.</returns>
    internal static SortExpression TranslateCheckDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
    {
      SortExpression returnValue = null;
      switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
      {
        // The sort is built on the bllPropertyPath the caller supplies. The domain path only
        // decides whether this class handles the sort or passes it to TransactionDetail.
        case "Key":
          returnValue = (isAscending) ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
          break;
        case "InventoryItemReference":
        case "Quantity":
        case "StockingQuantity":
        case "StockingUnitPrice":
        case "UnitOfMeasure":
        case "UnitPrice":
          returnValue = (isAscending) ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
          break;
        default:
          returnValue = TransactionDetail.TranslateTransactionDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
          break;
      }
      return returnValue;
    }
    /// <summary>
    /// Looks up a business-logic name, for example UnitMeasureGuid gives UnitOfMeasure. Names
    /// missing from this class's dictionary are resolved by the base class.
    /// </summary>
    internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
    {
      string returnValue = String.Empty;
      if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out returnValue))
      {
        returnValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
      }
      return returnValue;
    }

    /// <summary>
    /// Checks domain names, the dictionary's values, before asking TransactionDetail. For example,
    /// Quantity is found here, while ItemRecordNumber is not a value and so is passed on.
    /// </summary>
    internal static bool DoesCheckDetailPropertyExist(string propertyName)
    {
      return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || TransactionDetail.DoesTransactionDetailPropertyExist(propertyName);
    }
  }
}
