/*
 * Binds a DHODataSource to AdviceRuleDHO items and AdviceRuleDLO.Instance. Unlike the default, it
 * draws its operation context under the name "GLOBAL". Constructors forward the async flag, false
 * by default, to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region AdviceRuleDHODataSource
	public class AdviceRuleDHODataSource : DHODataSource
	{
		#region DHODataSource methods
		public AdviceRuleDHODataSource ()
			: this (false)
		{}

		public AdviceRuleDHODataSource (bool async)
			: base (async)
		{}

    /// <summary>
    /// Creates the context on first read and stores it in the inherited m_operation field. While
    /// that field stays non-null, every read returns the same context.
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
				return typeof(AdviceRuleDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return AdviceRuleDLO.Instance; }
		}
		#endregion DHODataSource methods
	}
#endregion AdviceRuleDHODataSource
}
