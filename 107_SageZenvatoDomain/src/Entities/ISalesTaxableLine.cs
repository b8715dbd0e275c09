/*
 * Internal contract for lines exposing a taxable amount, tax type and agency.
 */
namespace Sage.Zenvato.Domain.Entities
{
	internal interface ISalesTaxableLine
	{
		decimal AmountForTax { get; }
		int SalesTaxType { get; }
		EntityReference<SalesTaxAgency> SalesTaxAgencyReference { get; }
	}
}
