using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// DHO which represents a DEPOSIT
	/// </summary>
	[Serializable]
	public class DepositDHO : ZenvatoDHO
	{
		private DateTime m_date;
		private string m_ticketId = string.Empty;
		private EntityDHOList m_cashReceipts;

		public DepositDHO() : base()
		{
		}

		#region Implements of EntityDHO

		public override KeyInfoBase Key
		{
			// Deposits are identified by ticket ID rather than by a GUID, so two deposits with the
			// same ticket ID share a key.
			get { return new KeyInfo<string>(TicketId); }
		}

		#endregion

		public DateTime Date
		{
			get { return m_date; }
			set { m_date = value; }
		}

		public string TicketId
		{
			get { return m_ticketId; }
			set { m_ticketId = value; }
		}

		/// <summary>
		/// Used to determine if the lazy loaded cash receipts have been loaded or not.
		/// </summary>
		public bool HasCashReceiptsBeenLoaded
		{
			// Reading CashReceipts creates the list, so after that first access this always
			// returns true even if no receipts were fetched.
			get { return m_cashReceipts != null; }
		}

		public EntityDHOList CashReceipts
		{
			get 
			{ 
				if(m_cashReceipts == null)
				{
					// The list is created on first access with a data source so receipts can be
					// loaded lazily.
					m_cashReceipts = new EntityDHOList(new CashReceiptDHODataSource());
				}
				return m_cashReceipts; 
			}
		}

		#region implements ICloneable Members

		/// <summary>
		/// Clone current instance. Useful when caching data in order to avoid changes in cached data.
		/// </summary>	
		public override Object Clone()
		{
			DepositDHO clone = (DepositDHO)base.Clone();

			// If cash receipts have been loaded we make a copy of them
			if(m_cashReceipts != null)
			{
				// The clone's list is given a data source built with false, so copying into it
				// does not share the original list or its loading behavior.
				CashReceiptDHODataSource ds = new CashReceiptDHODataSource(false);
				clone.m_cashReceipts = new EntityDHOList(ds);
				clone.m_cashReceipts.CopyFrom(m_cashReceipts);
			}

			return clone;	
		}
	
		#endregion
	}
}
