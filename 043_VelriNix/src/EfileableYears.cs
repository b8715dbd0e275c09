using System.Collections.Generic;

namespace VelriNix
{

    /// <summary>
    /// <para> A helper class that stores the years for which e-filing is supported, and includes a static Instance. </para>
    /// </summary>
    public class EfileableYears : List<int>
    {

        /// <summary>
        /// <para> The list of all years for which there is AUF to Efile Specification support. </para>
        /// </summary>
        public static EfileableYears Instance { get; } = new EfileableYears();

        /// <summary>
        /// Kept in step with the parser's supported years; 2022 is not included.
        /// </summary>
        public EfileableYears()
        {
            // Each new instance gets its own copy of this list; IsEfileable reads only the shared
            // Instance.
            this.AddRange(new List<int>() { 2015, 2016, 2017, 2018, 2019, 2020, 2021 });
        }

        /// <summary>
        /// <para> Tests if the year is an Efileable year for which there is support. </para>
        /// <para> Pass a year integer. </para>
        /// </summary>
        /// <param name="year"> The year integer. </param>
        /// <returns> Boolean true if the year is Efileable, false otherwise. </returns>
        public static bool IsEfileable(int year)
        {
            // Instance is a mutable List, so years added or removed at runtime change this result.
            return EfileableYears.Instance.Contains(year);
        }

        /// <summary>
        /// <para> Tests if the year enum is an Efileable year for which there is support. </para>
        /// <para> Pass a year enum. </para>
        /// </summary>
        /// <param name="year"> The year enum. </param>
        /// <returns> Boolean true if the year is Efileable, false otherwise. </returns>
        public static bool IsEfileable(AcaParser.FilingYear year)
        {
            // Compares the enum's numeric value, such as Y2019 giving 2019.
            return EfileableYears.Instance.Contains((int)year);
        }
    }

}
