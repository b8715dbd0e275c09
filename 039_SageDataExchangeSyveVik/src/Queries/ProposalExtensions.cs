using System;
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public static class ProposalExtensions
    {
        /// <summary>
        /// This method calculates the proposal net amount since there is no API support yet for determining the net amount
        /// </summary>
        /// <param name="proposal"></param>
        /// <returns></returns>
        public static Decimal GetNetAmount(this Proposal proposal)
        {
            // Net amount is the total less sales tax, for example 110.00 - 10.00 = 100.00.
            return proposal.Amount - proposal.SalesTaxAmount;
        }
    }
}
