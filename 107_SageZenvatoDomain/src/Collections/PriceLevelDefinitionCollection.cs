using System.Collections.Generic;
using System.Collections.ObjectModel;

using Sage.Zenvato.Domain.DataTypes;

namespace Sage.Zenvato.Domain.Collections
{
	/// <summary>
	/// This is a read-only list of price level definitions.
	/// </summary>	
	public class PriceLevelDefinitionCollection : ReadOnlyCollection<PriceLevelDefinition> 
	{
		/// <summary>
		/// Internal constructor that accepts the list to wrap.
		/// </summary>
		/// <param name="list"></param>
		internal PriceLevelDefinitionCollection( IList<PriceLevelDefinition> list ) : base( list ){}
	}
}
