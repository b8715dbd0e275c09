/*
 * Generic value list used as GenericFilter.SelectionList. The parameterless constructor starts
 * with an empty ArrayList. The other keeps the given list object, so null stays null and outside
 * edits remain visible.
 */
namespace Sage.Zenvato.Common.Filter
{
    public class FilterList : FilterSelection
    {
        private System.Collections.ArrayList m_valuesToInclude;

        public FilterList()
        {
             m_valuesToInclude = new System.Collections.ArrayList();
        }

        public FilterList(System.Collections.ArrayList values)
        {
            Values = values;
        }

        public System.Collections.ArrayList Values
        {
            get
            {
                return m_valuesToInclude;
            }
            set
            {
                m_valuesToInclude = value;
            }
        }
    }
}
