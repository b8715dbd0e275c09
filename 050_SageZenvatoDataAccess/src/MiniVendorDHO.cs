/*
 * Holds one vendor row in memory: description, GUID, ID, inactive flag, phone number and record
 * number. GetGroupNumber puts all of these, plus Revision, in load group 0. IsPropertyLoaded
 * therefore answers for them by asking whether group 0 has loaded, and passes any other name to
 * the base class. The key is built from Guid, which creates a new value the first time it is read
 * while still empty.
 */
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Marked serializable; every field it declares is a string, Guid, bool or int.
    /// </summary>
    [System.Serializable()]
    public class MiniVendorDHO : ZenvatoDHO
    {
        #region Constructors and Finalizers
        public MiniVendorDHO()
        {
        }

        #endregion Constructors and Finalizers

        #region Public and Protected Properties

        /// <summary>
        /// Builds a new KeyInfo on every read; on an object with no Guid yet, this also assigns a
        /// random one through the Guid getter.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<System.Guid>(this.Guid);
            }
        }

        public string Description
        {
            [DebuggerStepThrough()]
            get { return m_description; }
            [DebuggerStepThrough()]
            set { m_description = value; }
        }
		
        public System.Guid Guid
        {
            get
            {
                // An empty Guid counts as unset and is replaced on first read, so the getter never
                // returns Guid.Empty. Setting Guid.Empty only delays creation until the next read.
                if (m_guid == System.Guid.Empty)
                {
                    m_guid = System.Guid.NewGuid();
                }
    
                return m_guid;
            }
    
            [DebuggerStepThrough()]
            set { m_guid = value; }
        }
		
        public string ID
        {
            [DebuggerStepThrough()]
            get { return m_id; }
            [DebuggerStepThrough()]
            set { m_id = value; }
        }
		
        public bool Inactive
        {
            [DebuggerStepThrough()]
            get { return m_isInactive; }
            [DebuggerStepThrough()]
            set { m_isInactive = value; }
        }
		
        public string PhoneNumber
        {
            [DebuggerStepThrough()]
            get { return m_phoneNumber; }
            [DebuggerStepThrough()]
            set { m_phoneNumber = value; }
        }
		
        public int RecordNumber
        {
            [DebuggerStepThrough()]
            get { return m_recordNumber; }
            [DebuggerStepThrough()]
            set { m_recordNumber = value; }
        }
		
       #endregion Public Properties

        #region Public and Protected Methods and Operators

        /// <summary>
        /// Every property of this class, plus Revision, is in group 0; -1 means the name is not one
        /// of them.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "Description":
                    return 0;
                case "Guid":
                    return 0;
                case "ID":
                    return 0;
                case "Inactive":
                    return 0;
                case "PhoneNumber":
                    return 0;
                case "RecordNumber":
                    return 0;
                case "Revision":
                    return 0;
                default:
                    return -1;
            }
        }

        #endregion Public and Protected Methods and Operators

        #region Data Members

        /// <summary>
        /// The strings start empty rather than null, so a new object shows empty text before it is
        /// loaded.
        /// </summary>
        private string m_description = string.Empty;
        private System.Guid m_guid;
        private string m_id = string.Empty;
        private bool m_isInactive;
        private string m_phoneNumber = string.Empty;
        private int m_recordNumber;

        #endregion Data Members

        #region ISupportRevision imported methods

        /// <summary>
        /// Indicates whether the specified property has a value.
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                // Names that this class does not group are checked by the base class.
                return base.IsPropertyLoaded(propertyName);
            }
        }

        #endregion ISupportRevision imported methods

        #region Cloneable imported methods

        /// <summary>
        /// Creates a copy of this DHO.
        /// </summary>
        public override object Clone()
        {
            MiniVendorDHO clone = null;
            // Only the base clone runs, and nothing is copied here, so the copy holds whatever the
            // base class duplicates.
            clone = (MiniVendorDHO)base.Clone();
			
            return clone;
        }
		
		#endregion Cloneable imported methods
    }
}
