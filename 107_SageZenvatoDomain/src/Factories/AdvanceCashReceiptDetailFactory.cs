namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.Zenvato.Domain.Entities;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using CashReceiptDetail = Sage.Zenvato.BusinessLogic.CashReceiptDetail;
    using CompanyContext = Sage.Zenvato.Domain.CompanyContext;
    
    /// <summary>
    /// Use this factory class to create or load AdvanceCashReceiptDetail objects.
    /// </summary>
    public class AdvanceCashReceiptDetailFactory : EntityFactoryBase<AdvanceCashReceiptDetail>, ISupportsFilters
    {
        /// <summary>
        /// Returns a where-clause elements to restrict the search to only Advance Cash Receipt Details.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            // Must match criteria in Accumulate SP
            return TransactionDetailFactory.GetRowNumberRowTypeFilters(typeof(AdvanceCashReceiptDetail).Name);
        }
        
        /// <summary>
        /// Do not use this constructor, it is used internally. Use the properties on CompanyContext instead.
        /// </summary>
        internal AdvanceCashReceiptDetailFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates an unsaved AdvanceCashReceiptDetail.
        /// </summary>
        /// <returns>A new AdvanceCashReceiptDetail object</returns>
        public override AdvanceCashReceiptDetail Create()
        {
            // A new advance receipt detail wraps an ordinary cash receipt detail and then receives
            // defaults.
            AssertOpenCompany();
            CashReceiptDetail bizObj = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create();
            AdvanceCashReceiptDetail entity = new AdvanceCashReceiptDetail(MyCompany, bizObj);
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }

        /// <summary>
        /// Creates an AdvanceCashReceiptDetail object using the argument object to fill in some properties
        /// </summary>
        /// <param name="initializingData">Object to use for initializing the new AdvanceCashReceiptDetail. Can be any supported type: 
        /// BusinessLogic.CashReceiptDetail
        /// </param>
        /// <returns>A new AdvanceCashReceiptDetail object</returns>
        public override AdvanceCashReceiptDetail Create(object initializingData)
        {
            AssertOpenCompany();
            // A given CashReceiptDetail is wrapped with no defaults; null or any other type
            // creates a new one.
            if (initializingData is CashReceiptDetail)
            {
                CashReceiptDetail bizObj = (CashReceiptDetail)initializingData;
                return new AdvanceCashReceiptDetail(MyCompany, bizObj);
            }
            return this.Create();
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            return AdvanceCashReceiptDetail.MapAdvanceCashReceiptDetailPropertyPath(GetElementFromPropertyPath(propertyPath, false));
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return AdvanceCashReceiptDetail.TransformAdvanceCashReceiptDetailPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // Only the last element of the domain path is used to choose the sort column.
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string propPath = AdvanceCashReceiptDetail.MapAdvanceCashReceiptDetailPropertyPath(propName);
            bool sortAscending = domainSort.IsAscending;
            return AdvanceCashReceiptDetail.TranslateAdvanceCashReceiptDetailSorter(propName, propPath, sortAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr,
            string propertyPath)
        {
            string propName = GetElementFromPropertyPath(propertyPath, false);
            return AdvanceCashReceiptDetail.TranslateAdvanceCashReceiptDetailPropertyFilterExpression(propExpr, propName);
        }

        /// <summary>
        /// Loads an AdvanceCashReceiptDetail persisted at the database and identified by the given key.
        /// </summary>
        /// <param name="key">Uniquely identifies an AdvanceCashReceiptDetail at the database.</param>
        /// <returns>A new AdvanceCashReceiptDetail</returns>
        /// <exception cref="System.ArgumentException">
        /// The argument key must be of type EntityKey, and it must have been created for AdvanceCashReceiptDetail objects.
        /// </exception>
        public override AdvanceCashReceiptDetail Load(EntityReference key)
        {
            AdvanceCashReceiptDetail entity = null;
            // The reference must be typed for AdvanceCashReceiptDetail; the message mentions Job,
            // but the check is by type.
            if (key is EntityReference<AdvanceCashReceiptDetail>)
            {
                entity = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return entity;
        }

        internal override AdvanceCashReceiptDetail Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            AssertOpenCompany();
            // Loaded details bypass LoadDefaults because Create(object) wraps them directly.
            CashReceiptDetail bizObj = MyCompany.WrappedContext.Factories.CashReceiptDetailFactory.Create(keyInfo);
            AdvanceCashReceiptDetail entity = Create(bizObj);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Returns a new list of AdvanceCashReceiptDetail (lazy) objects. The items in the list are read only 
        /// and are obtained from the first record all the way to the last record in the table.
        /// </summary>
        /// <returns>A list of AdvanceCashReceiptDetail</returns>
        public EntityList<AdvanceCashReceiptDetail> List()
        {
            AssertOpenCompany();
            // The list covers all detail rows that pass the row number and type filters.
            return new EntityList<AdvanceCashReceiptDetail>(MyCompany);
        }
    }
}
