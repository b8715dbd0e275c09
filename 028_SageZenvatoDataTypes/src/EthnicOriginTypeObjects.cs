/*
 * Holds a fixed list of ethnic origin labels as a public static string array.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.DataTypes
{
    public class EthnicOriginTypeObjects
    {
        public EthnicOriginTypeObjects()
        {
        }

        /// <summary>
        /// The array is shared and its elements can be overwritten by any caller; entries are kept
        /// in alphabetical order.
        /// </summary>
        public static string[] EthnicOriginList = new string[]
            {
                "American Indian/Alaska Native",
                "Asian",
                "Black/African American",
                "Hispanic/Latino",
                "Native Hawaiian/Pacific Islander",
                "Other",
                "White",
            };
    }
}
