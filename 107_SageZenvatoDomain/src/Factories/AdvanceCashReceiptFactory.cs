namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.Zenvato.Domain.Entities;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using CashReceipt = Sage.Zenvato.BusinessLogic.CashReceipt;
    using CompanyContext = Sage.Zenvato.Domain.CompanyContext;
    
    /// <summary>
    /// Use this factory class to create or load AdvanceCashReceipt objects.
    /// </summary>
    public class AdvanceCashReceiptFactory : EntityFactoryBase<AdvanceCashReceipt>, ISupportsFilters
    {
        /// <summary>
        /// Returns a where-clause elements to restrict the search to only Advance Cash Receipts.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            // Advance receipts share the cash receipt table, so only records flagged as
            // prepayments are returned.
            return FilterExpression.Equal(
                FilterExpression.Property("AdvanceCashReceipt.IsPrepayment"),
                FilterExpression.Constant(true));
        }
        
        /// <summary>
        /// Do not use this constructor, it is used internally. Use the properties on CompanyContext instead.
        /// </summary>
        internal AdvanceCashReceiptFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates an unsaved AdvanceCashReceipt.
        /// </summary>
        /// <returns>A new AdvanceCashReceipt object</returns>
        public override AdvanceCashReceipt Create()
        {
            AssertOpenCompany();
            // A new advance receipt starts from a plain cash receipt.
            CashReceipt bizObj = MyCompany.WrappedContext.Factories.CashReceiptFactory.Create();
            AdvanceCashReceipt entity = new AdvanceCashReceipt(MyCompany, bizObj);
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }

        /// <summary>
        /// Creates an AdvanceCashReceipt object using the argument object to fill in some properties
        /// </summary>
        /// <param name="initializingData">Object to use for initializing the new AdvanceCashReceipt. Can be any supported type: 
        /// BusinessLogic.CashReceipt
        /// </param>
        /// <returns>A new AdvanceCashReceipt object</returns>
        public override AdvanceCashReceipt Create(object initializingData)
        {
            AssertOpenCompany();
            // A CashReceipt is wrapped without checking its prepayment flag; any other argument
            // yields a new default receipt.
            if (initializingData is CashReceipt)
            {
                CashReceipt bizObj = (CashReceipt)initializingData;
                return new AdvanceCashReceipt(MyCompany, bizObj);
            }
            return this.Create();
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            return AdvanceCashReceipt.MapAdvanceCashReceiptPropertyPath(GetElementFromPropertyPath(propertyPath, false));
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return AdvanceCashReceipt.TransformAdvanceCashReceiptPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The last path element is mapped before the sorter is built, with the direction kept.
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string propPath = AdvanceCashReceipt.MapAdvanceCashReceiptPropertyPath(propName);
            bool sortAscending = domainSort.IsAscending;
            return AdvanceCashReceipt.TranslateAdvanceCashReceiptSorter(propName, propPath, sortAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string propName = GetElementFromPropertyPath(propertyPath, false);
            return AdvanceCashReceipt.TranslateAdvanceCashReceiptPropertyFilterExpression(propExpr, propName);
        }

        /// <summary>
        /// Loads an AdvanceCashReceipt persisted at the database and identified by the given key.
        /// </summary>
        /// <param name="key">Uniquely identifies an AdvanceCashReceipt at the database.</param>
        /// <returns>A new AdvanceCashReceipt</returns>
        /// <exception cref="System.ArgumentException">
        /// The argument key must be of type EntityKey, and it must have been created for AdvanceCashReceipt objects.
        /// </exception>
        public override AdvanceCashReceipt Load(EntityReference key)
        {
            AdvanceCashReceipt entity = null;
            // Only references typed for AdvanceCashReceipt pass; the message mentions Job, but the
            // check is by type.
            if (key is EntityReference<AdvanceCashReceipt>)
            {
                entity = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return entity;
        }

        internal override AdvanceCashReceipt Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            AssertOpenCompany();
            // The receipt is read by key and wrapped before PostLoad runs.
            CashReceipt bizObj = MyCompany.WrappedContext.Factories.CashReceiptFactory.Create(keyInfo);
            AdvanceCashReceipt entity = Create(bizObj);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Returns a new list of AdvanceCashReceipt (lazy) objects. The items in the list are read only 
        /// and are obtained from the first record all the way to the last record in the table.
        /// </summary>
        /// <returns>A list of AdvanceCashReceipt</returns>
        public EntityList<AdvanceCashReceipt> List()
        {
            AssertOpenCompany();
            // Only prepayment receipts appear, because of the implicit filter.
            return new EntityList<AdvanceCashReceipt>(MyCompany);
        }
    }
}
