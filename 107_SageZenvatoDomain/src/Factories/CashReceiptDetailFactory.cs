using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using BL = Sage.Zenvato.BusinessLogic;
using T = Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    /// <summary>
    /// A factory for manufacturing <see cref="Entities.CashReceiptDetail"/> entities.
    /// </summary>
    public class CashReceiptDetailFactory : EntityFactoryBase<CashReceiptDetail>, ISupportsFilters
    {
        /// <summary>
        /// Creates a new <see cref="Entities.CashReceiptDetail"/> (or a more specific detail line) from initialization data.
        /// </summary>
        /// <param name="initializingData">The initialization data for the new entity.</param>
        /// <returns>A <see cref="Entities.CashReceiptDetail"/>.</returns>
        public override CashReceiptDetail Create(object initializingData)
        {
            // Assigned on every branch below before returning.
            CashReceiptDetail entity = null;

            // Checked before dispatch to the specialised receipt line factories.
            base.AssertOpenCompany();

            // Any other input, including null, produces an empty base detail.
            if (initializingData is BL.CashReceiptDetail)
            {
                // Create the BL TransactionDetail
                BL.CashReceiptDetail cashReceiptDetail = (BL.CashReceiptDetail)initializingData;

                // The row subtype selects the specialised entity, so loaded receipt lines keep
                // their specific type.
                switch (cashReceiptDetail.JournalRowEx)
                {
                    case T.JournalRowExType.AdvanceCashReceiptRow:
                        // Advance rows become advance receipt details.
                        entity = this.MyCompany.Factories.AdvanceCashReceiptDetailFactory.Create(cashReceiptDetail);
                        break;
                    case T.JournalRowExType.CashReceiptInvoiceRow:
                        // Invoice rows are wrapped by the receipt invoice line factory.
                        entity = this.MyCompany.Factories.ReceiptInvoiceLineFactory.Create(cashReceiptDetail);
                        break;
                    case T.JournalRowExType.CashReceiptSalesRow:
                        // Sales rows are wrapped by the receipt sales line factory.
                        entity = this.MyCompany.Factories.ReceiptSalesLineFactory.Create(cashReceiptDetail);
                        break;
                    default:
                        // Unlisted subtypes fall back to the plain receipt detail.
                        entity = new CashReceiptDetail(this.MyCompany, cashReceiptDetail);
                        break;
                }
            }
            else
            {
                // New empty details are always the base type.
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
            // Keyed on the entity type name, so a class rename alters the filter.
            return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(CashReceiptDetail).Name);
        }

        /// <summary>
        /// Initializes the factory
        /// </summary>
        /// <param name="owningContext">The context from which this factory is managed.</param>
        internal CashReceiptDetailFactory(Sage.Zenvato.Domain.CompanyContext owningContext) : base(owningContext)
        {
        }

        /// <summary>
        /// Creates a new, empty CashReceiptDetail all ready for population.
        /// </summary>
        /// <returns>The newly created CashReceiptDetail.</returns>
        public override CashReceiptDetail Create()
        {
            // Throws before the wrapped factory is used when no company is open.
            base.AssertOpenCompany();

            // Create the BL CashReceiptDetail
            BL.CashReceiptDetail cashReceiptDetail = this.MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create();

            // Create the domain class and initialize defaults
            CashReceiptDetail newEntity = new CashReceiptDetail(this.MyCompany, cashReceiptDetail);
            // Initialization runs before defaults are loaded.
            this.InitializeEntity(newEntity);
            // No PostLoad, as the record was not read from storage.
            newEntity.LoadDefaults();

            // NOTE: No need to call PostLoad as no data has been loaded from the database yet

            return newEntity;
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            // Only the property part of the path is mapped.
            return CashReceiptDetail.MapCashReceiptDetailPropertyPath(this.GetElementFromPropertyPath(propertyPath, false));
        }
        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            // The value transform is selected by property name only.
            return CashReceiptDetail.TransformCashReceiptDetailPropertyValue(this.GetElementFromPropertyPath(propertyPath, false), value);
        }
        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // A malformed sort path throws here before mapping.
            var domainPropertyPath = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);
            var busPropertyPath = CashReceiptDetail.MapCashReceiptDetailPropertyPath(domainPropertyPath);
            bool isAscending = domainSort.IsAscending;

            // Receives both the domain and mapped business names.
            return CashReceiptDetail.TranslateCashReceiptDetailSorter(domainPropertyPath, busPropertyPath, isAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // E.g. "CashReceiptDetail.Amount" passes "Amount" on.
            var pathElement = this.GetElementFromPropertyPath(propertyPath, false);
            return CashReceiptDetail.TranslateCashReceiptDetailPropertyFilterExpression(propExpr, pathElement);
        }

        #endregion

        #region Load

        /// <summary>
        /// Load a CashReceiptDetail.
        /// </summary>
        /// <param name="key">The key for the detail to load.</param>
        /// <returns>The loaded detail.</returns>
        public override CashReceiptDetail Load(EntityReference key)
        {
            CashReceiptDetail newEntity = null;

            // Verify the key is correct type
            EntityReference<CashReceiptDetail> keyTest = key as EntityReference<CashReceiptDetail>;
            // Rejects references typed for other entities.
            if (keyTest != null)
            {
                newEntity = this.Load(key.AnyKey);
            }
            else
            {
                // The text names a Job for every entity type.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return newEntity;
        }

        /// <summary>
        /// Loads a CashReceiptDetail by key
        /// </summary>
        /// <param name="keyInfo">The key info class for the detail to load.</param>
        /// <returns>The loaded detail.</returns>
        internal override CashReceiptDetail Load(KeyInfoBase keyInfo)
        {
            // The company check precedes reading the record.
            base.AssertOpenCompany();

            // Load the BL CashReceiptDetail
            BL.CashReceiptDetail cashReceiptDetail = this.MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create(keyInfo);

            // Create(object) dispatches on row subtype, so the specialised line type is returned.
            CashReceiptDetail domainEntity = this.Create(cashReceiptDetail);

            // PostLoad runs after the correct subtype is built.
            domainEntity.PostLoad();

            return domainEntity;
        }
        #endregion

        /// <summary>
        /// Lists all the CashReceiptDetails in the opened company.
        /// </summary>
        /// <returns>An EntityList of type <see typeref="Entities.CashReceiptDetail"/>.</returns>
        public EntityList<CashReceiptDetail> List()
        {
            base.AssertOpenCompany();

            // Bound to the open company and restricted by the row-type filter.
            return new EntityList<CashReceiptDetail>(this.MyCompany);
        }
    }
}
