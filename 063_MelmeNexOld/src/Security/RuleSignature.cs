#region Using Directives

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;

using MelmeNex.Old.Security;

#endregion

namespace MelmeNex.Old.Security
{
	/// <summary>
	/// Tools for ensuring that a Rule is authentic, unmodified, and from an authorized source.
	/// </summary>
	public sealed class RuleSignature
	{
		/// <summary>
		/// Sets the allowable signature public key.
		/// </summary>
		/// <param name="dsap">A valid Signature key.</param>
		public static bool SetSignatureKey(DSAParameters dsap)
		{
			// DSAParameters is a struct, so this clears X on the parameter copy only. The stored
			// key never holds a private part.
			dsap.X = null;	// Getting rid of the private key.
			m_signatureKey = dsap;
			return true;
		}

		/// <summary>
		/// Gets the public signature key. This getter will load an internal default key if it hasn't recieved one yet.
		/// </summary>
		public static DSAParameters? GetSignatureKey()
		{
			// If no key was set, the built-in public key is loaded on first use. After
			// ClearSignaturePrivateKey, it is reloaded the same way.
			if(m_signatureKey == null)
			{
				m_signatureKey = LoadInternalKey();
			}

			return m_signatureKey;
		}

		/// <summary>
		/// Builds the key from the PublicSignatureKey fields. It has no private X part.
		/// </summary>
		public static DSAParameters LoadInternalKey()
		{
			return new DSAParameters()
			{
				Counter = PublicSignatureKey.Counter,
				G = PublicSignatureKey.G,
				J = PublicSignatureKey.J,
				P = PublicSignatureKey.P,
				Q = PublicSignatureKey.Q,
				Seed = PublicSignatureKey.Seed,
				Y = PublicSignatureKey.Y,
			};
		}

		/// <summary>
		/// Clears the stored signature key.
		/// </summary>
        public static void ClearSignaturePrivateKey()
		{
			// Only a public key is ever stored. Clearing it makes the next GetSignatureKey reload
			// the built-in key.
			m_signatureKey = null;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private RuleSignature()
		{
		}

		/// <summary>
		/// Validates a Rule by checking if it's signature is valid.
		/// </summary>
		/// <param name="rule">The rule to examine</param>
		/// <returns>true if the rule has a valid authentication code (aka Signature)</returns>
		public static bool Validate(Rule rule)
		{
			bool retVal = false;
			string signatureProps = SerializeSignatureProperties(rule);
			// A missing or empty signature fails validation without any verification.
			if (!String.IsNullOrEmpty(rule.Signature))
			{
				try
				{
					UTF8Encoding encoding = new UTF8Encoding();
					byte[] serializedPropertiesBytes = encoding.GetBytes(signatureProps);

					// The signature is base64. Malformed text throws FormatException, which is
					// caught below, and the result stays false.
					byte[] signatureChecksum = Convert.FromBase64String(rule.Signature);
					retVal = VerifySignature(serializedPropertiesBytes, signatureChecksum);
				}
				catch (Exception)
				{
					// If any errors occur, it's no big deal;
				}
			}
			return retVal;	
		}
    
		/// <summary>
		/// Serializes the rule properties of Criteria, Actions, and Metadatafields is XML in preparation for signing
		/// or validation.
		/// </summary>
		public static string SerializeSignatureProperties(Rule rule)
		{
			// The signed text joins the Criteria, GUID, Actions and MetaDataFields XML in this
			// order. Changing the order or the serializer output breaks every existing signature.
			String serializedProperties = Serialize(rule.Criteria);
			serializedProperties += Serialize(rule.GUID);
			serializedProperties += Serialize(rule.Actions);
			serializedProperties += Serialize(rule.MetaDataFields);

			return serializedProperties;
		}

    
		//==== Serialization convenience functions
		//==============================================================================
		//==============================================================================
		/// <summary>
		/// Serializes an object.
		/// </summary>
		/// <param name="obj">Object to serialize</param>
		/// <returns>Serialized XML</returns>
		/// <remarks>
		/// 1.) This method will serialize an object.
		/// 2.) It returns a string value pertaining to all tags above the root tag, tabs and spaces.
		/// </remarks>
		private static string Serialize(object obj)
		{
			string retVal = String.Empty;
			try
			{
				// Serialize the object.
				MemoryStream memStream = new MemoryStream();
				// A null obj throws here, and the exception is rethrown to the caller.
				XmlSerializer xmlSerial = new XmlSerializer(obj.GetType());
				using(XmlTextWriter xmlTextWriter = new XmlTextWriter(memStream,System.Text.Encoding.UTF8))
				{
					xmlSerial.Serialize(xmlTextWriter,obj);
					memStream = (MemoryStream)xmlTextWriter.BaseStream;

					// Return the serialized string.
					System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

					// The decoded text begins with the XML declaration. The next step cuts
					// everything through its closing "?>", so only element markup is signed.
					retVal = encoding.GetString(memStream.ToArray());

					// Remove any methodology tags
					retVal = retVal.Remove(0,(retVal.IndexOf("?>")+2));
				}
			}
			catch (Exception)
			{
				throw;
			}
			return retVal;
		}

		//==========================================================================
		//==========================================================================
		/// <summary>
		/// Verifies a signature.
		/// </summary>
		/// <param name="rawXml">Byte array to validate</param>
		/// <param name="signatureChecksum">Signature to test.</param>
		/// <remarks>
		/// 1.) Decrypts a signature and compares it to the hash of the passed in byte array.
		/// 
		/// Based on the MSDN documentation located in Platform SDK Docs
		/// table of content.MSDN Platform SDK (July 2002)->Security and 
		/// Directory Services->Security->Cryptography Reference->
		/// Cryptography Sample Application->Verifying Data with Digital 
		/// Signatures.NET Way.
		/// </remarks>
		internal static bool VerifySignature(byte[] rawXml, byte[] signatureChecksum)
		{
			bool retVal;
			try
			{
				// The hash is SHA-1 over the UTF-8 bytes. The deformatter is set to SHA1 below to
				// match.
				SHA1CryptoServiceProvider sha1managed = new SHA1CryptoServiceProvider();
				// Create a hash over provided information.
				byte[] hash = sha1managed.ComputeHash(rawXml);

				// Create a new instance of the DSACryptoServiceProvider class 
				// and automatically create a new key-pair.
				using(DSACryptoServiceProvider DSA = new DSACryptoServiceProvider())
				{
					// Import the public signature key.
					DSA.ImportParameters(RuleSignature.GetSignatureKey().Value);

					// Create an DSASignatureDeformatter object and pass it the 
					// DSACryptoServiceProvider to transfer the public key.
					DSASignatureDeformatter DSADeformatter = new DSASignatureDeformatter(DSA);

					// Set the hash algorithm to SHA1.
					DSADeformatter.SetHashAlgorithm("SHA1");

					// Verify the signature.
					retVal = DSADeformatter.VerifySignature(hash,signatureChecksum);
				}
			}

			catch(CryptographicException)
			{
				// Only CryptographicException becomes false here. Validate catches any other error
				// and returns false as well.
				retVal = false;
			}
			return retVal;
		}

		//================================ PRIVATE MEMBERS ================================
		private static DSAParameters? m_signatureKey = null;

	}			
}
