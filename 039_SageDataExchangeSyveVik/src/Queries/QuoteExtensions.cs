/*
 * Computes a quote's net amount as total minus sales tax, for example 110 - 10 = 100.
 */
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public static class QuoteExtensions
	{
		public static decimal GetNetAmount(this Quote quote)
		{
			return quote.Amount - quote.SalesTaxAmount;
		}
	}
}
