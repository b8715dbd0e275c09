/*
 * Extension helpers that read a customer credit memo's applied invoice lines, amounts and balance
 * to derive originator fields, a net amount and a paid status.
 */
using System;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public static class CustomerCreditMemoExtensions
	{
		public static string OriginatorType(this CustomerCreditMemo ccm)
		{
		    return ccm.ApplyToInvoiceLines.Count > 0 ? typeof(SalesInvoice).Name : null;
		}

		public static string OriginatorId(this CustomerCreditMemo ccm)
		{
		    // Only the first applied line is used; when there are no applied lines, the id falls
		    // back to Guid.Empty as text.
		    return ccm.ApplyToInvoiceLines.Count > 0 ? ccm.ApplyToInvoiceLines[0].SalesInvoiceDetailReference.Guid.ToString() : Guid.Empty.ToString();
		}

        public static decimal GetNetAmount(this CustomerCreditMemo ccm)
	    {
	        return ccm.Amount - ccm.SalesTaxAmount;
	    }

	    public static string GetTransactionStatus(this CustomerCreditMemo ccm)
	    {
	        // An exact zero AmountDue gives Paid; any other value, such as 0.01, gives NotPaid.
	        return (ccm.AmountDue == 0 ? "Paid" : "NotPaid");
	    }
		
	}
}
