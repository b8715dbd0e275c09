/*
 * Derives a byte array from a seed number, with the same seed and length always giving the same
 * bytes; the one-argument overload uses a length of 11, and each byte comes from a running value.
 */
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This class holds miscellaneous helper code.
    /// </summary>
    public sealed class ZenvatoHelpers
    {
        #region Methods
        internal static byte[] GetIt(uint num1)
        {
            return GetIt(num1, 11u);
        }
        internal static byte[] GetIt(uint num1, uint num2)
        {
            byte[] retVal = new byte[num2];
            uint num4 = 100u;
            for (uint counter = 0u; counter < num2; counter++)
            {
                num4 += num1 + (counter * num4);
                // The modulo 94 followed by adding 32 keeps every byte within 32 to 125; for
                // example, seed 0 at counter 0 gives 100, then 6, then 38.
                num4 %= 94u;
                num4 += 32u;
                retVal[counter] = (byte)(num4 & 255u);
            }
            return retVal;
        }
        #endregion
    }
}
