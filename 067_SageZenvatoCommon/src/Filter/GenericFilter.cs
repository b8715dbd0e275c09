/*
 * Filters on a single property named by an enum value and inherits the hide-inactive setting. It
 * can carry a value list and a range at the same time, each null until set, plus an Exclude flag
 * that starts false. How these combine is left to the code that applies the filter.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Common.Filter
{
    public class GenericFilter : InActiveFilter
    {
        private FilterList m_list;
        private FilterRange m_range;
        private Enum m_property;
        private bool m_exclude;

        /// <summary>
        /// Only the property enum is required. The base constructor loads the hide-inactive
        /// preference.
        /// </summary>
        public GenericFilter(Enum theProperty) : base()
        {
            m_property = theProperty;
        }

        public Enum Property
        {
            get
            {
                return m_property;
            }
            set
            {
                m_property = value;
            }
        }

        public bool Exclude
        {
            get
            {
                return m_exclude;
            }
            set
            {
                m_exclude = value;
            }
        }  

        public FilterList SelectionList
        {
            get
            {
                return m_list;
            }
            set
            {
                m_list = value;
            }
        }

        public FilterRange SelectionRange
        {
            get
            {
                return m_range;
            }
            set
            {
                m_range = value;
            }
        }
    }
}
