using System;
using System.ComponentModel;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
    #region SystemPreferenceDHO
    /// <summary>
    /// Data handling object for SystemPreferenceDLO
    /// </summary>
    [Serializable()]
    public class SystemPreferenceDHO : ZenvatoDHO
    {
        #region Construct


        public SystemPreferenceDHO() :
            base()
        {}

        #endregion /Construct

        #region properties

        /// <summary>
        /// Primary key for the instance.
        /// </summary>
        /// <returns>The requested information.</returns>
        public override KeyInfoBase Key
        {
            get
            {
                // The key is built from Name on every read, so renaming a preference changes its
                // identity.
                return new KeyInfo<String>(this.Name);
            }
        }

        /// <value>Field length: [100]</value>
        public String Name
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_name;
            }

	        [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_name = value;
            }
        }
        /// <summary>
        /// Starts as an empty string instead of null, so Key never wraps a null name on a new
        /// instance.
        /// </summary>
        private String m_name = String.Empty;

        /// <value>Field length: [4,22]</value>
        public Int32 Category
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_category;
            }

	        [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_category = value;
            }
        }
        private Int32 m_category = default(Int32);

        /// <value>Field length: [4,22]</value>
        public Int32 Number
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_number;
            }

	        [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_number = value;
            }
        }
        private Int32 m_number = default(Int32);

        /// <value>Field length: [8,23]</value>
        public Nullable<DateTime> DateTime
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_dateTime;
            }

	        [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_dateTime = value;
            }
        }
        /// <summary>
        /// Nullable because a preference may have no date value.
        /// </summary>
        private Nullable<DateTime> m_dateTime = default(Nullable<DateTime>);

        /// <value>Field length: [0,22]</value>
        public String Text
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_text;
            }

	        [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_text = value;
            }
        }
        private String m_text = String.Empty;

        #endregion /properties

        /// <summary>
        /// Return the group number of the specified property.
        /// </summary>
        /// <param name="propertyName">Property to get group number for.</param>
        /// <returns>If -1 then it is not a valid property for this query.</returns>
        public override int GetGroupNumber(String propertyName)
        {
            // All five fields load together as group 0. Any other name returns -1, and
            // IsPropertyLoaded then defers to the base class for it.
            if (
                propertyName == "Name" ||
                propertyName == "Category" ||
                propertyName == "Number" ||
                propertyName == "DateTime" ||
                propertyName == "Text"
                )
            {
                return(0);
            } //if
            return(-1);
        } //GetGroupNumber

        /// <summary>
        /// Determine a value whether or not a given property has been loaded.
        /// </summary>
        /// <exception cref="System.ArgumentException">If the given name is not a valid property.</exception>
        /// <param name="propertyName">The property name to check.</param>
        /// <returns>true if the property has been loaded.</returns>
        public override bool IsPropertyLoaded(String propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                // A property counts as loaded once its whole group has been loaded.
                return (HasGroupBeenLoaded(groupNumber));
            }
            return(base.IsPropertyLoaded(propertyName));
        }

        public override object Clone()
        {
            // Adds nothing beyond the base copy except a typed return. All fields are copied
            // however the base clone copies them.
            SystemPreferenceDHO dho = (SystemPreferenceDHO)base.Clone();
            return(dho);
        }
    } // class SystemPreferenceDHO
    #endregion
}
