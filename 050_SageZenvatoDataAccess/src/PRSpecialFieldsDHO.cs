using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// DHO class for PRSpecialFields
    /// </summary>
    [Serializable()]
    public class PRSpecialFieldsDHO : ZenvatoDHO
    {
        // Private declarations
        private int m_recordNumber = 0;
        private int m_prSpecialFieldNum = 0;
        private int m_allowances = 0;
        private decimal m_addlWithholding = 0;
        private Guid m_employeeGUID = Guid.Empty;
        private int m_lastUpdateCounter = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public PRSpecialFieldsDHO()
        {
        }

        /// <summary>
        /// Return the key
        /// </summary>
        public override KeyInfoBase Key
        {
            // The key is built from RecordNumber each time it is read, so it tracks later changes
            // to that property; before a record number is assigned it is 0.
            get
            {
                // Return the appropriate primary key

                return new KeyInfo<Int32>(RecordNumber);
            }
        }

		/// <summary>
		/// gets or sets the RecordNumber.
		/// </summary>
		public System.Int32 RecordNumber
		{
    		[DebuggerStepThrough]
    		get { return m_recordNumber; }
			[DebuggerStepThrough]
			set { m_recordNumber = value; }
		}

		/// <summary>
		/// gets or sets the PRSpecialFieldNum.
		/// </summary>
		public System.Int32 PRSpecialFieldNum
		{
    		[DebuggerStepThrough]
    		get { return m_prSpecialFieldNum; }
			[DebuggerStepThrough]
			set { m_prSpecialFieldNum = value; }
		}

		/// <summary>
		/// gets or sets the Allowances.
		/// </summary>
		public System.Int32 Allowances
		{
    		[DebuggerStepThrough]
    		get { return m_allowances; }
			[DebuggerStepThrough]
			set { m_allowances = value; }
		}

		/// <summary>
		/// gets or sets the AddlWithholding.
		/// </summary>
		public System.Decimal AddlWithholding
		{
    		[DebuggerStepThrough]
    		get { return m_addlWithholding; }
			[DebuggerStepThrough]
			set { m_addlWithholding = value; }
		}

		/// <summary>
		/// gets or sets the EmployeeGUID.
		/// </summary>
		public System.Guid EmployeeGUID
		{
    		[DebuggerStepThrough]
    		get { return m_employeeGUID; }
			[DebuggerStepThrough]
			set { m_employeeGUID = value; }
		}

		/// <summary>
		/// gets or sets the LastUpdateCounter.
		/// </summary>
		public System.Int32 LastUpdateCounter
		{
    		[DebuggerStepThrough]
    		get { return m_lastUpdateCounter; }
			[DebuggerStepThrough]
			set { m_lastUpdateCounter = value; }
		}

        /// <summary>
        /// Determines which group to load for a particular property
        /// </summary>
        /// <param name="propertyName">The property to check.</param>
        /// <returns>The group that should be loaded for the specified property.</returns>
        public override int GetGroupNumber(string propertyName)
        {	
            // Every property lives in group 0, so loading that group loads all of them.
            switch(propertyName)
            {
                case "RecordNumber":
                case "PRSpecialFieldNum":
                case "Allowances":
                case "AddlWithholding":
                case "EmployeeGUID":
                case "LastUpdateCounter":
                    return 0;
            }

            // -1 marks a name this class does not know, which IsPropertyLoaded passes on to the
            // base class.
            return -1;
        }

        /// <summary>
        /// Returns true if the specified property has been loaded.
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>True if the property has been.</returns>
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            // Known properties are loaded exactly when their group is loaded; unknown names are
            // decided by the base class.
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }

            return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// Clone this object
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
    	{
        	// The clone comes entirely from the base class; this class adds no copying of its own
        	// fields here.
        	PRSpecialFieldsDHO cloneDHO = (PRSpecialFieldsDHO)base.Clone();
        	return cloneDHO;
		}

    }
}
