/*
 * Binds a DHODataSource to CostCodeDHO as its item type and CostCodeDLO.Instance as its data-layer
 * object. The parameterless constructor forwards false to the bool overload, which passes it to
 * the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region CostCodeDHODataSource
	public class CostCodeDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public CostCodeDHODataSource ()
			: this (false)
		{}

		public CostCodeDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(CostCodeDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return CostCodeDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion CostCodeDHODataSource
}
