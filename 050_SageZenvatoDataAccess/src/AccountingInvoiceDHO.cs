using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Base invoice DHO for original Accounting and MiP based transactions.
	/// </summary>
	[Serializable]
	public abstract class AccountingInvoiceDHO : InvoiceDHO
	{
		private DateTime? m_dateDue;
		
		public AccountingInvoiceDHO()
			: base()
		{}

		public override KeyInfoBase Key
		{
			get { return new KeyInfo<Guid>(JournalGUID); }
		}

		public DateTime? DateDue
		{
			get { return m_dateDue; }
			set { m_dateDue = value; }
		}

		#region implements EntityDHO

		/// <summary>
		/// Gets the group number of a particular field. All fields which are not on the group
		/// should return -1.
		/// </summary>
		/// <param name="propertyName">The name of the property to find, is case sensitive.</param>
		/// <returns>The number of the group the field is a part of.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// DateDue is the only property in group 0; the DLO's group handlers below must keep
			// their group-0 columns and parameters in step with this list.
			if(propertyName == "DateDue")
			{
				return 0;
			}

			return -1;
		}	

		/// <summary>
		/// Determines if a property's value has loaded or not.
		/// </summary>
		/// <param name="propertyName">The name of the property to test, is case sensitive.</param>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			// Properties outside any group of this class fall back to the base class's own
			// loaded-state tracking.
			if(groupNumber >= 0)
				return HasGroupBeenLoaded(groupNumber);
			else
				return base.IsPropertyLoaded(propertyName);
		}

		#endregion

		#region implements ICloneable Members

		/// <summary>
		/// Clone current instance. Useful when caching data in order to avoid changes in cached data.
		/// </summary>	
		public override object Clone()
		{
			// No extra work is needed after the base clone because DateDue is a nullable value
			// type.
			AccountingInvoiceDHO invoice = (AccountingInvoiceDHO)base.Clone();

			return invoice;
		}
		

		#endregion
	}
}
