/*
 * Lists the MaritalStatusType names Married, Single, Divorced, Widowed and Other as a static
 * string array for selection lists, each text taken from the enum's ToString.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    public class MaritalStatusTypeObjects
    {
        public MaritalStatusTypeObjects()
        {
        }

        public static string[] MaritalStatusList = new string[]
            {
                MaritalStatusType.Married.ToString(),
                MaritalStatusType.Single.ToString(),
                MaritalStatusType.Divorced.ToString(),
                MaritalStatusType.Widowed.ToString(),
                MaritalStatusType.Other.ToString(),
            };
    }
}
