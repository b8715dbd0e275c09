/*
 * Wraps the business-logic UnitMeasure objects of the company's wrapped context as domain
 * UnitOfMeasure entities, and maps domain filter and sort requests onto them. Create() builds a
 * new unit, initializes it and applies defaults, while Create(object) wraps an existing
 * UnitMeasure as it stands. Load(KeyInfoBase) fills a UnitMeasure by key, wraps it through
 * Create(object) and then runs PostLoad. The ISupportsFilters members keep only the property
 * element of a path and delegate to UnitOfMeasure's static helpers.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for creating entity objects from the BusinessLogic UnitMeasure class
    /// </summary>
    /// <remarks/>
    public class UnitOfMeasureFactory : EntityFactoryBase<UnitOfMeasure>, ISupportsFilters
    {
        #region Constructors and Initialization 

        internal UnitOfMeasureFactory(CompanyContext owningContext) : base(owningContext)
        {
        }

        #endregion

        #region Create 

        /// <summary>
        /// Creates a new UnitOfMeasure object
        /// </summary>
        public override UnitOfMeasure Create()
        {
            AssertOpenCompany();

            // The domain UnitOfMeasure wraps the business-logic class named UnitMeasure. That
            // object comes from the wrapped context's factory, not from this company's domain
            // factories.
            Sage.Zenvato.BusinessLogic.UnitMeasure wrapped = this.MyCompany.WrappedContext.Factories.UnitMeasureFactory.Create();
            UnitOfMeasure appObj = new UnitOfMeasure(this.MyCompany, wrapped);
            InitializeEntity(appObj);            
            // LoadDefaults runs only on this new-entity path and after InitializeEntity. Wrapped
            // and loaded units never get defaults applied.
            appObj.LoadDefaults();
            return (appObj);
        }

        /// <summary>
        /// Creates a new UnitOfMeasure object based on the passed base entity class, UnitMeasure (Special case).
        /// </summary>
        public override UnitOfMeasure Create(object initializingData)
        {
            AssertOpenCompany();
            
            // Null or any non-UnitMeasure object fails the type test and falls through to
            // Create(), so the argument is discarded and a new defaulted unit is returned.
            if (initializingData is Sage.Zenvato.BusinessLogic.UnitMeasure)
            {
                Sage.Zenvato.BusinessLogic.UnitMeasure wrapSrcData = (Sage.Zenvato.BusinessLogic.UnitMeasure)initializingData;
                
                // The wrapping path skips InitializeEntity and LoadDefaults, keeping the state of
                // the wrapped UnitMeasure.
                return new UnitOfMeasure(this.MyCompany, wrapSrcData);
            }

            // Not wrapping a unit of measure object, do normal creation
            return Create();
        }
        #endregion

        #region Methods (ISupportsFilters methods) 

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {            
            // The false flag keeps only the property element, so no type prefix appears in the
            // mapped path.
            return UnitOfMeasure.MapUnitOfMeasurePropertyPath(GetElementFromPropertyPath(propertyPath, false));
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {            
            // The value transform also sees only the bare property name, matching the mapping
            // above.
            return UnitOfMeasure.TransformUnitOfMeasurePropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            // This is the same mapping MapPropertyPath uses. Both the bare name and the mapped
            // path go to the UnitOfMeasure sort helper along with the direction.
            string sortPath = UnitOfMeasure.MapUnitOfMeasurePropertyPath(propName);
            bool isAscending = domainSort.IsAscending;
            
            return UnitOfMeasure.TranslateUnitOfMeasureSorter(propName, sortPath, isAscending);
        }
        
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string propertyName = GetElementFromPropertyPath(propertyPath, false);
            // The filter helper receives the whole property expression and the bare property name
            // taken from the propertyPath argument.
            return UnitOfMeasure.TranslateUnitOfMeasurePropertyFilterExpression(propExpr, propertyName);
        }
        #endregion

        #region Methods (Entity Creation) 


        /// <summary>
        /// Loads/Creates a UnitOfMeasure from the supplied database key
        /// </summary>
        public override UnitOfMeasure Load(EntityReference key)
        {
            UnitOfMeasure result = null;
            // Only an EntityReference typed for UnitOfMeasure passes. A null key or a reference to
            // another entity fails the cast and throws ArgumentException naming "key".
            EntityReference<UnitOfMeasure> typedEntityRef = key as EntityReference<UnitOfMeasure>;

            if (typedEntityRef != null)
            {
                // If Key is a UnitOfMeasure, just call Load
                result = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.","key");    
            }

            return result;
        }

        internal override UnitOfMeasure Load(KeyInfoBase keyInfo)
        {
            AssertOpenCompany();
            // The business-logic factory builds the UnitMeasure from the key before any domain
            // object exists.
            Sage.Zenvato.BusinessLogic.UnitMeasure wrapped = this.MyCompany.WrappedContext.Factories.UnitMeasureFactory.Create(keyInfo);
            // The returned UnitMeasure takes the wrapping branch of Create(object), so the loaded
            // unit skips InitializeEntity and LoadDefaults.
            UnitOfMeasure appObj = this.Create(wrapped);
            // PostLoad is the step a loaded unit gets in place of defaults, and it runs only after
            // wrapping.
            appObj.PostLoad();

            return appObj;
        }
        #endregion
        
        #region Methods (Entity List support) 

        /// <summary>
        /// Creates an EntityList of type UnitOfMeasure, specific for the supplied Company.
        /// </summary>
        public EntityList<UnitOfMeasure> List()
        {
            AssertOpenCompany();
            // Each call returns a new list bound to this company. No query runs in this method.
            EntityList<UnitOfMeasure> l = new EntityList<UnitOfMeasure>(this.MyCompany);

            return l;
        }
        #endregion
    }
}
