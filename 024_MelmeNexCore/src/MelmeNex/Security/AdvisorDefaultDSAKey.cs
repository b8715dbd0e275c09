using System.Security.Cryptography;
using MelmeNex.Security.Key.Interfaces;

namespace MelmeNex.Security
{
    /// <summary>
    /// The advisor's built-in public signature key, used when the host sets none. The key material
    /// is not part of this source (as in MelmeNex.Old.Security.PublicSignatureKey), so the key is
    /// empty and nothing verifies against it: the host gives its key with
    /// AdvisorSystem.SetSignatureKey.
    /// </summary>
    public class AdvisorDefaultDSAKey : ISignatureKey
    {
        public DSAParameters SignatureKey
        {
            get { return new DSAParameters(); }
        }
    }
}
