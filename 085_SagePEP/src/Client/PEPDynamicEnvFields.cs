/*
 * Loads the environment-fields implementation from Sage.PEP.Environment.dll in the same directory
 * as this assembly, and hands out one shared instance through EnvironmentFieldInterface. The DLL
 * is used only if its strong-name signature verifies and its public key token matches this
 * assembly's. The loaded assembly and the created instance sit in static fields that all callers
 * share. Any failure is logged and yields null, so callers must handle a null interface.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Sage.PEP.Logging;
using Sage.PEP.Environment.Interface;

namespace Sage.PEP.Client
{
    public class PEPDynamicEnvFields
    {
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        static extern bool StrongNameSignatureVerificationEx(string wszFilePath, bool fForceVerification, ref bool pfWasVerified);

        public static IPEPEnvironmentFields EnvironmentFieldInterface
        {
            get
            {
                // The check outside the lock skips locking once the instance exists; the check
                // inside stops a second thread that waited on the lock from loading again. A null
                // result leaves s_fields null, so the next access tries again.
                if (s_fields == null)
                {
                    lock (s_lockObject)
                    {
                        if (s_fields == null)
                        {
                            s_fields = GetEnvironmentFieldInterface();
                        }
                    }
                }
                return s_fields;
            }
        }

        static IPEPEnvironmentFields GetEnvironmentFieldInterface()
        {
            IPEPEnvironmentFields fields = null;
            try
            {
                // The assembly is kept only after it passes both checks; a token mismatch resets
                // it to null, so a later call repeats the whole check.
                if (m_envFieldsDLL == null)
                {
                    // look in this assembly's directory
                    string ourBinDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    String ourDllPath = Path.Combine(ourBinDir, "Sage.PEP.Environment.dll");
                    bool bVeridied = false;
                    // Passing true forces verification even where skipping is configured; a false
                    // return means the DLL is never loaded.
                    bool bRetval = StrongNameSignatureVerificationEx(ourDllPath, true, ref bVeridied);
                    if (bRetval)
                    {
                        m_envFieldsDLL = System.Reflection.Assembly.LoadFrom(ourDllPath);

                        // check that it was signed with our key
                        byte[] ourToken = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                        byte[] dllToken = m_envFieldsDLL.GetName().GetPublicKeyToken();
                        // This rejects a DLL that is validly signed but with a different key than
                        // this assembly.
                        if (CompareTokens(dllToken, ourToken) == false)
                        {
                            PEPLogger.LogError("SystemEnvironmentFields", "Specified assembly " + m_envFieldsDLL.FullName + " is not signed correctly.");
                            m_envFieldsDLL = null;
                        }
                    }
                    else
                    {
                        PEPLogger.LogError("SystemEnvironmentFields", "Specified assembly " + ourDllPath + " is not signed.");
                    }
                }
                if (m_envFieldsDLL != null)
                {
                    // Any exception from creating or casting the instance lands in the catch below
                    // and gives a null result.
                    fields = (IPEPEnvironmentFields)m_envFieldsDLL.CreateInstance("Sage.PEP.Environment.PEPEnvironmentFields");
                }
            }
            catch (Exception e)
            {
                // Only the exception type is logged, not its message.
                PEPLogger.LogError("SystemEnvironmentFields", "Failed to load environment fields assembly - " + e.GetType());
            }
            return fields;
        }

        /// <summary>
        /// Compares two arrays byte by byte and stops at the first difference: for example, 8-byte
        /// tokens that differ at index 3 return false there, and arrays of different lengths return
        /// false at once.
        /// </summary>
        static bool CompareTokens(byte[] token1, byte[] token2)
        {
            if (token1.Length != token2.Length)
            {
                return false;
            }
            for (int i = 0; i < token1.Length; ++i)
            {
                if (token1[i] != token2[i])
                {
                    return false;
                }
            }
            return true;
        }

        static Assembly m_envFieldsDLL = null;
        static IPEPEnvironmentFields s_fields = null;
        static object s_lockObject = new object();
    }
}
