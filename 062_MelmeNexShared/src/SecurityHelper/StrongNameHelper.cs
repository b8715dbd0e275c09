using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace MelmeNex.Shared.SecurityHelper
{
    /// <summary>
    /// Checks an assembly file's strong-name signature and compares public key tokens.
    /// </summary>
    public class StrongNameHelper
    {
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        private static extern bool StrongNameSignatureVerificationEx(string wszFilePath, bool fForceVerification, ref bool pfWasVerified);

        /// <summary>
        /// True when the file carries a public key and its strong-name signature verifies with it.
        /// Uses the .NET Framework's verifier, or Mono's where that is missing.
        /// </summary>
        public bool ValidateStrongNameSignature(string assemblyPath)
        {
            byte[] publicKey;
            try
            {
                publicKey = AssemblyName.GetAssemblyName(assemblyPath).GetPublicKey();
            }
            catch (Exception)
            {
                return false;
            }
            if (publicKey == null || publicKey.Length == 0)
                return false;

            try
            {
                bool wasVerified = false;
                return StrongNameSignatureVerificationEx(assemblyPath, true, ref wasVerified);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            Assembly monoSecurity = Assembly.Load("Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            Type strongName = monoSecurity.GetType("Mono.Security.StrongName", true);
            object verifier = Activator.CreateInstance(strongName, new object[] { publicKey });
            return (bool)strongName.GetMethod("Verify", new[] { typeof(string) }).Invoke(verifier, new object[] { assemblyPath });
        }

        /// <summary>
        /// True when both tokens are given, not empty, and equal.
        /// </summary>
        public bool ComparePublicKeyTokens(byte[] first, byte[] second)
        {
            if (first == null || second == null || first.Length == 0 || first.Length != second.Length)
                return false;
            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                    return false;
            }
            return true;
        }
    }
}
