using System.Collections.Generic;

namespace VelriNix
{

    /// <summary>
    /// <para> A helper class that stores the years for which printing is supported, and includes a static Instance. </para>
    /// </summary>
    public class PrintableYears : List<int>
    {

        /// <summary>
        /// <para> The list of all years for which there is printing support. </para>
        /// </summary>
        public static PrintableYears Instance { get; } = new PrintableYears();

        /// <summary>
        /// 2022 is not printable, which matches the parser rejecting it.
        /// </summary>
        public PrintableYears()
        {
            // Each new instance gets its own copy of this list; IsPrintable reads only the shared
            // Instance.
            this.AddRange(new List<int>() { 2015, 2016, 2017, 2018, 2019, 2020, 2021 });
        }

        /// <summary>
        /// <para> Tests if the year is a printable year for which there is support. </para>
        /// <para> Pass a year integer. </para>
        /// </summary>
        /// <param name="year"> The year integer. </param>
        /// <returns> Boolean true if the year is printable, false otherwise. </returns>
        public static bool IsPrintable(int year)
        {
            // Instance is mutable, so changes to it at runtime affect this check.
            return PrintableYears.Instance.Contains(year);
        }

        /// <summary>
        /// <para> Tests if the year enum is a printable year for which there is support. </para>
        /// <para> Pass a year enum. </para>
        /// </summary>
        /// <param name="year"> The year enum. </param>
        /// <returns> Boolean true if the year is printable, false otherwise. </returns>
        public static bool IsPrintable(AcaParser.FilingYear year)
        {
            // Compares the enum's numeric value, such as Y2021 giving 2021.
            return PrintableYears.Instance.Contains((int)year);
        }
    }

}
