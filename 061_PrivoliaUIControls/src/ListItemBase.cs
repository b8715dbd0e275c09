using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// ListItem contains display string and value.
    /// </summary>
    [DebuggerDisplay("{ID}-{DisplayString}")]
    public class ListItemBase : IListItem, ICloneable
    {
        private String m_display;
		private int m_value;
		
        /// <summary>
        /// ListItemBase constructor sets member variable.
        /// </summary>
        public ListItemBase()
        {
            // A new item has ID -1 and placeholder text until it is set.
            m_display = "Uninitialized ListItemBase";
            m_value = -1;
        }
        /// <summary>
        /// ListItemBase constructor sets member variable.
        /// </summary>
        /// <param name="display">displayed string</param>
        /// <param name="value">set value string</param>
        public ListItemBase( String display, int value )
        {
            m_display = display;
            m_value = value;
        }
		
        #region IListItem Implementation
        /// <summary>
        /// DisplayString returns member variables m_display.
        /// Writes member variable m_display.
        /// </summary>
        public string DisplayString
        {
            get { return m_display; }
            set { m_display = value; }
        }

        /// <summary>
        /// ID returns member variables m_value.
        /// Writes member variable m_value.
        /// </summary>
        public int ID
        {
            get { return m_value; }
            set { m_value = value; }
        }
        #endregion

		/// <summary>
		/// Subclasses override this to copy their own fields. obj must be a ListItemBase or the
		/// cast throws.
		/// </summary>
		protected virtual void CopyTo(object obj)
        {
			ListItemBase item = (ListItemBase)obj;
            item.m_display = m_display;
            item.m_value = m_value;
        }
        /// <summary>
        /// <see cref="ICloneable.Clone"/>
        /// </summary>
        /// <returns></returns>
        public virtual Object Clone()
        {
            // The result has the same runtime type as the item it is cloned from.
            ListItemBase dupItem = (ListItemBase)MemberwiseClone(); 
            CopyTo(dupItem);
            return dupItem;
        }

        /// <summary>
        /// Override standard Object.Equals so that not only references but also contents may be compared.
        /// </summary>
        /// <param name="o">The object to compare</param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            if( o == null ) return false;
            // Exact runtime types must match, so a base item never equals a subclass item with the
            // same text and ID.
            if( this.GetType() != o.GetType() ) return false;
           
            ListItemBase item = ((ListItemBase)o);
            // compare string contents
            if( !m_display.Equals(item.m_display) ||
                !m_value.Equals(item.m_value) )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return (m_display == null ? 0 : m_display.GetHashCode()) ^ m_value.GetHashCode();
        }
    }

}
