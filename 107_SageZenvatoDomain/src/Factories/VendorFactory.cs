using System;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Factories;

public class VendorFactory : EntityFactoryBase<Vendor>, ISupportsFilters
{
    internal VendorFactory(CompanyContext owningContext)
        : base(owningContext)
    {
    }

    /// <summary>
    /// Builds a new vendor in the business-logic layer, wraps it, initialises it and then loads
    /// defaults.
    /// </summary>
    public override Vendor Create()
    {
        //Assert that a company is open
        AssertOpenCompany();

        var wrappedEntity = MyCompany.WrappedContext.Factories.VendorFactory.Create();

        var entity = new Vendor(MyCompany, wrappedEntity);
        InitializeEntity(entity);

        entity.LoadDefaults();

        return entity;
    }

    public override Vendor Create(object initializingData)
    {
        //Assert that a company is open
        AssertOpenCompany();

        // A business-logic vendor is wrapped without defaults; any other input, including null,
        // produces a new vendor.
        if (initializingData is global::Sage.Zenvato.BusinessLogic.Vendor) //this is a business logic entity
        {
            var wrapped = (global::Sage.Zenvato.BusinessLogic.Vendor)initializingData;
            return new Vendor(MyCompany, wrapped);
        }
        return Create();
    }

    #region ISupportsFilters
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
        return Vendor.MapVendorPropertyPath(GetElementFromPropertyPath(propertyPath, false));
    }

    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
        return Vendor.TransformVendorPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
    }

    SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
        // use known entity domain property path only. ex. - ("TotalDueAnyBranch")
        var domainPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);

        // get the underlying business logic property path ("Total Due All Branches").
        var blPropertyPath = Vendor.MapVendorPropertyPath(domainPropertyPath);

        var ascending = domainSort.IsAscending;
        return Vendor.TranslateVendorSorter(domainPropertyPath, blPropertyPath, ascending);
    }

    FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
        // ex. - ("TotalDueAnyBranch")
        var customPropPath = GetElementFromPropertyPath(propertyPath, false);
        return Vendor.TranslateVendorPropertyFilterExpression(propExpr, customPropPath);
    }
    #endregion

    #region Load
    /// <summary>
    /// Factory method to load an Vendor instance from this key.
    /// </summary>
    /// <param name="key">The Vendor key to load from the document.</param>
    /// <returns>An instance of Entities.Vendor.</returns>
    public override Vendor Load(EntityReference key)
    {
        Vendor retval;
        // Only a vendor reference is accepted; any other reference type, or null, throws
        // ArgumentException.
        var vendorRef = key as EntityReference<Vendor>;
        if (vendorRef != null)
        {
            // In this case, we can just use the cross-factory keyInfo to load the vendor
            retval = Load(key.AnyKey);
        }
        else
            throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
        return retval;
    }

    /// <summary>
    ///  Implementation of factory method to load an Vendor instance from this key.
    /// </summary>
    /// <param name="keyInfo">The Vendor key to load</param>
    /// <returns>The loaded vendor instance</returns>
    internal override Vendor Load(KeyInfoBase keyInfo)
    {
        //Assert that a company is open
        AssertOpenCompany();

        // The key is resolved by the business-logic factory and wrapped, then PostLoad runs.
        var wrappedVendor = MyCompany.WrappedContext.Factories.VendorFactory.Create(keyInfo);
        var vendor = Create(wrappedVendor);
        vendor.PostLoad();
        return vendor;
    }
    #endregion

    #region List
    /// <summary>
    /// The Vendor List() method returns an EntityList of Vendor entities. 
    /// <example>Returns all vendors.</example>
    /// </summary>
    /// <returns>EntityList of Vendor</returns>
    public EntityList<Vendor> List()
    {
        //Assert that a company is open
        AssertOpenCompany();
        // The list is scoped to the open company; filtering goes through the ISupportsFilters
        // members.
        return new EntityList<Vendor>(MyCompany);
    }
    #endregion
}
