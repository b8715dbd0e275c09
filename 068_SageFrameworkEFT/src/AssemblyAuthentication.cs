using System.Diagnostics;
using System.Reflection;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// Checks that the assembly calling into the EFT client carries the same strong-name public key
    /// token as this assembly (both unsigned also match).
    /// </summary>
    internal static class AssemblyAuthentication
    {
        public static bool Authenticate()
        {
            Assembly self = typeof(AssemblyAuthentication).Assembly;
            foreach (StackFrame frame in new StackTrace().GetFrames())
            {
                MethodBase method = frame.GetMethod();
                if (method == null || method.DeclaringType == null)
                {
                    continue;
                }
                Assembly caller = method.DeclaringType.Assembly;
                if (caller != self && caller != typeof(object).Assembly)
                {
                    return SameToken(caller.GetName().GetPublicKeyToken(), self.GetName().GetPublicKeyToken());
                }
            }
            return true;
        }

        private static bool SameToken(byte[] a, byte[] b)
        {
            a = a ?? new byte[0];
            b = b ?? new byte[0];
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
