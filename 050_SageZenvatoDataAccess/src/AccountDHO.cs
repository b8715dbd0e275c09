using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Delay Load Object (DHO) for the Account Tree Object
	/// </summary>
	[Serializable()]
	public class AccountDHO : MaintenanceDHO
	{
		// identity information
		private string m_description = string.Empty;
		private ushort m_gl1099Index = 0;
		private int m_glAccountNumber = 0;
		private Guid m_Guid = Guid.Empty;
		private string m_id = string.Empty;
		private bool m_isInactive = false;
		private string m_lastDepositTicket = string.Empty;
		private string m_nextCheckNumber = string.Empty;
		private string m_nextEmailReceipt = string.Empty;
		private string m_receiptNumber = string.Empty;
		private string m_taxCode = string.Empty;
		private AccountType m_type;

		private bool[]					m_hasPurgedTrx = null;
		private TransactionAmountData[] m_balances = null;
		private TransactionAmountData[] m_purgedBalances = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public AccountDHO() : base()
		{
			// do nothing
			return;
		}
		/// <summary>
		/// The key is built from Guid, so reading Key on a new record creates and keeps a new Guid.
		/// </summary>
		public override KeyInfoBase Key
		{
			get { return new KeyInfo<Guid>(Guid); }
		}
		/// <summary>
		/// Group 0 holds the identity fields, group 1 holds Balances and group 2 holds the purge
		/// data, matching GetGroupNumber.
		/// </summary>
		public override int NumberOfGroups
		{
			get { return 3; }
		}
		/// <summary>
		/// Description of the Account
		/// </summary>
		public string Description
		{
			get { return this.m_description; }
			set { this.m_description = value; }
		}
		/// <summary>
		/// General Ledger 1099 Index number associated with this account
		/// </summary>
		public ushort GL1099Index
		{
			get { return this.m_gl1099Index; }
			set { this.m_gl1099Index = value; }
		}
		/// <summary>
		/// General Ledger account number associated with this account
		/// </summary>
		public int GLAccountNumber
		{
			get { return this.m_glAccountNumber; }
			set { this.m_glAccountNumber = value; }
		}
		public override Guid Guid
		{
			// An empty Guid is replaced on first read, so this getter never returns Guid.Empty and
			// reading it changes the record.
			get
			{
				if (m_Guid == Guid.Empty)
				{
					m_Guid = Guid.NewGuid();
				}

				return m_Guid;
			}
			set { m_Guid = value; }
		}
		public override string ID
		{
			get { return this.m_id; }
			set { this.m_id = value; }
		}
		/// <summary>
		/// Flag indicating whether the Account is active or inactive
		/// </summary>
		public bool IsInactive
		{
			get { return this.m_isInactive; }
			set { this.m_isInactive = value; }
		}
		/// <summary>
		/// Ticket number of the last deposit
		/// </summary>
		public string LastDepositTicket
		{
			get { return this.m_lastDepositTicket; }
			set { this.m_lastDepositTicket = value; }
		}
		/// <summary>
		/// Next check number to use
		/// </summary>
		public string NextCheckNumber
		{
			get { return this.m_nextCheckNumber; }
			set { this.m_nextCheckNumber = value; }
		}
		/// <summary>
		/// Next receipt number sent in email
		/// </summary>
		public string NextEmailReceipt
		{
			get { return this.m_nextEmailReceipt; }
			set { this.m_nextEmailReceipt = value; }
		}
		/// <summary>
		/// Receipt number to use for the next deposit transaction
		/// </summary>
		public string ReceiptNumber
		{
			get { return this.m_receiptNumber; }
			set { this.m_receiptNumber = value; }
		}
		/// <summary>
		/// Sales Tax Code for the Account
		/// </summary>
		public string TaxCode
		{
			get { return this.m_taxCode; }
			set { this.m_taxCode = value; }
		}
		/// <summary>
		/// Account Type
		/// </summary>
		public AccountType Type
		{
			get { return this.m_type; }
			set { this.m_type = value; }
		}
		/// <summary>
		/// These Booleans indicate whether there are purged transactions
		/// before in the current fiscal year
		/// </summary>
		public bool[] HasPurgedTrx
		{
			// Created on demand with 15 entries, the same size as PurgedBalances, so each flag can
			// pair with the purged balance at the same index.
			get
			{
				if (m_hasPurgedTrx == null)
				{
					this.m_hasPurgedTrx = new bool[15];
				}

				return this.m_hasPurgedTrx;
			}
			set { this.m_hasPurgedTrx = value; }
		}
		/// <summary>
		/// Account balances
		/// </summary>
		public TransactionAmountData[] Balances
		{
			// Created on demand with 42 filled-in entries, so callers can index into it without
			// checking for null.
			get
			{
				if (this.m_balances == null)
				{
					this.m_balances = new TransactionAmountData[42];
					for (int i = 0; i < m_balances.Length; i++)
						m_balances[i] = new TransactionAmountData();
				}

				return this.m_balances;
			}
			// A value assigned here is stored as given; its length and any null entries are not
			// checked.
			set { this.m_balances = value; }
		}
		/// <summary>
		/// Purged account balances
		/// </summary>
		public TransactionAmountData[] PurgedBalances
		{
			get
			{
				if (this.m_purgedBalances == null)
				{
					this.m_purgedBalances = new TransactionAmountData[15];
					for (int i = 0; i < m_purgedBalances.Length; i++)
						this.m_purgedBalances[i] = new TransactionAmountData();
				}

				return this.m_purgedBalances;
			}
			set { this.m_purgedBalances = value; }
		}
		/// <seealso cref="SBD.ACS.Framework.DataAccess.DHOBase.IsPropertyLoaded" />
		public override int GetGroupNumber(string propertyName)
		{
			// Property names are matched exactly and case-sensitively, so renaming a property
			// without changing its string here sends it to the base class.
			switch (propertyName)
			{
				case "Description":
				case "GL1099Index":
				case "GLAccountNumber":
				case "Guid":
				case "ID":
				case "IsInactive":
				case "LastDepositTicket":
				case "NextCheckNumber":
				case "NextEmailReceipt":
				case "ReceiptNumber":
				// Revision is grouped with the identity fields even though this class does not
				// declare it.
				case "Revision":
				case "TaxCode":
				case "Type":
					{
						return 0;
					}
				case "Balances":
					{
						return 1;
					}
				case "HasPurgedTrx":
				case "PurgedBalances":
					{
						return 2;
					}
			}
			// -1 means the property is not grouped here, and IsPropertyLoaded then hands it to the
			// base class.
			return -1;
		}
		/// <summary>
		/// Checks to see if the Property's data has been loaded
		/// </summary>
		/// <param name="propertyName">name of property</param>
		/// <returns>TRUE, if loaded; FALSE otherwise</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNum = GetGroupNumber(propertyName);
			if (groupNum >= 0)
			{
				return this.HasGroupBeenLoaded(groupNum);
			}
			return base.IsPropertyLoaded(propertyName);
		}
		/// <summary>
		/// Initializes the Data Access Layer to delay load the group number specified
		/// </summary>
		/// <seealso cref="SBD.ACS.Framework.DataAccess.DAOBase.DelayLoad" />
		public override void InitializeDelayLoadGroup(int groupNumber)
		{
			// Group 0 has no case here, so asking to delay-load it throws, as does any number
			// other than 1 or 2.
			switch (groupNumber)
			{
				case 1:
					{
						// Existing arrays are kept, so running this again does not discard data
						// that is already loaded.
						if (this.m_balances == null)
						{
							this.m_balances = new TransactionAmountData[42];
							for (int i = 0; i < m_balances.Length; i++)
								m_balances[i] = new TransactionAmountData();
						}

						break;
					}
				case 2:
					{
						if (this.m_hasPurgedTrx == null)
						{
							this.m_hasPurgedTrx = new bool[15];
						}
						if (this.m_purgedBalances == null)
						{
							this.m_purgedBalances = new TransactionAmountData[15];
							for (int i = 0; i < m_purgedBalances.Length; i++)
								this.m_purgedBalances[i] = new TransactionAmountData();
						}
						break;
					}
				default:
					{
						throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
					}
			}
			// The base call runs only after the arrays exist; the default case throws before
			// reaching it.
			base.InitializeDelayLoadGroup(groupNumber);
		}
		/// <summary>
		/// Create a cloned version of one instance to another instance
		/// </summary>
		/// <returns>DHO cloned as an object</returns>
		public override object Clone()
		{
			// The base clone is expected to copy the fields, and the arrays are copied afterward
			// so the copy and the original do not share balance objects.
			AccountDHO project = (AccountDHO)base.Clone();
			if (this.m_balances != null)
			{
				project.m_balances = Helpers.DeepCopyArrayUsingClone<TransactionAmountData>(this.m_balances);
			}
			if (this.m_hasPurgedTrx != null)
			{
				// A bool array holds value types, so Array.Clone copies it fully.
				project.m_hasPurgedTrx = (bool[])this.m_hasPurgedTrx.Clone();
			}
			if (this.m_purgedBalances != null)
			{
				project.m_purgedBalances = Helpers.DeepCopyArrayUsingClone<TransactionAmountData>(this.m_purgedBalances);
			}
			return project;
		}
	}
}
