/*
 * Binds a DHODataSource to JobDHO items and JobDLO.Instance. The parameterless constructor
 * defaults the async flag to false and passes it through the bool overload to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region JobDHODataSource
	public class JobDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public JobDHODataSource ()
			: this (false)
		{}

		public JobDHODataSource (bool async)
			: base (async)
		{}

		protected override Type ItemType
		{
			get 
			{
				return typeof(JobDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return JobDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion JobDHODataSource
}
