using System.Security.Cryptography;

namespace MelmeNex.Security.Key.Interfaces
{
    /// <summary>
    /// A public DSA key that rule and extension signatures are checked with.
    /// </summary>
    public interface ISignatureKey
    {
        DSAParameters SignatureKey { get; }
    }
}
