/*
 * Connects a DHODataSource to PhaseDHO as its item type and PhaseDLO.Instance as its data-layer
 * object. The parameterless constructor forwards false through the bool overload to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region PhaseDHODataSource
	public class PhaseDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public PhaseDHODataSource ()
			: this (false)
		{}

		public PhaseDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(PhaseDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return PhaseDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion PhaseDHODataSource
}
