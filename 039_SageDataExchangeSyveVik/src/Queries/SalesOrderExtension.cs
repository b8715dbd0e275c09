/*
 * Computes a sales order's net amount by subtracting its sales tax from its total amount; for
 * example, Amount 250 with tax 25 gives 225.
 */
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public static class SalesOrderExtension
	{
		public static decimal GetNetAmount(this SalesOrder salesOrder)
	    {
	        return salesOrder.Amount - salesOrder.SalesTaxAmount;
	    }
	}
}
