/*
 * Wraps an SBS.JobDefaults object, which the base class holds as WrappedEntity, and exposes its
 * four integer account keys as EntityReference<Account> values and its two percentages as
 * decimals. Each reference getter builds a reference from the stored key on first read and caches
 * it. Each setter writes the key, or 0, back into the wrapped object, replaces the cache and
 * reports the change through PostPropertySet. Static helpers turn domain property names and filter
 * values into wrapped property names and integer keys for queries, and a dictionary maps wrapped
 * names back to domain names. DetachFromDataSource empties every cache so the next read rebuilds
 * it, and CacheHasExpired compares the wrapped object with SBS.JobDefaults.Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SBS = Sage.Zenvato.BusinessLogic;
using SBD = Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This is the JobDefaults entity providing all the defaults needed to create Jobs.
    /// It is a singleton.
    /// 
    /// The JobDefaults need to be conditionally cached,
    /// because their availability depends on the licensing.
    /// If there are none available, we don't have them.
    /// We only want to cache them if they are available,
    /// so that the only the Zenvato PTJobDefaults entity knows their availability
    /// and can be updated if that changes.  So, we generate them dynamically. 
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Zenvato.BusinessLogic.JobDefaults))]
    public sealed class JobDefaults : BaseDomainEntity
    {
        // Private storage for entity references.
        private EntityReference<Account> m_AppliedLaborBurdenAccountReference;
        /// <summary>
        /// Like the field above, each of these caches stays null until its getter first runs.
        /// DetachFromDataSource sets it back to null.
        /// </summary>
        private EntityReference<Account> m_LaborBurdenAccountReference;
        private EntityReference<Account> m_PayablesRetainageAccountReference;
        private EntityReference<Account> m_ReceivablesRetainageAccountReference;

        // Private storage for collections.
        private Collections.CustomFieldDefinitionCollection m_CustomFieldDefinitions;

        /// <summary>
        /// Adds no state of its own beyond what the base constructor keeps, so every cache starts
        /// null and fills only when it is first read.
        /// </summary>
        internal JobDefaults(CompanyContext owningContext, SBS.JobDefaults zenvatoEntity)
         : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Every property below reads and writes through this cast. If WrappedEntity held some
        /// other type, the cast would throw InvalidCastException.
        /// </summary>
        internal SBS.JobDefaults MyEntity
        {
            get
            {
                return (SBS.JobDefaults)WrappedEntity;
            }
        }

        #region Entity References

        public EntityReference<Account> AppliedLaborBurdenAccountReference
        {
            get
            {
                // The reference is built only once from the wrapped key and then reused. A stored
                // key of 0, which the setter writes when the reference is cleared, is still
                // wrapped in a KeyInfo here rather than producing null.
                if (m_AppliedLaborBurdenAccountReference == null)
                {
                    // perform the conversion from the KeyInfo wrapped entity
                    // to the proper reference instance.
                    m_AppliedLaborBurdenAccountReference =
                        EntityReference.Create<Account>(
                            new KeyInfo<Int32>(
                                MyEntity.AppLaborBurdenAccnt));
                }
                return m_AppliedLaborBurdenAccountReference;
            }
            set
            {
                // The comparison goes through the getter, not the field, so the cache is first
                // built from the stored key. Assigning the value already held therefore writes
                // nothing and posts no change.
                if (this.AppliedLaborBurdenAccountReference != value)
                {
                    if (value != null && !(value.IsEmpty))
                    {
                        // If the reference does not yield a KeyInfo<Int32>, the value is rejected
                        // with RecordNotFoundException. In that case the wrapped key and the
                        // cached reference are both left as they were.
                        KeyInfo<System.Int32> keyInfo = value.GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            this.MyEntity.AppLaborBurdenAccnt = keyInfo.Key;
                        }
                        else
                        {
                            // throw an exception since this is not a valid value
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // A null or empty reference clears the stored key to 0. For example, a
                        // stored key of 17 becomes 0 after assigning null.
                        this.MyEntity.AppLaborBurdenAccnt = 0;
                    }

                    // The cache stores the assigned value as given. After assigning null the field
                    // is null again, so the next read rebuilds a reference from the key 0 written
                    // above.
                    this.m_AppliedLaborBurdenAccountReference = value;
                    PostPropertySet("AppliedLaborBurdenAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Follows the same read, cache and write-back steps as AppliedLaborBurdenAccountReference,
        /// over the wrapped LaborBurdenAccnt key.
        /// </summary>
        public EntityReference<Account> LaborBurdenAccountReference
        {
            get
            {
                if (m_LaborBurdenAccountReference == null)
                {
                    // perform the conversion from the KeyInfo wrapped entity
                    // to the proper reference instance.
                    m_LaborBurdenAccountReference =
                        EntityReference.Create<Account>(
                            new KeyInfo<Int32>(
                                MyEntity.LaborBurdenAccnt));
                }
                return m_LaborBurdenAccountReference;
            }
            set
            {
                if (this.LaborBurdenAccountReference != value)
                {
                    if (value != null && !(value.IsEmpty))
                    {
                        KeyInfo<System.Int32> keyInfo = value.GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            this.MyEntity.LaborBurdenAccnt = keyInfo.Key;
                        }
                        else
                        {
                            // throw an exception since this is not a valid value
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.LaborBurdenAccnt = 0;
                    }

                    this.m_LaborBurdenAccountReference = value;
                    PostPropertySet("LaborBurdenAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the other reference properties, over the wrapped
        /// PayRetainageAccnt key, with 0 written when the reference is cleared.
        /// </summary>
        public EntityReference<Account> PayablesRetainageAccountReference
        {
            get
            {
                if (m_PayablesRetainageAccountReference == null)
                {
                    // perform the conversion from the KeyInfo wrapped entity
                    // to the proper reference instance.
                    m_PayablesRetainageAccountReference =
                        EntityReference.Create<Account>(
                            new KeyInfo<Int32>(
                                MyEntity.PayRetainageAccnt));
                }
                return m_PayablesRetainageAccountReference;
            }
            set
            {
                if (this.PayablesRetainageAccountReference != value)
                {
                    if (value != null && !(value.IsEmpty))
                    {
                        KeyInfo<System.Int32> keyInfo = value.GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            this.MyEntity.PayRetainageAccnt = keyInfo.Key;
                        }
                        else
                        {
                            // throw an exception since this is not a valid value
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.PayRetainageAccnt = 0;
                    }

                    this.m_PayablesRetainageAccountReference = value;
                    PostPropertySet("PayablesRetainageAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the other reference properties, over the wrapped
        /// RecRetainageAccnt key, with 0 written when the reference is cleared.
        /// </summary>
        public EntityReference<Account> ReceivablesRetainageAccountReference
        {
            get
            {
                if (m_ReceivablesRetainageAccountReference == null)
                {
                    // perform the conversion from the KeyInfo wrapped entity
                    // to the proper reference instance.
                    m_ReceivablesRetainageAccountReference =
                        EntityReference.Create<Account>(
                            new KeyInfo<Int32>(
                                MyEntity.RecRetainageAccnt));
                }
                return m_ReceivablesRetainageAccountReference;
            }
            set
            {
                if (this.ReceivablesRetainageAccountReference != value)
                {
                    if (value != null && !(value.IsEmpty))
                    {
                        KeyInfo<System.Int32> keyInfo = value.GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            this.MyEntity.RecRetainageAccnt = keyInfo.Key;
                        }
                        else
                        {
                            // throw an exception since this is not a valid value
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.RecRetainageAccnt = 0;
                    }

                    this.m_ReceivablesRetainageAccountReference = value;
                    PostPropertySet("ReceivablesRetainageAccountReference", value);
                }
            }
        }

        #endregion

        #region ISimpleEntity properties

        #region Other Properties

        /// <summary>
        /// Passes the value straight through to the wrapped object with no cache and no range
        /// check, so any decimal, including a negative one, is accepted here. A change is posted
        /// only when the new value differs from the current one.
        /// </summary>
        public decimal RetainagePercent
        {
            get
            {
                return MyEntity.RetainagePercent;
            }
            set
            {
                if (this.RetainagePercent != value)
                {
                    MyEntity.RetainagePercent = value;
                    PostPropertySet("RetainagePercent", value);
                }
            }

        }

        /// <summary>
        /// Works the same way as RetainagePercent: it reads and writes the wrapped
        /// LaborBurdenPercent directly and posts only real changes.
        /// </summary>
        public decimal LaborBurdenPercent
        {
            get
            {
                return MyEntity.LaborBurdenPercent;
            }
            set
            {
                if (this.LaborBurdenPercent != value)
                {
                    MyEntity.LaborBurdenPercent = value;
                    PostPropertySet("LaborBurdenPercent", value);
                }
            }

        }
        #endregion

        #endregion

        #region BaseDomainEntity

        /// <summary>
        /// The caches are cleared so that a later read rebuilds them from the wrapped object
        /// instead of returning references built from earlier keys. The custom field collection is
        /// cleared as well, together with the change handlers attached to its items.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Remove all references to Zenvato object model cached elements.
            m_AppliedLaborBurdenAccountReference = null;
            m_LaborBurdenAccountReference = null;
            m_PayablesRetainageAccountReference = null;
            m_ReceivablesRetainageAccountReference = null;
            m_CustomFieldDefinitions = null;

            base.DetachFromDataSource();
        }

        #endregion

        #region Support for Property Mappings for Querying

        /// <summary>
        /// Takes only the last property name from the path and returns the matching wrapped
        /// property name. For example, "ReceivablesRetainageAccountReference" maps to
        /// "RecRetainageAccnt" and "Key" maps to "Guid". Any other name, including
        /// CustomFieldDefinitions, falls through to the base mapping, which receives the full path
        /// rather than the extracted name.
        /// </summary>
        internal static string MapJobDefaultsPropertyPath(string propertyPath)
        {
            string basePropertyName = string.Empty;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    basePropertyName = "Guid";
                    break;
                case "AppliedLaborBurdenAccountReference":
                    basePropertyName = "AppLaborBurdenAccnt";
                    break;
                case "LaborBurdenAccountReference":
                    basePropertyName = "LaborBurdenAccnt";
                    break;
                case "PayablesRetainageAccountReference":
                    basePropertyName = "PayRetainageAccnt";
                    break;
                case "ReceivablesRetainageAccountReference":
                    basePropertyName = "RecRetainageAccnt";
                    break;
                case "RetainagePercent":
                    basePropertyName = "RetainagePercent";
                    break;
                case "LaborBurdenPercent":
                    basePropertyName = "LaborBurdenPercent";
                    break;

                default:
                    basePropertyName = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }

            return basePropertyName;
        }

        /// <summary>
        /// Turns a filter value into the form the wrapped property stores. Reference properties
        /// need an EntityReference&lt;Account&gt; and are reduced to its integer key, while the
        /// percentages and every other name go to the base transform.
        /// </summary>
        internal static object TransformJobDefaultsPropertyValue(string propertyPath, object value)
        {
            object returnValue = value;

            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "AppliedLaborBurdenAccountReference":
                    // A null value fails this type test, so filtering a reference property on null
                    // throws ArgumentException. A reference holding KeyInfo(42) yields 42, while
                    // one whose GetKey returns null is passed on unchanged as the reference object
                    // itself.
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<System.Int32> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            returnValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                // The same test and key extraction as above, for the labor burden account.
                case "LaborBurdenAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<System.Int32> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            returnValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                // The same test and key extraction, for the payables retainage account.
                case "PayablesRetainageAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<System.Int32> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            returnValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                // The same test and key extraction, for the receivables retainage account.
                case "ReceivablesRetainageAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<System.Int32> keyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<System.Int32>>();
                        if (keyInfo != null)
                        {
                            returnValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                default:
                    // Here the full path is passed on, not just the extracted name, so the base
                    // class can apply its own parsing.
                    returnValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
                    break;
            }

            return returnValue;
        }

        #endregion

        #region Support for Property Mapping from Zenvato Entity to Domain Entity

        // a map from the Zenvato entity property paths to
        // the domain entity wrapper names
        private static System.Collections.Generic.Dictionary<string, string> s_propertyToWrappedPropertyList =
            new System.Collections.Generic.Dictionary<string, string>()
        {
            {"AppLaborBurdenAccnt", "AppliedLaborBurdenAccountReference"},
            {"LaborBurdenAccnt", "LaborBurdenAccountReference"},
            {"PayRetainageAccnt", "PayablesRetainageAccountReference"},
            {"RecRetainageAccnt", "ReceivablesRetainageAccountReference"},
            {"CustomFields", "CustomFieldDefinitions"},
            {"RetainagePercent", "RetainagePercent"},
            {"LaborBurdenPercent", "LaborBurdenPercent"},
        };

        /// <summary>
        /// Looks up a wrapped name among the dictionary keys. For example, "CustomFields" gives
        /// "CustomFieldDefinitions" and "PayRetainageAccnt" gives
        /// "PayablesRetainageAccountReference". The lookup uses the dictionary's default comparer,
        /// so it is case-sensitive, and a miss is answered by the base class.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string property = string.Empty;

            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
            {
                property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return property;
        }

        #endregion

        /// <summary>
        /// Is this property name defined for this entity?
        /// </summary>
        /// <param name="propertyName">The full name of the property.</param>
        /// <returns>true if this is the name of a property of this entity.</returns>
        static internal bool DoesJobDefaultsPropertyExist(string propertyName)
        {
            // Searches the dictionary values, which are the domain names, with a linear scan over
            // its seven entries. Names such as "Key" that are not among those values depend on the
            // base check.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                    BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }

        /// <summary>
        /// Gets a collection representing all the custom field definitions applicable to this entity.
        /// </summary>
        public Collections.CustomFieldDefinitionCollection CustomFieldDefinitions
        {
            get
            {
                // The collection is built once, with one definition per element of the wrapped
                // CustomFields array, and each definition is given the array and its own index. An
                // empty array yields an empty collection. Entries added to the wrapped array later
                // are not picked up until DetachFromDataSource clears this field.
                if (m_CustomFieldDefinitions == null)
                {
                    // Return the actual CustomFieldDefinitions collection from the underlying entity,
                    // so that we are always dealing with
                    // the most up to date definitions.
                    List<CustomFieldDefinition> customFieldDefinitions = new List<CustomFieldDefinition>();
                    for (int index = 0; index < this.MyEntity.CustomFields.Length; index++)
                    {
                        CustomFieldDefinition customFieldDefinition =
                            new CustomFieldDefinition(this.MyEntity.CustomFields, index);
                        // The index is looked up when the event fires, not captured at creation. A
                        // change to property P on the third definition therefore posts
                        // "CustomFieldDefinitions[2].P", with the definition itself passed as the
                        // value.
                        customFieldDefinition.PropertyChanged += (sender, e)
                            => PostPropertySet(
                                string.Format("CustomFieldDefinitions[{0}].{1}",
                                        this.CustomFieldDefinitions.IndexOf((CustomFieldDefinition)sender), e.PropertyName), sender);
                        customFieldDefinitions.Add(customFieldDefinition);
                    }

                    // Caching here means every read returns the same collection, so handlers
                    // attached to its items stay in place until a detach.
                    m_CustomFieldDefinitions = new CustomFieldDefinitionCollection(customFieldDefinitions);
                }

                return m_CustomFieldDefinitions;
            }

        }

        /// <summary>
        /// Returns true if licensing has changed since this was generated.
        /// </summary>
        public bool CacheHasExpired
        {
            get
            {
                // Uses reference identity only, not a field-by-field comparison. It returns true
                // as soon as SBS.JobDefaults.Instance returns any object other than the one
                // wrapped here, including null.
                return !object.ReferenceEquals(this.MyEntity, SBS.JobDefaults.Instance);
            }
        }
    }
}
