using System ;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.DataAccess ;
using Sage.DALRONO.RALNONO.Framework.DataTypes ;
using Sage.Zenvato.DataTypes ;
using Sage.Zenvato.DataTypes.PropertyEnums ;


namespace Sage.Zenvato.DataAccess
{
	[Serializable()]
	public class ArchivedBudgetSummaryDHO : ZenvatoDHO
	{
		#region Private Fields
		private Guid m_budgetGuid ;
		private Guid m_accountGuid ;
		private int m_archivedPeriod ;
		private Currency m_amount ;
		#endregion

		#region Constructors
		public ArchivedBudgetSummaryDHO() : base()
		{
		}
		#endregion

		#region Public Methods

		#region Key

		/// <summary>
		/// Gets the Key Info for this object. Derived classes of EntityDHO should implement this method.
		/// </summary>
		/// <returns>Current instance of the key.</returns>
		public override KeyInfoBase Key
		{
			get
			{
				return new KeyInfo<Guid, Guid, int>(BudgetGuid,AccountGuid,ArchivedPeriod);
			}
		}
		#endregion 

		#region Public Properties

		#region Properties from Table[ArchivedBudgetSumm]

		#region Budget Guid
		public Guid BudgetGuid
		{
			get
			{
				return m_budgetGuid ;
			}
			[DebuggerStepThrough()]
			set { m_budgetGuid = value ; }
		}
		#endregion 

		#region Account Guid
		public Guid AccountGuid
		{
			get
			{
				return m_accountGuid ;
			}
			[DebuggerStepThrough()]
			set { m_accountGuid = value ; }
		}
		#endregion 

		#region Archived Period
		public int ArchivedPeriod
		{
			[DebuggerStepThrough()]
			get
			{
				return m_archivedPeriod ;
			}
			[DebuggerStepThrough()]
			set
			{
				m_archivedPeriod = value ;
			}
		}
		#endregion

		#region Amount
		public Currency Amount
		{
			[DebuggerStepThrough()]
			get
			{
				return m_amount ;
			}
			[DebuggerStepThrough()]
			set
			{
				m_amount = value ;
			}
		}
		#endregion

		#endregion

		#endregion

		#endregion

		#region Public Methods

		#region GetGroupNumber
		/// <summary>
		/// Gets the group that the property name is associated with.
		/// </summary>
		/// <param name="propertyName">Property Name</param>
		/// <returns>Group Number.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// All four properties belong to group 0. Any other name returns -1, which
			// IsPropertyLoaded passes on to the base check.
			if (propertyName == "BudgetGuid" || 
				propertyName == "AccountGuid" || 
				propertyName == "ArchivedPeriod" || 
				propertyName == "Amount") 
				return 0;

			return -1 ;
		}
		#endregion

		#region IsPropertyLoaded
		/// <summary>
		/// Determines if the property in the current instance of the DataHandlingObject is loaded.
		/// This differs from the Exists property because this method attempts to determine if the property
		/// is loaded by looking up its associated group and determining if it was loaded.  If a 
		/// property is in one or more groups, this method will only return false if all of the 
		/// groups the property participates in are unloaded.
		/// </summary>
		/// <param name="propertyName">Property Name</param>
		/// <returns>true or false indicating the if the property or group the property participates in is loaded</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName) ;
			if (groupNumber >= 0) 
				return base.HasGroupBeenLoaded(groupNumber);
						
			return base.IsPropertyLoaded(propertyName);

		}
		#endregion

		#region Clone
		/// <summary>
		/// Clone this current instance 
		/// </summary>
		/// <returns>A new DHO instance with matching values.</returns>
		public override object Clone()
		{
			// Field copying is left entirely to the base Clone. No members are copied or reset
			// here.
			ArchivedBudgetSummaryDHO cloned = (ArchivedBudgetSummaryDHO)base.Clone ();
			return cloned ;
		}
		#endregion

		#endregion
	}
}
