/*
 * Exposes the I9VerificationStatusType names Yes, No and Pending as a static string array; the
 * texts come from the enum's ToString, so renaming a member changes them.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    public class I9VerificationStatusTypeObjects
    {
        public I9VerificationStatusTypeObjects()
        {
        }

        public static string[] I9VerificationStatusList = new string[]
            {
                I9VerificationStatusType.Yes.ToString(),
                I9VerificationStatusType.No.ToString(),
                I9VerificationStatusType.Pending.ToString(),
            };
    }
}
