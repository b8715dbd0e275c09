using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT
{
  /// <summary>
  /// Instance wrapper so callers can depend on IEFTClientFactory; it adds no behaviour beyond the
  /// static factory.
  /// </summary>
  public class EFTClientFactoryImpl : IEFTClientFactory
  {
    #region Factory method

    /// <summary>
    /// Create a EFT client.
    /// </summary>
    /// <param name="clientName">The name of the client.</param>
    /// <returns>The EFT client reference.</returns>
    public IEFTClientRequestResponse Create(string clientName)
    {
      return EFTClientFactory.Create(clientName);
    }

    #endregion
  }
}
