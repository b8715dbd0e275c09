/*
 * Wraps the business-logic payables defaults record (Peach.APDefaults) as a domain entity. Its
 * integer account record numbers are exposed as Account entity references, and its terms, payment
 * method names, vendor custom fields and age definitions are exposed as domain types. Each wrapper
 * is built lazily on first read and cached in a field. Setters write plain record numbers back to
 * the wrapped entity and report the change through PostPropertySet. DetachFromDataSource empties
 * most caches so the next read rebuilds them from the wrapped entity. Static helpers map domain
 * property names to wrapped field names and turn filter values into integer keys, and pass any
 * other name on to BaseDomainEntity.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Peach = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// The attribute links this domain class to the business-logic APDefaults type it wraps, which
    /// MyEntity casts to.
    /// </summary>
    [global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(global::Sage.Zenvato.BusinessLogic.APDefaults))]
    public sealed class PayablesDefaults : BaseDomainEntity
    {
        #region Private Data Members

        /// <summary>
        /// Cached Account references, one per record-number field on the wrapped entity; null means
        /// the getter has not built one yet or DetachFromDataSource has cleared it.
        /// </summary>
        private EntityReference<Account> m_CashAccountReference;
        private EntityReference<Account> m_DiscountAccountReference;
        private EntityReference<Account> m_PayablesAccountReference;
        /// <summary>
        /// Lazily built wrapper collections over the wrapped entity's payment methods and custom
        /// fields; null until first read and again after DetachFromDataSource.
        /// </summary>
        private PaymentMethodNameCollection m_PaymentMethodNames;
        private EntityReference<Account> m_PurchaseAccountReference;
        private PaymentTerms m_Terms;
        private CustomFieldDefinitionCollection m_VendorCustomFieldDefinitions;
        private EntityReference<Account> m_WriteChecksCashAccountReference;
        /// <summary>
        /// Holds copies of the shared defaults' age columns; DetachFromDataSource does not reset
        /// it, so once built it stays for the life of this object.
        /// </summary>
        private List<global::Sage.Zenvato.DataAccess.AgeDefinitionData> _AgeDefinitions;
        #endregion
        #region Construction
        // The constructor is marked "internal" because it should only be called by either the EntityFactory or the Domain framework.
        internal PayablesDefaults(CompanyContext owningContext, Peach.APDefaults zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        { }

        #endregion
        #region Public Properties
        // This property is placed here for consumption by other framework code.  It is not meant to be used directly by consumers of the domain.
        internal global::Sage.Zenvato.BusinessLogic.APDefaults MyEntity
        {
            get
            {
                // A direct cast, so WrappedEntity must be an APDefaults or an InvalidCastException
                // is thrown; every property below reads and writes through this.
                return (global::Sage.Zenvato.BusinessLogic.APDefaults)WrappedEntity;
            }
        }

        public EntityReference<Account> CashAccountReference
        {
            get
            {
                // Builds the reference from the current record number on first use, so a record
                // number of 0 still yields a non-null reference keyed on 0.
                if (m_CashAccountReference == null)
                {
                    m_CashAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.CashAcntRecordNumber));
                }
                return m_CashAccountReference;
            }
            set
            {
                // Reading through the getter first makes sure the cached reference exists, so
                // assigning a value equal to the current one writes nothing and raises no
                // notification.
                if (this.CashAccountReference != value)
                {
                    // A null or empty reference clears the account by storing record number 0
                    // instead of resolving a key.
                    if (value != null && !value.IsEmpty)
                    {
                        // Only an integer key can be stored in CashAcntRecordNumber; a reference
                        // whose key is not a KeyInfo<int> throws RecordNotFoundException before
                        // the wrapped entity or cache is touched.
                        KeyInfo<int> KeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != KeyInfo)
                        {
                            this.MyEntity.CashAcntRecordNumber = KeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(),"");
                        }
                    }
                    else
                    {
                        // Zero is the record number written for "no account".
                        this.MyEntity.CashAcntRecordNumber = 0;
                    }
                    // The value is cached as given, even null; after setting null, the next read
                    // rebuilds a reference from record number 0 because the cache is null again.
                    this.m_CashAccountReference = value;
                    // The notification is raised only after the wrapped entity and cache both hold
                    // the new value.
                    PostPropertySet("CashAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Same lazy-read and write-back pattern as CashAccountReference, backed by
        /// DiscAcntRecordNumber.
        /// </summary>
        public EntityReference<Account> DiscountAccountReference
        {
            get
            {
                if (m_DiscountAccountReference == null)
                {
                    m_DiscountAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.DiscAcntRecordNumber));
                }
                return m_DiscountAccountReference;
            }
            set
            {
                if (this.DiscountAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> KeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != KeyInfo)
                        {
                            this.MyEntity.DiscAcntRecordNumber = KeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(),"");
                        }
                    }
                    else
                    {
                        this.MyEntity.DiscAcntRecordNumber = 0;
                    }
                    this.m_DiscountAccountReference = value;
                    PostPropertySet("DiscountAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Same pattern as CashAccountReference, backed by APAcctRecordNumber.
        /// </summary>
        public EntityReference<Account> PayablesAccountReference
        {
            get
            {
                if (m_PayablesAccountReference == null)
                {
                    m_PayablesAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.APAcctRecordNumber));
                }
                return m_PayablesAccountReference;
            }
            set
            {
                if (this.PayablesAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> KeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != KeyInfo)
                        {
                            this.MyEntity.APAcctRecordNumber = KeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(),"");
                        }
                    }
                    else
                    {
                        this.MyEntity.APAcctRecordNumber = 0;
                    }
                    this.m_PayablesAccountReference = value;
                    PostPropertySet("PayablesAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Same pattern as CashAccountReference, backed by DefPurcAcctRecNum.
        /// </summary>
        public EntityReference<Account> PurchaseAccountReference
        {
            get
            {
                if (m_PurchaseAccountReference == null)
                {
                    m_PurchaseAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.DefPurcAcctRecNum));
                }
                return m_PurchaseAccountReference;
            }
            set
            {
                if (this.PurchaseAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> KeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != KeyInfo)
                        {
                            this.MyEntity.DefPurcAcctRecNum = KeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(),"");
                        }
                    }
                    else
                    {
                        this.MyEntity.DefPurcAcctRecNum = 0;
                    }
                    this.m_PurchaseAccountReference = value;
                    PostPropertySet("PurchaseAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Same pattern as CashAccountReference, backed by WCCashAcctRecNum.
        /// </summary>
        public EntityReference<Account> WriteChecksCashAccountReference
        {
            get
            {
                if (m_WriteChecksCashAccountReference == null)
                {
                    m_WriteChecksCashAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.WCCashAcctRecNum));
                }
                return m_WriteChecksCashAccountReference;
            }
            set
            {
                if (this.WriteChecksCashAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> KeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != KeyInfo)
                        {
                            this.MyEntity.WCCashAcctRecNum = KeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(),"");
                        }
                    }
                    else
                    {
                        this.MyEntity.WCCashAcctRecNum = 0;
                    }
                    this.m_WriteChecksCashAccountReference = value;
                    PostPropertySet("WriteChecksCashAccountReference", value);
                }
            }
        }
        #endregion
        #region Private Implementation

        // Releases any domain-provided properties and / or references to other entities (i.e. clears the lazy cache).
        // This method is called by the framework after committing or refreshing an entity.
        protected override void DetachFromDataSource()
        {
            // Clearing each cache forces the getters to rebuild from the wrapped entity's current
            // values, so references and collections built before a commit or refresh are not
            // handed out again.
            m_CashAccountReference = null;
            m_DiscountAccountReference = null;
            m_PayablesAccountReference = null;
            m_PaymentMethodNames = null;
            m_PurchaseAccountReference = null;
            m_Terms = null;
            m_VendorCustomFieldDefinitions = null;
            m_WriteChecksCashAccountReference = null;
            // The base class finishes its own detach after this class's caches are emptied.
            base.DetachFromDataSource();
        }

        // This function is not meant to be called by user code.
        internal static string MapPayablesDefaultsPropertyPath(string propertyPath)
        {
            string bllPropertyPath = string.Empty;
            // Only the property name taken from the path drives the switch; for example
            // "CashAccountReference" maps to the wrapped field "CashAcntRecordNumber".
            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // The domain Key maps to the wrapped entity's "Guid" field.
                case "Key":
                    bllPropertyPath = "Guid";
                    break;
                case "CashAccountReference":
                    bllPropertyPath = "CashAcntRecordNumber";
                    break;
                case "DiscountAccountReference":
                    bllPropertyPath = "DiscAcntRecordNumber";
                    break;
                case "PayablesAccountReference":
                    bllPropertyPath = "APAcctRecordNumber";
                    break;
                case "PurchaseAccountReference":
                    bllPropertyPath = "DefPurcAcctRecNum";
                    break;
                case "WriteChecksCashAccountReference":
                    bllPropertyPath = "WCCashAcctRecNum";
                    break;
                default:
                    // Names not handled here, including PaymentMethodNames, Terms and
                    // VendorCustomFieldDefinitions, are resolved by the base entity's mapping.
                    bllPropertyPath = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }

            return bllPropertyPath;
        }

        // This function is not meant to be called by user code.
        internal static object TransformPayablesDefaultsPropertyValue(string propertyPath, object value)
        {
            // Starts from the value unchanged, so a reference without an integer key passes
            // through as the reference object itself.
            object result = value;
            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "CashAccountReference":
                    // Filter values on account-reference properties must be
                    // EntityReference<Account>; for example, a reference keyed on 12 becomes the
                    // int 12 to compare against CashAcntRecordNumber.
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        // Only an integer key is unwrapped; any other key type leaves result as
                        // the original reference.
                        if (null != keyInfo)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        // This will be caught later and an exception thrown
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property \'{0}\'", propertyPath));
                    }
                    break;
                // Same conversion as CashAccountReference, for DiscAcntRecordNumber filters.
                case "DiscountAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        // This will be caught later and an exception thrown
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property \'{0}\'", propertyPath));
                    }
                    break;
                // Same conversion as CashAccountReference, for APAcctRecordNumber filters.
                case "PayablesAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        // This will be caught later and an exception thrown
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property \'{0}\'", propertyPath));
                    }
                    break;
                // Same conversion as CashAccountReference, for DefPurcAcctRecNum filters.
                case "PurchaseAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        // This will be caught later and an exception thrown
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property \'{0}\'", propertyPath));
                    }
                    break;
                // Same conversion as CashAccountReference, for WCCashAcctRecNum filters.
                case "WriteChecksCashAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        // This will be caught later and an exception thrown
                        throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property \'{0}\'", propertyPath));
                    }
                    break;
                default:
                    // Any other property's value is converted by the base entity's rules.
                    result = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
                    break;
            }

            return result;
        }

        // Returns the domain property name given the wrapped property name
        // Used to generate the hooked-path reported by the event args.
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            // Looks up the wrapped field name as a dictionary key; for example
            // "APAcctRecordNumber" yields "PayablesAccountReference", and unknown names are
            // resolved by the base class.
            string propName = string.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propName))
                propName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return propName;
        }

        // This function is not meant to be called by user code
        internal static bool DoesPayablesDefaultsPropertyExist(string propertyName)
        {
            // Searches the dictionary's values, which are domain property names, so a wrapped
            // field name such as "CashAcntRecordNumber" is not matched here unless the base check
            // accepts it.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }
        #endregion
        #region Private Constants

        /// <summary>
        /// Keys are wrapped-entity field names and values are domain property names;
        /// GetPropertyFromWrappedProperty reads it by key and DoesPayablesDefaultsPropertyExist
        /// scans its values.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>{ {"CashAcntRecordNumber","CashAccountReference"},{"DiscAcntRecordNumber","DiscountAccountReference"},{"APAcctRecordNumber","PayablesAccountReference"},{"PaymentMethods","PaymentMethodNames"},{"DefPurcAcctRecNum","PurchaseAccountReference"},{"NOMAPPING_Terms","Terms"},{"CustomFields","VendorCustomFieldDefinitions"},{"WCCashAcctRecNum","WriteChecksCashAccountReference"} };
        #endregion
        #region Public Properties
        public CustomFieldDefinitionCollection VendorCustomFieldDefinitions
        {
            get {
    // Built once from the wrapped CustomFields array and reused until DetachFromDataSource clears
    // it.
    if ( m_VendorCustomFieldDefinitions == null )
    {
        var list = new System.Collections.Generic.List<Domain.DataTypes.CustomFieldDefinition>();
        // One definition per array slot, each constructed over the shared array and its index
        // rather than over a copied element.
        for ( var i = 0 ; i < MyEntity.CustomFields.Length ; i++ )
        {
            var definition = new Domain.DataTypes.
                CustomFieldDefinition( MyEntity.CustomFields, i );
            // Each definition's change is re-raised as an indexed path, such as
            // "VendorCustomFieldDefinitions[2]." followed by the changed property name. The index
            // is looked up at event time in the collection returned by this property.
            definition.PropertyChanged +=
                ( object sender,
                  PropertyChangedEventArgs
                      e ) => PostPropertySet( string
                                                  .Format(
                                                  "VendorCustomFieldDefinitions[{0}].{1}",
                                                  VendorCustomFieldDefinitions
                                                      .IndexOf( ( Domain
                                                                      .DataTypes
                                                                      .
                                                                      CustomFieldDefinition
                                                                  ) sender ),
                                                  e.PropertyName ), sender );
            list.Add( definition );
        }
        // The collection is assigned only after all definitions are created and hooked, so a
        // partly built list is never cached.
        m_VendorCustomFieldDefinitions =
            new
                Domain.Collections.
                CustomFieldDefinitionCollection( list );
    }
    return m_VendorCustomFieldDefinitions;
}
        }

        public PaymentTerms Terms
        {
            get
            {
                // Wraps the wrapped entity's terms with this entity's context on first read.
                if (m_Terms == null) { m_Terms = new PaymentTerms(Context, MyEntity.Terms); }
                return m_Terms;
            }
            set
            {
                try
                {
                    // The cache is cleared before the write, so the next read wraps whatever the
                    // wrapped entity then holds. A null value only clears the cache, with no write
                    // and no notification.
                    m_Terms = null;
                    if (value != null) {
                        // The wrapped terms object of the supplied PaymentTerms is stored directly
                        // on the wrapped entity.
                        MyEntity.Terms = value.MyEntity;
                        PostPropertySet("Terms", value);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure during the write is rethrown as the domain exception produced by
                    // ExceptionTranslator for this entity.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        /// <summary>
        /// Flags whether the wrapped defaults are no longer
        /// the current shared defaults instance.
        /// </summary>
        public Boolean CacheHasExpired
        {
            get
            {
                // Compares object identity, not contents; it turns true as soon as
                // APDefaults.Instance refers to a different object than the one this entity wraps.
                return (!ReferenceEquals(this.MyEntity, Peach.APDefaults.Instance));
            }
        }

        public  PaymentMethodNameCollection PaymentMethodNames
        {
            get {
    // Built once from the wrapped PaymentMethods collection and reused until DetachFromDataSource
    // clears it.
    if ( m_PaymentMethodNames == null )
    {
        var list = new System.Collections.Generic.List<Domain.DataTypes.PaymentMethodName>();
        // One PaymentMethodName per position in PaymentMethods, each built over the shared
        // collection and its index.
        for ( var i = 0 ; i < MyEntity.PaymentMethods.Count ; i++ )
        {
            var definition =
                new
                    Domain.DataTypes.
                    PaymentMethodName(
                                   MyEntity.
                                       PaymentMethods,
                                   i );
            // Changes are re-raised under an indexed path of the form
            // "PaymentMethodNames[index].property". The index comes from IndexOf on this
            // property's collection when the event fires.
            definition.
                PropertyChanged
                += (
                       object
                           sender,
                       PropertyChangedEventArgs
                           e
                   ) =>
                   PostPropertySet(
                                   string
                                       .
                                       Format(
                                              "PaymentMethodNames[{0}].{1}",
                                              PaymentMethodNames
                                                  .
                                                  IndexOf(
                                                          (
                                                              Domain
                                                                  .DataTypes
                                                                  .
                                                                  PaymentMethodName
                                                          )
                                                          sender ),
                                              e.PropertyName ), sender );
            list.Add( definition );
        }
        // Cached only after every entry is created and hooked.
        m_PaymentMethodNames =
            new
                Domain.Collections.
                PaymentMethodNameCollection(
                                                                                                               list );
    }
    return
        m_PaymentMethodNames;
}
        }

        /// <summary>
        /// This is a copy of the age definitions stored in the Zenvato.BLL.APDefaults
        /// </summary>
        public List<global::Sage.Zenvato.DataAccess.AgeDefinitionData> AgeDefinitions
        {
            get
            {
                // Reads from the shared APDefaults.Instance rather than from MyEntity, so the
                // copies reflect the instance current at first read.
                if (_AgeDefinitions == null)
                {
                    _AgeDefinitions = new List<global::Sage.Zenvato.DataAccess.AgeDefinitionData>();
                    foreach (global::Sage.Zenvato.DataAccess.AgeDefinitionData ageCol in global::Sage.Zenvato.BusinessLogic.APDefaults.Instance.AgeCols)
                    {
                        // Each age column is copied into a new AgeDefinitionData from its label
                        // and number of days. Adding or removing items in this list therefore
                        // leaves AgeCols unchanged.
                        _AgeDefinitions.Add(new global::Sage.Zenvato.DataAccess.AgeDefinitionData(ageCol.Label, ageCol.NumberOfDays));
                    }
                }
                return _AgeDefinitions;
            }
        }
        #endregion
    }
}
