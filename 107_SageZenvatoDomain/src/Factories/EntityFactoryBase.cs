using System;
using System.Linq;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Factories
{
    using C = Sage.Zenvato.Common;
    using Collections;

    /// <summary>
    /// Provides base implementation for an entity factory.
    /// </summary>
    /// <typeparam name="DOMAIN_TYPE">The underlying type of the entity.</typeparam>
    public abstract class EntityFactoryBase<DOMAIN_TYPE> : DomainFactoryBase, IInitializingFactory<DOMAIN_TYPE>
        where DOMAIN_TYPE : BaseDomainEntity
    {
        /// <summary>
        /// Create a new domain entity with default values
        /// </summary>
        /// <returns>A newly constructed domain entity.</returns>
        public abstract DOMAIN_TYPE Create();

        /// <summary>
        /// Creates a new instance of a domain entity with initialization data.
        /// </summary>
        /// <param name="initializingData">The initialization data for the domain entity.</param>
        /// <returns>A newly constructed domain entity.</returns>
        public abstract DOMAIN_TYPE Create(Object initializingData);

        /// <summary>
        /// Load a domain entity with its data from the database engine.
        /// </summary>
        /// <param name="key">The entity reference that is a key for the data to load.</param>
        /// <returns>A newly constructed domain entity.</returns>
        public abstract DOMAIN_TYPE Load(EntityReference key);

        /// <summary>
        /// Load a domain entity with its data from the database engine.
        /// </summary>
        /// <param name="keyInfo">The key for the data to load.</param>
        /// <returns>A newly constructed domain entity.</returns>
        internal abstract DOMAIN_TYPE Load(KeyInfoBase keyInfo);

        #region Constructors

        /// <summary>
        /// Constructor calling base class.
        /// </summary>
        /// <param name="owningContext">The Domain library context -- this handles
        /// arbitrating access to the database and managing the instance of the 
        /// Businesss Logic library.</param>
        internal EntityFactoryBase(CompanyContext owningContext): base(owningContext) {}
        #endregion

        /// <summary>
        /// Try to Load a domain entity with its data from the database engine.
        /// </summary>
        /// <param name="key">The entity reference that is a key for the data to load.</param>
        /// <param name="newEntity">The newly loaded and constructed domain entity</param>
        /// <returns>True if the entity is loaded, false if it could not be loaded.</returns>
        public virtual bool TryLoad(EntityReference key, out DOMAIN_TYPE newEntity)
        {
            // Any exception from Load, including a wrong key type or missing company, becomes a
            // false result.
            try
            {
                // Dispatches to the derived class's Load, which validates the reference type.
                newEntity = Load(key);

                return true;
            }
            catch
            {
                // Initialize the refernece to null.
                newEntity = null;
                // The out value is always null when false is returned.
                return false;
            }
        }

        /// <summary>
        /// Try to load a domain entity with its data from the database engine.
        /// </summary>
        /// <param name="keyInfo">The key for the data to load.</param>
        /// <param name="newEntity">The newly loaded and constructed domain entity</param>
        /// <returns>True if the entity is loaded, false if it could not be loaded.</returns>
        internal virtual bool TryLoad(KeyInfoBase keyInfo, out DOMAIN_TYPE newEntity)
        {
            // Mirrors the public TryLoad for internal key-info callers; every exception is
            // swallowed.
            try
            {
                newEntity = Load(keyInfo);

                return true;
            }
            catch
            {
                // Initialize the refernece to null.
                newEntity = null;
                // Callers only see false; the cause of the failure is not kept.
                return false;
            }
        }

        /// <summary>
        /// Initializes a newly created entity with required and safe initial values.
        /// </summary>
        /// <param name="entity">The newly created entity.</param>
        protected virtual void InitializeEntity(DOMAIN_TYPE entity)
        {
            // No action taken in base.
        }

        /// <summary>
        /// Generate a default filter expression which is appended to all entity queries to ensure
        /// accurate/minimum results for a particular entity.
        /// </summary>
        /// <returns>Returns a filter expression which is applied to an entity as soon as its queried.</returns>
        internal virtual FilterExpression GetImplicitFilters()
        {
            //Set default filter expresion as NULL, so if subclasses doesn't implement GetImplicitFilters(), null is returned
            FilterExpression appendedDefaultfilterExpression = null;

            // Null means no extra restriction, so derived factories without an override query
            // every record.
            return appendedDefaultfilterExpression;
        }

        /// <summary>
        /// Extracts the element class or property name for a given full property path.
        /// </summary>
        /// <param name="propertyPath">Full property path</param>
        /// <param name="extractClass">flag to decide whether to extract class or property name</param>
        /// <returns>class name or property name from full property path</returns>
        protected string GetElementFromPropertyPath(string propertyPath, bool extractClass)
        {
            // A path with no dot gives one element, "A.B.C" gives three; both are rejected below.
            string[] pathElements = propertyPath.Split('.');
            // Exactly two parts are required, e.g. "CashReceipt.Amount" yields "CashReceipt" and
            // "Amount".
            if (pathElements.Length > 2)
            {
                throw new ArgumentException(string.Format("The supplied property path '{0}' is incorrectly specified with too many levels." +
                    "  Please specify a property following the format 'ClassName.PropertyName' as a single string value.", propertyPath), "propertyPath");
            }
            else if (pathElements.Length == 1)
            {
                // An empty string also lands here, since splitting it yields a single element.
                throw new ArgumentException(string.Format("The supplied property path '{0}' is incorrectly specified." +
                    "  Please specify a property following the format 'ClassName.PropertyName' as a single string value.", propertyPath), "propertyPath");
            }

            // Extraction only picks an element; the class name is not checked against the
            // factory's entity.
            if (extractClass == true)
            {
                return pathElements[0];
            }
            else
            {
                return pathElements[1];
            }

        }
    }
}
