/*
 * Contract that makes a client request-response object from a client name.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public interface IEFTClientFactory
    {
        IEFTClientRequestResponse Create(string clientName);
    }
}
