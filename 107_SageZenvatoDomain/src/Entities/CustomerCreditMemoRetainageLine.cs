/*
 * Wraps a business-logic credit memo detail row as a retainage line and adds a job reference
 * stored in the row's job record number. The static helpers turn domain property paths, filter
 * values, filters and sorts into business-logic terms. They handle Key and JobReference here and
 * pass every other property to the matching CustomerCreditMemoDetail helper. A static map from
 * wrapped names to domain names drives the reverse lookup and the existence check, and both fall
 * back to the base class. The cached job reference is cleared on detach, so it is rebuilt from
 * whatever row is attached next.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Factory = Sage.Zenvato.Domain.Factories.CustomerCreditMemoRetainageLineFactory;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    using Zenvato = Sage.Zenvato.BusinessLogic;

    /// <summary>
    /// Domain entity for the retainage line containing the details of the retainage applied
    /// for a particular customer credit note.
    /// </summary>
    /// <pdk:generated version="1.0.0">
    /// <pdk:methods>
    ///   <pdk:method signature="CustomerCreditMemoRetainageLine" />
    /// </pdk:methods>
    /// </pdk:generated>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Zenvato.CustomerCreditMemoDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factory))]
    public class CustomerCreditMemoRetainageLine : CustomerCreditMemoDetail, ISupportsJobs
    {
        /// <summary>
        /// Cached job reference. The getter builds it lazily from the wrapped JobRecordNumber, the
        /// setter replaces it, and DetachFromDataSource clears it.
        /// </summary>
        private EntityReference<Job> m_job;

        /// <pdk:generated>
        /// <pdk:constructors>
        ///   <pdk:constructor signature="CustomerCreditMemoRetainageLine(Sage.Zenvato.Domain.CompanyContext,Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail)" />
        /// </pdk:constructors>
        /// </pdk:generated>
        internal CustomerCreditMemoRetainageLine(CompanyContext owningContext, Zenvato.CustomerCreditMemoDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        { }

        /// <pdk:generated>
        /// <pdk:properties>
        /// <pdk:property name="Key" />
        /// </pdk:properties>
        /// </pdk:generated>      
        public new EntityReference<CustomerCreditMemoRetainageLine> Key
        {
            get
            {
                // The cast relies on the base key having been created as
                // EntityReference<CustomerCreditMemoRetainageLine>, which is what
                // GenerateKeyFromWrappedEntity below produces.
                return (EntityReference<CustomerCreditMemoRetainageLine>)KeyAsBaseType;
            }
        }
        
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from the wrapped row's own key values, so the domain key always
            // follows the business-logic row.
            return EntityReference.Create<CustomerCreditMemoRetainageLine>(
                WrappedEntity.GetKeys());
        }

        /// <pdk:generated modified="true">
        /// <pdk:properties>
        /// <pdk:property name="MyEntity" />
        /// </pdk:properties>
        /// </pdk:generated>
        
        internal Zenvato.CustomerCreditMemoDetail MyEntity
        {
            get
            {
                // The base stores the wrapped entity untyped; the constructor only accepts a
                // CustomerCreditMemoDetail, so this cast matches what was passed in.
                return (Zenvato.CustomerCreditMemoDetail)base.WrappedEntity;
            }
        }
        /// <pdk:generated modified="true">
        /// <pdk:properties>
        /// <pdk:property name="JobReference" />
        /// </pdk:properties>
        /// </pdk:generated>
        public EntityReference<Job> JobReference
        {
            get
            {
                // The reference is created even when JobRecordNumber is 0, so a line with no job
                // still returns a non-null reference that wraps key 0.
                if (m_job == null)
                {
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                } return m_job;
            }
            set
            {
                // The comparison goes through the getter, so the cache is filled first. Assigning
                // an equal reference changes nothing and sends no property notification.
                if (JobReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        // Only references holding an int key can be stored, because the wrapped
                        // row keeps the job as an int record number.
                        var key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.JobRecordNumber = key.Key;
                        }
                        else
                        {
                            // A reference with any other key type lands here before anything is
                            // written, so the wrapped row and the cache stay unchanged.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // A null or empty reference clears the job by writing 0 to the wrapped
                        // record number.
                        MyEntity.JobRecordNumber = default(int);
                    }
                    // The value is cached as given, even null. A null cache makes the next get
                    // rebuild the reference from record number 0.
                    m_job = value;
                    // The notification is sent only after both the wrapped row and the cache hold
                    // the new value.
                    PostPropertySet("JobReference", value);
                }
            }
        }

        #region Internal Methods
        protected override void DetachFromDataSource()
        {
            // The cache is dropped before the base detach runs, so the next JobReference read
            // rebuilds from the newly attached row rather than returning a stale reference.
            m_job = null;
            base.DetachFromDataSource();
        }

        internal static string MapCustomerCreditMemoRetainageLinePropertyPath(String propertyPath)
        {
            String bllPropertyPath = String.Empty;

            // Only the last name in the path is switched on. For example, "JobReference" maps to
            // "JobRecordNumber", while any other name such as an inherited detail property goes to
            // the base mapper with the full path.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                #region Generated Code

                case "Key": bllPropertyPath = "GUID"; break;
                case "JobReference": bllPropertyPath = "JobRecordNumber"; break; 

                #endregion
    
                default: bllPropertyPath = MapCustomerCreditMemoDetailPropertyPath(propertyPath); break;
            }

            return bllPropertyPath;
        }

        internal static Object TransformCustomerCreditMemoRetainageLinePropertyValue(String propertyPath, Object value)
        {
            // Properties not handled below keep the caller's value unless the base transform
            // replaces it.
            Object newValue = value;
            String propertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                #region Generated Code

            case "Key": 
                // Key filters need an EntityReference of this type, and it is replaced by its
                // Guid. If the reference holds no Guid key, the reference itself is passed through
                // unchanged.
                if (value is EntityReference<CustomerCreditMemoRetainageLine>)
                {
                    KeyInfo<Guid> key = ((EntityReference<CustomerCreditMemoRetainageLine>)value).GetKey<KeyInfo<Guid>>();
                    if (null != key)
                    {
                        newValue = key.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
                break;
            case "JobReference": 
                // For example, a Job reference created from KeyInfo<int>(42) becomes the int 42,
                // so the filter compares directly against JobRecordNumber.
                if (value is EntityReference<Job>)
                {
                    KeyInfo<int> key = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
                    if (null != key)
                    {
                        newValue = key.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
                break; 

                #endregion  

                default: newValue = TransformCustomerCreditMemoDetailPropertyValue(propertyPath, value); break;
            }
            
            return newValue;
        }

        internal static FilterExpression TranslateCustomerCreditMemoRetainageLinePropertyFilterExpression(PropertyFilterExpression propExpr, String propertyPath)
        {
            FilterExpression filterExpr = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                #region Generated Code

                // Both properties of this level need no rewriting, so the expression is returned
                // as is; its values are converted separately by the transform method.
                case "Key": filterExpr = propExpr; break;
                 case "JobReference": filterExpr = propExpr; break; 

                #endregion

                default: filterExpr = TranslateCustomerCreditMemoDetailPropertyFilterExpression(propExpr, propertyPath); break;
            }

            return filterExpr;
        }

        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression TranslateCustomerCreditMemoRetainageLineSorter(String domainPropertyPath, String bllPropertyPath, bool isAscending)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression sorter = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                #region Generated Code

                // The sort uses the business-logic path the caller already mapped; only the
                // direction is chosen here.
                case "Key": sorter = isAscending ? SortExpression.OrderByAscending(bllPropertyPath)
                                                        : SortExpression.OrderByDescending(bllPropertyPath); break;
               case "JobReference": sorter = isAscending ? SortExpression.OrderByAscending(bllPropertyPath)
                                                        : SortExpression.OrderByDescending(bllPropertyPath); break; 

                #endregion CustomerCreditMemoRetainageLine

                default: sorter = TranslateCustomerCreditMemoDetailSorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }

            return sorter;
        }

        /// <summary>
        /// For example, "JobRecordNumber" resolves here to "JobReference"; any other name, such as
        /// "GUID", is resolved by the base class.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainPropertyName = String.Empty;

            // First: try the translators specific to this level in the hierarchy.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
            {
                // Second: if we don't find a specific translation, try the translators for the base class.
                domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return domainPropertyName;
        }

        internal static bool DoesCustomerCreditMemoRetainageLinePropertyExist(string propertyName)
        {
            // Existence is checked against the domain names, which are the map values. So
            // "JobReference" is true here, but "JobRecordNumber" is true only if the base class
            // knows it.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName)
                    || DoesCustomerCreditMemoDetailPropertyExist(propertyName));
        }

        #endregion Internal Methods

        #region PropertyList Logic

        /// <summary>
        /// Keys are business-logic names and values are domain names. Key/GUID is not listed, so
        /// its reverse lookup is left to the base class.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList =
                new Dictionary<string, string>()
                {
                    { "JobRecordNumber", "JobReference" },
                };
        #endregion
    }
}
