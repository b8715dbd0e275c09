namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.Zenvato.Domain.Entities;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using CashDisbursementDetail = Sage.Zenvato.BusinessLogic.CashDisbursementDetail;
    using CompanyContext = Sage.Zenvato.Domain.CompanyContext;
    
    /// <summary>
    /// Use this factory class to create or load AdvanceCashDisbursementDetail objects.
    /// </summary>
    public class AdvanceCashDisbursementDetailFactory : EntityFactoryBase<AdvanceCashDisbursementDetail>, ISupportsFilters
    {
        /// <summary>
        /// Returns a where-clause elements to restrict the search to only Advance Cash Disbursement Details.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            // Detail rows are narrowed to the sale deposit refund extension type as well as the
            // row number and type rules.
            FilterExpression journalRowExType = FilterExpression.Equal(
                FilterExpression.Property("AdvanceCashDisbursementDetail.JournalRowEx"),
                FilterExpression.Constant(JournalRowExType.AdvanceCashDisbursementRow));
            
            // Must match criteria in Accumulate SP
            return FilterExpression.AndAlso(
                TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(AdvanceCashDisbursementDetail).Name),
                journalRowExType);
        }

        /// <summary>
        /// Do not use this constructor, it is used internally. Use the properties on CompanyContext instead.
        /// </summary>
        internal AdvanceCashDisbursementDetailFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates an unsaved AdvanceCashDisbursementDetail.
        /// </summary>
        /// <returns>A new AdvanceCashDisbursementDetail object</returns>
        public override AdvanceCashDisbursementDetail Create()
        {
            AssertOpenCompany();
            // An advance disbursement detail wraps an ordinary cash disbursement detail from the
            // business layer.
            CashDisbursementDetail bizObj = MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create();
            AdvanceCashDisbursementDetail entity = new AdvanceCashDisbursementDetail(MyCompany, bizObj);
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }

        /// <summary>
        /// Creates an AdvanceCashDisbursementDetail object using the argument object to fill in some properties
        /// </summary>
        /// <param name="initializingData">Object to use for initializing the new AdvanceCashDisbursementDetail. Can be any supported type: 
        /// BusinessLogic.CashDisbursementDetail
        /// </param>
        /// <returns>A new AdvanceCashDisbursementDetail object</returns>
        public override AdvanceCashDisbursementDetail Create(object initializingData)
        {
            AssertOpenCompany();
            // An existing detail is wrapped without defaults; anything else, including null,
            // yields a new default detail.
            if (initializingData is CashDisbursementDetail)
            {
                CashDisbursementDetail bizObj = (CashDisbursementDetail)initializingData;
                return new AdvanceCashDisbursementDetail(MyCompany, bizObj);
            }
            return this.Create();
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            return AdvanceCashDisbursementDetail.MapAdvanceCashDisbursementDetailPropertyPath(GetElementFromPropertyPath(propertyPath, false));
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return AdvanceCashDisbursementDetail.TransformAdvanceCashDisbursementDetailPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The last path element is mapped to a storage path before the sorter is built from
            // both names.
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string propPath = AdvanceCashDisbursementDetail.MapAdvanceCashDisbursementDetailPropertyPath(propName);
            bool sortAscending = domainSort.IsAscending;
            return AdvanceCashDisbursementDetail.TranslateAdvanceCashDisbursementDetailSorter(propName, propPath, sortAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr,
            string propertyPath)
        {
            string propName = GetElementFromPropertyPath(propertyPath, false);
            return AdvanceCashDisbursementDetail.TranslateAdvanceCashDisbursementDetailPropertyFilterExpression(propExpr, propName);
        }

        /// <summary>
        /// Loads an AdvanceCashDisbursementDetail persisted at the database and identified by the given key.
        /// </summary>
        /// <param name="key">Uniquely identifies an AdvanceCashDisbursementDetail at the database.</param>
        /// <returns>A new AdvanceCashDisbursementDetail</returns>
        /// <exception cref="System.ArgumentException">
        /// The argument key must be of type EntityKey, and it must have been created for AdvanceCashDisbursementDetail objects.
        /// </exception>
        public override AdvanceCashDisbursementDetail Load(EntityReference key)
        {
            AdvanceCashDisbursementDetail entity = null;
            // Only references typed exactly for this detail are accepted; the message mentions
            // Job, but the check is by type.
            if (key is EntityReference<AdvanceCashDisbursementDetail>)
            {
                entity = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return entity;
        }

        internal override AdvanceCashDisbursementDetail Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            AssertOpenCompany();
            // Wrapping goes through Create(object) so loaded values are not replaced by defaults
            // before PostLoad.
            CashDisbursementDetail bizObj = MyCompany.WrappedContext.Factories.CashDisbursementDetailFactory.Create(keyInfo);
            AdvanceCashDisbursementDetail entity = Create(bizObj);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Returns a new list of AdvanceCashDisbursementDetail (lazy) objects. The items in the list are read only 
        /// and are obtained from the first record all the way to the last record in the table.
        /// </summary>
        /// <returns>A list of AdvanceCashDisbursementDetail</returns>
        public EntityList<AdvanceCashDisbursementDetail> List()
        {
            AssertOpenCompany();
            // Items in this list are read-only and limited by the implicit row filters.
            return new EntityList<AdvanceCashDisbursementDetail>(MyCompany);
        }
    }
}
