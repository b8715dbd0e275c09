namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// An acquirer (transaction processor) component: the EFT server hands it the request's
    /// dictionaries and runs Execute.
    /// </summary>
    public interface IEFTAcquirerRequestResponse : IEFTRequestResponse
    {
    }
}
