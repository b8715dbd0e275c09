/*
 * Holds a fixed list of five cost type names, exposing the whole list, its first entry as the
 * default and its fifth as Other.
 */
namespace Sage.Zenvato.Common
{
    public class CostTypes
    {
        private CostTypes()
        {
        }

        /// <summary>
        /// Returns the shared array itself, so a caller that writes into it changes the list for
        /// every user.
        /// </summary>
        public static string[] All
        {
            get { return s_costTypes; }
        }

        public static string Default
        {
            get { return s_costTypes[ 0 ]; }
        }

        public static string Other
        {
            // Index 4 is the fifth and last entry, "Other".
            get { return s_costTypes[ 4 ]; }
        }

        private static readonly string[] s_costTypes =
            new string[ ]
            {
                "Labor",
                "Materials",
                "Equipment",
                "Subcontractors",
                "Other"
            };
    }
}
