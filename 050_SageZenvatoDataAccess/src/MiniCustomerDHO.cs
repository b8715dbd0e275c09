namespace Sage.Zenvato.DataAccess
{
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataTypes;
	using System;
	using System.Diagnostics;

    /// <summary>
    /// Lightweight customer record holding only the fields a lookup needs. The DLO fills every
    /// property in group 0 together, so each property here must also be listed in GetGroupNumber.
    /// </summary>
    [System.Serializable]
    public class MiniCustomerDHO : ZenvatoDHO
    {
        #region Class Data

        private string m_description = string.Empty;
        private Guid m_guid;
        private string m_id = string.Empty;
        private bool m_isInactive;
        private string m_phoneNumber = string.Empty;
        private int m_recordNumber;

        #endregion // Class Data
        #region Constructors, Destructors, Factories

        /// <summary>
        /// Creates a new DHO and returns it as its base class for binding uses
        /// </summary>
        public MiniCustomerDHO()
        {
        }

        #endregion // Constructors, Destructors, Factories
        #region Methods

        /// <summary>
        /// Returns a key info that the associated DLO would accept through
        /// the GetDHO interface.
        /// </summary>
        public override KeyInfoBase Key
        {
            // The key is always built from Guid, so reading it on an unloaded record gives that
            // record a newly generated identity.
            get { return new KeyInfo<Guid>(this.Guid); }
        }

        /// <summary>
        /// Returns the group a certain property belongs to.
        /// </summary>
        /// <param name="propertyName">Name of the property you want to know the group for.
        /// </param>
        /// <returns>The group number the property belongs to. It may be -1 if you
        /// just don't really care about dependencies and groups (e.g. the property
        /// is a key column and is therefore always fetched).
        /// </returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Every property here is fetched in one select, so all of them share group 0. This
            // list, SelectFieldsForGroup and FillDHOFromReader must name the same properties.
            switch (propertyName)
            {
                case "Description":
                case "Guid":
                case "ID":
                case "Inactive":
                case "PhoneNumber":
                case "RecordNumber":
                case "Revision":
                    return 0;

                default:
                    // Unknown names return -1, which sends IsPropertyLoaded to the base class
                    // instead of the group check.
                    return -1;
            }
        }

        /// <summary>
        /// Returns whether the value of the requested property has been loaded from the
        /// data source or set by the client.
        /// 
        /// WARNING: do not use this method to determine if the IsModified flag should be
        /// set. It is only intended for use in client presentation layers and the like.
        /// </summary>
        /// <param name="propertyName">name of the property to check</param>
        /// <returns>true if the value has been retrieved or set false otherwise</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // If groups are defined for this DHO class, this method may need to be overridden.
            int groupNumber = this.GetGroupNumber(propertyName);
            // A known property counts as loaded only when its whole group has been read, not when
            // the property itself was set.
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }

            return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// Creates a deep-copy clone of this instance
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // No fields are copied here, so the clone holds whatever the base Clone copies.
            MiniCustomerDHO obj = (MiniCustomerDHO)base.Clone();
            return obj;
        }

        #endregion // Methods
        #region Properties

/// GENERATED CODE: DO NOT REMOVE THIS LINE

        public string Description
        {
            [DebuggerStepThrough]
            get { return m_description; }
            [DebuggerStepThrough]
            set { m_description = value; }
        }
        public Guid Guid
        {
            get
            {
                // A DHO that was never loaded gets a fresh Guid on first read, so Key and the Guid
                // parameter never carry Guid.Empty. Reading the property therefore changes the
                // object's state.
                if (m_guid == Guid.Empty)
                {
                    m_guid = Guid.NewGuid();
                }

                return m_guid;
            }
            [DebuggerStepThrough]
            set { m_guid = value; }
        }
        public string ID
        {
            [DebuggerStepThrough]
            get { return m_id; }
            [DebuggerStepThrough]
            set { m_id = value; }
        }
        public bool Inactive
        {
            [DebuggerStepThrough]
            get { return m_isInactive; }
            [DebuggerStepThrough]
            set { m_isInactive = value; }
        }
        public string PhoneNumber
        {
            [DebuggerStepThrough]
            get { return m_phoneNumber; }
            [DebuggerStepThrough]
            set { m_phoneNumber = value; }
        }
        public int RecordNumber
        {
            [DebuggerStepThrough]
            get { return m_recordNumber; }
            [DebuggerStepThrough]
            set { m_recordNumber = value; }
        }
        #endregion //Properties
    }
}
