/*
 * Binds a DHODataSource to VendorDHO items and the VendorDLO.Instance data-layer object. The
 * parameterless constructor passes false to the bool overload, which forwards it to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region VendorDHODataSource
	public class VendorDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public VendorDHODataSource ()
			: this (false)
		{}

		public VendorDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(VendorDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return VendorDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion VendorDHODataSource
}
