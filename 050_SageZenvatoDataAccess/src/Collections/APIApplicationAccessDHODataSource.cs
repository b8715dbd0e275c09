/*
 * Binds a DHODataSource to APIApplicationAccessDHO as its item type and
 * APIApplicationAccessDLO.Instance as its data-layer object. The parameterless constructor chains
 * to the bool overload with false, and that overload hands the async flag to the base constructor.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region APIApplicationAccessDHODataSource
	public class APIApplicationAccessDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public APIApplicationAccessDHODataSource ()
			: this (false)
		{}

		public APIApplicationAccessDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(APIApplicationAccessDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return APIApplicationAccessDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion APIApplicationAccessDHODataSource
}
