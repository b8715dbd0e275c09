/*
 * Wraps a business-logic CashDisbursementDetail as a domain expense line on a payment. On top of
 * the domain CashDisbursementDetail base, it adds a Job reference stored as the wrapped
 * JobRecordNumber. The key is generated from the wrapped entity's keys. JobReference is built
 * lazily and cached, written back as an integer record number with a PostPropertySet notification,
 * and dropped by DetachFromDataSource. Static helpers handle Key and JobReference for
 * property-path mapping, filter values, filter expressions and sorting, and pass every other name
 * to CashDisbursementDetail's matching helper.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Peach = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.Exceptions;
using Domain = Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// The attributes link this class to the wrapped business-logic type and to the factory type
    /// that creates it.
    /// </summary>
    [global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(global::Sage.Zenvato.BusinessLogic.CashDisbursementDetail))]
    [global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(global::Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factories.PaymentExpenseLineFactory))]
    public class PaymentExpenseLine : CashDisbursementDetail, ISupportsJobs
    {
        /// <summary>
        /// Cached Job reference; null until first read and again after DetachFromDataSource or
        /// after setting null.
        /// </summary>
        private EntityReference<Job> m_job;
        #region Construction
        // The constructor is marked "internal" because it should only be called by either the EntityFactory or the Domain framework.
        internal PaymentExpenseLine(CompanyContext owningContext, Peach.CashDisbursementDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        { }

        #endregion
        #region IKeyItem Members
        /// <summary>
        /// Hides the base Key with a typed one; the cast assumes KeyAsBaseType was produced by
        /// GenerateKeyFromWrappedEntity as an EntityReference&lt;PaymentExpenseLine&gt;.
        /// </summary>
        public new EntityReference<PaymentExpenseLine> Key { get { return (EntityReference<PaymentExpenseLine>)KeyAsBaseType; } }
        /// <summary>
        /// The key is built from the keys the wrapped entity reports, typed to this class so
        /// filters on Key can match EntityReference&lt;PaymentExpenseLine&gt;.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity() { return EntityReference.Create<PaymentExpenseLine>(this.WrappedEntity.GetKeys()); }
        #endregion
        #region Public Properties
        // This property is placed here for consumption by other framework code.  It is not meant to be used directly by consumers of the domain.
        internal global::Sage.Zenvato.BusinessLogic.CashDisbursementDetail MyEntity
        {
            get
            {
                // Direct cast; a wrapped entity of another type throws InvalidCastException.
                return (global::Sage.Zenvato.BusinessLogic.CashDisbursementDetail)WrappedEntity;
            }
        }

        public EntityReference<Job> JobReference
        {
            get
            {
                // Built from JobRecordNumber on first read, so a record number of 0 still gives a
                // non-null reference keyed on 0.
                if (m_job == null)
                {
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                }
                return m_job;
            }
            set
            {
                // Going through the getter builds the cache first, so assigning a value equal to
                // the current reference does nothing and raises no notification.
                if (this.JobReference != value)
                {
                    // A null or empty reference detaches the job by writing record number 0.
                    if (value != null && !value.IsEmpty)
                    {
                        // Only an integer key can be stored; any other key type throws
                        // RecordNotFoundException before anything is changed.
                        KeyInfo<int> KeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != KeyInfo)
                        {
                            this.MyEntity.JobRecordNumber = KeyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(),"");
                        }
                    }
                    else
                    {
                        this.MyEntity.JobRecordNumber = 0;
                    }
                    // The cache keeps the value as given, so after setting null the next read
                    // rebuilds a reference from record number 0.
                    this.m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }
        #endregion
        #region Private Implementation

        // Releases any domain-provided properties and / or references to other entities (i.e. clears the lazy cache).
        // This method is called by the framework after committing or refreshing an entity.
        protected override void DetachFromDataSource()
        {
            // Dropping the cached job reference makes the next read rebuild it from the refreshed
            // JobRecordNumber; the base class then clears its own state.
            m_job = null;
            base.DetachFromDataSource();
        }

        // This function is not meant to be called by user code.
        internal static String MapPaymentExpenseLinePropertyPath(String propertyPath)
        {
            String bllPropertyPath = String.Empty;
            String propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Key maps to the wrapped field named "GUID", while JobReference maps to
                    // "JobRecordNumber"; other names are mapped by the base detail class.
                    bllPropertyPath = "GUID";
                    break;
                case "JobReference":
                    bllPropertyPath = "JobRecordNumber";
                    break;
                default:
                    bllPropertyPath = CashDisbursementDetail.MapCashDisbursementDetailPropertyPath(propertyPath);
                    break;
            }

            return bllPropertyPath;
        }

        // This function is not meant to be called by user code.
        internal static object TransformPaymentExpenseLinePropertyValue(String propertyPath, Object value)
        {
            object result = value;
            String propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // A Key filter value must be an EntityReference<PaymentExpenseLine>, and only a
                // Guid key is unwrapped to the Guid compared against the wrapped field.
                case "Key":
                    if (value is EntityReference<PaymentExpenseLine>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<PaymentExpenseLine>)value).GetKey<KeyInfo<Guid>>();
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
                case "JobReference":
                    // A JobReference filter value must be an EntityReference<Job>; for example, a
                    // reference keyed on 7 becomes the int 7. A non-integer key leaves the
                    // reference unchanged.
                    if (value is EntityReference<Job>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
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
                    result = CashDisbursementDetail.TransformCashDisbursementDetailPropertyValue(propertyPath, value);
                    break;
            }

            return result;
        }

        // This function is not meant to be called by user code.
        internal static FilterExpression TranslatePaymentExpenseLinePropertyFilterExpression(global::Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression propExpr, String propertyPath)
        {
            FilterExpression result = null;
            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Key and JobReference expressions need no rewriting and are returned as
                    // given; the base class translates every other property.
                    result = propExpr;
                    break;
                case "JobReference":
                    result = propExpr;
                    break;
                default:
                    result = CashDisbursementDetail.TranslateCashDisbursementDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return result;
        }

        // This function is not meant to be called by user code.
        internal static SortExpression TranslatePaymentExpenseLineSorter(String domainPropertyPath, String bllPropertyPath, bool isAscending)
        {
            SortExpression result = null;
            string propertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (propertyName)
            {
                case "Key":
                    // The sort uses the caller-supplied wrapped path, so callers must map the
                    // domain path first; for example "JobReference" ascending orders by
                    // "JobRecordNumber".
                    if (isAscending)
                        result = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        result = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "JobReference":
                    if (isAscending)
                        result = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        result = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    result = CashDisbursementDetail.TranslateCashDisbursementDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return result;
        }

        // Returns the domain property name given the wrapped property name
        // Used to generate the hooked-path reported by the event args.
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propName = string.Empty;
            // Resolves "JobRecordNumber" to "JobReference" and leaves every other wrapped name to
            // the base detail class.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propName))
                propName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return propName;
        }

        // This function is not meant to be called by user code
        internal static bool DoesPaymentExpenseLinePropertyExist(string propertyName)
        {
            // Checks domain names, the dictionary's values, then falls back to the base detail
            // class's list.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || CashDisbursementDetail.DoesCashDisbursementDetailPropertyExist(propertyName);
        }
        #endregion
        #region Private Constants

        /// <summary>
        /// Maps the single wrapped field this class adds to its domain property name.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>{ {"JobRecordNumber","JobReference"} };
        #endregion
        /// <summary>
        /// Adds no steps of its own before saving; all pre-save work happens in the base class.
        /// </summary>
        internal override void PreSave()
        {
            base.PreSave();
        }
    }
}
