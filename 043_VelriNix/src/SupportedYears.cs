/*
 * Lists the filing years the program accepts, 2015 through 2021, in a shared list held by
 * Instance. IsSupported checks whether a year is in that list, and the FilingYear overload checks
 * the enum's numeric value. Instance is a mutable List, so changes to it change what IsSupported
 * returns.
 */
using System.Collections.Generic;

namespace VelriNix
{
    public class SupportedYears : List<int>
    {
        public static SupportedYears Instance { get; } = new SupportedYears();

        public SupportedYears()
        {
            AddRange(new List<int>
                {
                    2015,
                    2016,
                    2017,
                    2018,
                    2019,
                    2020,
                    2021,
                });
        }

        public static bool IsSupported(int year)
        {
            return Instance.Contains(year);
        }

        public static bool IsSupported(AcaParser.FilingYear year)
        {
            return Instance.Contains((int)year);
        }
    }
}
