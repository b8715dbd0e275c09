/*
 * Actions for an address verification error, numbered 0 to 4, with Undefined as 0.
 */
namespace Sage.Zenvato.EFT.Interfaces
{
    public enum AVSErrorActionCodes
    {
        Undefined = 0, Authorize = 1, UpdateCardInformation = 2, AlternatePayment = 3, Canceled = 4
    }
}
