/*
 * Ties a DHODataSource to AlarmsDHO as its item type and AlarmsDLO.Instance as its data-layer
 * object. The parameterless constructor passes false to the bool overload, which forwards it to
 * the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region AlarmsDHODataSource
	public class AlarmsDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public AlarmsDHODataSource ()
			: this (false)
		{}

		public AlarmsDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(AlarmsDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return AlarmsDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion AlarmsDHODataSource
}
