using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents a Zenvato Job in a Company object database.
    /// </summary>
    /// <remarks>
    /// The Job object.
    /// </remarks>
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(global::Sage.Zenvato.BusinessLogic.Job))]
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.JobFactory))]
    public class Job : BaseDomainEntity
    {
        /// <summary>
        /// Our constructor to create a new Job domain entity for the passed owningContext.
        /// </summary>
        /// <param name="owningContext">The company context passed along in the constructor.</param>
        /// <param name="zenvatoEntity">The wrapped entity on which this domain object is based.</param>
        /// <remarks>
        /// Calls into the base constructor to ensure our base entity is created.
        /// </remarks>
        internal Job(CompanyContext owningContext, BusinessLogic.Job zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// The key used to uniquely identify this Job instance.
        /// </summary>
        public new EntityReference<Job> Key
        {
            get
            {
                // Cast is assumed to hold because GenerateKeyFromWrappedEntity always creates a
                // Job reference.
                return (EntityReference<Job>)KeyAsBaseType;
            }
        }

        /// <summary>
        /// Obtain the key for the entity.
        /// </summary>
        /// <returns>An EntityReference that points to the entity.</returns>
        /// <remarks>
        /// In general, we don't expect the key to change during the lifetime of the instance.
        /// This is true for both local and remote instances.  Consequently, we always generate the
        /// key on demand to avoid caching issues with keys that could change.  The exception
        /// is when the entity is saved and receives its key.
        /// </remarks>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Built from the wrapped entity's current keys, so a key assigned on save is picked
            // up.
            return EntityReference.Create<Job>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// The typed property that returns the underlying Zenvato entity.
        /// </summary>
        /// <returns>Returns the typed job entity that this domain object represents.</returns>
        /// <remarks>
        /// Used throughout the implementation to avoid continually casting to the typed entity.
        /// </remarks>
        internal new BusinessLogic.Job MyEntity
        {
            get
            {
                return (BusinessLogic.Job)WrappedEntity;
            }
        }

        /// <summary>
        /// Get or set the description of this Job instance.
        /// </summary>
        public String Description
        {
            get
            {
                return MyEntity.Description;
            }
            set
            {
                try
                {
                    // Unchanged values skip both the write and the notification; null compares as
                    // any other string.
                    if (Description != value)
                    {
    					MyEntity.Description = value;
    					PostPropertySet("Description", value);
                    }
                }
                catch (Exception error)
                {
                    // Something bad has happened, translate it into the domain layer and pass it up the chain
                    throw ExceptionTranslator.TranslateDomainException(this, error);
                }
            }
        }

        /// <summary>
        /// Get or set the user identifier of this Job instance.
        /// </summary>
        public new String ID
        {
            get
            {
                return MyEntity.ID;
            }
			set
			{
                try
                {
                    // Hides the base ID; writes go only to the wrapped Job's ID and post under
                    // "ID".
                    if (ID != value)
                    {
    					MyEntity.ID = value;
    					PostPropertySet("ID", value);
                    }
                }
                catch (Exception error)
                {
                    // Something bad has happened, translate it into the domain layer and pass it up the chain
					throw ExceptionTranslator.TranslateDomainException(this, error);
                }
			}
        }

        /// <summary>
        /// Gets or sets if the Job is inactive.
        /// </summary>
        public Boolean IsInactive
        {
            get
            {
                return MyEntity.IsInactive;
            }
            set
            {
                try
                {
                    // Posting only on change keeps repeated sets from marking the entity modified.
                    if (IsInactive != value)
                    {
    					MyEntity.IsInactive = value;
    					PostPropertySet("IsInactive", value);
                    }
                }
                catch (Exception error)
                {
                    // Something bad has happened, translate it into the domain layer and pass it up the chain
                    throw ExceptionTranslator.TranslateDomainException(this, error);
                }
            }
        }

        /// <summary>
        /// Returns the string representing the mapped name of the propertyPath argument on this domain entity type.
        /// </summary>
        /// <remarks>
        /// This method is used in tandem by the <see cref="BaseDomainEntity.GetPropertyPath"/> method to produce
        /// mapped property paths for input into the <see cref="Sage.Zenvato.Domain.Factories.BaseEntityFactory{T}.GetBySaveStatus"/> method to ensure
        /// any instances found correlates to existing entities of this domain entity type, e.g.,
        /// NOT a different domain entity type like its peer <see cref="SalesInvoice"/>.
        /// For example, <see cref="Factories.GLAccountFactory.GetByAccountType"/> calls GetBySaveStatus
        /// with the "AccountType" property path. This method maps from the "AccountType" domain
        /// entity property path to the "Type" wrapped entity property path for/on the GLAccount
        /// domain entity type.
        /// </remarks>
        /// <param name="propertyPath">The propertyPath on this domain entity (concrete)type.</param>
        internal static string MapJobPropertyPath(string propertyPath)
        {
            string mappedPropertyPath = string.Empty;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Spelled "Guid" here; the stored key field name must match this exact casing.
                    mappedPropertyPath = "Guid";
                    break;
                case "Description":
                    mappedPropertyPath = "Description";
                    break;
                case "ID":
                    mappedPropertyPath = "ID";
                    break;
                case "IsInactive":
                    mappedPropertyPath = "IsInactive";
                    break;
                default:
                    // The property is found on an ancestor. Let it try to map it…
                    mappedPropertyPath = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }
            return mappedPropertyPath;
        }

        /// <summary>
        /// Transforms the property value of this concrete domain entity type that corresponds to the passed in propertyPath into an appropriate type.
        /// </summary>
        /// <param name="propertyPath">The property of interest for whom to transform the value.</param>
        /// <param name="value">The value about which to transform.</param>
        /// <returns>The transformed value.</returns>
        internal static object TransformJobPropertyValue(string propertyPath, object value)
        {
            object transformedValue = value;

            // Only the key needs unwrapping; every other value is left to the base transform.
            if(BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath) == "Key")
            {
                // A raw Guid or other object throws, so key filters always arrive as Job
                // references.
                if(value is EntityReference<Job>)
                {
                    KeyInfo<Guid> keyInfo = (value as EntityReference<Job>).GetKey<KeyInfo<Guid>>();
                    // A reference without a Guid key is passed through unchanged.
                    if (null != keyInfo)
                    {
                        transformedValue = keyInfo.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(
                        string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                transformedValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
            }
            return transformedValue;
        }

        /// <summary>
        /// Translates the expression (for this concrete domain entity type) into a BLL object FilterExpression instance representing that expression.
        /// </summary>
        /// <param name="propExpr">The full FilterExpression.PropertyFilterExpression instance.</param>
        /// <param name="propertyPath">The typed property path representing the target property.</param>
        /// <returns></returns>
        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression TranslateJobPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression bllFilterExpr = null;

            // All Job properties map to stored fields of the same meaning, so filters pass through
            // as they are.
            switch(BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    bllFilterExpr = propExpr;
                    break;
                case "Description":
                case "ID":
                case "IsInactive":
                    bllFilterExpr = propExpr;
                    break;
                default:
                    // The property is found on an ancestor. Let it try to map it…
                    bllFilterExpr = BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return bllFilterExpr;
        }

        /// <summary>
        /// Translates the passed in domain property path into a the correct SortExpression given ascending/descending.
        /// </summary>
        /// <param name="domainPropertyPath">The domain property path on which we are sorting.</param>
        /// <param name="bllPropertyPath">The mapped BLL object property path.</param>
        /// <param name="isAscending">True if ascending, false if descending.</param>
        /// <returns>The sort expression.</returns>
        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression TranslateJobSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression bllSortExpr = null;

            // No Job property needs a reversed order; only unlisted names go to the base sorter.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    bllSortExpr = isAscending ? Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath) : 
                        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "Description":
                case "ID":
                case "IsInactive":
                    bllSortExpr = isAscending ? Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath) : 
                        Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    // The property is found on an ancestor. Let it try to map it…
                    bllSortExpr = BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return bllSortExpr;
        }

        /// <summary>
        /// Keys are stored names, values domain names; here they coincide. Any new property needs
        /// an entry to be found by DoesJobPropertyExist and by exception translation.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList =
                new Dictionary<string, string>()
                {
						{"Description", "Description"},
                        {"ID", "ID"},
                        {"IsInactive", "IsInactive"}
                };

		/// <summary>
		/// Returns the domain property name that corresponds to the wrapped entity property name argument.
		/// </summary>
		/// <remarks>
		/// Used to translate thrown Zenvato exceptions into the domain API.
		/// </remarks>
		/// <param name="wrappedPropertyName">The name of the BaseEntity property</param>
		/// <returns>The domain entity property that corresponds to the base entity property</returns>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
			string domainPropertyName = string.Empty;
            // Stored names not listed fall back to the base mapping.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
            {
                domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
			return domainPropertyName;
        }

        /// <summary>
        /// Returns whether the propertyName passed in is a valid property on this entity.
        /// </summary>
        /// <param name="propertyName">The property to check.</param>
        /// <returns>True, if the property exists on this entity.</returns>
        internal static bool DoesJobPropertyExist(string propertyName)
        {
            // Matches on domain names, the dictionary values, then asks the base entity.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }
    }
}
