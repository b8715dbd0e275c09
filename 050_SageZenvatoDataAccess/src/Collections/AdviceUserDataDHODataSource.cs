/*
 * Connects a DHODataSource to AdviceUserDataDHO items and the AdviceUserDataDLO.Instance
 * data-layer object. The parameterless constructor chains to the bool overload with false, which
 * hands the async flag to the base constructor.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region AdviceUserDataDHODataSource
	public class AdviceUserDataDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public AdviceUserDataDHODataSource ()
			: this (false)
		{}

		public AdviceUserDataDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(AdviceUserDataDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return AdviceUserDataDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion AdviceUserDataDHODataSource
}
