using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using BL = Sage.Zenvato.BusinessLogic;
using T = Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// A factory for manufacturing <see cref="Entities.CashDisbursementDetail"/> entities.
    /// </summary>
    public class CashDisbursementDetailFactory : EntityFactoryBase<CashDisbursementDetail>, ISupportsFilters
    {
        /// <summary>
        /// Creates a new <see cref="Entities.CashDisbursementDetail"/> (or a more specific detail line) from initialization data.
        /// </summary>
        /// <param name="initializingData">The initialization data for the new entity.</param>
        /// <returns>A <see cref="Entities.CashDisbursementDetail"/>.</returns>
        public override CashDisbursementDetail Create(object initializingData)
        {
            // Stays null only until one branch below assigns it; every path assigns.
            CashDisbursementDetail entity = null;

            // Checked before dispatch so the specialised factories are never reached without an
            // open company.
            base.AssertOpenCompany();

            // Other data, including null, produces a new empty detail instead.
            if (initializingData is BL.CashDisbursementDetail)
            {
                // Create the BL TransactionDetail
                BL.CashDisbursementDetail cashDisbursementDetail = (BL.CashDisbursementDetail)initializingData;

                // The row subtype decides which specialised entity wraps the record, so loaded
                // lines come back as their most specific type.
                switch (cashDisbursementDetail.JournalRowEx)
                {
                    case T.JournalRowExType.AdvanceCashDisbursementRow:
                        // Delegated to the advance factory so the returned object is the derived
                        // advance detail.
                        entity = this.MyCompany.Factories.AdvanceCashDisbursementDetailFactory.Create(cashDisbursementDetail);
                        break;
                    case T.JournalRowExType.CashDisbursementExpensesRow:
                        // Expense lines get their own entity type through the payment expense
                        // factory.
                        entity = this.MyCompany.Factories.PaymentExpenseLineFactory.Create(cashDisbursementDetail);
                        break;
                    case T.JournalRowExType.CashDisbursementInvoiceRow:
                        // Invoice lines are wrapped by the payment invoice factory.
                        entity = this.MyCompany.Factories.PaymentInvoiceLineFactory.Create(cashDisbursementDetail);
                        break;
                    default:
                        // Any unlisted row subtype is wrapped as a plain detail rather than
                        // rejected.
                        entity = new CashDisbursementDetail(this.MyCompany, cashDisbursementDetail);
                        break;
                }
            }
            else
            {
                // A new empty detail is always the base type, never a specialised line.
                entity = this.Create(); // Create a new, empty entity
            }

            return entity;
        }


        #region Creation methods
        /// <summary>
        /// Provide entity specific filters
        /// </summary>
        /// <returns>FilterExpression</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // The filter is keyed on the entity type name, so renaming the class changes which
            // rows queries return.
            return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(CashDisbursementDetail).Name);
        }

        /// <summary>
        /// Initializes the factory
        /// </summary>
        /// <param name="owningContext">The context from which this factory is managed.</param>
        internal CashDisbursementDetailFactory(Sage.Zenvato.Domain.CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new, empty CashDisbursementDetail all ready for population.
        /// </summary>
        /// <returns>The newly created CashDisbursementDetail.</returns>
        public override CashDisbursementDetail Create()
        {
            // Ensures the wrapped detail factory is only used with an open company.
            base.AssertOpenCompany();

            // Create the BL CashDisbursementDetail
            BL.CashDisbursementDetail cashDisbursementDetail = this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create();

            // Create the domain class and initialize defaults
            CashDisbursementDetail newEntity = new CashDisbursementDetail(this.MyCompany, cashDisbursementDetail);
            // InitializeEntity must precede LoadDefaults so defaults see initialized state.
            this.InitializeEntity(newEntity);
            // No PostLoad follows, since nothing was read from storage.
            newEntity.LoadDefaults();

            // NOTE: No need to call PostLoad as no data has been loaded from the database yet

            return newEntity;
        }

        /// <summary>
        /// Drops the class part of the path before mapping to the business property name.
        /// </summary>
        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // GetElementFromPropertyPath throws for paths not of the form
            // "ClassName.PropertyName".
            return CashDisbursementDetail.MapCashDisbursementDetailPropertyPath(this.GetElementFromPropertyPath(propertyPath, false));
        }
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return CashDisbursementDetail.TransformCashDisbursementDetailPropertyValue(this.GetElementFromPropertyPath(propertyPath, false), value);
        }
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Path validation happens here, before any mapping, so a bad sort path throws
            // ArgumentException.
            var domainPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            var busPropertyPath = CashDisbursementDetail.MapCashDisbursementDetailPropertyPath(domainPropertyPath);
            bool isAscending = domainSort.IsAscending;

            // Both the domain name and its business mapping are supplied to build the sorter.
            return CashDisbursementDetail.TranslateCashDisbursementDetailSorter(domainPropertyPath, busPropertyPath, isAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // Only the property name reaches the entity's filter translator.
            var pathElement = this.GetElementFromPropertyPath(propertyPath, false);
            return CashDisbursementDetail.TranslateCashDisbursementDetailPropertyFilterExpression(propExpr, pathElement);
        }
        #endregion

        #region Load

        /// <summary>
        /// Load a CashDisbursementDetail.
        /// </summary>
        /// <param name="key">The key for the detail to load.</param>
        /// <returns>The loaded detail.</returns>
        public override CashDisbursementDetail Load(EntityReference key)
        {
            CashDisbursementDetail newEntity = null;

            // Verify the key is correct type
            EntityReference<CashDisbursementDetail> keyTest = key as EntityReference<CashDisbursementDetail>;
            // A reference typed for a different entity is rejected even if its key would resolve.
            if (keyTest != null)
            {
                newEntity = this.Load(key.AnyKey);
            }
            else
            {
                // The text mentions a Job regardless of entity; only the parameter name identifies
                // the argument.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return newEntity;
        }

        /// <summary>
        /// Loads a CashDisbursementDetail by key
        /// </summary>
        /// <param name="keyInfo">The key info class for the detail to load.</param>
        /// <returns>The loaded detail.</returns>
        internal override CashDisbursementDetail Load(KeyInfoBase keyInfo)
        {
            // The company check comes before the wrapped factory reads the record.
            base.AssertOpenCompany();

            // Load the BL CashDisbursementDetail
            BL.CashDisbursementDetail cashDisbursementDetail = this.MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create(keyInfo);

            // Routing through Create(object) returns the specialised line type for the stored row
            // subtype.
            CashDisbursementDetail domainEntity = this.Create(cashDisbursementDetail);

            // PostLoad runs on whichever specialised entity the dispatch produced.
            domainEntity.PostLoad();

            return domainEntity;
        }
        #endregion

        /// <summary>
        /// Lists all the CashDisbursementDetails in the opened company.
        /// </summary>
        /// <returns>An EntityList of type <see typeref="Entities.CashDisbursementDetail"/>.</returns>
        public EntityList<CashDisbursementDetail> List()
        {
            base.AssertOpenCompany();

            // The list is scoped to the open company and shaped by the implicit row-type filter.
            return new EntityList<CashDisbursementDetail>(this.MyCompany);
        }
    }
}
