/*
 * Ties a DHODataSource to AccountDHO items and the AccountDLO.Instance data-layer object. The
 * parameterless constructor passes false to the bool overload, which forwards the async flag to
 * the base constructor.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region AccountDHODataSource
	public class AccountDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public AccountDHODataSource ()
			: this (false)
		{}

		public AccountDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(AccountDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return AccountDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion AccountDHODataSource
}
