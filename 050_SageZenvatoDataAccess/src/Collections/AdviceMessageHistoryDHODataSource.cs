/*
 * Pairs a DHODataSource with AdviceMessageHistoryDHO as the item type and
 * AdviceMessageHistoryDLO.Instance as the data-layer object. The parameterless constructor
 * forwards false to the bool overload, which passes it to the base constructor.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region AdviceMessageHistoryDHODataSource
	public class AdviceMessageHistoryDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public AdviceMessageHistoryDHODataSource ()
			: this (false)
		{}

		public AdviceMessageHistoryDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(AdviceMessageHistoryDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return AdviceMessageHistoryDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion AdviceMessageHistoryDHODataSource
}
