namespace Privolia.UI.Controls
{
    /// <summary>
    /// List item nodes
    /// </summary>
    public class ListItemNodes : ListItemBase
	{
        /// <summary>
        /// A new node has an empty, non-null child list and group -1. A caller can later set
        /// ChildItems to null.
        /// </summary>
        private ListItemCollection m_children;
		private int m_groupId;

        /// <summary>
        /// List item constructor.
        /// </summary>
		public ListItemNodes() : base()
		{
            m_children = new ListItemCollection();
			m_groupId = -1;
		}
        /// <summary>
        /// List item constructor.
        /// </summary>
		/// <param name="display"></param>
		/// <param name="id"></param>
		/// <param name="groupID"></param>
		public ListItemNodes( string display, int id, int groupID) : base ( display, id )
		{
            m_children = new ListItemCollection();
			m_groupId = groupID ;
		}
        /// <summary>
        /// Child items
        /// </summary>
        public ListItemCollection ChildItems
		{
			get{ return m_children; }
			set{ m_children = value; }
		}
        /// <summary>
        /// Group ID
        /// </summary>
		public int GroupID
		{
			get{ return m_groupId; }
			set{ m_groupId = value;	}
		}
	}
}
