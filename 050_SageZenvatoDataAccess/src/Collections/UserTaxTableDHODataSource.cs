/*
 * Connects a DHODataSource to UserTaxTableDHO items and the UserTaxTableDLO.Instance data-layer
 * object. The parameterless constructor chains with false to the bool overload, which hands the
 * async flag to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region UserTaxTableDHODataSource
	public class UserTaxTableDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public UserTaxTableDHODataSource ()
			: this (false)
		{}

		public UserTaxTableDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(UserTaxTableDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return UserTaxTableDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion UserTaxTableDHODataSource
}
