/*
 * Binds a DHODataSource to ZenvatoTaxTableDHO items and ZenvatoTaxTableDLO.Instance. The
 * parameterless constructor defaults the async flag to false and passes it through the bool
 * overload to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region ZenvatoTaxTableDHODataSource
	/// <summary>
	/// Data source for ZenvatoTaxTableDHO items, read from the "GLOBAL" database rather than the
	/// default one.
	/// </summary>
	public class ZenvatoTaxTableDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public ZenvatoTaxTableDHODataSource ()
			: this (false)
		{}

		public ZenvatoTaxTableDHODataSource (bool async)
			: base (async)
		{}

    /// <summary>
    /// Builds the context from DbManager.Instance on first read and stores it in the inherited
    /// m_operation field. While that field stays non-null, each read returns the same context.
    /// </summary>
    protected override DbOperationContext Operation
    {
      get 
      { 
        if (null == m_operation)
          m_operation = (DbManager.Instance).GetOperationContext(false, "GLOBAL");
        return m_operation;
      }
    }

		protected override Type ItemType
		{
			get 
			{
				return typeof(ZenvatoTaxTableDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return ZenvatoTaxTableDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion ZenvatoTaxTableDHODataSource
}
