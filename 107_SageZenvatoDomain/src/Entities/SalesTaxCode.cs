using System;
using System.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents one single sales tax code
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.SalesTaxCode))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factories.SalesTaxCodeFactory))]
    public class SalesTaxCode : BaseDomainEntity
    {
        private EntityList<SalesTaxAgency> m_salesTaxAgencies;

        #region Core

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owningContext">The context this sales tax code lives in.</param>
        /// <param name="zenvatoEntity">The BLL entity this entity relates to.</param>
        internal SalesTaxCode(CompanyContext owningContext, BusinessLogic.SalesTaxCode zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// A type safe strongly typed key reference to this entity.
        /// </summary>
        public EntityReference<SalesTaxCode> Key
        {
            get
            {
                return (EntityReference<SalesTaxCode>)KeyAsBaseType;
            }
        }

        /// <summary>
        /// Generates a key for this entity instance.
        /// </summary>
        /// <returns>An entity reference to this entity</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<SalesTaxCode>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Wrapped BLL entity
        /// </summary>
        internal BusinessLogic.SalesTaxCode MyEntity
        {
            get { return (BusinessLogic.SalesTaxCode)WrappedEntity; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// this boolean indicated whether the sales tax type applies to the freight charge on an order
        /// </summary>
        public bool AppliesToFreight
        {
            get
            {
                return MyEntity.TaxFreight;
            }
            set
            {
                try
                {
                    // An unchanged value causes no write to the record and posts no change; the
                    // same pattern applies to the setters below.
                    if (AppliesToFreight != value)
                    {
                        MyEntity.TaxFreight = value;
                        PostPropertySet("AppliesToFreight", value);
                    }
                }
                catch (Exception exceptionToWrap)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, exceptionToWrap);
                }
            }
        }

        /// <summary>
        /// This property stores the user-visible description of this tax type
        /// </summary>
        public string Description
        {
            get
            {
                return MyEntity.Description;
            }
            set
            {
                try
                {
                    if (Description != value)
                    {
                        MyEntity.Description = value;
                        PostPropertySet("Description", value);
                    }
                }
                catch (Exception exceptionToWrap)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, exceptionToWrap);
                }
            }
        }

        /// <summary>
        /// This property stores the unique identifier for this entity
        /// </summary>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.MaintenanceBusinessObject.Guid"/>
        public System.Guid Guid
        {
            get
            {
                return MyEntity.Guid;
            }
            set
            {
                try
                {
                    // Changing Guid changes the value the Key filter and sort use, since both map
                    // to the Guid column.
                    if (Guid != value)
                    {
                        MyEntity.Guid = value;
                        PostPropertySet("Guid", value);
                    }
                }
                catch (Exception exceptionToWrap)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, exceptionToWrap);
                }
            }
        }

        /// <summary>
        /// This property stores the zenvato Org and Tax ID for this entity
        /// </summary>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.MaintenanceBusinessObject.ID"/>
        public string ID
        {
            get
            {
                return MyEntity.ID;
            }
            set
            {
                try
                {
                    if (ID != value)
                    {
                        MyEntity.ID = value;
                        PostPropertySet("ID", value);
                    }
                }
                catch (Exception exceptionToWrap)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, exceptionToWrap);
                }
            }
        }

        #endregion

        #region Entites

        /// <summary>
        /// Detaches this sales tax code from its data source.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // The cached agency list is dropped so that it is reloaded from the record after a
            // reattach.
            m_salesTaxAgencies = null;
            base.DetachFromDataSource();
        }

        #endregion

        #region Zenvato specific

        /// <summary>
        /// maps the sales tax code property path
        /// </summary>
        /// <param name="propertyPath">the path to the sales tax code property</param>
        /// <returns>same as propertyPath or a more specific representation</returns>
        internal static string MapSalesTaxCodePropertyPath(string propertyPath)
        {
            string newPropPath = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        // The Key filter and sort map to the Guid column, and the reference value
                        // is turned into a Guid by TransformSalesTaxCodePropertyValue.
                        newPropPath = "Guid";
                        break;
                    }
                case "AppliesToFreight":
                    {
                        newPropPath = "TaxFreight";
                        break;
                    }
                case "Description":
                    {
                        newPropPath = "Description";
                        break;
                    }
                case "Guid":
                    {
                        newPropPath = "Guid";
                        break;
                    }
                case "ID":
                    {
                        newPropPath = "ID";
                        break;
                    }
                default:
                    {
                        newPropPath = MapBaseDomainEntityPropertyPath(propertyPath);
                        break;
                    }
            }

            return newPropPath;
        }

        /// <summary>
        /// Transform the sales tax code property value
        /// </summary>
        /// <param name="propertyPath">the sales tax code property path</param>
        /// <param name="value">the original value</param>
        /// <returns>same as value or a transformed value</returns>
        internal static object TransformSalesTaxCodePropertyValue(string propertyPath, object value)
        {
            object newValue = value;

            string propName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propName)
            {
                case "Key":
                    {
                        if (value is EntityReference<SalesTaxCode>)
                        {
                            // If the key is not a Guid key, the reference itself is passed on
                            // unchanged.
                            KeyInfo<Guid> keyInfo = ( (EntityReference<SalesTaxCode>) value ).GetKey<KeyInfo<Guid>>();
                            if (null != keyInfo)
                            {
                                newValue = keyInfo.Key;
                            }
                        }
                        else
                        {
                            // Filtering on Key with anything other than an EntityReference is
                            // rejected.
                            throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                        break;
                    }
                default:
                    {
                        newValue = TransformBaseDomainEntityPropertyValue(propertyPath, value);
                        break;
                    }
            }

            return newValue;
        }

        /// <summary>
        /// Translates the id filter builder expressions
        /// </summary>
        /// <param name="propExpr">the property expression to translate</param>
        /// <param name="propertyPath">the original property path</param>
        /// <returns>same filter expression or a newly transformed one</returns>
        internal static FilterExpression TranslateSalesTaxCodePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression newExpr = null;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        newExpr = propExpr;
                        break;
                    }
                case "AppliesToFreight":
                case "Description":
                case "Guid":
                case "ID":
                    {
                        newExpr = propExpr;
                        break;
                    }
                default:
                    {
                        newExpr = TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                        break;
                    }
            }

            return newExpr;
        }

        /// <summary>
        /// Translates supported sorters
        /// </summary>
        /// <param name="domainPropertyPath">the domain property path to the sort criterion</param>
        /// <param name="bllPropertyPath">the business logic property path to the sort criterion</param>
        /// <param name="isAscending">true if the sort is in ascending order, false if descending.</param>
        /// <returns>the unmodified or modified sort parameter</returns>
        internal static SortExpression TranslateSalesTaxCodeSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression newExpr = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    {
                        if (isAscending)
                        {
                            newExpr = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            newExpr = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                case "AppliesToFreight":
                case "Description":
                case "Guid":
                case "ID":
                    {
                        if (isAscending)
                        {
                            newExpr = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            newExpr = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                default:
                    {
                        newExpr = TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                        break;
                    }
            }

            return newExpr;
        }

        /// <summary>
        /// This method looks up the domain property name from a wrapped entity property name.
        /// </summary>
        /// <param name="wrappedPropertyName">property name of the wrapped entity. may be a property path</param>
        /// <returns>the domain entity property name corresponding to the wrapped entity property name. this value can be null if no equivalent exists.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retVal = string.Empty;

            // if we can find the property path/name in our map, use it.  otherwise fallback.
            if ( !s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retVal))
            {
                // if we can't find it on this type, defer to the base type
                retVal = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            } 
            
            // if nothing is found here, check on the child type
            if ( string.IsNullOrEmpty(retVal) && (this.SalesTaxAgencies.Count > 0) )
            {
                // create a list of all available types to check against.
                HashSet<Type> agencyTypes = new HashSet<Type>();

                // enumerate all available types.
                foreach (SalesTaxAgency agency in this.SalesTaxAgencies)
                {
                    // Each distinct agency runtime type is asked once, since the answer depends
                    // only on the type, and the first non-empty answer wins.
                    Type agencyType = agency.GetType();

                    // if a new type is found, ...
                    if (agencyTypes.Add(agencyType))
                    {
                        // check the agency for a match!
                        retVal = agency.GetPropertyFromWrappedProperty(wrappedPropertyName);

                        // if we found something, break out of the loop.
                        if (!string.IsNullOrEmpty(retVal))
                        {
                            break;
                        }
                    }
                }
            }

            // Can still be null or empty when no map, base type or agency type matches.
            return retVal;
        }

        /// <summary>
        /// Determines if the property specified exists on this type.
        /// </summary>
        /// <param name="propertyName">the property name to search for</param>
        /// <returns>true if the property exists.</returns>
        internal static bool DoesSalesTaxCodePropertyExist(string propertyName)
        {
            // Matches domain names, which are the map's values, including SalesTaxAgencies, or
            // names known to the base entity.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || (DoesBaseDomainEntityPropertyExist(propertyName)));
        }

        #endregion

        /// <summary>
        /// A list of sales tax agencies that comprise this sales tax code
        /// </summary>
        public EntityList<SalesTaxAgency> SalesTaxAgencies
        {
            get
            {
                // The list is loaded once, one agency per valid authority code in stored order,
                // and cached until detached.
                if (null == m_salesTaxAgencies)
                {
                    m_salesTaxAgencies = new EntityList<SalesTaxAgency>(Context);

                    foreach (string taxAgencyCode in MyEntity.SalesTaxAuthoritiesValidList)
                    {
                        // Load is called for every code in the list, so a code with no matching
                        // agency makes the whole getter fail.
                        m_salesTaxAgencies.Add(
                            Context.Factories.SalesTaxAgencyFactory.Load(
                                new KeyInfo<string>(taxAgencyCode)));
                    }
                }

                return m_salesTaxAgencies;
            }
        }

        /// <summary>
        /// PropertyToWrappedProperty list
        /// </summary>
        /// <seealso cref="GetPropertyFromWrappedProperty"/>
        private static System.Collections.Generic.Dictionary<string, string> s_propertyToWrappedPropertyList = new System.Collections.Generic.Dictionary<string, string>()
        {
            {"TaxFreight", "AppliesToFreight"},
            {"Description", "Description"},
            {"Guid", "Guid"},
            {"ID", "ID"},
            {"Authorities", "SalesTaxAgencies"}
        };
    }
}
