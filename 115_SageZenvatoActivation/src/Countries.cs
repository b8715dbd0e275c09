using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sage.Zenvato.Activation
{
    /// <summary>
    /// The countries the activation wizard's customer page offers: the upper-case English name
    /// (what the combo shows) and the two-letter ISO code (what the activation request carries),
    /// taken from the framework's region data.
    /// </summary>
    public static class Countries
    {
        public static readonly SortedDictionary<string, string> COUNTRIES = Load();

        private static SortedDictionary<string, string> Load()
        {
            SortedDictionary<string, string> countries = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region;
                try
                {
                    region = new RegionInfo(culture.Name);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                string name = region.EnglishName.ToUpperInvariant();
                if (!countries.ContainsKey(name) && region.TwoLetterISORegionName.Length == 2)
                {
                    countries.Add(name, region.TwoLetterISORegionName.ToUpperInvariant());
                }
            }
            return countries;
        }

        /// <summary>The name of the country with this code; empty when no country has it.</summary>
        public static string GetCountryByAbb(string abbreviation)
        {
            foreach (KeyValuePair<string, string> country in COUNTRIES)
            {
                if (string.Equals(country.Value, abbreviation, StringComparison.OrdinalIgnoreCase))
                {
                    return country.Key;
                }
            }
            return string.Empty;
        }
    }
}
