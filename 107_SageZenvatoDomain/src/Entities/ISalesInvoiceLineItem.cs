/*
 * Sales invoice line contract: try-load, Guid identity and parent invoice lookup.
 */
using System;

namespace Sage.Zenvato.Domain.Entities
{
	public interface ISalesInvoiceLineItem
	{
		bool TryLoad();
		Guid Guid();
		SalesInvoice GetParentTransaction();
	}
}
