/*
 * Base for the domain factories, which gives each of them typed access to its owning
 * CompanyContext and a check that the company is open.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// This attribute keeps the type out of editor browsing lists for callers.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class DomainFactoryBase : FactoryBase
	{
        internal DomainFactoryBase(CompanyContext owningContext)
			: base(owningContext)
		{

		}

        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "The use of internal is for our convenience for type-casting to our known (internal) CompanyContext.  By raising the 'NotSupportedException', the public-facing API will restrict very specific usage...safety.")]
		internal CompanyContext MyCompany
        {
            get
            {
                // The base context is cast to CompanyContext, and a context of any other type
                // raises InvalidCastException.
                return (CompanyContext)Context;
            }
        }

		protected void AssertOpenCompany()
		{
			// This delegates to the base open context check.
			base.AssertOpenContext();
		}
    }
}
