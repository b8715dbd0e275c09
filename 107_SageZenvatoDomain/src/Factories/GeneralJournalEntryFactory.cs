using System;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using BLL = Sage.Zenvato.BusinessLogic;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Factory for GeneralJournalEntry domain entities. Each entity wraps a BLL.GJEntry record
    /// obtained from the wrapped company context's GJEntryFactory.
    /// </summary>
    public class GeneralJournalEntryFactory : EntityFactoryBase<GeneralJournalEntry>, ISupportsFilters
    {
        #region Create Methods

        internal GeneralJournalEntryFactory(CompanyContext owningContext) : base(owningContext) 
        {
        }

        public override GeneralJournalEntry Create()
        {
            // Every public entry point checks for an open company first, because the
            // business-logic factories are reached through MyCompany.WrappedContext.
            this.AssertOpenCompany();

            BLL.GJEntry gjEntry = MyCompany.WrappedContext.Factories.GJEntryFactory.Create();
            GeneralJournalEntry gjEntity = new GeneralJournalEntry(this.MyCompany, gjEntry);
            // InitializeEntity runs before LoadDefaults, so the defaults are applied to an entity
            // the factory has already set up.
            this.InitializeEntity(gjEntity);

            gjEntity.LoadDefaults();
            
            return gjEntity;
        }


        /// <summary>
        /// A BLL.GJEntry argument is wrapped as it is, skipping InitializeEntity and LoadDefaults,
        /// so its existing values are not overwritten by defaults. Any other argument, including
        /// null, is ignored and a new defaulted entry is returned instead.
        /// </summary>
        public override GeneralJournalEntry Create(object initializingData)
        {
            this.AssertOpenCompany();

            if (initializingData is BLL.GJEntry)
            {
                BLL.GJEntry initDataObj = (BLL.GJEntry) initializingData;

                return new GeneralJournalEntry(this.MyCompany, initDataObj);
            }            
            
            return Create();
        }

        #endregion Create Methods

        #region ISupportsFilters Branch
        // The following methods support the ISupportsFilters interface.
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            // Property paths are first reduced to their neutral element and then mapped to the
            // business-layer name, the same two steps used by the sort and filter translations
            // below.
            return GeneralJournalEntry.MapGeneralJournalEntryPropertyPath(neutralPropertyPath);
        }

        Object ISupportsFilters.TransformPropertyValue(string propertyPath, Object value)
        {
            // Use any of our translation methods to apply subclass attributes.
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);
            return GeneralJournalEntry.TransformGeneralJournalEntryPropertyValue(neutralPropertyPath, value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The sorter takes both the neutral path and the mapped provider path, so the
            // entity-specific translation can use either one.
            string neutralPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);            
            string providerPropertyPath = GeneralJournalEntry.MapGeneralJournalEntryPropertyPath(neutralPropertyPath);
            bool ascending = domainSort.IsAscending ;

            // Use any of our translation methods to apply subclass attributes.
            return GeneralJournalEntry.TranslateGeneralJournalEntrySorter(neutralPropertyPath, providerPropertyPath, ascending);
        }

        /// <summary>
        /// Converts a PropertyFilterExpression that is specified in terms of the Domain Layer (i.e. a property of DomainEntity)
        /// to a specification in terms of the Shared Business Layer (i.e. a property of a SharedBusinessEntity.
        /// </summary>
        /// <param name="propExpr">The PropertyFilterExpression that is specified in Domain Layer terms.</param>
        /// <param name="propertyPath">The name of the Domain Layer property that is being filtered on.</param>
        /// <returns>A FilterExpression that is specified in SBD terms.</returns>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string neutralPropertyPath = this.GetElementFromPropertyPath(propertyPath, false);

            // Use any of our translation methods to apply subclass attributes.
            return GeneralJournalEntry.TranslateGeneralJournalEntryPropertyFilterExpression(propExpr, neutralPropertyPath);
        }
        #endregion

        #region Load and Get Methods
        /// <summary>
        /// Only an EntityReference typed for GeneralJournalEntry is accepted. Any other reference
        /// type, including null, raises ArgumentException rather than loading a record of the wrong
        /// kind.
        /// </summary>
        public override GeneralJournalEntry Load(EntityReference key)
        {
            GeneralJournalEntry egj = null;
            EntityReference<GeneralJournalEntry> gjRef = key as EntityReference<GeneralJournalEntry>;
            if (null != gjRef)
            {
                egj = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", nameof(key));
            }

            return egj;
        }

        /// <summary>
        /// Loading goes through Create(object) so the BLL record is wrapped without defaults.
        /// PostLoad then runs only after the wrapper exists.
        /// </summary>
        internal override GeneralJournalEntry Load(KeyInfoBase keyInfo)
        {
            this.AssertOpenCompany();
            BLL.GJEntry entry = MyCompany.WrappedContext.Factories.GJEntryFactory.Create(keyInfo);
            GeneralJournalEntry egj = this.Create(entry);
            egj.PostLoad();

            return egj;
        }
        /// <summary>
        /// Returns an EntityList bound to the company; no records are fetched by this call itself.
        /// </summary>
        public EntityList<GeneralJournalEntry> List()
        {
            this.AssertOpenCompany();
            
            EntityList<GeneralJournalEntry> gjEntities = new EntityList<GeneralJournalEntry>(MyCompany);
            return gjEntities;
        }

        #endregion
    }
}
