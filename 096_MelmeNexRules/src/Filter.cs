/*
 * Decides whether a string passes a filter: it passes when it equals some inclusion criterion,
 * ignoring case under the current culture, and equals no exclusion criterion.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    [Serializable]
    public class Filter
    {
        public Filter()
        {
            // Both lists start empty, so a new filter rejects every string until inclusions are
            // added.
            Inclusions = new List<FilterItem>();
            Exclusions = new List<FilterItem>();
        }

        public List<FilterItem> Inclusions { get; set; }

        public List<FilterItem> Exclusions { get; set; }

        public uint Version { get; set; }
        public bool ApplyFilter(string str)
        {
            bool inclusion = false;

            foreach (FilterItem inc in this.Inclusions)
            {
                if (inc.FilterCriteria.Equals(str, StringComparison.CurrentCultureIgnoreCase))
                {
                    inclusion = true;
                }
            }

            // Exclusions are checked after inclusions, so they win: with inclusion "A" and
            // exclusion "a", input "a" returns false.
            foreach (FilterItem exc in this.Exclusions)
            {
                if (exc.FilterCriteria.Equals(str, StringComparison.CurrentCultureIgnoreCase))
                {
                    inclusion = false;
                }
            }

            return inclusion;
        }
    }

    [Serializable]
    public class FilterItem
    {
        public uint Version { get; set; }
        public string FilterCriteria { get; set; }

        public FilterItem()
        { }
    }

}
