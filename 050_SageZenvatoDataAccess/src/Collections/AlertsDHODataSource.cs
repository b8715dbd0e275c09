/*
 * Binds a DHODataSource to AlertsDHO items and the AlertsDLO.Instance data-layer object. The
 * parameterless constructor chains with false to the bool overload, which passes the async flag to
 * the base constructor.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region AlertsDHODataSource
	public class AlertsDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public AlertsDHODataSource ()
			: this (false)
		{}

		public AlertsDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(AlertsDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return AlertsDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion AlertsDHODataSource
}
