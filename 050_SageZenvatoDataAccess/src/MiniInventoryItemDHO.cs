using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This class represents a Mini Inventory Item.
    /// </summary>
    [Serializable]
    public class MiniInventoryItemDHO : ZenvatoDHO
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MiniInventoryItemDHO()
        { }

        #region Key Properties

        /// <summary>
        /// Overridden to return the key value for the object
        /// </summary>
        public override KeyInfoBase Key
        {
            // Each call builds a new key from Guid, so reading Key on a fresh item also assigns
            // its GUID.
            get { return new KeyInfo<Guid>(Guid); }
        }

        /// <summary>
        /// Get/set the GUID of the item.
        /// </summary>
        public Guid Guid
        {
            get
            {
                // Guid.Empty means no GUID has been set; the first read then creates one, so this
                // getter never returns Guid.Empty.
                if (m_guid == Guid.Empty)
                {
                    // The new value is kept, so later reads and the Key built from it stay the
                    // same until the setter changes it.
                    m_guid = Guid.NewGuid();
                }
                return m_guid;
            }
            [DebuggerStepThrough]
            set { m_guid = value; }
        }

        #endregion

        #region Other Properties

        /// <summary>
        /// Get/set the class of the item.
        /// </summary>
        public uint Class
        {
            [DebuggerStepThrough]
            get { return m_itemClass; }
            [DebuggerStepThrough]
            set { m_itemClass = value; }
        }

        /// <summary>
        /// Get/set the ID of the DHO.
        /// </summary>
        public string ID
        {
            [DebuggerStepThrough]
            get { return m_itemID; }
            [DebuggerStepThrough]
            set { m_itemID = value; }
        }

        /// <summary>
        /// Get/set if the item is inactive.
        /// </summary>
        public bool Inactive
        {
            [DebuggerStepThrough]
            get { return m_itemIsInactive; }
            [DebuggerStepThrough]
            set { m_itemIsInactive = value; }
        }

        /// <summary>
        /// Get/set record number of the item.
        /// </summary>
        public int RecordNumber
        {
            [DebuggerStepThrough]
            set { m_recordNumber = value; }
            [DebuggerStepThrough]
            get { return m_recordNumber; }
        }

        /// <summary>
        /// Get/set the item description.
        /// </summary>
        public string Description
        {
            [DebuggerStepThrough]
            get { return m_temDescription; }
            [DebuggerStepThrough]
            set { m_temDescription = value; }
        }

        #endregion

        #region Group Aware Methods

        /// <summary>
        /// Gets the group associated with the given property name.
        /// </summary>
        /// <param name="propertyName">
        /// The property value.
        /// </param>
        /// <returns>
        /// Returns the group associated with the given property name or -1 on error.
        /// </returns>
        public override int GetGroupNumber(string propertyName)
        {
            // All item properties share group 0, so loading that group loads every one of them
            // together.
            switch (propertyName)
            {
                // These names must match the property names in the DLO's ColumnNameFromProperty
                // and the group 0 columns read in FillDHOFromReader.
                case "Guid":
                case "Class":
                case "ID":
                case "Inactive":
                case "RecordNumber":
                case "Revision":
                case "Description":
                    return 0;

                default: break;
            }
            // Names not listed here give -1, which makes IsPropertyLoaded defer to the base class.
            return -1;
        }

        /// <summary>
        /// Returns flag indicating whether the given property has been loaded.
        /// </summary>
        /// <param name="propertyName">
        /// The property value.
        /// </param>
        /// <returns>
        /// True if the property has been loaded.
        /// </returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                // Loading state is kept per group, so this answers for every property in the group
                // at once.
                return HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Create a copy of the current instance.
        /// </summary>
        /// <returns>A copy of this instance</returns>
        public override object Clone()
        {
            // No fields need a deep copy here: the strings are immutable and the others are value
            // types.
            MiniInventoryItemDHO clone = (MiniInventoryItemDHO)base.Clone();
            return clone;
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Guid value.
        /// </summary>
        private Guid m_guid;

        /// <summary>
        /// Number referencing instance of this object in database.
        /// </summary>
        private int m_recordNumber;

        /// <summary>
        /// Item ID.
        /// </summary>
        private string m_itemID = string.Empty;

        /// <summary>
        /// Item Class.
        /// </summary>
        private uint m_itemClass;

        /// <summary>
        /// Item Description.
        /// </summary>
        private string m_temDescription = string.Empty;

        /// <summary>
        /// Item Inactive flag
        /// </summary>
        private bool m_itemIsInactive;

        #endregion
    }
}
