using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// A data holding object for the Alarms data.
    /// </summary>
    [Serializable]
    public class AlarmsDHO : ZenvatoDHO
    {
        // local storage for the AlertNum
        private ushort m_alertNum = 0;
        // local storage for the ApplyNumber
        private int m_applyNumber = 0;
        // local storage for the ApplyType
        private int m_applyType = 0;
        // local storage for the BeginDate
        private DateTime m_beginDate;
        // local storage for the EmailDate
        private DateTime m_emailDate;
        // local storage for the EndDate
        private DateTime m_endDate;
        // local storage for the Guid
        private Guid m_Guid = Guid.Empty;
        // local storage for the PostOrder
        private uint m_postOrder = 0;
        // local storage for the RecordNumber
        private int m_recordNumber = 0;

        #region construction
        //--------------------------------------------------------------------
        /// <summary>
        /// Constructor. Use to create a new instance.
        /// </summary>
        public AlarmsDHO()
        {
        }
        #endregion

        #region properties
        //--------------------------------------------------------------------
        /// <summary>
        /// Identifies the particular instance of a DAO corresponding to this DHO.
        /// </summary>
        /// <value></value>
        public override KeyInfoBase Key
        {
            // The key uses the Guid property, so taking the key of a new alarm generates and fixes
            // its Guid.
            get { return new KeyInfo<Guid>(Guid); }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for AlertNum
        /// </summary>
        /// <value></value>
        public ushort AlertNum
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_alertNum;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_alertNum = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for ApplyNumber
        /// </summary>
        /// <value></value>
        public int ApplyNumber
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_applyNumber;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_applyNumber = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for ApplyType
        /// </summary>
        /// <value></value>
        public int ApplyType
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_applyType;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_applyType = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for BeginDate
        /// </summary>
        /// <value></value>
        public DateTime BeginDate
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_beginDate;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_beginDate = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for EmailDate
        /// </summary>
        /// <value></value>
        public DateTime EmailDate
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_emailDate;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_emailDate = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for EndDate
        /// </summary>
        /// <value></value>
        public DateTime EndDate
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_endDate;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_endDate = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for Guid
        /// </summary>
        /// <value></value>
        public Guid Guid
        { 
            get
            {
                // Guid.Empty means not yet assigned, so the first read creates a Guid and later
                // reads return the same one. Assigning Guid.Empty only resets it to be generated
                // again.
                if (this.m_Guid == Guid.Empty)
                {
                    this.m_Guid = Guid.NewGuid();
                }
                return this.m_Guid;
            }

            [DebuggerStepThrough]
            set
            { 
                this.m_Guid = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for PostOrder
        /// </summary>
        /// <value></value>
        public uint PostOrder
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_postOrder;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_postOrder = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for RecordNumber
        /// </summary>
        /// <value>The unique identifier for a table row.</value>
        public int RecordNumber
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_recordNumber;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_recordNumber = value;
            } 
        }

        #endregion
        #region methods
        //--------------------------------------------------------------------
        /// <summary>
        /// Determine which data access class implements the property.
        /// </summary>
        /// <param name="propertyName">The user supplied property name.</param>
        /// <returns>The CLO property number, or -1 if not found.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502")]
        public override int GetGroupNumber(string propertyName)
        {
            // All alarm properties and the base Revision share group 0, so loading any of them
            // means the whole group is loaded; any other name returns -1.
            switch(propertyName)
            {
                case "AlertNum":
                case "ApplyNumber":
                case "ApplyType":
                case "BeginDate":
                case "EmailDate":
                case "EndDate":
                case "Guid":
                case "PostOrder":
                case "RecordNumber":
                case "Revision":
                    return 0;

                default:
                    return -1;
            }
        }
        
        //--------------------------------------------------------------------
        /// <summary>
        /// Checks loaded status of property from its group. Any property
        /// that has a non-empty group will be loaded or unloaded based on
        /// whether the group has been loaded
        /// </summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <returns>True if the property is loaded as far as group is concerned
        /// and base says so.</returns>
        public override bool IsPropertyLoaded(string propertyName) 
        { 
            int groupIndex = this.GetGroupNumber(propertyName);
            // A non-negative group defers to the group-loaded flag, and only unknown names reach
            // the base check.
            if (groupIndex >= 0)
            {
                return this.HasGroupBeenLoaded(groupIndex);
            }
            else
            { 
                return base.IsPropertyLoaded(propertyName); 
            }
        } 

        //--------------------------------------------------------------------
        /// <summary>
        /// Creates a clone of the dho.
        /// </summary>
        /// <returns>A copy of the dho object.</returns>
        public override Object Clone()
        {
            // Nothing is added to the base copy, so the fields of the clone are exactly what the
            // base Clone produces.
            AlarmsDHO cloned = (AlarmsDHO)base.Clone();
            return cloned;
        }
        #endregion
    }
}
