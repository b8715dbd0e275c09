/*
 * Ties a DHODataSource to SalesTaxCodeDHO items and the SalesTaxCodeDLO.Instance data-layer
 * object. The parameterless constructor defaults the async flag to false and forwards it through
 * the bool overload to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region SalesTaxCodeDHODataSource
	public class SalesTaxCodeDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public SalesTaxCodeDHODataSource ()
			: this (false)
		{}

		public SalesTaxCodeDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(SalesTaxCodeDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return SalesTaxCodeDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion SalesTaxCodeDHODataSource
}
