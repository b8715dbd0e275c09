using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato;

using Sage.Zenvato.BusinessLogic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.Domain.Factories
{
	/// <summary>
	/// A specialized factory for creating and loading <see cref="NameAndAddress"/> objects.
	/// </summary>
	public class NameAndAddressFactory : DomainFactoryBase
	{
		/// <summary>
		/// Construct this master factory with an open company object.
		/// </summary>
		/// <param name="owningContext">The master factory from the open <see cref="CompanyContext">company</see></param>
		internal NameAndAddressFactory(CompanyContext owningContext) : base(owningContext)
		{
			// empty...
		}

		/// <summary>
		/// Creates a new, unsaved <see cref="NameAndAddress"/> object.
		/// </summary>
		/// <param name="initializingData">The data used to initialize the entity, or <b>null</b> if you want to manually load the data.</param>
		/// <returns>A new <see cref="Entities.NameAndAddress"> Name And Address entity</see></returns>
		public virtual Sage.Zenvato.Domain.Entities.NameAndAddress Create(Sage.Zenvato.BusinessLogic.NameAndAddress initializingData)
		{
			// The company is checked here as well, because the entity constructor receives
			// MyCompany.
			this.AssertOpenCompany();

			// Null initializingData is passed on unchanged. The doc comment calls for the caller
			// to fill the data in by hand in that case.
			Entities.NameAndAddress nameAndAddress = new Entities.NameAndAddress(MyCompany, initializingData);
			return nameAndAddress;
		}
    }
}
