using System;
using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato;

using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using EntityList = Sage.Zenvato.Domain.Collections.Generic.EntityList<Sage.Zenvato.Domain.Entities.Employee>;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using BaseEmployeeType = Sage.Zenvato.BusinessLogic.Employee;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A specialized factory for creating and loading <see cref="Employee"/> objects.
	/// </summary>
	public class EmployeeFactory : Sage.Zenvato.Domain.Factories.EntityFactoryBase<Sage.Zenvato.Domain.Entities.Employee>, 
		Sage.Zenvato.Domain.Factories.ISupportsFilters
	{

		/// <summary>
		/// Construct this master factory with an open company object.
		/// </summary>
		/// <param name="owningContext">The master factory from the open <see cref="CompanyContext">company</see></param>
		internal EmployeeFactory(CompanyContext owningContext) : base(owningContext)
		{

		}

		/// <summary>
		/// Creates a new, unsaved <see cref="Employee"/> object.
		/// </summary>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.Employee-->employee entity</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "Sage.Zenvato.Domain.Common.DomainProgrammingException.#ctor(System.String,Sage.Sage.DALRONO.RALNONO.Framework.Common.Resources.IResourceMessage)", Justification = "The method that creates the message throws an exception itself, so we know it's not null.")]
		public override Sage.Zenvato.Domain.Entities.Employee Create()
		{

			// The open company is checked before MyCompany.WrappedContext is used.
			this.AssertOpenCompany();

			// The business-layer employee is created first, then wrapped, so the domain employee
			// always has a backing record.
			BaseEmployeeType wrappedEmployee = this.MyCompany.WrappedContext.Factories.EmployeeFactory.Create();
      Entities.Employee employee = new Sage .Zenvato.Domain.Entities.Employee(MyCompany, wrappedEmployee);
			// Only the base initialization runs here, and it runs before LoadDefaults.
			this.InitializeEntity(employee);

			employee.LoadDefaults();

			return employee;
		}

		/// <summary>
		/// Creates a new, unsaved <see cref="Employee"/> object.
		/// </summary>
		/// <param name="initializingData">Data used to initialize the new employee entity</param>
		/// <returns>A new <!--name_link, T:Sage.Zenvato.Domain.Entities.Employee-->employee</returns>
		public override Entities.Employee Create(object initializingData)
		{
			// Null or any value that is not an employee gives a new, defaulted employee instead of
			// an exception.
			this.AssertOpenCompany();

			if (initializingData is BaseEmployeeType) //initializingData is a BaseEmployee
			{
				// Existing employee data is wrapped without initialization or defaults, so the
				// stored values are kept.
				return new Entities.Employee(MyCompany, (BaseEmployeeType) initializingData);
			}
			else
				return Create();
		}

    #region ISupportsFilters Members
    /// <summary>
    /// The element is taken from the path before mapping, so prefixed and bare paths resolve alike.
    /// </summary>
    string ISupportsFilters.MapPropertyPath(string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.Employee.MapEmployeePropertyPath(element);
    }
    object ISupportsFilters.TransformPropertyValue(string propertyPath, object value)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.Employee.TransformEmployeePropertyValue(element, value);
    }
		/// <summary>
		/// The entity builds the sort from the element, its mapped path and the requested
		/// direction.
		/// </summary>
		SortExpression ISupportsFilters.TranslateSorter(SortExpression domainSort)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(domainSort.PropertyPath, false);

      string entityPropertyPath = Sage.Zenvato.Domain.Entities.Employee.MapEmployeePropertyPath(element);
			bool isAscending = domainSort.IsAscending;
      return Sage.Zenvato.Domain.Entities.Employee.TranslateEmployeeSorter(element, entityPropertyPath, isAscending);
    }
		/// <summary>
		/// The element comes from the propertyPath argument, not from the path inside propExpr.
		/// </summary>
		FilterExpression ISupportsFilters.TranslatePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      // parse the element name into a property path
      string element = this.GetElementFromPropertyPath(propertyPath, false);
      return Sage.Zenvato.Domain.Entities.Employee.TranslateEmployeePropertyFilterExpression(propExpr, element);
    }
    #endregion

    #region Load

		/// <summary>
		/// Loads a existing employee by it's primary key
		/// </summary>
		/// <param name="key">A employee reference that defines the primary key of the entity you want to load.</param>
		/// <returns>An existing <see cref="Employee">employee</see> entity</returns>
		/// <exception cref="System.ArgumentException">If <paramref name="key"/> is not an <see cref="EntityReference{Employee}"/></exception>
		public override Sage.Zenvato.Domain.Entities.Employee Load(Sage.Zenvato.Domain.Entities.EntityReference key)
		{
			Sage.Zenvato.Domain.Entities.Employee result = null;

			// A reference typed for another entity gives null here and leads to the
			// ArgumentException below.
			var typedKey = key as Sage.Zenvato.Domain.Entities.EntityReference<Sage.Zenvato.Domain.Entities.Employee>;

            if (null != typedKey)
            {
				// The untyped AnyKey is forwarded once the reference type has been checked.
				result = this.Load(key.AnyKey); 
            }
            else
            {
                // The message names Job, not employee. It is kept word for word.
                throw new ArgumentException("Load requires an EntityReference that refers to a Job.", "key");
            }
			
			return result;
		}

		/// <summary>
		/// Loads an existing employee based on a KeyInfo object.
		/// </summary>
		/// <param name="keyInfo">The kind of key created by the BL framework</param>
		/// <returns>A rich, decorated, enhanced entity</returns>
		internal override Entities.Employee Load(KeyInfoBase keyInfo)
		{
			this.AssertOpenCompany();

			// The cast throws InvalidCastException if the business layer returns something that is
			// not an employee.
			BaseEmployeeType wrappedEmployee = this.MyCompany.WrappedContext.Factories.EmployeeFactory.Create(keyInfo);
			// Create(object) wraps the loaded employee without defaults, so the stored data is not
			// overwritten.
			Entities.Employee employee = this.Create(wrappedEmployee);

      // PostLoad runs only for loaded employees, after wrapping.
      employee.PostLoad();

			return employee;
		}

		#endregion Load

		/// <summary>
		/// Gets an unfiltered list of employees created in, and from, the domain layer.
		/// </summary>
		/// <returns>A list of <see cref="EntityList">Employee entities</see></returns>
		public EntityList List()
		{
			this.AssertOpenCompany();

			// There is no implicit filter here, so the list covers every employee in the open
			// company.
			EntityList items = new EntityList(this.MyCompany);
			return items;
		}    
	}
}
