/*
 * Presents a business-logic VendorCreditMemoDetail as a domain purchases line, with a typed key
 * and a job reference kept in step with the wrapped JobRecordNumber and cached between reads. The
 * static helpers translate domain paths, filter values, filter expressions and sorts for this
 * type's own Key and JobReference. Every other property name falls through to the
 * VendorCreditMemoDetail helpers. A small static map connects JobRecordNumber to JobReference for
 * reverse name lookups and property-existence checks, and detaching clears the cached reference.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.Factories;

namespace Sage.Zenvato.Domain.Entities
{
    /// <remarks>
    /// Wrapping class for Zenvato BusinessLogic VendorCreditMemoDetail
    /// </remarks>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.VendorCreditMemoDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.VendorCreditMemoPurchasesLineFactory))]
    public class VendorCreditMemoPurchasesLine : VendorCreditMemoDetail, ISupportsJobs
    {
        internal VendorCreditMemoPurchasesLine(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.VendorCreditMemoDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Get the entity key for this business object, returns keys of type <see cref="EntityReference{VendorCreditMemoPurchasesLine}"/>
        /// </summary>
        public EntityReference<VendorCreditMemoPurchasesLine> Key
        {
            // The cast relies on KeyAsBaseType coming from GenerateKeyFromWrappedEntity below,
            // which builds a reference of this type.
            get { return (EntityReference<VendorCreditMemoPurchasesLine>)this.KeyAsBaseType; }
        }

        /// <inheritdoc cref="BaseDomainEntity.GenerateKeyFromWrappedEntity" />
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the key from the keys of the wrapped record; the Key filter transform expects
            // that key to be a Guid.
            return EntityReference.Create<VendorCreditMemoPurchasesLine>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Return the entity that was wrapped by this object, unwrapped.
        /// </summary>
        internal new Sage.Zenvato.BusinessLogic.VendorCreditMemoDetail MyEntity
        {
            // Hides the inherited MyEntity with the wrapped entity cast to the business-logic
            // detail type that is passed to the constructor.
            get { return (Sage.Zenvato.BusinessLogic.VendorCreditMemoDetail)this.WrappedEntity; }
        }

        /// <summary>
        /// A null field means "not yet built", so the getter recreates it from JobRecordNumber; it
        /// does not mean the line has no job.
        /// </summary>
        private EntityReference<Sage.Zenvato.Domain.Entities.Job> m_job;

        /// <summary>
        /// Get or set the object reference for the <see cref="Job"/>
        /// </summary>
        public EntityReference<Sage.Zenvato.Domain.Entities.Job> JobReference
        {
            get
            {
                if (m_job == null)
                {
                    // Even a JobRecordNumber of 0 produces a non-null reference holding key 0.
                    m_job = EntityReference.Create<Sage.Zenvato.Domain.Entities.Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                }
                return m_job;
            }
            set
            {
                // Reading through the getter builds the cache before comparing, so setting an
                // equal reference raises no PostPropertySet call.
                if (JobReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        // Without an int key the job number cannot be written, so a
                        // RecordNotFoundException is thrown and neither the record nor the cache
                        // changes.
                        if (null != key)
                        {
                            MyEntity.JobRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // Null or empty clears the job to number 0.
                        MyEntity.JobRecordNumber = 0;
                    }
                    // The assigned value is cached as it is; a null here makes the next read
                    // rebuild a reference to job 0.
                    m_job = value;
                    // Notifies only after the wrapped record and the cache both hold the new
                    // value.
                    this.PostPropertySet("JobReference", value);
                }
            }
        }

        /// <inheritdoc cref="BaseDomainEntity.DetachFromDataSource" />
        protected override void DetachFromDataSource()
        {
            // Clearing the cached reference before base detach means a later read re-reads
            // JobRecordNumber instead of returning an old reference.
            this.m_job = null;

            base.DetachFromDataSource();
        }

        /// <summary>
        /// Maps a domain property path to the underlying BLL property path for <see cref="VendorCreditMemoPurchasesLine"/>
        /// </summary>
        internal static System.String MapVendorCreditMemoPurchasesLinePropertyPath(System.String propertyPath)
        {
			string mappedPath = string.Empty;
			// The case is chosen by the property name extracted from the path. For example, "Key"
			// becomes "GUID" and "JobReference" becomes "JobRecordNumber", and every other name is
			// mapped by VendorCreditMemoDetail.
			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					mappedPath = "GUID";
					break;
				case "JobReference":
					mappedPath = "JobRecordNumber";
					break;
				default:
					mappedPath = VendorCreditMemoDetail.MapVendorCreditMemoDetailPropertyPath(propertyPath);
					break;
			}
			return mappedPath;
        }
        /// <summary>
        /// Transforms property values for use with <see cref="VendorCreditMemoPurchasesLine"/> property paths to the underlying BLL property access.
        /// </summary>
        internal static System.Object TransformVendorCreditMemoPurchasesLinePropertyValue(System.String propertyPath, System.Object value)
        {
            // Unless a case replaces it, the original value is returned.
            object transformedValue = value;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch(propertyName)
            {
				case "Key":
					// Key filters need a reference of this entity type, whose Guid key becomes the
					// value. A reference lacking a Guid key is returned as is, and any other value
					// type throws ArgumentException.
					if (value is EntityReference<VendorCreditMemoPurchasesLine>)
					{
						KeyInfo<Guid> key = ((EntityReference<VendorCreditMemoPurchasesLine>)value).GetKey<KeyInfo<Guid>>();
						if (null != key)
						{
							transformedValue = key.Key;
						}
						break;
					}
					throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
				case "JobReference":
					// For example, a Job reference with int key 7 turns into 7, which suits the
					// JobRecordNumber column produced by the path mapping.
					if (value is EntityReference<Job>)
					{
						KeyInfo<int> key = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
						if (null != key)
						{
							transformedValue = key.Key;
						}
						break;
					}
					throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
				default:
					transformedValue = VendorCreditMemoDetail.TransformVendorCreditMemoDetailPropertyValue(propertyPath, value);
					break;
            }
            return transformedValue;
        }

        /// <summary>
        /// Translates a domain property path filter expression to a BLL property path filter expression for <see cref="VendorCreditMemoPurchasesLine"/>
        /// </summary>
        internal static FilterExpression TranslateVendorCreditMemoPurchasesLinePropertyFilterExpression(PropertyFilterExpression propExpr, System.String propertyPath)
        {
			FilterExpression bllExpression = null;
			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					// Key and JobReference expressions come back untouched, and other names are
					// translated by the base detail class.
					bllExpression = propExpr;
					break;
				case "JobReference":
					bllExpression = propExpr;
					break;
				default:
					bllExpression = VendorCreditMemoDetail.TranslateVendorCreditMemoDetailPropertyFilterExpression(propExpr, propertyPath);
					break;
			}
			return bllExpression;
        }

        /// <summary>
        /// Translates a domain property path sort expression to a BLL property path sort expression for <see cref="VendorCreditMemoPurchasesLine"/>
        /// </summary>
        internal static SortExpression TranslateVendorCreditMemoPurchasesLineSorter(System.String domainPropertyPath, System.String bllPropertyPath, System.Boolean isAscending)
        {
			SortExpression bllSorter = null;
			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
			{
				// The sort for each of this type's two properties uses the given bllPropertyPath
				// in the requested direction, and other names go to the base sorter.
				case "Key":
					if (isAscending)
					{
						bllSorter = SortExpression.OrderByAscending(bllPropertyPath);
						break;
					}
					bllSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "JobReference":
					if (isAscending)
					{
						bllSorter = SortExpression.OrderByAscending(bllPropertyPath);
						break;
					}
					bllSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				default:
					bllSorter = VendorCreditMemoDetail.TranslateVendorCreditMemoDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}
			return bllSorter;
        }

        /// <summary>
        /// Maps a wrapped name back to its domain name: "JobRecordNumber" yields "JobReference",
        /// and unmapped names fall back to the base lookup.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty; ;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return propertyName;
        }

        /// <summary>
        /// Keys hold wrapped business-logic names and values hold domain names; the static
        /// dictionary is shared by every instance.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList
            = new Dictionary<string, string>()
            {
                { "JobRecordNumber", "JobReference" }
            };
        /// <summary>
        /// Answers whether or not the supplied property name exists on the VendorCreditMemoPurchasesLine class
        /// </summary>
        internal static System.Boolean DoesVendorCreditMemoPurchasesLinePropertyExist(System.String propertyName)
        {
			// Looks among the values, so the domain name "JobReference" counts as existing, while
			// the wrapped name "JobRecordNumber" does not unless the base check accepts it.
			return VendorCreditMemoPurchasesLine.s_propertyToWrappedPropertyList.ContainsValue(propertyName)
				 || VendorCreditMemoDetail.DoesVendorCreditMemoDetailPropertyExist(propertyName);
		}
	}
}
