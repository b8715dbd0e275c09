using System;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common.Tools;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Dynamically load assemblies while verifying that the assembly has not been tampered with.
    /// </summary>
    /// <remarks>
    /// The Authenticode signing of the loaded assembly is verified against the calling assembly.
    /// An exception is thrown if a mismatch is detected.
    /// </remarks>
    public class AssemblyHelper
    {

        /// <summary>
        /// Loads the specified assembly only if its Authenticode signing is verified
        /// </summary>
        /// <param name="assemblyName">Name of assembly to load</param>
        /// <returns>The loaded assembly</returns>
        public static Assembly LoadAssembly(string assemblyName)
        {
            // The assembly is loaded into the domain before its signature is checked, so a failed
            // check throws after the load has already happened.
            Assembly assemblyToLoad = Assembly.Load(assemblyName);
            // The signing is compared with the assembly that called this method. Calling through
            // another helper would therefore compare against that helper's assembly instead.
            if (SignTools.VerifyAuthenticodeSigning(Assembly.GetCallingAssembly(), assemblyToLoad) == false)
            {
                throw new UnauthorizedAccessException("Not a Sage DLL");
            }
            return assemblyToLoad;
        }

        /// <summary>
        /// Loads the specified assembly only if its Authenticode signing is verified
        /// </summary>
        /// <param name="assemblyFileName">Path of assembly to load</param>
        /// <returns>The loaded assembly</returns>
        public static Assembly LoadAssemblyFrom(string assemblyFileName)
        {
            // LoadFrom loads from a file path, and the same signing check as LoadAssembly is then
            // applied.
            Assembly assemblyToLoad = Assembly.LoadFrom(assemblyFileName);
            if (SignTools.VerifyAuthenticodeSigning(Assembly.GetCallingAssembly(), assemblyToLoad) == false)
            {
                throw new UnauthorizedAccessException("Not a Sage DLL");
            }
            return assemblyToLoad;
        }
    } // class AssemblyHelper
} // namespace Sage.Zenvato.Common
