/*
 * Holds one cash receipt as a CheckDHO subclass. It keeps plain fields for deposit, receipt and
 * credit-card data, plus two members built on demand: the credit-card address and the list of
 * receipt detail lines. The constructor tags the inherited journal and ledger keys for cash
 * receipts, and the key is taken from JournalGUID. Every property name declared here maps to load
 * group 0, so IsPropertyLoaded answers from that group's loaded flag and leaves unknown names to
 * the base class. Clone deep-copies the detail list and the address only when they already exist.
 */
using System;

using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	[System.Serializable]
	public class CashReceiptDHO : CheckDHO
	{
		/// <summary>
		/// The nullable dates stay null until assigned, while the strings start empty rather than
		/// null.
		/// </summary>
		private DateTime? m_depositDate = null;
		private string m_depositTicketId = String.Empty;
		private string m_paymentMethod = String.Empty;
		private string m_receiptNum = String.Empty;
		private string m_customerSONo = String.Empty;
		private string m_comment2 = String.Empty;
		private DateTime? m_dateDue = null;
		/// <summary>
		/// Stays null until CashReceiptDetails is first read; HasCashReceiptDetailsBeenLoaded and
		/// Clone test this null to tell whether the list exists.
		/// </summary>
		private EntityDHOList m_cashReceiptDetails;
		private int m_empRecordNumber = 0;
		private string m_creditCardAuthorizationCode = String.Empty;
		private CreditCardAuthStatus m_creditCardAuthorizationStatus = CreditCardAuthStatus.NotRequested;
		private DateTime? m_creditCardDate = null;
		private string m_creditCardMaskedNumber = String.Empty;
		private string m_creditCardNote = String.Empty;
		private Guid m_creditCardStoredAcctRef = Guid.Empty;
		/// <summary>
		/// Null until CreditCardAddress is read or set; Clone copies it only when it is not null.
		/// </summary>
		private NameAndAddressData m_CreditCardAddressData = null;
		private decimal m_creditCardAmountAuth = 0;
		private uint m_CCRelatedTrxReference = 0;
		private string m_CC_VANReference = String.Empty;


		/// <summary>
		/// Creates a new CashReceiptDHO that represents an existing record in the data store (ie: it has a unique identifier keyvalue.
		/// </summary>
		public CashReceiptDHO() : base()
		{
			// Each new instance is tagged as a cash-receipt journal with ledger module 'R' before
			// any caller sets properties.
			JournalKey.Journal = JournalType.CashReceipts;
			JournalEx = JournalExType.CashReceiptEx;
			LedgerKey.Module = 'R';
		}

		public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key 
		{
			// Keyed on JournalGUID, whereas CheckDetailDHO keys on GUID; a new KeyInfo object is
			// built on every read.
			get { return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(JournalGUID); }
		}

		// Check properties

		public DateTime? DepositDate
		{
			get { return m_depositDate; }
			set { m_depositDate = value; }
		}

		public string DepositTicketId
		{
			get { return m_depositTicketId; }
			set { m_depositTicketId = value; }
		}

		public string PaymentMethod
		{
			get { return m_paymentMethod; }
			set { m_paymentMethod = value; }
		} 
		
		public string ReceiptNum
		{
			get { return m_receiptNum; }
			set { m_receiptNum = value; }
		}

		public string CustomerSONo
		{
			get { return m_customerSONo; }
			set { m_customerSONo = value; }
		}

		public string Comment2
		{
			get { return m_comment2; }
			set { m_comment2 = value; }
		}

		public DateTime? DateDue
		{
			get { return m_dateDue; }
			set { m_dateDue = value; }
		}

		public int EmpRecordNumber
		{
			get { return m_empRecordNumber; }
			set { m_empRecordNumber = value; }
		}


		// Credit Card properties.
		// Note that these are the same regardless of whether the Cash Receipt is for a credit card or not.

		public string CreditCardAuthorizationCode
		{
			get { return m_creditCardAuthorizationCode; }
			set { m_creditCardAuthorizationCode = value; }
		}

		public CreditCardAuthStatus CreditCardAuthorizationStatus
		{
			get { return m_creditCardAuthorizationStatus; }
			set { m_creditCardAuthorizationStatus = value; }
		}

		public DateTime? CreditCardDate
		{
			get { return m_creditCardDate; }
			set { m_creditCardDate = value; }
		}

		public string CreditCardMaskedNumber
		{
			get { return m_creditCardMaskedNumber; }
			set { m_creditCardMaskedNumber = value; }
		}

		public string CreditCardNote
		{
			get { return m_creditCardNote; }
			set { m_creditCardNote = value; }
		}

		public Guid CreditCardStoredAcctRef
		{
			get { return m_creditCardStoredAcctRef; }
			set { m_creditCardStoredAcctRef = value; }
		}

		public decimal CreditCardAmountAuthorized
		{
			get { return m_creditCardAmountAuth; }
			set { m_creditCardAmountAuth = value; }
		}

		public uint CCRelatedTrx
		{
			get { return m_CCRelatedTrxReference; }
			set { m_CCRelatedTrxReference = value; }
		}

		public string CC_VANReference
		{
			get { return m_CC_VANReference; }
			set { m_CC_VANReference = value; }
		}

		public NameAndAddressData CreditCardAddress
		{
			get
			{
				// make sure that the address collection is loaded, in case the user tries to access the collection directly
				if (m_CreditCardAddressData == null)
				{
					// An empty address is created on first read, so this getter never returns
					// null, even after null has been assigned through the setter.
					m_CreditCardAddressData = new NameAndAddressData();
				}
				return m_CreditCardAddressData;
			}
			set { m_CreditCardAddressData = value; }
		}

		// Collections

		public bool HasCashReceiptDetailsBeenLoaded
		{
			// True once the list object exists, whether it was created by the getter below or by
			// Clone.
			get { return (m_cashReceiptDetails != null); }
		}

		public EntityDHOList CashReceiptDetails
		{
			get
			{
				if(m_cashReceiptDetails == null)
				{
					// The data source is built around this receipt, and the list is created only
					// once and reused on later reads.
					DataAccess.Collections.CashReceiptDetailDHODataSource dataSource = new DataAccess.Collections.CashReceiptDetailDHODataSource(this);
					m_cashReceiptDetails = new EntityDHOList(dataSource);
				}
			
				return m_cashReceiptDetails;
			}
		}

		/// <summary>
		/// For example, "CCRelatedTrx" returns 0 and "Amount" returns -1. "CashReceiptDetails" is
		/// in group 0 too, so a new property must be added to this switch to be reported through
		/// the group flag.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			//will validate the proprty name and pass back the group #
			switch(propertyName)
			{
				case "DepositDate":
				case "DepositTicketId":
				case "PaymentMethod":
				case "ReceiptNum":
				case "CustomerSONo":
				case "Comment2":
				case "DateDue":
				case "CashReceiptDetails":
				case "EmpRecordNumber":
					//Credit Card properties.
				case "CreditCardAuthorizationCode":
				case "CreditCardAuthorizationStatus":
				case "CreditCardDate":
				case "CreditCardMaskedNumber":
				case "CreditCardNote":
				case "CreditCardStoredAcctRef":
				case "CreditCardAddress":
				case "CreditCardAmountAuthorized":
				case "CCRelatedTrx":
				case "CC_VANReference":
					return 0;
				default:
					return -1;
			}
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			//Return the group is loaded flag.  This allows us to know when to query the database if we don't have the property loaded.
			int groupNumber = GetGroupNumber(propertyName);
			// A negative group means the name is not one of this class's, so the base class
			// decides.
			if(groupNumber >= 0)
			{
				return HasGroupBeenLoaded(groupNumber);
			}
			else
				return base.IsPropertyLoaded (propertyName);
		}

		public override object Clone()
		{
			CashReceiptDHO cloneObj = (CashReceiptDHO)base.Clone ();
			// Members that are still null are left as base.Clone produced them.
			if(m_cashReceiptDetails != null)
			{
				// The copy's list gets a fresh data source built with false as its second
				// argument, then takes the original entries through CopyFrom, so the two receipts
				// do not share one list object.
				DataAccess.Collections.CashReceiptDetailDHODataSource dataSource = new DataAccess.Collections.CashReceiptDetailDHODataSource(this, false);
				cloneObj.m_cashReceiptDetails = new EntityDHOList(dataSource);
				cloneObj.m_cashReceiptDetails.CopyFrom(m_cashReceiptDetails);
			}
			//Credit Card properties.
			if (m_CreditCardAddressData != null)
				cloneObj.m_CreditCardAddressData = (NameAndAddressData)m_CreditCardAddressData.Clone();

			return cloneObj;
		}

	}
}
