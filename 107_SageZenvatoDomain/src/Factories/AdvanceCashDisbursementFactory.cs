namespace Sage.Zenvato.Domain.Factories
{
    using System;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.Zenvato.Domain.Entities;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using CashDisbursement = Sage.Zenvato.BusinessLogic.CashDisbursement;
    using CompanyContext = Sage.Zenvato.Domain.CompanyContext;
    
    /// <summary>
    /// Use this factory class to create or load AdvanceCashDisbursement objects.
    /// </summary>
    public class AdvanceCashDisbursementFactory : EntityFactoryBase<AdvanceCashDisbursement>, ISupportsFilters
    {
        /// <summary>
        /// Returns a where-clause elements to restrict the search to only Advance Cash Disbursements.
        /// </summary>
        internal override FilterExpression GetImplicitFilters()
        {
            // Advance disbursements share the cash disbursement table, so only records flagged as
            // prepayments are returned.
            return FilterExpression.Equal(
                FilterExpression.Property("AdvanceCashDisbursement.IsPrepayment"),
                FilterExpression.Constant(true));
        }
        
        /// <summary>
        /// Do not use this constructor, it is used internally. Use the properties on CompanyContext instead.
        /// </summary>
        internal AdvanceCashDisbursementFactory(CompanyContext owningContext)
            : base(owningContext)
        {
        }

        /// <summary>
        /// Creates an unsaved AdvanceCashDisbursement.
        /// </summary>
        /// <returns>A new AdvanceCashDisbursement object</returns>
        public override AdvanceCashDisbursement Create()
        {
            AssertOpenCompany();
            // A new advance disbursement starts from a plain cash disbursement; the prepayment
            // flag that the implicit filter relies on is left to the entity defaults.
            CashDisbursement bizObj = MyCompany.WrappedContext.Factories.CashDisbursementFactory.Create();
            AdvanceCashDisbursement entity = new AdvanceCashDisbursement(MyCompany, bizObj);
            InitializeEntity(entity);
            entity.LoadDefaults();
            return entity;
        }

        /// <summary>
        /// Creates an AdvanceCashDisbursement object using the argument object to fill in some properties
        /// </summary>
        /// <param name="initializingData">Object to use for initializing the new AdvanceCashDisbursement. Can be any supported type: 
        /// BusinessLogic.CashDisbursement
        /// </param>
        /// <returns>A new AdvanceCashDisbursement object</returns>
        public override AdvanceCashDisbursement Create(object initializingData)
        {
            AssertOpenCompany();
            // An existing CashDisbursement is wrapped as it is, without a prepayment check; any
            // other argument creates a new one.
            if (initializingData is CashDisbursement)
            {
                CashDisbursement bizObj = (CashDisbursement)initializingData;
                return new AdvanceCashDisbursement(MyCompany, bizObj);
            }
            return this.Create();
        }

        string ISupportsFilters.MapPropertyPath(string propertyPath)
        {
            return AdvanceCashDisbursement.MapAdvanceCashDisbursementPropertyPath(GetElementFromPropertyPath(propertyPath, false));
        }

        object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
        {
            return AdvanceCashDisbursement.TransformAdvanceCashDisbursementPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
        }

        SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
        {
            // The sort is translated on the mapped storage path while the direction is kept.
            string propName = GetElementFromPropertyPath(domainSort.PropertyPath, false);
            string propPath = AdvanceCashDisbursement.MapAdvanceCashDisbursementPropertyPath(propName);
            bool sortAscending = domainSort.IsAscending;
            return AdvanceCashDisbursement.TranslateAdvanceCashDisbursementSorter(propName, propPath, sortAscending);
        }

        FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            string propName = GetElementFromPropertyPath(propertyPath, false);
            return AdvanceCashDisbursement.TranslateAdvanceCashDisbursementPropertyFilterExpression(propExpr, propName);
        }

        /// <summary>
        /// Loads an AdvanceCashDisbursement persisted at the database and identified by the given key.
        /// </summary>
        /// <param name="key">Uniquely identifies an AdvanceCashDisbursement at the database.</param>
        /// <returns>A new AdvanceCashDisbursement</returns>
        /// <exception cref="System.ArgumentException">
        /// The argument key must be of type EntityKey, and it must have been created for AdvanceCashDisbursement objects.
        /// </exception>
        public override AdvanceCashDisbursement Load(EntityReference key)
        {
            AdvanceCashDisbursement entity = null;
            // Any other reference type, including a plain cash disbursement reference, is
            // rejected.
            if (key is EntityReference<AdvanceCashDisbursement>)
            {
                entity = Load(key.AnyKey);
            }
            else
            {
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }

            return entity;
        }

        internal override AdvanceCashDisbursement Load(Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase keyInfo)
        {
            AssertOpenCompany();
            // The record is read by key, then wrapped, then finished by PostLoad, in that order.
            CashDisbursement bizObj = MyCompany.WrappedContext.Factories.CashDisbursementFactory.Create(keyInfo);
            AdvanceCashDisbursement entity = Create(bizObj);
            entity.PostLoad();
            return entity;
        }

        /// <summary>
        /// Returns a new list of AdvanceCashDisbursement (lazy) objects. The items in the list are read only 
        /// and are obtained from the first record all the way to the last record in the table.
        /// </summary>
        /// <returns>A list of AdvanceCashDisbursement</returns>
        public EntityList<AdvanceCashDisbursement> List()
        {
            AssertOpenCompany();
            // Only prepayment disbursements appear, because of the implicit filter.
            return new EntityList<AdvanceCashDisbursement>(MyCompany);
        }
    }
}
