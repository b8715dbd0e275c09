/*
 * Exposes the GenderType member names Male and Female, in that order, as a static string array for
 * list controls.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    public class GenderTypeObjects
    {
        public GenderTypeObjects()
        {
        }

        public static string[] TypeOfGendersList = new string[]
            {
                GenderType.Male.ToString(),
                GenderType.Female.ToString(),
            };
    }
}
