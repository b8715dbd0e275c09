/*
 * Supplies the fixed text choices for a reminder delay, from next time up to 30 days.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    public class FASRemindMeInObjects
    {
        public FASRemindMeInObjects()
        {
        }

        /// <summary>
        /// Indexes run from 0 to 5 in the order listed.
        /// </summary>
        public static string[] TypeOfFASRemindMeInList = new string[]
            {
                "next time",
                "tomorrow",
                "in 3 Days",
                "in 7 Days",
                "in 14 Days",                
                "in 30 Days"
            };
    }
}
