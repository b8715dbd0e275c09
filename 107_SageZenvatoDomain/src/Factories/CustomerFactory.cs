using System;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Factories;

public class CustomerFactory : EntityFactoryBase<Customer>, ISupportsFilters
{
    internal CustomerFactory(CompanyContext owningContext)
        : base(owningContext)
    {
    }

    /// <summary>
    /// Builds a fresh customer in the business-logic layer, wraps it, runs the base initialisation
    /// and then loads defaults, in that order.
    /// </summary>
    public override Customer Create()
    {
        //Assert that a company is open
        AssertOpenCompany();

        var wrappedEntity = MyCompany.WrappedContext.Factories.CustomerFactory.Create();

        var entity = new Customer(MyCompany, wrappedEntity);
        InitializeEntity(entity);

        entity.LoadDefaults();

        return entity;
    }

    public override Customer Create(object initializingData)
    {
        //Assert that a company is open
        AssertOpenCompany();

        // A business-logic customer is wrapped as is, with no InitializeEntity or LoadDefaults, so
        // loaded data is not overwritten by defaults. Any other value, including null, falls
        // through to a brand-new customer.
        if (initializingData is global::Sage.Zenvato.BusinessLogic.Customer) //this is a business logic entity
        {
            var wrapped = (global::Sage.Zenvato.BusinessLogic.Customer)initializingData;
            return new Customer(MyCompany, wrapped);
        }
        return Create();
    }

    #region ISupportsFilters
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
        return Customer.MapCustomerPropertyPath(GetElementFromPropertyPath(propertyPath, false));
    }

    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
        return Customer.TransformCustomerPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
    }

    /// <summary>
    /// Both the domain path and its business-logic path go to the translator, which may need either
    /// one to build the sort.
    /// </summary>
    SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
        // use known entity domain property path only. ex. - ("TotalDueAnyBranch")
        var domainPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);

        // get the underlying business logic property path ("Total Due All Branches").
        var blPropertyPath = Customer.MapCustomerPropertyPath(domainPropertyPath);

        var ascending = domainSort.IsAscending;
        return Customer.TranslateCustomerSorter(domainPropertyPath, blPropertyPath, ascending);
    }

    FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
        // ex. - ("TotalDueAnyBranch")
        var customPropPath = GetElementFromPropertyPath(propertyPath, false);
        return Customer.TranslateCustomerPropertyFilterExpression(propExpr, customPropPath);
    }
    #endregion

    #region Load
    /// <summary>
    /// Factory method to load an Customer instance from this key.
    /// </summary>
    /// <param name="key">The Customer key to load from the document.</param>
    /// <returns>An instance of Entities.Customer.</returns>
    public override Customer Load(EntityReference key)
    {
        Customer retval;
        // Only a customer reference is accepted; a reference to any other entity type, or a null
        // key, throws ArgumentException.
        var customerRef = key as EntityReference<Customer>;
        if (customerRef != null)
        {
            // In this case, we can just use the cross-factory keyInfo to load the customer
            retval = Load(key.AnyKey);
        }
        else
            throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
        return retval;
    }

    /// <summary>
    ///  Implementation of factory method to load an Customer instance from this key.
    /// </summary>
    /// <param name="keyInfo">The Customer key to load</param>
    /// <returns>The loaded customer instance</returns>
    internal override Customer Load(KeyInfoBase keyInfo)
    {
        //Assert that a company is open
        AssertOpenCompany();

        // The business-logic factory resolves the key; the result is wrapped through
        // Create(object) and PostLoad runs only after wrapping.
        var wrappedCustomer = MyCompany.WrappedContext.Factories.CustomerFactory.Create(keyInfo);
        var customer = Create(wrappedCustomer);
        customer.PostLoad();
        return customer;
    }
    #endregion

    #region List
    /// <summary>
    /// The Customer List() method returns an EntityList of Customer entities. 
    /// <example>Returns all customers.</example>
    /// </summary>
    /// <returns>EntityList of Customer</returns>
    public EntityList<Customer> List()
    {
        //Assert that a company is open
        AssertOpenCompany();
        // The list is tied to the open company, and filters and sorts reach it through the
        // ISupportsFilters members above.
        return new EntityList<Customer>(MyCompany);
    }
    #endregion
}
