/*
 * Binds a DHODataSource to UserDHO as its item type and UserDLO.Instance as its data-layer object.
 * The parameterless constructor passes false to the bool overload, which forwards it.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region UserDHODataSource
	public class UserDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public UserDHODataSource ()
			: this (false)
		{}

		public UserDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(UserDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return UserDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion UserDHODataSource
}
