using System;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Identifies this machine to the collaboration service (the client's "MachineKey" property):
    /// a hash of the machine's name and domain, the same on every start.
    /// </summary>
    internal static class MachineIdentity
    {
        private static string s_machineKey;

        public static string MachineKey
        {
            get
            {
                if (s_machineKey == null)
                {
                    string identity = (Environment.UserDomainName + "\\" + Environment.MachineName).ToUpperInvariant();
                    using (SHA256 sha = SHA256.Create())
                    {
                        s_machineKey = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(identity))).Replace("-", string.Empty);
                    }
                }
                return s_machineKey;
            }
        }
    }
}
