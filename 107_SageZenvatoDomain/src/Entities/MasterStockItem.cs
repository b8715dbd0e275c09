/*
 * MasterStockItem wraps a business-logic InventoryItem and exposes its fields as domain
 * properties, turning the integer record numbers for buyer, COGS, inventory, sales account and
 * vendor into EntityReference objects and back again. Getters read through MyEntity. Setters
 * compare against the current value, write to the wrapped entity only when the value differs, and
 * then call PostPropertySet with the domain property name. The five reference properties cache the
 * reference they build in private fields, which DetachFromDataSource clears. Static helpers
 * translate domain property names, filter literals, filter expressions and sort expressions into
 * wrapped-entity terms, and pass any name they do not handle to the InventoryItem versions.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// The attributes link this entity to the business-logic InventoryItem it wraps and to
    /// MasterStockItemFactory as its factory class.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.InventoryItem))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(MasterStockItemFactory))]
    public class MasterStockItem : InventoryItem
    {
        /// <summary>
        /// These are lazy caches for the five reference properties. Null means the next read builds
        /// a fresh reference from the wrapped record number, and DetachFromDataSource sets all five
        /// back to null.
        /// </summary>
        private EntityReference<Employee> m_buyerReference;
        private EntityReference<Account> m_cogsAccountReference;
        private EntityReference<Account> m_inventoryAccountReference;
        private EntityReference<Account> m_salesAccountReference;
        private EntityReference<Vendor> m_vendorReference;

        /// <summary>
        /// The constructor is internal, so instances come from inside the assembly. Both the owning
        /// company context and the wrapped entity go straight to the base class, which owns
        /// WrappedEntity.
        /// </summary>
        internal MasterStockItem(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InventoryItem zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// This hides the base Key with a typed version. The cast below only succeeds at run time
        /// when the stored key really is an EntityReference&lt;MasterStockItem&gt;, which
        /// GenerateKeyFromWrappedEntity ensures for keys it creates.
        /// </summary>
        public new EntityReference<MasterStockItem> Key
        {
            // Casting through object lets the compiler accept the conversion from the base key
            // type. The runtime type check still applies, so a key of another entity type would
            // throw InvalidCastException here.
            get { return (Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.MasterStockItem>)(object)KeyAsBaseType; }
        }

        /// <summary>
        /// The key is built from the wrapped entity's own keys but typed as MasterStockItem, so the
        /// Key property's cast matches.
        /// </summary>
        protected override Sage.Zenvato.Domain.Entities.EntityReference GenerateKeyFromWrappedEntity()
        {
            return Sage.Zenvato.Domain.Entities.EntityReference.Create<MasterStockItem>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// This hides the base MyEntity and exposes WrappedEntity as the business-logic
        /// InventoryItem. Every property in this class reads and writes the wrapped record through
        /// it.
        /// </summary>
        internal new Sage.Zenvato.BusinessLogic.InventoryItem MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.InventoryItem) WrappedEntity; }
        }

        // <summary>
        // The buyer/purchaser used in the purchase management system.  Buyer throughout Zenvato is to
        // be derived from the list of employees assigned to the (new) buyer role.
        // </summary>
        public EntityReference<Employee> BuyerReference
        {
            get
            {
                // The reference is built only on first read. A stored EmpRecordNumber of 0 still
                // produces a reference wrapping KeyInfo<int>(0), not null.
                if (m_buyerReference == null)
                {
                    m_buyerReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Employee>(new KeyInfo<int>(MyEntity.EmpRecordNumber));
                }

                return m_buyerReference;
            }
            set
            {
                // The comparison goes through the getter, so the cache is filled before it runs.
                // When the value equals the current reference, nothing is written and
                // PostPropertySet is not called.
                if (BuyerReference != value)
                {
                    // A null or empty reference clears the buyer by writing 0. Any other reference
                    // must yield an integer key.
                    if ((null != value) && !value.IsEmpty)
                    {
                        // When the reference's key cannot be read as KeyInfo<int> (GetKey returns
                        // null), the setter throws RecordNotFoundException with the reference's
                        // text. The record number and the cache stay unchanged.
                        KeyInfo<int> employeeKeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != employeeKeyInfo) 
                        {
                            MyEntity.EmpRecordNumber = employeeKeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(),"");

                        }
                    }
                    else
                    {

                        // Zero is the record number this setter writes for no buyer, and the
                        // getter will later wrap it as key 0.
                        MyEntity.EmpRecordNumber = 0;
                    }
                    
                    // The passed value itself is cached, including null. A cached null makes the
                    // next read rebuild a reference from record number 0.
                    m_buyerReference = value;
                    // The notification runs only after the wrapped record number and the cache
                    // both hold the new value.
                    PostPropertySet("BuyerReference", value);
                }
            }
        }
        
        // <summary>
        // The COGS account this item is associated with
        // </summary>
        public EntityReference<Account> COGSAccountReference
        {
            get
            {
                if (m_cogsAccountReference == null)
                {
                    // This works the same way as BuyerReference but reads COGSAcctRecordNumber. An
                    // account number of 0 yields a reference with key 0.
                    m_cogsAccountReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.COGSAcctRecordNumber));;
                }

                return m_cogsAccountReference;
            }
            set
            {
                // Unlike the scalar setters, the reference setters have no try/catch. Exceptions
                // from the wrapped entity or from PostPropertySet reach the caller without going
                // through ExceptionTranslator.
                if (COGSAccountReference != value)
                {
                    if ((null != value) && !value.IsEmpty)
                    {
                        // This must be an integer account key. For example, a reference holding
                        // KeyInfo<int>(1200) stores 1200 in COGSAcctRecordNumber.
                        KeyInfo<int> accountKeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != accountKeyInfo)
                        {
                            MyEntity.COGSAcctRecordNumber = accountKeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");

                        }
                    }
                    else
                    {

                        // A null or empty account reference stores 0 as the COGS account number.
                        MyEntity.COGSAcctRecordNumber = 0;
                    }

                    m_cogsAccountReference = value;
                    PostPropertySet("COGSAccountReference", value);
                }
                
            }
        }

        // <summary>
        // Inventory costing method (FIFO, LIFO, Moving Average, Specific Identification, Standard)
        // </summary>
        public InventoryCostingMethod CostingMethod
        {
            // The stored integer is cast to the enum without any range check, so a number that
            // matches no defined member comes back as an undefined InventoryCostingMethod value.
            get {return (InventoryCostingMethod) MyEntity.CostMethod;}
            set 
            {
                 // Any exception thrown while comparing, writing or notifying is caught and
                 // replaced by the one ExceptionTranslator builds for this entity.
                 try
                 {
                    if (CostingMethod != value)
                    {
                        // Convert.ToInt32 on an enum value gives its underlying number, which is
                        // the form CostMethod stores.
                        MyEntity.CostMethod = Convert.ToInt32(value);
                        PostPropertySet("CostingMethod", value);
                    }
                }
                 catch (Exception e)
                {
                    // The translated exception is thrown instead of the original. Callers see the
                    // domain-level exception type, not the wrapped layer's.
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        // <summary>
        // A text description for the item that is used in purchases
        // </summary>
        public string DescriptionForPurchases
        {
            get {return MyEntity.PurchaseDescription;}
            set 
            {
                try
                {
                    // String comparison here is ordinal and treats null and "" as different
                    // values. Setting "" over a null description therefore writes and notifies.
                    if (DescriptionForPurchases != value)
                    {
                        MyEntity.PurchaseDescription = value;
                        PostPropertySet("DescriptionForPurchases", value);
                    }
                }
                 catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }

            }
        }


        // <summary>
        // A text description for the item that is used in sales
        // </summary>
        public string DescriptionForSales
        {
            // The sales description is a separate field on the wrapped entity from the purchase
            // description, so changing one leaves the other alone.
            get {return MyEntity.SalesDescription;}
            set 
            {
                try
                {
                    if (DescriptionForSales != value)
                    {
                        MyEntity.SalesDescription = value;
                        PostPropertySet("DescriptionForSales", value);
                    }
                }
                 catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        // <summary>
        // The inventory account this item is associated with
        // </summary>
        public EntityReference<Account> InventoryAccountReference
        {
            get
            {
                if (m_inventoryAccountReference == null)
                {
                    // The inventory account is cached in its own field, so reading it never
                    // touches the COGS or sales caches.
                    m_inventoryAccountReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.InvAcctRecordNumber));
                }

                return m_inventoryAccountReference;
            }
            set
            {
                // Assigning the same reference again is a no-op, with no write and no
                // PostPropertySet.
                if (InventoryAccountReference != value)
                {
                    if ((null != value) && !value.IsEmpty)
                    {
                        KeyInfo<int> accountKeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != accountKeyInfo)
                        {
                            // The integer key becomes InvAcctRecordNumber. A reference whose key
                            // is not an integer throws instead.
                            MyEntity.InvAcctRecordNumber = accountKeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");

                        }
                    }
                    else
                    {

                        MyEntity.InvAcctRecordNumber = 0;
                    }

                    // Caching the assigned value means a later read returns that same instance
                    // until DetachFromDataSource clears it.
                    m_inventoryAccountReference = value;
                    PostPropertySet("InventoryAccountReference", value);
                }
            }
        }

        // <summary>
        // The inventory location (physical storage place) for this item
        // </summary>
        // <example>
        //    'A1'
        // </example>
        public string Location
        {
            // Location is stored on the wrapped entity as given, with no trimming or validation
            // here, so 'A1' and 'a1' are different values.
            get {return MyEntity.Location;}
            set 
            {
                try
                {
                    if (Location != value)
                    {
                        MyEntity.Location = value;
                        PostPropertySet("Location", value);
                    }
                }
                 catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }

            }
        }

        // <summary>
        // Controls the inventory tracking mode to be based on a "Primary Serial/Lot" field (as opposed to
        // tracking the chronology of each instance of the inventory) -- used in Manufacturing
        // </summary>
        public Sage.Zenvato.DataAccess.AttributeFieldData PrimaryFields
        {
            // The getter returns the wrapped entity's AttributeFieldData object directly, with no
            // caching in this class.
            get { return MyEntity.PrimaryFields; }
            set 
            {
                 try
                 {
                    // Only when this inequality holds is the wrapped value replaced and the change
                    // posted.
                    if ( (PrimaryFields != value))
                    {
                        MyEntity.PrimaryFields = value;
                        PostPropertySet("PrimaryFields", value);
                    }
                }
                 catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        /// <summary>
        /// This overrides the base SalesAccountReference so it is backed by SaleAcctRecordNumber on
        /// the wrapped inventory item, with its own cache field.
        /// </summary>
        public override EntityReference<Account> SalesAccountReference
        {
            get
            {
                if (m_salesAccountReference == null)
                {
                    m_salesAccountReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.SaleAcctRecordNumber));;
                }

                return m_salesAccountReference;
            }
            set
            {
                // Reading SalesAccountReference here fills the cache before the comparison, just
                // as in the other reference setters.
                if (SalesAccountReference != value)
                {
                    if ((null != value) && !value.IsEmpty)
                    {
                        KeyInfo<int> accountKeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != accountKeyInfo)
                        {
                            MyEntity.SaleAcctRecordNumber = accountKeyInfo.Key;
                        }
                        else
                        {
                            // The exception carries the reference's ToString text and an empty
                            // second argument.
                            throw new RecordNotFoundException(value.ToString(), "");

                        }
                    }
                    else
                    {

                        // Zero clears the sales account on the wrapped entity.
                        MyEntity.SaleAcctRecordNumber = 0;
                    }

                    m_salesAccountReference = value;
                    PostPropertySet("SalesAccountReference", value);
                }
            }
        }

        // <summary>
        // Controls the inventory tracking mode to be based on a "Secondary Serial/Lot" field (as opposed to
        // tracking the chronology of each instance of the inventory) -- used in Manufacturing
        // </summary>
        public Sage.Zenvato.DataAccess.AttributeFieldData SecondaryFields
        {
            // SecondaryFields works like PrimaryFields but on a separate wrapped field.
            // PrimaryFields and SecondaryFields appear in the reverse lookup dictionary but not in
            // the path, filter or sort switches, so those helpers pass them to the base class.
            get { return MyEntity.SecondaryFields; }
            set 
            {
                
                try
                {
                    if ( (SecondaryFields != value))
                    {
                        MyEntity.SecondaryFields = value;
                        PostPropertySet("SecondaryFields", value);
                    }
                }
                 catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }


            }
        }

        // <summary>
        // The base unit of measure in which item stock is maintained
        // </summary>
        // <example>
        //    'each', 'Bind'
        // </example>
        public string StockingUM
        {
            // StockingUM is passed through unchanged. For example, 'each' and 'Each' count as
            // different values, and switching between them triggers a write.
            get { return MyEntity.StockingUM; }
            set 
            {
                try
                {
                    if (StockingUM != value)
                    {
                        MyEntity.StockingUM = value; ;
                        PostPropertySet("StockingUM", value);
                    }
                }
                catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        // <summary>
        // A flag to indicate if this record is subject to the commission mechanism provided by CRM
        // </summary>
        public bool SubjectToCommission
        {
            // The flag is stored on the wrapped entity as HasCommission. The filter and sort
            // helpers use that name for SubjectToCommission.
            get {return MyEntity.HasCommission ;}
            set 
            {
                 try
                 {
                    // The setter compares against the current flag, so setting true twice writes
                    // and notifies only once.
                    if (SubjectToCommission != value)
                    {
                        MyEntity.HasCommission = value;
                        PostPropertySet("SubjectToCommission", value);
                    }
                }
                 catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        // <summary>
        // The primary vendor from whom the item will be purchased
        // </summary>
        public EntityReference<Vendor> VendorReference
        {
            get
            {
                if (m_vendorReference == null)
                {
                    // The vendor reference is built lazily from VendorRecordNumber, in the same
                    // way as the buyer and account references.
                    m_vendorReference = Sage.Zenvato.Domain.Entities.EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.VendorRecordNumber));;
                }

                return m_vendorReference;
            }
            set
            {
                if (VendorReference != value)
                {
                    if ((null != value) && !value.IsEmpty)
                    {
                        // Vendor references must carry an integer key. A key of 57 stores 57 in
                        // VendorRecordNumber.
                        KeyInfo<int> vendorKeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != vendorKeyInfo)
                        {
                            MyEntity.VendorRecordNumber = vendorKeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");

                        }
                    }
                    else
                    {

                        // A null or empty vendor reference stores 0.
                        MyEntity.VendorRecordNumber = 0;
                    }

                    // The cache holds exactly what was assigned, so a null assignment leads to a
                    // rebuild from 0 on the next read.
                    m_vendorReference = value;
                    PostPropertySet("VendorReference", value);
                }

            }
        }

        // <summary>
        // The weight of the item based on the stocking unit of measure.
        // </summary>
        public decimal Weight
        {
            // Weight is a decimal in the stocking unit's terms and is read straight from the
            // wrapped entity.
            get {return MyEntity.Weight;}
            set 
            {
                try
                {
                    // Decimal equality ignores scale, so 1.0m and 1.00m compare equal. Assigning
                    // 1.00m over 1.0m writes nothing and raises no notification.
                    if (Weight != value)
                    {
                        MyEntity.Weight = value;
                        PostPropertySet("Weight", value);
                    }
                   
            }
                 catch (Exception e)
                {
                    // Errors from writing the weight are translated like those of the other scalar
                    // properties.
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }
             
            }
        }
        
        // <summary>
        // Detaches the entity from its current data source and clean up all entity references
        // </summary>
        protected override void DetachFromDataSource()
        {
            // All five reference caches are dropped before the base detaches. Any later read then
            // rebuilds its reference from whatever wrapped entity is current, instead of returning
            // one tied to the old source.
            this.m_buyerReference = null;
            this.m_cogsAccountReference = null;
            this.m_inventoryAccountReference = null;
            this.m_salesAccountReference = null;
            this.m_vendorReference = null;
            base.DetachFromDataSource();
        }
        

        // <summary>
        // Maps the domain layer's property paths to the BLL-based property paths in 
        // order to perform filter/sort. The default implementation just destructures the property path,
        // maps each entity property, and reassembles the path. Derived types may need to override.
        // </summary>
        // <param name="propertyPath">The property path at the Domain layer</param>
        // <returns>The mapped property path at the BLL layer</returns>
        internal static string MapMasterStockItemPropertyPath(string propertyPath)
        {
            // The result is only the name the switch picks. Anything in propertyPath beyond the
            // extracted base property name is not carried into the result for the names handled
            // here.
            string mappedPropertyPath = String.Empty;
            // Only the property name extracted from the path is switched on. The full path is kept
            // for the base-class fallback.
            string baseProperty = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            switch (baseProperty)
            {
                // Key maps to Guid, which matches TransformMasterStockItemPropertyValue turning
                // Key references into their Guid.
                case "Key":
                    mappedPropertyPath = "Guid";
                    break;
                // Reference properties map to the integer record-number columns.
                // TransformMasterStockItemPropertyValue supplies the matching integer literal for
                // each.
                case "BuyerReference":
                    mappedPropertyPath = "EmpRecordNumber";
                    break;
                case "COGSAccountReference":
                    mappedPropertyPath = "COGSAcctRecordNumber";
                    break;
                case "CostingMethod":
                    mappedPropertyPath = "CostMethod";
                    break;
                case "DescriptionForPurchases":
                    mappedPropertyPath = "PurchaseDescription";
                    break;
                case "DescriptionForSales":
                    mappedPropertyPath = "SalesDescription";
                    break;
                case "InventoryAccountReference":
                    mappedPropertyPath = "InvAcctRecordNumber";
                    break;
                // Location, StockingUM and Weight keep the same name on both layers but are still
                // listed so they do not fall through to the base mapping.
                case "Location":
                    mappedPropertyPath = "Location";
                    break;
                case "SalesAccountReference":
                    mappedPropertyPath = "SaleAcctRecordNumber";
                    break;
                case "StockingUM":
                    mappedPropertyPath = "StockingUM";
                    break;
                case "SubjectToCommission":
                    mappedPropertyPath = "HasCommission";
                    break;
                case "VendorReference":
                    mappedPropertyPath = "VendorRecordNumber";
                    break;
                case "Weight":
                    mappedPropertyPath = "Weight";
                    break;
                default:
                    // Check the base class...
                    mappedPropertyPath = MapInventoryItemPropertyPath(propertyPath);
                    break;
            }

            return mappedPropertyPath;
        }

        // <summary>
        // Provides perferred translation of literal values (as part of filter/sort) used at the 
        // domain layer to an appropriate literal value used at the BLL layer for this particular entity
        // </summary>
        // <param name="propertyPath">The domain property path corresponding to the incoming literal value</param>
        // <param name="value">The literal value found at the Domain layer</param>
        // <returns>The translated equivalent value at the BLL layer</returns>
        internal static object TransformMasterStockItemPropertyValue(string propertyPath, object value)
        {
            // The value is returned unchanged when no case converts it, for example when a
            // reference's integer or Guid key comes back null.
            object translatedValue = value;

            string domainPropertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (domainPropertyName)
            {
                case "Key":
                    // For Key, a value that is not an EntityReference<MasterStockItem> passes
                    // through untranslated instead of throwing, so a raw Guid literal is accepted
                    // as is.
                    if (value is Sage.Zenvato.Domain.Entities.EntityReference<MasterStockItem>)
                    {
                        // The Key reference is unwrapped to its Guid, matching the Guid column
                        // that MapMasterStockItemPropertyPath gives for Key.
                        KeyInfo<Guid> keyInfoForFilter = ((Sage.Zenvato.Domain.Entities.EntityReference<MasterStockItem>)value).GetKey<KeyInfo<Guid>>();
                        if (null != keyInfoForFilter)
                            translatedValue = keyInfoForFilter.Key;
                    }
                    break;

                case "BuyerReference":
                    // A buyer reference holding KeyInfo<int>(42) becomes the integer 42, which
                    // compares against EmpRecordNumber. Any other value type throws
                    // ArgumentException.
                    if (value is Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Employee>)
                    {
                        KeyInfo<int> keyInfoForFilter = ((Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Employee>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfoForFilter)
                            translatedValue = keyInfoForFilter.Key;
                    }
                    else
                    {
                        // Filtering on a reference property with a raw number is rejected. Callers
                        // must wrap the number in an EntityReference of the right entity type.
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "COGSAccountReference":
                    // COGS, inventory and sales account filters all expect
                    // EntityReference<Account> and unwrap its integer key in the same way.
                    if (value is Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Account>)
                    {
                        KeyInfo<int> keyInfoForFilter = ((Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Account>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfoForFilter)
                            translatedValue = keyInfoForFilter.Key;
                    }
                    else
                    {
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "InventoryAccountReference":
                    if (value is Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Account>)
                    {
                        KeyInfo<int> keyInfoForFilter = ((Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Account>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfoForFilter)
                            translatedValue = keyInfoForFilter.Key;
                    }
                    else
                    {
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesAccountReference":
                    if (value is Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Account>)
                    {
                        KeyInfo<int> keyInfoForFilter = ((Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Account>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfoForFilter)
                            translatedValue = keyInfoForFilter.Key;
                    }
                    else
                    {
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "VendorReference":
                    // Vendor filters need an EntityReference<Vendor>. An account reference passed
                    // here is rejected even if its key is an integer.
                    if (value is Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Vendor>)
                    {
                        KeyInfo<int> keyInfoForFilter = ((Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Vendor>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfoForFilter)
                            translatedValue = keyInfoForFilter.Key;
                    }
                    else
                    {
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                default:
                    // Check the base class...
                    translatedValue = TransformInventoryItemPropertyValue(propertyPath, value);
                    break;
            }

            return translatedValue;
        }

        // <summary>
        // Maps the domain layer's filtering construct into that which is specific to the BLL 
        // utilized by this entity type. 
        // </summary>
        // <param name="propExpr">The incoming property filtering expression to be mapped</param>
        // <param name="propertyPath">The domain property path utilized for the filter property</param>
        // <returns>The appropriate filtering expression to be utilized at the BLL layer</returns>
        internal static FilterExpression TranslateMasterStockItemPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // Every path through the switch assigns the result, so null is returned only if the
            // base-class translation returns null.
            FilterExpression translatedPropExpr = null;

            string domainPropertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (domainPropertyName)
            {
                // Key filters pass through untouched because their literal was already converted
                // to the Guid by the value transform.
                case "Key":
                    // Already done...
                    translatedPropExpr = propExpr;
                    break;
                // Filters on these properties need no change to their expression, since both the
                // name and the literal are converted by the path and value helpers.
                case "BuyerReference":
                case "COGSAccountReference":
                case "CostingMethod":
                case "DescriptionForPurchases":
                case "DescriptionForSales":
                case "InventoryAccountReference":
                case "Location":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "VendorReference":
                case "Weight":
                    // Already done...
                    translatedPropExpr = propExpr;
                    break;
                default:
                    // Do possibilities in the base class...
                    translatedPropExpr = TranslateInventoryItemPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return translatedPropExpr;
        }

        // <summary>
        // Maps the domain layer's sorting constructs into those which are specific to the BLL 
        // utilized by this entity type.
        // </summary>
        // <param name="domainPropertyPath">Domain layer property path of the property to sort on</param>
        // <param name="bllPropertyPath">BLL property path of the property to sort on</param>
        // <param name="isAscending">Whether the values for this property should sort ascending or descending</param>
        // <returns>A SortExpression based upon the BLL property path, sorting direction specified</returns>
        internal static SortExpression TranslateMasterStockItemSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            // For handled names, the sort uses the given wrapped-layer path, and isAscending picks
            // the order. For example, Weight with false gives OrderByDescending on
            // bllPropertyPath.
            SortExpression translatedSortExpression = null;

            string domainPropertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (domainPropertyName)
            {
                // Key and the listed properties are sorted on bllPropertyPath exactly as supplied,
                // and this method does not check that path.
                case "Key":
                    if (isAscending)
                        translatedSortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        translatedSortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "BuyerReference":
                case "COGSAccountReference":
                case "CostingMethod":
                case "DescriptionForPurchases":
                case "DescriptionForSales":
                case "InventoryAccountReference":
                case "Location":
                case "SalesAccountReference":
                case "StockingUM":
                case "SubjectToCommission":
                case "VendorReference":
                case "Weight":
                    if (isAscending)
                        translatedSortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        translatedSortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                        break;
                default:
                    // Do it in the base class...
                    translatedSortExpression = TranslateInventoryItemSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return translatedSortExpression;
        }

        /// <summary>
        /// This reverses the dictionary lookup. For example, "HasCommission" returns
        /// "SubjectToCommission", and unknown wrapped names are resolved by the base class.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(String wrappedPropertyName)
        {
            string property = string.Empty;
            // TryGetValue sets property to null on a miss. The base call then replaces that null.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
            {
                property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return property;
        }

        /// <summary>
        /// Domain names are checked against the dictionary's values, not its keys.
        /// "SubjectToCommission" is found here, while "HasCommission" is true only if the
        /// InventoryItem check knows it.
        /// </summary>
        internal static bool DoesMasterStockItemPropertyExist(string propertyName)
        {
            // ContainsValue scans all entries, and the base-class check runs only when that scan
            // finds nothing.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                InventoryItem.DoesInventoryItemPropertyExist(propertyName);
        }

        /// <summary>
        /// The dictionary maps wrapped-entity names (keys) to domain property names (values), with
        /// 14 entries. It is static and shared by every instance, and its default comparer is
        /// case-sensitive, so lookups must match the exact casing.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList
                        = new Dictionary<string, string>() 
                        {
                            {"EmpRecordNumber", "BuyerReference"},
                            {"COGSAcctRecordNumber", "COGSAccountReference"},
                            {"CostMethod", "CostingMethod"},
                            {"PurchaseDescription", "DescriptionForPurchases"},
                            {"SalesDescription", "DescriptionForSales"},
                            {"InvAcctRecordNumber", "InventoryAccountReference"},
                            {"Location", "Location"},
                            {"PrimaryFields", "PrimaryFields"},
                            {"SaleAcctRecordNumber", "SalesAccountReference"},
                            {"SecondaryFields", "SecondaryFields"},
                            {"StockingUM", "StockingUM"},
                            {"HasCommission", "SubjectToCommission"},
                            {"VendorRecordNumber", "VendorReference"},
                            {"Weight", "Weight"}
                        };
    }
}
