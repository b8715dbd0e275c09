/*
 * Builds domain Quote entities around the business-logic Quote objects held by the company's
 * wrapped context, and turns domain filter and sort requests into terms of those objects. New
 * quotes come from Create(), which creates a fresh business-logic quote, wraps it, initializes it
 * and loads defaults. Loaded quotes come from Load(KeyInfoBase), which has the business-logic
 * factory fill an object from the key, wraps it through Create(object) and then runs PostLoad.
 * Each creating, loading or listing member first asserts that the company is open. The
 * ISupportsFilters members reduce a property path to its property element and pass it to Quote's
 * static mapping, transform, sort and filter helpers.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for creating entity objects from the BusinessLogic Quote class
    /// </summary>
    /// <remarks/>
    public class QuoteFactory : EntityFactoryBase<Quote>, ISupportsFilters
    {
        #region Constructors and Initialization 

        internal QuoteFactory(CompanyContext owningContext) : base(owningContext)
        {
        }

        #endregion

        #region Create 

        /// <summary>
        /// Creates a new Quote object
        /// </summary>
        public override Quote Create()
        {
            AssertOpenCompany();

            // The business-logic object is created first so the domain Quote wraps a real
            // underlying object. InitializeEntity then runs before LoadDefaults, so defaults are
            // applied to an entity that is already initialized.
            Sage.Zenvato.BusinessLogic.Quote wrapped = this.MyCompany.WrappedContext.Factories.QuoteFactory.Create();
            Quote appObj = new Quote(this.MyCompany, wrapped);
            InitializeEntity(appObj);            
            appObj.LoadDefaults();
            return (appObj);
        }

        /// <summary>
        /// Creates a new Quote object based on the passed base entity class, Quote (Special case).
        /// </summary>
        public override Quote Create(object initializingData)
        {
            AssertOpenCompany();
            
            // The type test is false for null and for any other object. Both fall through to a
            // plain Create(), so the argument is ignored and a new quote with defaults comes back.
            if (initializingData is Sage.Zenvato.BusinessLogic.Quote)
            {
                Sage.Zenvato.BusinessLogic.Quote wrapSrcData = (Sage.Zenvato.BusinessLogic.Quote)initializingData;
                
                // This wrapping path skips InitializeEntity and LoadDefaults and keeps the wrapped
                // object's state as it is, which is what Load(KeyInfoBase) relies on.
                return new Quote(this.MyCompany, wrapSrcData);
            }

            // Not wrapping a quote object, do normal creation
            return Create();
        }
        #endregion

        #region Methods (ISupportsFilters methods) 

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {            
            // Only the property element of the path (false flag) reaches Quote's mapper, so the
            // mapped path carries no type prefix.
            return Quote.MapQuotePropertyPath(GetElementFromPropertyPath(propertyPath, false));
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {            
            return Quote.TransformQuotePropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The sort path comes from the same mapping MapPropertyPath uses, and the bare name
            // travels with it so the Quote helper gets both forms.
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string sortPath = Quote.MapQuotePropertyPath(propName);
            bool isAscending = domainSort.IsAscending;
            
            return Quote.TranslateQuoteSorter(propName, sortPath, isAscending);
        }
        
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string propertyName = GetElementFromPropertyPath(propertyPath, false);
            return Quote.TranslateQuotePropertyFilterExpression(propExpr, propertyName);
        }
        #endregion

        #region Methods (Entity Creation) 


        /// <summary>
        /// Loads/Creates a Quote from the supplied database key
        /// </summary>
        public override Quote Load(EntityReference key)
        {
            Quote result = null;
            EntityReference<Quote> typedEntityRef = key as EntityReference<Quote>;

            // Only a reference typed for Quote passes. A null key, or a reference to any other
            // entity, fails the cast and throws ArgumentException naming "key".
            if (typedEntityRef != null)
            {
                // If Key is a Quote, just call Load
                result = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.","key");    
            }

            return result;
        }

        internal override Quote Load(KeyInfoBase keyInfo)
        {
            AssertOpenCompany();
            // The key goes to the business-logic factory, and this.Create(wrapped) takes the
            // wrapping branch for the returned quote. A loaded quote therefore gets PostLoad
            // rather than defaults.
            Sage.Zenvato.BusinessLogic.Quote wrapped = this.MyCompany.WrappedContext.Factories.QuoteFactory.Create(keyInfo);
            Quote appObj = this.Create(wrapped);
            appObj.PostLoad();

            return appObj;
        }
        #endregion
        
        #region Methods (Entity List support) 

        /// <summary>
        /// Creates an EntityList of type Quote, specific for the supplied Company.
        /// </summary>
        public EntityList<Quote> List()
        {
            AssertOpenCompany();
            // Each call returns a new list bound to this company. No query runs in this method.
            EntityList<Quote> l = new EntityList<Quote>(this.MyCompany);

            return l;
        }
        #endregion
    }
}
