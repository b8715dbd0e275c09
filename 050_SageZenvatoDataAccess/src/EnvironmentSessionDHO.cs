using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataAccess {

    /// <summary>
    /// Keeps track of who is using the program and where they are doing it from.
    /// </summary>
    [Serializable]
    public class EnvironmentSessionDHO : Sage.Zenvato.DataAccess.ZenvatoDHO
    {
        /// <summary>
        /// Record number 0 until the row is stored. Key wraps this value, so an unsaved session has
        /// key 0.
        /// </summary>
        private int m_recordNumber = 0;
        /// <summary>
        /// Username and Workstation start empty rather than null.
        /// </summary>
        private string m_username = string.Empty;
        private string m_workstation = string.Empty;
        private Sage.Zenvato.DataTypes.LicenseUseType m_useType;
        private DateTime m_timestamp;

        private UInt16 m_productTypeCode = 0;


        /// <summary>
        /// Every new session is stamped with local time at construction. Loading from the database
        /// is expected to overwrite it.
        /// </summary>
        public EnvironmentSessionDHO()
        {
            Timestamp = DateTime.Now;
        }

        #region Public Properties

        /// <summary>
        /// A new key object is built on each access from the current RecordNumber. It changes
        /// whenever RecordNumber does.
        /// </summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            get { return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(RecordNumber); }
        }

        /// <summary>
        /// Gets or sets the RecordNumber of this EnvironmentSessionDHO object.
        /// </summary>
        public int RecordNumber
        {
            [DebuggerStepThrough]
            get { return m_recordNumber; }
            [DebuggerStepThrough]
            set { m_recordNumber = value; }
        }
        
        /// <summary>
        /// Gets or sets the Username of this EnvironmentSessionDHO object.
        /// </summary>
        public string Username
        {
            [DebuggerStepThrough]
            get { return m_username; }
            [DebuggerStepThrough]
            set { m_username = value; }
        }
        
        /// <summary>
        /// Gets or sets the Workstation of this EnvironmentSessionDHO object.
        /// </summary>
        public string Workstation
        {
            [DebuggerStepThrough]
            get { return m_workstation; }
            [DebuggerStepThrough]
            set { m_workstation = value; }
        }
        
        /// <summary>
        /// Gets or sets the UseType of this EnvironmentSessionDHO object.
        /// </summary>
        public Sage.Zenvato.DataTypes.LicenseUseType UseType
        {
            [DebuggerStepThrough]
            get { return m_useType; }
            [DebuggerStepThrough]
            set { m_useType = value; }
        }
        
        /// <summary>
        /// Gets or sets the Timestamp of this EnvironmentSessionDHO object.
        /// </summary>
        public DateTime Timestamp
        {
            [DebuggerStepThrough]
            get { return m_timestamp; }
            [DebuggerStepThrough]
            set { m_timestamp = value; }
        }
        
        /// <summary>
        /// Gets or sets the ProductTypeCode of this EnvironmentSessionDHO object.
        /// </summary>
        public UInt16 ProductTypeCode
        {
            [DebuggerStepThrough]
            get { return m_productTypeCode; }
            [DebuggerStepThrough]
            set { m_productTypeCode = value; }
        }
   
        #endregion

        /// <summary>
        /// Get the group number for a particular property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The group number or -1 for an unknown property.</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // All six properties share group 0. Adding a property means listing it here, or
            // IsPropertyLoaded will defer to the base class for it.
            if(propertyName == "RecordNumber" || propertyName == "Username" || propertyName == "Workstation" || propertyName == "UseType" || propertyName == "Timestamp" || propertyName == "ProductTypeCode")
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        
        public override bool IsPropertyLoaded(string propertyName)
        {
            // For known properties, the answer depends on whether group 0 has been loaded. Unknown
            // names return -1 and go to the base class.
            int groupNumber = GetGroupNumber(propertyName);
            if(groupNumber >= 0)
                return HasGroupBeenLoaded(groupNumber);
            else
                return base.IsPropertyLoaded(propertyName);
        }
    
        /// <summary>
        /// Relies entirely on the base clone. This class adds no deep copy of its own fields.
        /// </summary>
        public override object Clone()
        {
            EnvironmentSessionDHO clone = (EnvironmentSessionDHO)base.Clone();
            return clone;
        }
    
    }

}
