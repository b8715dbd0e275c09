using System;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Factories;

public class LogonSessionFactory : EntityFactoryBase<LogonSession>, ISupportsFilters
{
    internal LogonSessionFactory(CompanyContext owningContext)
        : base(owningContext)
    {
        
    }

    /// <summary>
    /// Builds a fresh logon session in the business-logic layer, wraps it, initialises it and loads
    /// defaults, in that order.
    /// </summary>
    public override LogonSession Create()
    {
        //Assert that a company is open
        AssertOpenCompany();

        var wrappedEntity = MyCompany.WrappedContext.Factories.LogonSessionFactory.Create();

        var entity = new LogonSession(MyCompany, wrappedEntity);
        InitializeEntity(entity);

        entity.LoadDefaults();

        return entity;
    }

    public override LogonSession Create(object initializingData)
    {
        //Assert that a company is open
        AssertOpenCompany();

        // A business-logic session is wrapped without defaults so its loaded values stay intact.
        // Anything else, including null, gives a new session.
        if (initializingData is global::Sage.Zenvato.BusinessLogic.LogonSession) //this is a business logic entity
        {
            var wrapped = (global::Sage.Zenvato.BusinessLogic.LogonSession)initializingData;
            return new LogonSession(MyCompany, wrapped);
        }
        return Create();
    }

    #region ISupportsFilters
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
        return LogonSession.MapLogonSessionPropertyPath(GetElementFromPropertyPath(propertyPath, false));
    }

    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
        return LogonSession.TransformLogonSessionPropertyValue(GetElementFromPropertyPath(propertyPath, false), value);
    }

    /// <summary>
    /// The domain path is reduced to its last element before mapping, so only a known property name
    /// reaches the business-logic mapping.
    /// </summary>
    SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
        // use known entity domain property path only. ex. - ("Status")
        var domainPropertyPath = GetElementFromPropertyPath(domainSort.PropertyPath, false);

        // get the underlying business logic property path ("UI_STATUS").
        var blPropertyPath = LogonSession.MapLogonSessionPropertyPath(domainPropertyPath);

        var ascending = domainSort.IsAscending;
        return LogonSession.TranslateLogonSessionSorter(domainPropertyPath, blPropertyPath, ascending);
    }

    FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
        // ex. - ("Status")
        var customPropPath = GetElementFromPropertyPath(propertyPath, false);
        return LogonSession.TranslateLogonSessionPropertyFilterExpression(propExpr, customPropPath);
    }
    #endregion

    #region Load
    /// <summary>
    /// Factory method to load an LogonSession instance from this key.
    /// </summary>
    /// <param name="key">The LogonSession key to load from the document.</param>
    /// <returns>An instance of Entities.LogonSession.</returns>
    public override LogonSession Load(EntityReference key)
    {
        LogonSession retval;
        // Only a logon-session reference is accepted; any other reference type, or null, throws
        // ArgumentException.
        var logonSessionRef = key as EntityReference<LogonSession>;
        if (logonSessionRef != null)
        {
            // In this case, we can just use the cross-factory keyInfo to load the logon session
            retval = Load(key.AnyKey);
        }
        else
            throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
        return retval;
    }

    /// <summary>
    ///  Implementation of factory method to load an LogonSession instance from this key.
    /// </summary>
    /// <param name="keyInfo">The LogonSession key to load</param>
    /// <returns>The loaded logonSession instance</returns>
    internal override LogonSession Load(KeyInfoBase keyInfo)
    {
        //Assert that a company is open
        AssertOpenCompany();

        // The key is resolved by the business-logic factory, then wrapped, and PostLoad runs last
        // on the wrapped entity.
        var wrappedLogonSession = MyCompany.WrappedContext.Factories.LogonSessionFactory.Create(keyInfo);
        var logonSession = Create(wrappedLogonSession);
        logonSession.PostLoad();
        return logonSession;
    }
    #endregion

    #region List
    /// <summary>
    /// The LogonSession List() method returns an EntityList of LogonSession entities. 
    /// <example>Returns all logonSessions.</example>
    /// </summary>
    /// <returns>EntityList of LogonSession</returns>
    public EntityList<LogonSession> List()
    {
        //Assert that a company is open
        AssertOpenCompany();
        // The list is scoped to the open company.
        return new EntityList<LogonSession>(MyCompany);
    }
    #endregion
    
    #region InsertLogonSession
    /// <summary>
    /// Inserts logon session information into the authenticator database to keep track of 
    /// the number of sessions opened by a particular user.
    /// 
    /// This feature is used for UI Session License counting.
    /// </summary>
    /// <param name="username">The current user.</param>
    /// <param name="companyname">The current company name.</param>
    /// <param name="companypath">The current company path.</param>
    /// <returns>Guid of the new database entry.</returns>
    public Guid InsertLogonSession(string username, string companyname, string companypath)
    {

        return global::Sage.Zenvato.BusinessLogic.LicenseSessionManager.InsertLogonSession(username, companyname, companypath);
    }
    #endregion
}
