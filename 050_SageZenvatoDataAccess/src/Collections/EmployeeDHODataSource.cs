/*
 * Pairs a DHODataSource with EmployeeDHO as its item type and EmployeeDLO.Instance as its
 * data-layer object. The parameterless constructor passes false on, and the bool overload forwards
 * it to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region EmployeeDHODataSource
	public class EmployeeDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public EmployeeDHODataSource ()
			: this (false)
		{}

		public EmployeeDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(EmployeeDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return EmployeeDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion EmployeeDHODataSource
}
