using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using T = Sage.Zenvato.DataTypes;
using BL = Sage.Zenvato.BusinessLogic;
using RDT = Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// A factory for manufacturing <see cref="Entities.CashDisbursement"/> entities.
    /// </summary>
    public class CashDisbursementFactory : EntityFactoryBase<CashDisbursement>, ISupportsFilters
    {
        #region Creation methods

        /// <summary>
        ///  Provide entity specific filters
        /// </summary>
        /// <returns>A filter excluding prepayments and cross payments.</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Only disbursements with IsPrepayment false pass.
            var isPrepayment = FilterExpression.Equal(FilterExpression.Property("CashDisbursement.IsPrepayment"), FilterExpression.Constant(false));
            // Only disbursements with IsCrossPayment false pass.
            var isCrossPayment = FilterExpression.Equal(FilterExpression.Property("CashDisbursement.IsCrossPayment"), FilterExpression.Constant(false));
            // Both conditions must hold; a prepayment or cross payment never appears in queries
            // from this factory.
            return FilterExpression.AndAlso(isPrepayment, isCrossPayment);
        }

        /// <summary>
        /// Initializes the factory
        /// </summary>
        /// <param name="owningContext">The context from which this factory is managed.</param>
        internal CashDisbursementFactory(Sage.Zenvato.Domain.CompanyContext owningContext) : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new, empty CashDisbursement all ready for population.
        /// </summary>
        /// <returns>The newly created cash disbursement.</returns>
        public override CashDisbursement Create()
        {
            // Throws before creating the wrapped record when no company is open.
            AssertOpenCompany();

            //Create the BL CashDisbursement
            BL.CashDisbursement cashDisbursementEntity = this.MyCompany.WrappedContext.Factories.CashDisbursementFactory.Create();

            //Create the domain class and initialize defaults
            CashDisbursement newEntity = new CashDisbursement(this.MyCompany, cashDisbursementEntity);
            // Initialization precedes defaults; the base implementation does nothing here.
            InitializeEntity(newEntity);
            // Defaults apply only to new records; PostLoad is left out because nothing was loaded.
            newEntity.LoadDefaults();

            //NOTE: No need to call PostLoad as no data has been loaded from the database yet

            return newEntity;
        }

        /// <summary>
        /// Checks if <paramref name="initializingData"/> is a valid data source otherwise creates 
        /// a new, empty <see cref="Entities.BaseDomainEntity"/> all ready for population.
        /// This version of Create() uses the initialization data of type 'BL.CashDisbursement'. 
        /// </summary>
        /// <param name="initializingData">The initialization data for the cash disbursement.</param>
        /// <returns>The self constructed Cash Disbursement.</returns>
        public override CashDisbursement Create(Object initializingData)
        {
            // The open-company check also guards the wrapping path.
            AssertOpenCompany();

            // Non-disbursement data, including null, yields a new empty disbursement instead of an
            // error.
            if (initializingData is BL.CashDisbursement)
            {
                // Wrap the BL CashDisbursement
                BL.CashDisbursement invoiceDocument = (BL.CashDisbursement)initializingData;
                // Existing data is wrapped without defaults, keeping stored values.
                return new CashDisbursement(this.MyCompany, invoiceDocument);
            }
            else
            {
                // A mismatched argument is silently replaced by a fresh entity.
                return this.Create(); // Create a new, empty entity
            }
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // The class part of the path is discarded before mapping.
            return CashDisbursement.MapCashDisbursementPropertyPath(this.GetElementFromPropertyPath(propertyPath, false));
        }
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            // The value conversion is chosen by property name alone.
            return CashDisbursement.TransformCashDisbursementPropertyValue(this.GetElementFromPropertyPath(propertyPath, false), value);
        }
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Throws ArgumentException for paths with other than two dot-separated parts.
            var domainPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            var busPropertyPath = CashDisbursement.MapCashDisbursementPropertyPath(domainPropertyPath);
            bool isAscending = domainSort.IsAscending;

            // Sorting direction is passed through unchanged.
            return CashDisbursement.TranslateCashDisbursementSorter(domainPropertyPath, busPropertyPath, isAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // E.g. "CashDisbursement.Amount" passes "Amount" to the translator.
            var pathElement = this.GetElementFromPropertyPath(propertyPath, false);
            return CashDisbursement.TranslateCashDisbursementPropertyFilterExpression(propExpr, pathElement);
        }
        #endregion

        #region Loading methods
        /// <summary>
        /// Load a CashDisbursement.
        /// </summary>
        /// <param name="key">The key for the cash disbursement to load.</param>
        /// <returns>The loaded cash disbursement.</returns>
        public override CashDisbursement Load(EntityReference key)
        {
            CashDisbursement newEntity = null;

            // Verify the key is correct type
            EntityReference<CashDisbursement> keyTest = key as EntityReference<CashDisbursement>;
            // Only references typed for CashDisbursement are accepted.
            if (keyTest != null)
            {
                newEntity = this.Load(key.AnyKey);
            }
            else
            {
                // The message mentions a Job for all entity types.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return newEntity;
        }

        /// <summary>
        /// Loads a CashDisbursement by key information
        /// </summary>
        /// <param name="keyInfo">The key class for the cash disbursement to load.</param>
        /// <returns>The loaded cash disbursement.</returns>
        internal override CashDisbursement Load(KeyInfoBase keyInfo)
        {
            // The company check precedes any read through the wrapped factory.
            base.AssertOpenCompany();

            BL.CashDisbursement wrappedEntity = this.MyCompany.WrappedContext.Factories.CashDisbursementFactory.Create(keyInfo);
            // Wrapping through Create(object) keeps the loaded values instead of applying
            // defaults.
            CashDisbursement domainEntity = this.Create(wrappedEntity);

            // PostLoad is the step that distinguishes loaded entities from newly created ones.
            domainEntity.PostLoad();

            return domainEntity;
        }
        #endregion

        /// <summary>
        /// Lists all the CashDisbursement in the opened company.
        /// </summary>
        /// <returns>An EntityList of type <see typeref="Entities.CashDisbursement"/>.</returns>
        public EntityList<CashDisbursement> List()
        {
            base.AssertOpenCompany();

            // Prepayments and cross payments are excluded by the implicit filter.
            return new EntityList<CashDisbursement>(this.MyCompany);
        }
        
    }
}
