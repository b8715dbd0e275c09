namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Diagnostics;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// A serializable data-holder for one advice entry, keyed by a Guid.
    /// </summary>
    [Serializable()]    
    public class ZenvatoAdviceDataDHO : ZenvatoDHO
    {
        /// <summary>
        /// Returns a new key object on each call; the value comes from GuidKey and so never holds
        /// an empty Guid.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<Guid>(this.GuidKey);
            }
        }

        private int m_recordNumber;        
        public int RecordNumber
        {
            [DebuggerStepThrough()]
            get
            {
                return m_recordNumber;
            }
            [DebuggerStepThrough()]
            set
            {
                m_recordNumber = value;
            }
        }
 
        private Guid m_guidKey;
        /// <summary>
        /// Guid Unique Id used as the key of this object; a new one is
        /// generated on first read when none has been set.
        /// </summary>
        public Guid GuidKey
        {
            get
            {
                // An empty Guid is treated as unset, so reading the key can change the object by
                // assigning a new value.
                if ((m_guidKey == Guid.Empty))
                {
                    m_guidKey = Guid.NewGuid();
                }
                return m_guidKey;
            }
            [DebuggerStepThrough()]
            set
            {
                m_guidKey = value;
            }
        }
        
        private Guid m_ruleGuid;        
        public Guid RuleGuid
        {
            [DebuggerStepThrough()]
            get
            {
                return m_ruleGuid;
            }
            [DebuggerStepThrough()]
            set
            {
                m_ruleGuid = value;
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null; the setter still accepts null.
        /// </summary>
        private string m_name = string.Empty;        
        public string Name
        {
            [DebuggerStepThrough()]
            get
            {
                return m_name;
            }
            [DebuggerStepThrough()]
            set
            {
                m_name = value;
            }
        }
        
        private string m_value = string.Empty;
        public string Value
        {
            [DebuggerStepThrough()]
            get
            {
                return m_value;
            }
            [DebuggerStepThrough()]
            set
            {
                m_value = value;
            }
        }

        private bool m_isIncluded;        
        public bool IsIncluded
        {
            [DebuggerStepThrough()]
            get
            {
                return m_isIncluded;
            }
            [DebuggerStepThrough()]
            set
            {
                m_isIncluded = value;
            }
        }
 
        /// <summary>
        /// Returns the group number based on the given system propertyname. 
        /// </summary>
        /// <param name="propertyName">string containing property name to return group number.</param>
        /// <returns>int containing the group number for the given propertyName.</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Every listed property belongs to group 0; -1 means this class does not know the
            // property.
            switch (propertyName)
            {
                case "RecordNumber":
                case "GuidKey":
                case "RuleGuid":
                case "Name":
                case "Value":
                case "IsIncluded":
                case "Revision":
                    return 0;
                default:
                    return -1;
            }
        }
        
        /// <summary>
        /// Returns true if the the given propertyName has 
        /// been loaded in to the DHO. 
        /// </summary>
        /// <param name="propertyName">string containing propertyName</param>
        /// <returns>bool</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int Group = this.GetGroupNumber(propertyName);
            // Properties this class knows are checked by whether their group was loaded; the rest
            // go to the base class.
            if ((Group >= 0))
            {
                return this.HasGroupBeenLoaded(Group);
            }
            return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            // Returns only what the base clone copies; this class adds nothing further.
            ZenvatoAdviceDataDHO copy = (ZenvatoAdviceDataDHO)base.Clone();
        
            return copy;
        }
    }
}
