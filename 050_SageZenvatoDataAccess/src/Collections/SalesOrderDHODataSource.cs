/*
 * Binds a DHODataSource to SalesOrderDHO items and the SalesOrderDLO.Instance data-layer object.
 * The parameterless constructor chains with false to the bool overload, which passes it to the
 * base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region SalesOrderDHODataSource
	public class SalesOrderDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public SalesOrderDHODataSource ()
			: this (false)
		{}

		public SalesOrderDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(SalesOrderDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return SalesOrderDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion SalesOrderDHODataSource
}
