/*
 * Pairs a DHODataSource with BudgetDHO as the item type and BudgetDLO.Instance as the data-layer
 * object. The parameterless constructor defaults the async flag to false and forwards it to the
 * base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region BudgetDHODataSource
	public class BudgetDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public BudgetDHODataSource ()
			: this (false)
		{}

		public BudgetDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(BudgetDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return BudgetDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion BudgetDHODataSource
}
