using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using T = Sage.Zenvato.DataTypes;
using BL = Sage.Zenvato.BusinessLogic;
using RDT = Sage.Zenvato.DataTypes;

using Sage.Zenvato.Domain.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// A factory for manufacturing <see cref="Entities.CashReceipt"/> entities.
    /// </summary>
    public class CashReceiptFactory : EntityFactoryBase<CashReceipt>, ISupportsFilters
    {
        #region Creation methods

        /// <summary>
        ///  Provide entity specific filters
        /// </summary>
        /// <returns>A filter excluding prepayments and cross payments.</returns>
        internal override FilterExpression GetImplicitFilters()
        {
            // Only receipts with IsPrepayment false pass.
            var isPrepayment = FilterExpression.Equal(FilterExpression.Property("CashReceipt.IsPrepayment"), FilterExpression.Constant(false));
            // Only receipts with IsCrossPayment false pass.
            var isCrossPayment = FilterExpression.Equal(FilterExpression.Property("CashReceipt.IsCrossPayment"), FilterExpression.Constant(false));
            // Both must hold, so prepayment and cross-payment receipts never appear in queries
            // from this factory.
            return FilterExpression.AndAlso(isPrepayment, isCrossPayment);
        }

        /// <summary>
        /// Initializes the factory
        /// </summary>
        /// <param name="owningContext">The context from which this factory is managed.</param>
        internal CashReceiptFactory(Sage.Zenvato.Domain.CompanyContext owningContext) : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new, empty CashReceipt all ready for population.
        /// </summary>
        /// <returns>The newly created cash receipt.</returns>
        public override CashReceipt Create()
        {
            // Throws before the wrapped receipt is created when no company is open.
            AssertOpenCompany();

            //Create the BL CashReceipt
            BL.CashReceipt cashReceiptEntity = this.MyCompany.WrappedContext.Factories.CashReceiptFactory.Create();

            //Create the domain class and initialize defaults
            CashReceipt newEntity = new CashReceipt(this.MyCompany, cashReceiptEntity);
            // Initialization precedes defaults; nothing is added over the base here.
            InitializeEntity(newEntity);
            // PostLoad is skipped because no stored data exists yet.
            newEntity.LoadDefaults();

            //NOTE: No need to call PostLoad as no data has been loaded from the database yet

            return newEntity;
        }

        /// <summary>
        /// Checks if <paramref name="initializingData"/> is a valid data source otherwise creates 
        /// a new, empty <see cref="Entities.BaseDomainEntity"/> all ready for population.
        /// This version of Create() uses the initialization data of type 'BL.CashReceipt'. 
        /// </summary>
        /// <param name="initializingData">The initialization data for the cash receipt.</param>
        /// <returns>The self constructed cash receipt.</returns>
        public override CashReceipt Create(Object initializingData)
        {
            // The company check also guards wrapping existing data.
            AssertOpenCompany();

            // Other input, including null, yields a new empty receipt.
            if (initializingData is BL.CashReceipt)
            {
                // Wrap the BL CashReceipt
                BL.CashReceipt invoiceDocument = (BL.CashReceipt)initializingData;
                // Wrapped without defaults so stored values are preserved.
                return new CashReceipt(this.MyCompany, invoiceDocument);
            }
            else
            {
                // Mismatched data is replaced by a fresh receipt without error.
                return this.Create(); // Create a new, empty entity
            }
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // The class part of the path is discarded before mapping.
            return CashReceipt.MapCashReceiptPropertyPath(this.GetElementFromPropertyPath(propertyPath, false));
        }
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return CashReceipt.TransformCashReceiptPropertyValue(this.GetElementFromPropertyPath(propertyPath, false), value);
        }
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Throws ArgumentException unless the path has exactly two parts.
            var domainPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            var busPropertyPath = CashReceipt.MapCashReceiptPropertyPath(domainPropertyPath);
            bool isAscending = domainSort.IsAscending;

            return CashReceipt.TranslateCashReceiptSorter(domainPropertyPath, busPropertyPath, isAscending);
        }

        /// <summary>
        /// Only the property name is given to the translator.
        /// </summary>
        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            var pathElement = this.GetElementFromPropertyPath(propertyPath, false);
            return CashReceipt.TranslateCashReceiptPropertyFilterExpression(propExpr, pathElement);
        }
        #endregion

        #region Loading methods
        /// <summary>
        /// Load a CashReceipt.
        /// </summary>
        /// <param name="key">The key for the cash receipt to load.</param>
        /// <returns>The loaded cash receipt.</returns>
        public override CashReceipt Load(EntityReference key)
        {
            CashReceipt newEntity = null;

            // Verify the key is correct type
            EntityReference<CashReceipt> keyTest = key as EntityReference<CashReceipt>;
            // Only CashReceipt references pass.
            if (keyTest != null)
            {
                newEntity = this.Load(key.AnyKey);
            }
            else
            {
                // The message names a Job for every entity type.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return newEntity;
        }

        /// <summary>
        /// Loads a CashReceipt by key information
        /// </summary>
        /// <param name="keyInfo">The key class for the cash receipt to load.</param>
        /// <returns>The loaded cash receipt.</returns>
        internal override CashReceipt Load(KeyInfoBase keyInfo)
        {
            base.AssertOpenCompany();

            BL.CashReceipt wrappedEntity = this.MyCompany.WrappedContext.Factories.CashReceiptFactory.Create(keyInfo);
            // Wrapping keeps loaded values; defaults are not applied.
            CashReceipt domainEntity = this.Create(wrappedEntity);
            // PostLoad marks the entity as loaded from storage.
            domainEntity.PostLoad();
            return domainEntity;
        }
        #endregion

        /// <summary>
        /// Lists all the CashReceipt in the opened company.
        /// </summary>
        /// <returns>An EntityList of type <see typeref="Entities.CashReceipt"/>.</returns>
        public EntityList<CashReceipt> List()
        {
            base.AssertOpenCompany();

            // Prepayments and cross payments are filtered out implicitly.
            return new EntityList<CashReceipt>(this.MyCompany);
        }
    }
}
