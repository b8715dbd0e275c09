/*
 * Checks a base64 RSA signature with SHA-1 over a byte array against the public key of a
 * certificate file that Open loads, so Open must run before IsValidDigest.
 */
namespace ZenroFen
{
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;
	using TordalorAppDeployInterfaces;

	public class CertificateManager : ICertificateManager
	{
		private X509Certificate2 _x509;

		public CertificateManager()
		{
		}

		public void Open(string fileName)
		{
			_x509 = new X509Certificate2(fileName);
		}

		public bool IsValidDigest(byte[] data, string digest)
		{
			var rsaSignatureDeFormatter = _x509.PublicKey.Key as RSACryptoServiceProvider;
			var hash = System.Convert.FromBase64String(digest);
			return rsaSignatureDeFormatter.VerifyData(data, new SHA1Managed(), hash);
		}
	}
}
