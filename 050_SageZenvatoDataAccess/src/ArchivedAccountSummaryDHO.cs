using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// SageCRE generated DHO class for the ArchivedAccountSummary business object.
    /// </summary>
    [Serializable]
    public class ArchivedAccountSummaryDHO : ZenvatoDHO
    {
        #region Constructors

        public ArchivedAccountSummaryDHO()
        {
        }

        #endregion // Constructors

        #region Public properties

        /// <summary>
        /// The key has three parts. One account and period can hold two rows, told apart by
        /// IsBegBal. A new key object is built on every read.
        /// </summary>
        public override KeyInfoBase Key
        {
            get { return new KeyInfo<Guid, int, bool>(AccountGuid, ArchivedPeriod, IsBegBal); }
        }
        		
		//Property for field AccountGuid
		public 
		System.Guid AccountGuid
		{
			get
			{
				return m_accountGuid;
			}
			
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_accountGuid = value;
			} 
		}
		
		//Property for field ArchivedPeriod
		public 
		int ArchivedPeriod
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_archivedPeriod;
			}
			
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_archivedPeriod = value;
			} 
		}
		
		//Property for field IsBegBal
		public 
		bool IsBegBal
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_isBegBal;
			}
			
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_isBegBal = value;
			} 
		}
		
		//Property for field Balance
		public 
		TransactionAmountData Balance
		{
			// Created lazily so the getter never returns null. Assigning null resets the field,
			// and the next read creates a fresh empty amount.
			get
			{
				if (m_balance == null)
				{
					m_balance = new TransactionAmountData();
				}
				return m_balance;
			}
			
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_balance = value;
			} 
		}
		
		//Property for field HasPurgedTrx
		public 
		bool HasPurgedTrx
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_hasPurgedTrx;
			}
			
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_hasPurgedTrx = value;
			} 
		}
		//Property for field PurgedBalance
		public 
		TransactionAmountData PurgedBalance
		{
			// Same lazy creation as Balance, so PurgedBalance is never null when read.
			get
			{
				if (m_purgedBalance == null)
				{
					m_purgedBalance = new TransactionAmountData();
				}
				return m_purgedBalance;
			}
			
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_purgedBalance = value;
			} 
		}
		
        #endregion // Public properties

		#region InternalData

		private System.Guid m_accountGuid;
		private int m_archivedPeriod;
		private bool m_isBegBal;
		private TransactionAmountData m_balance;
		private bool m_hasPurgedTrx;
		private TransactionAmountData m_purgedBalance;

		#region Overrides
			
		/// <summary>
		/// Every property belongs to group 0. An unknown name returns -1, which sends the
		/// loaded-state check to the base class.
		/// </summary>
		public override int GetGroupNumber( string propertyName )
		{
			switch( propertyName )
			{
			case "AccountGuid" :
			case "ArchivedPeriod" :
			case "IsBegBal" :
			case "Balance" :
			case "HasPurgedTrx" :
			case "PurgedBalance" :
				return 0;
			default:
				return -1; 
			}
		}

		// <summary>
		// Indicates whether the given property has been loaded in this instance of the DHO.
		// </summary>
		// <param name="propertyName">The name of the property.</param>
		// <returns>True if the property has been loaded; false otherwise.</returns>
		public override
		bool IsPropertyLoaded(string propertyName)
		{
			// Determine which group this property belongs to
			int groupNumber = GetGroupNumber(propertyName);
			
			// If unknown (overflow) group, call the base class.
			if (groupNumber < 0)
				return base.IsPropertyLoaded(propertyName);
			
			// Otherwise simply defer to the group to tell us if the property
			// has been loaded.
			return HasGroupBeenLoaded(groupNumber);
			
		}

		//<summary>
		// Create a copy of the current DHO
		// </summary>
		// <returns>A copy of the current DHO</returns> 
		public override
		object Clone()
		{
			// The amount objects are copied so that editing a clone does not change the original.
			// A field that is still null stays null, and the clone then creates its own amount on
			// first read.
			ArchivedAccountSummaryDHO clonedDHO = (ArchivedAccountSummaryDHO) base.Clone();
			
			
			if (m_balance != null)
			{
				clonedDHO.m_balance = (TransactionAmountData) m_balance.Clone();
			}
			
			if (m_purgedBalance != null)
			{
				clonedDHO.m_purgedBalance = (TransactionAmountData) m_purgedBalance.Clone();
			}
			
			return clonedDHO;
		}


		#endregion // Overrides
		#endregion // InternalData
    }
}
