using System.Collections.Generic;

using Sage.Zenvato.Domain.DataTypes;


namespace Sage.Zenvato.Domain.Collections
{
	/// <summary>
	/// This is a read-only list of payment method names.
	/// </summary>	
	public class PaymentMethodNameCollection : System.Collections.ObjectModel.ReadOnlyCollection<PaymentMethodName>
	{
		/// <summary>
		/// Internal constructor that accepts the list to wrap.
		/// </summary>
		/// <param name="list"></param>
		internal PaymentMethodNameCollection( IList<PaymentMethodName> list ) : base( list ) { }
	}
}
