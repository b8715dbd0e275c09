/*
 * Decides whether a string passes lists of inclusions and exclusions. Each item holds criteria
 * text and a schema version that only accepts 2.
 */
using System;
using System.Collections.Generic;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Interfaces
{
    [Serializable]
    public class Filter
    {
        private const UInt32 SCHEMA_VERSION = 2;

        public Filter()
        {
            Inclusions = new List<FilterItem>();
            Exclusions = new List<FilterItem>();
        }

        public List<FilterItem> Inclusions { get; set; }
        public List<FilterItem> Exclusions { get; set; }
        public UInt32 Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                // Only version 2 is accepted, and assignment stores nothing.
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        /// <summary>
        /// Matching compares whole strings, case-insensitive under the current culture, and an
        /// exclusion overrides any inclusion. For example, inclusion notepad with exclusion NOTEPAD
        /// rejects Notepad, and with no inclusions every string is rejected.
        /// </summary>
        public bool ApplyFilter(string str)
        {
            bool rv = false;
            // Every inclusion is checked with no early exit; one match is enough to set the result
            // true.
            foreach (FilterItem itm in Inclusions)
            {
                if (itm.FilterCriteria.Equals(str, StringComparison.CurrentCultureIgnoreCase))
                {
                    rv = true;
                }
            }

            foreach (FilterItem itm in Exclusions)
            {
                if (itm.FilterCriteria.Equals(str, StringComparison.CurrentCultureIgnoreCase))
                {
                    rv = false;
                }
            }

            return rv;
        }
    }

    [Serializable]
    public class FilterItem
    {
        private const UInt32 SCHEMA_VERSION = 2;

        public UInt32 Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }
        public string FilterCriteria { get; set; }
    }
}
