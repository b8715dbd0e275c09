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
using DT = Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// Responsible for creating <see cref="SalesInvoiceDetail"/> instances.
    /// </summary>
    public class SalesInvoiceDetailFactory
    : EntityFactoryBase<SalesInvoiceDetail>,
      ISupportsFilters
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        internal SalesInvoiceDetailFactory(CompanyContext owningContext) : base(owningContext)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new, empty instance of <see cref="SalesInvoiceDetail"/>. 
        /// </summary>
		/// <remarks>
		/// The create method will initialize a default value into any property marked with the EntityPropertyAttribute 
		/// with Default.UseDefaultValue flag (including all inherited entities).
		/// </remarks>
		public override SalesInvoiceDetail Create()
        {
            // Check for an open company before the wrapped factory is used.
            AssertOpenCompany();

            // The business-logic detail is created first because the domain entity wraps it.
            BL.SalesInvoiceDetail newWrappedEntity = MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();
            Sage.Zenvato.Domain.Entities.SalesInvoiceDetail newEntity = new Sage.Zenvato.Domain.Entities.SalesInvoiceDetail(MyCompany, newWrappedEntity);
            // InitializeEntity precedes LoadDefaults so defaults apply to an entity that is
            // already initialized.
            InitializeEntity(newEntity);
            newEntity.LoadDefaults();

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
            // Reduce the path to this entity's element before mapping it to business-logic terms.
            string unmapped = GetElementFromPropertyPath(propertyPath, false);
            return DN.SalesInvoiceDetail.MapSalesInvoiceDetailPropertyPath(unmapped);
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
            // Transform the value under the same element name that the path mapping uses.
            string unmapped = GetElementFromPropertyPath(propertyPath, false);
            return DN.SalesInvoiceDetail.TransformSalesInvoiceDetailPropertyValue(unmapped, value);
        }

        /// <summary>
        /// Provides the ability to specialize the translation of a sorter.  Sorter translation is normally a function
        /// of the semantics of the native sorting algorithm of the target mapped entity.  In some cases, a specific sorter
        /// for a given target property path might need special treatment.  This method provides the means to accomplish
        /// that goal.
        /// </summary>
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Both names go to the entity, so special sort handling can key off the domain
            // property.
            string unmapped = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string mapped = DN.SalesInvoiceDetail.MapSalesInvoiceDetailPropertyPath(unmapped);
            bool isAscending = domainSort.IsAscending;

            return DN.SalesInvoiceDetail.TranslateSalesInvoiceDetailSorter(unmapped, mapped, isAscending);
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
            // Rewrite the filter against the element name, consistent with MapPropertyPath.
            string unmapped = GetElementFromPropertyPath(propertyPath, false);
            return DN.SalesInvoiceDetail.TranslateSalesInvoiceDetailPropertyFilterExpression(propExpr, unmapped);
        }
        #endregion //ISupportsFilters

        #region Load

        /// <summary>
        /// Loads an instance of <see cref="SalesInvoiceDetail"/> from the database based upon a unique identifier.
        /// </summary>
        /// <param name="key">A value encoding a strongly-typed entity reference.</param>
        /// <returns>The loaded instance of <see cref="SalesInvoiceDetail"/>.</returns>
        public override SalesInvoiceDetail Load(Sage.Zenvato.Domain.Entities.EntityReference key)
        {
            SalesInvoiceDetail entity = null;
            // A null key or a mismatched reference type gives null and leads to the exception.
            EntityReference<DN.SalesInvoiceDetail> typedKey = key as EntityReference<DN.SalesInvoiceDetail>; // Look for a strongly typed entity reference
            if (typedKey != null)
            {
                // Forward to the key-info load, which dispatches to line subtypes through
                // Create(object).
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
        internal override SalesInvoiceDetail Load(KeyInfoBase keyInfo)
        {
            // Keys are resolved by the wrapped factory, so the company must be open first.
            AssertOpenCompany();
            BL.SalesInvoiceDetail wrappedEntity = MyCompany.WrappedContext.Factories.SalesInvoiceDetailFactory.Create(keyInfo);
            // Create(object) chooses the subtype from JournalRowEx, so loaded lines come back as
            // their specific type where one matches.
            Sage.Zenvato.Domain.Entities.SalesInvoiceDetail entity = Create(wrappedEntity);
            // PostLoad runs on the final, possibly subtyped, entity.
            entity.PostLoad();
            return entity;
        }
        #endregion

        #region List

        /// <summary>
        /// Returns an depersisted <see cref="EntityList{T}"/> containing entities of type <see cref="SalesInvoiceDetail"/>.
        /// </summary>
        /// <returns>A depersisted list of entities of type <see cref="SalesInvoiceDetail"/></returns>
        public EntityList<Sage.Zenvato.Domain.Entities.SalesInvoiceDetail> List()
        {
            // The list is bound to MyCompany and requires an open company.
            AssertOpenCompany();
            return new Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.SalesInvoiceDetail>(MyCompany);
        }

        #endregion List

        #region Extension Points
        /// <summary>
        /// Wraps an existing business-logic line as the domain type that matches its JournalRowEx;
        /// any other input gives a fresh entity with defaults.
        /// </summary>
        public override SalesInvoiceDetail Create(Object initializingData)
        {
            SalesInvoiceDetail entity;
            AssertOpenCompany();
            if (initializingData is BL.SalesInvoiceDetail)
            {
                BL.SalesInvoiceDetail bl = (BL.SalesInvoiceDetail)initializingData;
                // Each recognised row kind goes to its own factory, so callers receive that
                // subtype.
                switch (bl.JournalRowEx)
                {
                    case DT.JournalRowExType.SalesInvoiceProposalRow:
                        entity = MyCompany.Factories.SalesInvoiceProposalLineFactory.Create(bl);
                        break;
                    case DT.JournalRowExType.SalesInvoiceRetainageRow:
                        entity = MyCompany.Factories.SalesInvoiceRetainageLineFactory.Create(bl);
                        break;
                    case DT.JournalRowExType.SalesInvoiceSalesOrderRow:
                        entity = MyCompany.Factories.SalesInvoiceSalesOrderLineFactory.Create(bl);
                        break;
                    case DT.JournalRowExType.SalesInvoiceSalesRow:
                        entity = MyCompany.Factories.SalesInvoiceSalesLineFactory.Create(bl);
                        break;
                    // Unrecognised row kinds are wrapped as a plain SalesInvoiceDetail rather than
                    // rejected.
                    default:
                        entity = new SalesInvoiceDetail(MyCompany, bl);
                        break;
                }
            }
            else
                entity = Create();

            return entity;
        }

        /// <summary>
        /// Unlike the other detail factories, this builds its filter inline: RowNumber != 0 AND
        /// (RowType == 0 OR RowType == 11). For example, a row with RowNumber 3 and RowType 11 is
        /// included, while a row with RowNumber 0 is excluded whatever its type.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            // The zero is cast to Int32 so the constant's type matches the RowNumber property.
            FilterExpression rowNumberNotZero = FilterExpression.NotEqual(FilterExpression.Property("SalesInvoiceDetail.RowNumber"), FilterExpression.Constant((Int32)0));
            // The constants are DT.JrnlRowType members so they compare as the enum type of
            // RowType, not as plain integers.
            FilterExpression rowTypeNormal = FilterExpression.Equal(FilterExpression.Property("SalesInvoiceDetail.RowType"), FilterExpression.Constant(DT.JrnlRowType.Normal));
            FilterExpression rowTypeRetainage = FilterExpression.Equal(FilterExpression.Property("SalesInvoiceDetail.RowType"), FilterExpression.Constant(DT.JrnlRowType.Retainage));
            FilterExpression rowType0or11 = FilterExpression.OrElse(rowTypeNormal, rowTypeRetainage);
            // AndAlso applies the RowNumber test to both RowType alternatives; combining these in
            // another order would change which rows match.
            return FilterExpression.AndAlso(rowNumberNotZero, rowType0or11);
        }
        #endregion //Extension Points
    }
}
