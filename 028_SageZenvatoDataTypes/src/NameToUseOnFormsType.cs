/*
 * Two parallel string arrays for choosing the name printed on forms: one holds the
 * NameToUseOnFormsType member names, the other readable labels at the same indexes.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    public class NameToUseOnFormsTypeObjects
    {
        public NameToUseOnFormsTypeObjects()
        {
        }

        public static string[] TypeOfNamesToUseOnFormsList = new string[]
            { 
                NameToUseOnFormsType.ContactName.ToString(),
                NameToUseOnFormsType.CompanyName.ToString(),
            };
    }

    public class VerboseNameToUseOnForms
    {
        public VerboseNameToUseOnForms()
        {
        }

        /// <summary>
        /// Index 0 is contact and 1 company, matching the enum-name array above.
        /// </summary>
        public static string[] TypeOfNamesToUseOnFormsList = new string[]
            { 
                "Contact Name",
                "Company Name",
            };

    }
}
