/*
 * Contract that runs a transaction on a request-response and returns a bool.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public interface IEFTTransactionHandler
    {
        bool ExecuteTransaction(IEFTRequestResponse rr);
    }
}
