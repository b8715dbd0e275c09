/*
 * Contract that prints a receipt from a request-response's values.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public interface IEFTReceipt
    {
        void Print(IEFTRequestResponse rr);
    }
}
