using System.Collections.Generic;
using System.Collections.ObjectModel;

using Sage.Zenvato.Domain.DataTypes;


namespace Sage.Zenvato.Domain.Collections
{
	/// <summary>
	/// This is a read-only list of sales tax types.
	/// </summary>	
	public class SalesTaxTypeCollection : ReadOnlyCollection<SalesTaxType>
	{
		/// <summary>
		/// Internal constructor that accepts the list to wrap.
		/// </summary>
		/// <param name="list"></param>
		internal SalesTaxTypeCollection( IList<SalesTaxType> list ) : base( list ) { }
	}
}
