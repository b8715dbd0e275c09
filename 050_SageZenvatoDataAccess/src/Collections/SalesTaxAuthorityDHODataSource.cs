/*
 * Pairs a DHODataSource with SalesTaxAuthorityDHO as its item type and
 * SalesTaxAuthorityDLO.Instance as its data-layer object. The parameterless constructor passes
 * false to the bool overload, which forwards the async flag to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region SalesTaxAuthorityDHODataSource
	public class SalesTaxAuthorityDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public SalesTaxAuthorityDHODataSource ()
			: this (false)
		{}

		public SalesTaxAuthorityDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(SalesTaxAuthorityDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return SalesTaxAuthorityDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion SalesTaxAuthorityDHODataSource
}
