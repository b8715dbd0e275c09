/*
 * Pairs a DHODataSource with VendorCreditMemoDHO as its item type and VendorCreditMemoDLO.Instance
 * as its data-layer object. The parameterless constructor forwards false through the bool overload
 * to the base constructor.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region VendorCreditMemoDHODataSource
	public class VendorCreditMemoDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public VendorCreditMemoDHODataSource ()
			: this (false)
		{}

		public VendorCreditMemoDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(VendorCreditMemoDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return VendorCreditMemoDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion VendorCreditMemoDHODataSource
}
