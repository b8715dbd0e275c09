/*
 * Checks that another assembly or file is signed like a trusted one. VerifySigning, with the
 * executing assembly as the trusted side by default, runs the Authenticode subject comparison
 * first and the strong-name check only if that passes. It returns the first failing
 * AssemblyIssueType, or NoIssue. The certificate method works separately: it compares a file's
 * certificate public key, subject and issuer against a static list of trusted triples, to which
 * the executable's own certificate is added on each call.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;


namespace Sage.Zenvato.Common.Tools
{
	public static class SignTools
	{
		/// <summary>
		/// Succeeds only when both assemblies are non-null, a signature match is established and
		/// their public key tokens are equal byte for byte. The .bypass file is consulted only when
		/// the trusted assembly's own strong-name check fails; when that check passes, the result
		/// comes from checking the other file.
		/// </summary>
		public static bool VerifyStrongNameSigning(Assembly trustedAssembly, Assembly assemblyToBeVerified)
		{
			bool fVerified = false;
			if (trustedAssembly != null && assemblyToBeVerified != null)
			{
				bool fWasVerified = false;
				bool fMatched = false;
				//Force Always On Signing
				bool fForceVerificationOfAllAssemblies = true;

				if (StrongNameHelpers.StrongNameSignatureVerificationEx(trustedAssembly.Location, fForceVerificationOfAllAssemblies, out fWasVerified))
				{ 
					fMatched = StrongNameHelpers.StrongNameSignatureVerificationEx(assemblyToBeVerified.Location,
                    fForceVerificationOfAllAssemblies,
                    out fWasVerified); 
				}
                
				// feb06 - Added an explicit opt-out for signing for managed assemblies that skip signature verification, look for .bypass file 
				// this goes hand in hand with using strongNameVerification registry entries if we truly want to skip the signature verification at runtime. 
				// See: http://msdn2.microsoft.com/en-US/library/wd40t7ad.aspx "Running While Skipping Verification"
				else if (File.Exists(assemblyToBeVerified.Location + ".bypass"))
				{
					fMatched = true; // allow == for public key tokens
				}

				if (fMatched)
				{
					// compare public key token of each assembly
					fVerified = true;
					byte[] trustedPublicKeyToken = assemblyToBeVerified.GetName().GetPublicKeyToken();
					byte[] publicKeyTokenToMatch = trustedAssembly.GetName().GetPublicKeyToken();

					// Despite their names, the two arrays come from the other assembly and the
					// trusted one respectively; the comparison is symmetric, and tokens of
					// different lengths, say 8 and 0 bytes, fail at once.
					bool sameAsPreviouslySigned = (trustedPublicKeyToken.Length == publicKeyTokenToMatch.Length);
					for (int i = 0; sameAsPreviouslySigned && i < trustedPublicKeyToken.Length; ++i)
					{
						sameAsPreviouslySigned = trustedPublicKeyToken[i] == publicKeyTokenToMatch[i];
					}

					fVerified = sameAsPreviouslySigned;
				}
			}
			return fVerified;
		}

		/// <summary>
		/// Starts as true, so a trusted module without a signer certificate accepts any module.
		/// Otherwise the other module must also have a certificate, and the two Subject strings
		/// must be equal by case-sensitive ordinal comparison.
		/// </summary>
		public static bool VerifyAuthenticodeSigning(Module trustedModule, Module moduleToBeVerified)
		{
			bool fVerified = true; 

			System.Security.Cryptography.X509Certificates.X509Certificate certificateToTrust = trustedModule.GetSignerCertificate();
			System.Security.Cryptography.X509Certificates.X509Certificate certificateForModule = moduleToBeVerified.GetSignerCertificate();

			if (certificateToTrust != null)
			{
				if (certificateForModule != null)
				{
					String strNameToTrust = certificateToTrust.Subject;
					String strNameForModule = certificateForModule.Subject;

					fVerified = strNameToTrust.Equals(strNameForModule);
					// won't work if we compare the Issuer. the Issuer of new dlls is GlobalSign different than the 
					// issuer of the original dll which would be VeriSign and therefore fail
				}
				else
				{
					  fVerified = false;
				}
			}

			return fVerified;
		}

		/// <summary>
		/// Only the first entry returned by GetModules on each side is compared.
		/// </summary>
		public static bool VerifyAuthenticodeSigning(Assembly trustedAssembly, Assembly assemblyToBeVerified)
		{
			Module[] trustedModules = trustedAssembly.GetModules();
			Module[] assemblyModules = assemblyToBeVerified.GetModules();

			return VerifyAuthenticodeSigning(trustedModules[0], assemblyModules[0]);
		}

        /// <summary>
        /// Uses the executing assembly, the one containing this class, as the trusted reference.
        /// </summary>
        public static AssemblyIssueType VerifySigning(Assembly assemblyToBeVerified)
		{
			return VerifySigning(Assembly.GetExecutingAssembly(),assemblyToBeVerified);
		}

		/// <summary>
		/// Because Authenticode runs first and the strong-name check only if it passes, an assembly
		/// failing both checks reports DigitalSigning.
		/// </summary>
		public static AssemblyIssueType VerifySigning(Assembly trustedAssembly, Assembly assemblyToBeVerified)
		{
			AssemblyIssueType issueType = AssemblyIssueType.NoIssue;

			if (!SignTools.VerifyAuthenticodeSigning(trustedAssembly,assemblyToBeVerified))
			{
				issueType = AssemblyIssueType.DigitalSigning;
			}

			if (issueType == AssemblyIssueType.NoIssue && 
				!SignTools.VerifyStrongNameSigning(trustedAssembly,assemblyToBeVerified))
			{
                issueType = AssemblyIssueType.StrongNameSigning;
			}

			return issueType;
		}

        /// <summary>
        /// Seed list of trusted certificate triples: public key string, subject and issuer, in the
        /// order the constructor takes them. The list is static and grows, since each call of the
        /// certificate method can add the calling executable's triple.
        /// </summary>
        static List< TrustedCertificateProperties> trustedCertificateProperties =
            new List<TrustedCertificateProperties>(
            new TrustedCertificateProperties[]{
                new TrustedCertificateProperties(
                    "3082010A0282010100E58B09B8DB0995886CBE34877786D8CF4AE9AA1A87C1FDAC8FB22C49DED13D9C55A27C82522056C"+
                    "21B6BFCA95D79864714CC31EC93F399274C8817E83D76DAB6EFF483C52A97BEFCC3952B4B2027AA4A874A7C72C32ABB17"+
                    "20A377BD53750093DDB280DE60C38DA2ED93B58FAEA7741464491BD9E86277700E74B3FB2F38A0E9B604948ECE36B8C73"+
                    "829F18CCF0A25586EE4893B31F5D8093233C416DAC44679D1B9ABDFFB1F32E6FCA3924A1764B80499E3C38D3FEF25D9A2"+
                    "951784300D4836EE7C00D18FF55C7496B0FF1EB9F47EA0490811FEE873BF6870FDE6C26A957D2D8225D2E42A020A1FD54"+
                    "147B69B765B14290EA3EA70517CA9EC9F1C486537FF550203010001",
                    "CN=Northwind Code Signing, O=Northwind Code Signing, L=Example City, C=GB",
                    "CN=DigiCert SHA2 Assured ID Code Signing CA, OU=www.digicert.com, O=DigiCert Inc, C=US"),

                new TrustedCertificateProperties(
                    "3082010A0282010100C7394443109C84564DB0AFFC3AB9E60D8044D137B72C84A91F092D526F136FE74B710BDF8C3D5E5"+
                    "0997236F5ACF0B6F8B7C9FA5A73A13BEA4B38E3B21CBAC77C5A657C836D0AC0D54203795BBC700F53957936862D583CAE"+
                    "709F9BA4A667ECB526F5ADA1E4C27032D1136E5162570A6D903BBB49173591F1E730D346819EA00FB3BB1DD8AD78E4537"+
                    "68AECC49169AE4532A1C419ADF26C37CCE6DB071832C6AB31B84CB3FC569DE0E0773358804A9B550B49A44CFD6E32CBA22"+
                    "D80348A87F62E76FA00254DF9D99FBACFDC2EDD7E1432C1570186A4790B6A4347E412286913414978C75F5F3EEFAE9D6F7"+
                    "C1CE2C0F7163CF8403F581F3FBAF8F20006925B31A270203010001",
                    "CN=\"Fabrikam Billing Corp.\", O=\"Fabrikam Billing Corp.\", L=Example City, S=Example State, C=US",
                    "CN=Go Daddy Secure Certificate Authority - G2, OU=https://certs.godaddy.com/repository/, O=\"GoDaddy.com, Inc.\", L=Scottsdale, S=Arizona, C=US")});

        /// <summary>
        /// Returns true when the file's certificate public key string, subject and issuer all equal
        /// one list entry. The executable's own triple is added first if Contains does not find it,
        /// so a file signed with the executable's certificate passes, and that entry stays trusted
        /// for later calls with other executables. Any exception, such as one from
        /// CreateFromSignedFile, gives false.
        /// </summary>
        public static bool VerifyCertificateIsForSageOwnedApplication(string executablePath, string filename)
        {
            bool isTrusted = false;

            try
            {
                //get the certificate in the current executing assembly from which the call is made
                System.Security.Cryptography.X509Certificates.X509Certificate executableCert =
                    System.Security.Cryptography.X509Certificates.X509Certificate.CreateFromSignedFile(executablePath);
                //Get the certificate from the file that's being checked.
                System.Security.Cryptography.X509Certificates.X509Certificate fileCertificate =
                    System.Security.Cryptography.X509Certificates.X509Certificate.CreateFromSignedFile(filename);

                //Go through the entries in our trusted certificate list, and see if the file's certificate matches
                //the properties of a certificate required to be a trusted signed executable
                bool valid = false;
                TrustedCertificateProperties smnCertProps = new TrustedCertificateProperties(
                    executableCert.GetPublicKeyString(), executableCert.Subject, executableCert.Issuer);
                if (!trustedCertificateProperties.Contains( smnCertProps ))
                {
                    trustedCertificateProperties.Add(smnCertProps);
                }

                isTrusted = false;
                // Stops at the first entry matching all three fields, each compared with ordinal
                // string Equals.
                for (int i = 0; !isTrusted && (i < trustedCertificateProperties.Count); ++i)
                {
                    valid = (trustedCertificateProperties[i].CertificatePublicKey.Equals(fileCertificate.GetPublicKeyString())) &&
                        (trustedCertificateProperties[i].CertificateSubject.Equals(fileCertificate.Subject)) &&
                        (trustedCertificateProperties[i].CertificateIssuer.Equals(fileCertificate.Issuer));
                    isTrusted = valid;
                }
            }
            catch
            {
                isTrusted = false;
            }
            return isTrusted;
        }
    }
}
