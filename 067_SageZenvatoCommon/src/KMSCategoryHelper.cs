/*
 * Lists the integer value of each KMSCategory member, in the order Enum.GetValues returns them.
 */
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Common
{
    public class KMSCategoryHelper
    {
        public static List<int> GetAllCategories()
        {
            List<int> intlist                = new List<int>();

            Array enumVal                    = Enum.GetValues(typeof(KMSCategory));

            for(int i = 0; i < enumVal.Length; i ++)
            {
                // Unboxing to int succeeds only if KMSCategory's underlying type is int.
                intlist.Add((int)enumVal.GetValue(i));
            }

            return intlist;
        }
    }
}
