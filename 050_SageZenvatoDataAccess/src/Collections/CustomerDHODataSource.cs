/*
 * Ties a DHODataSource to CustomerDHO items and the CustomerDLO.Instance data-layer object. The
 * parameterless constructor chains to the bool overload with false, which hands the async flag to
 * the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region CustomerDHODataSource
	public class CustomerDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public CustomerDHODataSource ()
			: this (false)
		{}

		public CustomerDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(CustomerDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return CustomerDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion CustomerDHODataSource
}
