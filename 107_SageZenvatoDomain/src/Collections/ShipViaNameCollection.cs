using System.Collections.Generic;

using Sage.Zenvato.Domain.DataTypes;


namespace Sage.Zenvato.Domain.Collections
{
	/// <summary>
	/// This is a read-only list of ship via names.
	/// </summary>	
	public class ShipViaNameCollection : System.Collections.ObjectModel.ReadOnlyCollection<ShipViaName>
	{
		/// <summary>
		/// Internal constructor that accepts the list to wrap.
		/// </summary>
		/// <param name="list"></param>
		internal ShipViaNameCollection( IList<ShipViaName> list ) : base( list ) { }
	}
}
