/*
 * Internal contract exposing a sales tax code reference and tax amount.
 */
namespace Sage.Zenvato.Domain.Entities
{
	internal interface ISalesTaxable
	{
		EntityReference<SalesTaxCode> SalesTaxCodeReference { get; }
		decimal SalesTaxAmount { get; }
	}
}
