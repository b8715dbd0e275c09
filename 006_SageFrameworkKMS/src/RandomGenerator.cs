/*
 * Fills new byte arrays from one lazily created static cryptographic random provider, which all
 * instances share, and wraps any failure in KMSCryptographicException.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Sage.Framework.KMS
{
	class RandomGenerator
	{
		private static RandomNumberGenerator	m_provider;

		public static RandomNumberGenerator Provider
		{
			get 
			{
				if (m_provider == null)
				{
					m_provider = new RNGCryptoServiceProvider();
				}
				return m_provider;
			}
		}

		public byte[] GenerateBytes(int length)
		{
			try
			{
				// A zero length yields an empty array; a negative length throws and is wrapped
				// like other errors.
				byte[] retVal = new byte[length];
				RandomGenerator.Provider.GetBytes(retVal);
				return retVal;
			}
			catch (Exception ex)
			{
				throw new KMSCryptographicException("Error generating random data", ex);
			}
		}
	}
}
