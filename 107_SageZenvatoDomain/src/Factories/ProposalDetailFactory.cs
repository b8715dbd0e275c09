using System;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using BL = Sage.Zenvato.BusinessLogic;
using DN = Sage.Zenvato.Domain.Entities;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Responsible for creating <see cref="ProposalDetail"/> instances.
    /// </summary>
    public class ProposalDetailFactory
    : EntityFactoryBase<ProposalDetail>,
      ISupportsFilters
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        internal ProposalDetailFactory(CompanyContext owningContext) : base(owningContext)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new, empty instance of <see cref="ProposalDetail"/>. 
        /// </summary>
		/// <remarks>
		/// The create method will initialize a default value into any property marked with the EntityPropertyAttribute 
		/// with Default.UseDefaultValue flag (including all inherited entities).
		/// </remarks>
		public override ProposalDetail Create()
        {
            // Check for an open company before anything touches MyCompany.WrappedContext, so a
            // closed company fails here rather than inside the business-logic factory.
            AssertOpenCompany();

            // The business-logic object is created first because the domain entity wraps it and
            // cannot exist without it.
            BL.ProposalDetail newWrappedEntity = MyCompany.WrappedContext.Factories.ProposalDetailFactory.Create();
            Sage.Zenvato.Domain.Entities.ProposalDetail newEntity = new Sage.Zenvato.Domain.Entities.ProposalDetail(MyCompany, newWrappedEntity);
            // InitializeEntity runs before LoadDefaults so that defaults are applied to an entity
            // that is already set up for this company.
            InitializeEntity(newEntity);
            newEntity.LoadDefaults();

            return newEntity;
        }

        /// <summary>
        /// For internal use by BusinessWrapper.  Creates a new entity instance based on the specified
        /// plain business-logic object. 
        /// </summary>
        /// <param name="initializingData">Initializing data, which should be a plain business-logic object</param>
        /// <returns>creation from the Resource Factory</returns>
        public override ProposalDetail Create(Object initializingData)
        {
            // Check for an open company before either branch builds an entity against MyCompany.
            AssertOpenCompany();

            Sage.Zenvato.Domain.Entities.ProposalDetail newEntity = null;

            // A null or non-business-logic argument fails this test and falls through to Create(),
            // which returns a fresh entity with defaults.
            if (initializingData is BL.ProposalDetail)
            {
                //Create from a BL object
                BL.ProposalDetail bl = (BL.ProposalDetail)initializingData;
                // This path wraps existing state and skips InitializeEntity and LoadDefaults, so
                // the business-logic object's values are kept as given.
                newEntity = new Sage.Zenvato.Domain.Entities.ProposalDetail(MyCompany, bl);
            }
            else
                newEntity = Create();

            return newEntity;
        }
        #endregion Public Methods

        #region ISupportsFilters

        /// <summary>
        /// Maps a domain entity's property path expression into a business-logic entity's property path expression.
        /// This allows for services such as query translation to take place when processing filters and sorters.
        /// </summary>
        /// <param name="propertyPath">The property expression to map.</param>
        /// <returns>A mapped property expression.</returns>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Reduce the incoming path to this entity's element before mapping, so the entity's
            // static mapper only sees its own property names.
            string unmapped = GetElementFromPropertyPath(propertyPath, false);
            return DN.ProposalDetail.MapProposalDetailPropertyPath(unmapped);
        }

        /// <summary>
        /// Provides the ability to translate constant values from the value space of one entity domain to the value space
        /// of another.  For example, entity E in domain A has an int-valued property 'CurrentState'.  Entity E' in domain B
        /// has an equivalent property called 'CurrentState' as well, however the implementation is such that CurrentState
        /// is defined by a custom enum in domain B rather than an int.  If we were to query for all E in domain A such that
        /// CurrentState = 5 we could translate this filter to an equivalent filter on domain B in the form CurrentState =
        /// translate(5, 'CurrentState').  TransformPropertyValue provides the means by which to implement the latter form
        /// of query.
        /// </summary>
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            // The same element reduction as MapPropertyPath, so a value is transformed under the
            // property name that the mapper also uses.
            string unmapped = GetElementFromPropertyPath(propertyPath, false);
            return DN.ProposalDetail.TransformProposalDetailPropertyValue(unmapped, value);
        }

        /// <summary>
        /// Provides the ability to specialize the translation of a sorter.  Sorter translation is normally a function
        /// of the semantics of the native sorting algorithm of the target mapped entity.  In some cases, a specific sorter
        /// for a given target property path might need special treatment.  This method provides the means to accomplish
        /// that goal.
        /// </summary>
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Both the unmapped and the mapped names are passed on, so the entity can choose
            // special sort handling based on the domain-side name.
            string unmapped = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string mapped = DN.ProposalDetail.MapProposalDetailPropertyPath(unmapped);
            bool isAscending = domainSort.IsAscending;

            return DN.ProposalDetail.TranslateProposalDetailSorter(unmapped, mapped, isAscending);
        }
        /// <summary>
        /// This method provides the ability to translate property filter expressions.  Most generally property filter expressions
        /// are a transliteral conversion from the property path of the source domain to the target domain.  In some cases, however,
        /// a filter rewrite is required.  In one example, let's say we have a filter //D|//E|Fld1/Fld2 = 10 and we want to 
        /// translate that into //D|//E|Fld3/Fld4 = 10.  This filter collides with the behavior of a mandatory "join" on Fld1,
        /// since the literal translation of //E|Fld3 might be mapped to an entity reference field but the translated filter
        /// is testing a value property.  We do this translation frequently enough that we should provide a convenience method
        /// to automatically rewrite the filter.  That's what this translation method provides.  The QueryTranslatingFilterVisitor
        /// from DomainBase calls into this interface method to determine if a filter should be rewritten.
        /// </summary>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // The filter is rewritten against the element name, not the full path, to match how
            // MapPropertyPath resolves names.
            string unmapped = GetElementFromPropertyPath(propertyPath, false);
            return DN.ProposalDetail.TranslateProposalDetailPropertyFilterExpression(propExpr, unmapped);
        }
        #endregion //ISupportsFilters

        #region Load

        /// <summary>
        /// Loads an instance of <see cref="ProposalDetail"/> from the database based upon a unique identifier.
        /// </summary>
        /// <param name="key">A value encoding a strongly-typed entity reference.</param>
        /// <returns>The loaded instance of <see cref="ProposalDetail"/>.</returns>
        public override ProposalDetail Load(Sage.Zenvato.Domain.Entities.EntityReference key)
        {
            ProposalDetail entity = null;
            // Only a reference typed for ProposalDetail is accepted; a null key or a reference to
            // another entity type gives null here and ends in the exception.
            EntityReference<DN.ProposalDetail> typedKey = key as EntityReference<DN.ProposalDetail>; // Look for a strongly typed entity reference
            if (typedKey != null)
            {
                // The typed check is only a guard; loading itself goes through the key carried by
                // the reference.
                entity = Load(key.AnyKey); // Forward to AnyKey load
            }
            else
            { // Assert about the type of key
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.",
                                            "key");
            }
            return entity;
        }

        /// <summary>
        /// This is an internal utility method to forward helper results from internally utilized static key methods.
        /// </summary>
        /// <param name="keyInfo">The result of 'get key info from some other set of inputs.</param>
        /// <returns>A loaded entity instance</returns>
        internal override ProposalDetail Load(KeyInfoBase keyInfo)
        {
            // The open-company check must come first because the key is resolved through the
            // wrapped business-logic factory.
            AssertOpenCompany();
            BL.ProposalDetail wrappedEntity = MyCompany.WrappedContext.Factories.ProposalDetailFactory.Create(keyInfo);
            // Going through Create(object) wraps the loaded business-logic object without applying
            // defaults over the loaded values.
            Sage.Zenvato.Domain.Entities.ProposalDetail entity = Create(wrappedEntity);
            // PostLoad runs only after wrapping, so it sees the complete domain entity.
            entity.PostLoad();
            return entity;
        }
        #endregion

        #region List

        /// <summary>
        /// Returns an depersisted <see cref="EntityList{T}"/> containing entities of type <see cref="ProposalDetail"/>.
        /// </summary>
        /// <returns>A depersisted list of entities of type <see cref="ProposalDetail"/></returns>
        public EntityList<Sage.Zenvato.Domain.Entities.ProposalDetail> List()
        {
            // A list is bound to MyCompany, so the company must be open before the list is built.
            AssertOpenCompany();
            return new Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.ProposalDetail>(MyCompany);
        }

        #endregion List

        #region Extension Points
        /// <summary>
        /// Implicit filters are keyed by the entity type's name, so renaming the class changes
        /// which row filters apply to every query.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(Sage.Zenvato.Domain.Entities.ProposalDetail).Name);
        }
        #endregion //Extension Points
    }
}
