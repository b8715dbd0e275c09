/*
 * Holds a group grid's grouping choice: a primary column descriptor, where null means ungrouped,
 * and a list of secondary ones. InitializeGroupGridView matches these to grid columns by
 * DisplayIndex.
 */
using System.Collections.Generic;

namespace Privolia.UI.Controls.GridView
{
    public class GroupGridViewInfo
    {
        private GridColumnInfo m_primaryGroup;
        private List<GridColumnInfo> m_secondaryGroups;

        public GroupGridViewInfo()
        {
            m_primaryGroup = null;
            m_secondaryGroups = new List<GridColumnInfo>();
        }

        public GridColumnInfo PrimaryGrouping
        {
            get { return m_primaryGroup; }
            set { m_primaryGroup = value; }
        }

        public List<GridColumnInfo> SecondaryGrouping
        {
            get { return m_secondaryGroups; }
        }
    }
}
