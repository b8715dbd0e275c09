/*
 * Holds a named attribute field with parallel ID and description string arrays. Each array is
 * created with 20 null slots on first read if none was set, so those getters never return null.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    [Serializable()]
    public class AttributeFieldData : Object, ICloneable
    {
        public AttributeFieldData() : base()
        {
        }

        /// <summary>
        /// The arrays are stored as given, not copied, so the caller and this object share them.
        /// </summary>
        public AttributeFieldData(String name, String[] id, String[] description) : base()
        {
            m_name = name;
            m_id = id;
            m_description = description;
        }

        private String[] m_description;
        public String[] Description
        {
            set
            {
                m_description = value;
            }
            get
            {
                if (m_description == null)
                {
                    m_description = new String[20];
                }
                
                return m_description;
            }
        }

        private String[] m_id;
        public String[] ID
        {
            set
            {
                m_id = value;
            }
            get
            {
                if (m_id == null)
                {
                    m_id = new String[20];
                }
                
                return m_id;
            }
        }

        /// <summary>
        /// Name starts empty rather than null, but it can be set to null.
        /// </summary>
        private String m_name = String.Empty;
        public String Name
        {
            set
            {
                m_name = value;
            }
            get
            {
                return m_name;
            }
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            AttributeFieldData theOther = obj as AttributeFieldData;
            if (theOther == null)
            {
                return false;
            }
            // Arrays are compared by reference: two objects match only when they hold the very
            // same ID and description arrays and an equal name. Separate arrays with equal
            // contents do not match.
            return this.m_description == theOther.m_description
                && this.m_id == theOther.m_id
                && this.m_name == theOther.m_name;
        }

        public override int GetHashCode()
        {
            // Only the name feeds the hash, which is enough because equal objects must have equal
            // names.
            return m_name != null ? m_name.GetHashCode() : 0;
        }
        
        public Object Clone()
        {
            // The clone receives the same array references, so element changes show in both
            // objects; only the fields themselves are separate.
            return new AttributeFieldData(m_name, m_id, m_description);
        }
    }
}
