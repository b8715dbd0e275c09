/*
 * Extension helpers that derive originator type and id and a paid status from a vendor credit
 * memo's applied invoice lines and remaining balance.
 */
using System;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public static class VendorCreditMemoExtensions
	{
		public static string OriginatorType(this VendorCreditMemo vcm)
		{
		    // Any applied line yields the SalesInvoice type name; with no lines the type is null.
		    return vcm.ApplyToInvoiceLines.Count > 0 ? typeof(SalesInvoice).Name : null;
		}

		public static string OriginatorId(this VendorCreditMemo vcm)
		{
		    // Only the first applied line's purchase invoice detail Guid is used; with no lines
		    // the result is Guid.Empty as text.
		    return vcm.ApplyToInvoiceLines.Count > 0 ? vcm.ApplyToInvoiceLines[0].PurchaseInvoiceDetailReference.Guid.ToString() : Guid.Empty.ToString();
		}

        public static string GetTransactionStatus(this VendorCreditMemo vcm)
	    {
	        return (vcm.AmountDue == 0 ? "Paid" : "NotPaid");
	    }
		
	}
}
