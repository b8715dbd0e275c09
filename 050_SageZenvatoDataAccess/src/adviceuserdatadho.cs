using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// A data holding object for the AdviceUserData data.
    /// </summary>
    [Serializable]
    public class AdviceUserDataDHO : ZenvatoDHO
    {
        // local storage for the RecordNumber
        private int m_recordNumber = 0;
        // local storage for the GuidKey
        private Guid m_guidKey = Guid.Empty;
        // local storage for the RuleGuid
        private Guid m_ruleGuid;
        // local storage for the UserGuid
        private Guid m_userGuid;
        // local storage for the ExpressionGuid
        private Guid m_expressionGuid;
        // local storage for the Count
        private int m_count = 0;
        // local storage for the Value
        private string m_value = String.Empty;
        // local storage for the Timestamp
        private Nullable<DateTime> m_timestamp;

        #region construction
        //--------------------------------------------------------------------
        /// <summary>
        /// Constructor. Use to create a new instance.
        /// </summary>
        public AdviceUserDataDHO()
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
            // The key is the GuidKey, not the RecordNumber, so reading Key on a new object fixes
            // its Guid through the lazy getter.
            get { return new KeyInfo<Guid>(GuidKey); }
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

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for GuidKey
        /// </summary>
        /// <value>A unique identifier for the row (not the table row).</value>
        public Guid GuidKey
        { 
            get
            {
                // An empty Guid is treated as unset, and the first read assigns a new random Guid
                // that is then kept. Assigning Guid.Empty therefore never sticks, and the next
                // read generates a new Guid.
                if (this.m_guidKey == Guid.Empty)
                {
                    this.m_guidKey = Guid.NewGuid();
                }
                return this.m_guidKey;
            }

            [DebuggerStepThrough]
            set
            { 
                this.m_guidKey = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for RuleGuid
        /// </summary>
        /// <value></value>
        public Guid RuleGuid
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_ruleGuid;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_ruleGuid = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for UserGuid
        /// </summary>
        /// <value></value>
        public Guid UserGuid
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_userGuid;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_userGuid = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for ExpressionGuid
        /// </summary>
        /// <value></value>
        public Guid ExpressionGuid
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_expressionGuid;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_expressionGuid = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for Count
        /// </summary>
        /// <value></value>
        public int Count
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_count;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_count = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for Value
        /// </summary>
        /// <value></value>
        public string Value
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_value;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_value = value;
            } 
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Property for Timestamp
        /// </summary>
        /// <value></value>
        public DateTime? Timestamp
        { 
            [DebuggerStepThrough]
            get 
            { 
                return this.m_timestamp;
            } 
            [DebuggerStepThrough]
            set
            { 
                this.m_timestamp = value;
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
            // Every known property, including the Revision from the base class, belongs to group
            // 0; unknown names return -1 and are then left to the base class.
            switch(propertyName)
            {
                case "RecordNumber":
                case "GuidKey":
                case "RuleGuid":
                case "UserGuid":
                case "ExpressionGuid":
                case "Count":
                case "Value":
                case "Revision":
                case "Timestamp":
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
            // A property in a known group counts as loaded only once its whole group has been
            // loaded, so partly filled objects report false for it.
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
            // No fields are copied here, so the copy includes only what the base Clone copies.
            AdviceUserDataDHO cloned = (AdviceUserDataDHO)base.Clone();
            return cloned;
        }
        #endregion
    }
}
