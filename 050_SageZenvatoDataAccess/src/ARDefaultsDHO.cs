/*
 * Holds one record of default settings as a serializable data object keyed by a Guid, with plain
 * get/set properties over private fields. The array and object properties start as null and, on
 * their first read, fill themselves with fixed-size default contents, so a fresh instance never
 * hands out a null from those getters. GetGroupNumber puts every listed property name in group 0,
 * and IsPropertyLoaded uses that to ask the base class whether group 0 has been loaded. Clone
 * takes the base copy and then gives it its own copies of every reference-type field that is
 * already set.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// The attribute makes the runtime serialize every field, so lazily built arrays are written
	/// out only once a getter has created them; untouched ones stay null.
	/// </summary>
	[Serializable()]
	public class ARDefaultsDHO : ZenvatoDHO
	{
		/// <summary>
		/// Builds a new KeyInfo on each read from the Guid property rather than the field, so
		/// reading Key on a new instance also assigns its Guid.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				return new KeyInfo<Guid>(this.Guid);
			}
		}

		/// <summary>
		/// Does nothing; defaults come from the field initializers and from the lazy getters below.
		/// </summary>
		public ARDefaultsDHO() {}

		private ushort m_accountingModule;
		private bool m_ageByDueDate;
		/// <summary>
		/// Null until AgeDefinitions is first read or assigned.
		/// </summary>
		private AgeDefinitionData[] m_ageDefinitions = null;
		private int m_arAcctRecNum;
		private int m_cashAcntRecNum;
		private CustomerCreditStatus m_creditStatus;
		private CustomFieldData[] m_customFields = null;
		private int m_defaultSalesAccount;
		private int m_depositDateOptions;
		private int m_discAcntRecNum;

		private ushort[] m_dunnAgeBracket;
		private string[] m_dunnForBracket;
		private decimal m_FinanceChargeBalance1;

		private ushort m_FinanceChargeDaysOverdue;
		private decimal m_FinanceChargeRate1;
		private decimal m_FinanceChargeRate2;
		private int m_FinanceChargeRevenueAcntNumber;
		private bool m_FinanceChargesOnFinanceCharges;
		/// <summary>
		/// The string.Empty initializers only cover a new instance; the setters store whatever they
		/// are given, null included.
		/// </summary>
		private string m_FinanceChargeWarningMessage = string.Empty;
		private string m_finChargeMessage = string.Empty;
		private string m_FinChrgShowAs = string.Empty;
		/// <summary>
		/// Guid.Empty marks "no identity yet"; the Guid getter replaces it on first read.
		/// </summary>
		private Guid m_Guid = System.Guid.Empty;
		private int m_lastAccountUsed;
		private decimal m_MinimumFinanceCharge;    
		private string m_nextInvoice = string.Empty;
		private string[] m_paymentMethods = null;
		private bool m_PrintFinanceChargeWarningMessage;
		private char m_printStmntZero;
		private bool m_prtCompName;
		private string m_recentMethod = string.Empty;      
		private SalesTypeDetailData[] m_salesType = null;
		private ushort m_stmntAge;
		private bool m_stmntForAnyAct;
		private decimal m_stmntMin;        
		private char m_stmntMinus;
		private bool m_stmntOld;
		private bool m_stmntPlus;
		private int m_taxAcntRecNum;
		private string m_creditStatusMsg = string.Empty;
		private string m_nextCCM = string.Empty;
		private string m_nextQuote = string.Empty;
		private string m_nextProposal = string.Empty;
		private string m_nextSO = string.Empty;
		private string m_nextEmailCCM = string.Empty;
		private string m_nextEmailInvoice = string.Empty;
		private string m_nextEmailQuote = string.Empty;
		private PaymentTermsData m_terms;
		private string m_defTaxCode = string.Empty;
		private MerchantInfoData m_merchantInfo;
		private int m_defPrtStatementType;

		public ushort AccountingModule
		{
			get
			{
				return m_accountingModule;
			}
			set
			{
				m_accountingModule = value;
			}
		}

		public bool AgeByDueDate
		{
			get
			{
				return m_ageByDueDate;
			}
			set
			{
				m_ageByDueDate = value;
			}
		}
		public AgeDefinitionData[] AgeDefinitions
		{
			get
			{
				// On first read builds four new elements. If the setter later stores null, the
				// next read builds a fresh set of four and drops the old values. A non-null array
				// of any length is returned as stored.
				if (m_ageDefinitions == null)
				{
					m_ageDefinitions = new AgeDefinitionData[4];
					for (int i = 0; i < 4; i++)
					{
						m_ageDefinitions[i] = new AgeDefinitionData();
					}
				}

				return m_ageDefinitions;
			}
			set
			{
				m_ageDefinitions = value;
			}
		}
		public int ARAcctRecNum
		{
			get
			{
				return m_arAcctRecNum;
			}
			set
			{
				m_arAcctRecNum = value;
			}
		}
		public int CashAcntRecNum
		{
			get
			{
				return m_cashAcntRecNum;
			}
			set
			{
				m_cashAcntRecNum = value;
			}
		}
		public CustomerCreditStatus CreditStatus
		{
			get
			{
				return m_creditStatus;
			}
			set
			{
				m_creditStatus = value;
			}
		}
		public CustomFieldData[] CustomFields
		{
			get
			{
				if (m_customFields == null)
				{
					// Five default CustomFieldData entries are made the first time the field is
					// found null.
					m_customFields = new CustomFieldData[5];
					for (int i = 0; i < 5; i++)
					{
						m_customFields[i] = new CustomFieldData();
					}
				}

				return m_customFields;
			}
			set
			{
				m_customFields = value;
			}
		}
		public int DefaultSalesAccount
		{
			get
			{
				return m_defaultSalesAccount;
			}
			set
			{
				m_defaultSalesAccount = value;
			}
		}
		public int DepositDateOptions
		{
			get
			{
				return m_depositDateOptions;
			}
			set
			{
				m_depositDateOptions = value;
			}
		}
		public int DiscAcntRecNum
		{
			get
			{
				return m_discAcntRecNum;
			}
			set
			{
				m_discAcntRecNum = value;
			}
		}
		public ushort[] DunnAgeBracket
		{
			get
			{
				// The four ushort entries start at 0, the type's default, so no fill loop is
				// needed.
				if (m_dunnAgeBracket == null)
				{
					m_dunnAgeBracket = new ushort[4];
				}
				return m_dunnAgeBracket;
			}
			set
			{
				m_dunnAgeBracket = value;
			}
		}
		public string[] DunnForBracket
		{
			get
			{

				if (m_dunnForBracket == null)
				{
					// Each of the four entries is set to string.Empty, so callers can read any
					// slot without a null check.
					m_dunnForBracket = new string[4];
			
					for (Int32 i = 0; i < 4; i++)
					{
						m_dunnForBracket[i] = string.Empty;
					}
				}
		
				return m_dunnForBracket;
		
			}
			set
			{
				m_dunnForBracket = value;
			}
		}
		public decimal FinanceChargeBalance1
		{
			get
			{
				return m_FinanceChargeBalance1;
			}
			set
			{
				m_FinanceChargeBalance1 = value;
			}
		}
		public ushort FinanceChargeDaysOverdue
		{
			get
			{
				return m_FinanceChargeDaysOverdue;
			}
			set
			{
				m_FinanceChargeDaysOverdue = value;
			}
		}
		public decimal FinanceChargeRate1
		{
			get
			{
				return m_FinanceChargeRate1;
			}
			set
			{
				m_FinanceChargeRate1 = value;
			}
		}
		public decimal FinanceChargeRate2
		{
			get
			{
				return m_FinanceChargeRate2;
			}
			set
			{
				m_FinanceChargeRate2 = value;
			}
		}
		public int FinanceChargeRevenueAcntNumber
		{
			get
			{
				return m_FinanceChargeRevenueAcntNumber;
			}
			set
			{
				m_FinanceChargeRevenueAcntNumber = value;
			}
		}
		public bool FinanceChargesOnFinanceCharges
		{
			get
			{
				return m_FinanceChargesOnFinanceCharges;
			}
			set
			{
				m_FinanceChargesOnFinanceCharges = value;
			}
		}
		public string FinanceChargeWarningMessage
		{
			get
			{
				return m_FinanceChargeWarningMessage;
			}
			set
			{
				m_FinanceChargeWarningMessage = value;
			}
		}
		public string FinChargeMessage
		{
			get
			{
				return m_finChargeMessage;
			}
			set
			{
				m_finChargeMessage = value;
			}
		}
		public string FinChrgShowAs
		{
			get
			{
				return m_FinChrgShowAs;
			}
			set
			{
				m_FinChrgShowAs = value;
			}
		}
		public Guid Guid
		{
			get
			{
				// An empty Guid, whether left from construction or stored through the setter, is
				// swapped for a new random Guid here. Reading Guid therefore never returns
				// Guid.Empty, and the first read changes the object's state.
				if(m_Guid == Guid.Empty)
				{
					m_Guid = System.Guid.NewGuid();
				}
				return m_Guid;
			}
			set
			{
				this.m_Guid = value;
			}
		}
		public int LastAccountUsed
		{
			get
			{
				return m_lastAccountUsed;
			}
			set
			{
				m_lastAccountUsed = value;
			}
		}

		public decimal MinimumFinanceCharge
		{
			get
			{
				return m_MinimumFinanceCharge;
			}
			set
			{
				m_MinimumFinanceCharge = value;
			}
		}

		public string NextInvoice
		{
			get
			{
				return m_nextInvoice;
			}
			set
			{
				m_nextInvoice = value;
			}
		}

		public string[] PaymentMethods
		{
			get
			{
				if (m_paymentMethods == null)
				{
					// Ten slots, each set to string.Empty on first read, the same way as
					// DunnForBracket.
					m_paymentMethods = new string[10];
			
					for (Int32 i = 0; i < 10; i++)
					{
						m_paymentMethods[i] = string.Empty;
					}
				}
				return m_paymentMethods;
			}
			set
			{
				m_paymentMethods = value;
			}
		}

		public bool PrintFinanceChargeWarningMessage
		{
			get
			{
				return m_PrintFinanceChargeWarningMessage;
			}
			set
			{
				m_PrintFinanceChargeWarningMessage = value;
			}
		}

		public char PrintStmntZero
		{
			get
			{
				return m_printStmntZero;
			}
			set
			{
				m_printStmntZero = value;
			}
		}

		public bool PrtCompName
		{
			get
			{
				return m_prtCompName;
			}
			set
			{
				m_prtCompName = value;
			}
		}

		public string RecentMethod
		{
			get
			{
				return m_recentMethod;
			}
			set
			{
				m_recentMethod = value;
			}
		}        

		public SalesTypeDetailData[] SalesType
		{
			get
			{
				if (m_salesType == null)
				{
					// Twenty-seven default SalesTypeDetailData entries are created together the
					// first time the field is null.
					m_salesType = new SalesTypeDetailData[27];
					for (int i = 0; i < 27; i++)
					{
						m_salesType[i] = new SalesTypeDetailData();
					}
				}
				return m_salesType;
			}
			set
			{
				m_salesType = value;
			}
		}

		public ushort StmntAge
		{
			get
			{
				return m_stmntAge;
			}
			set
			{
				m_stmntAge = value;
			}
		}

		public bool StmntForAnyAct
		{
			get
			{
				return m_stmntForAnyAct;
			}
			set
			{
				m_stmntForAnyAct = value;
			}
		}

		public decimal StmntMin
		{
			get
			{
				return m_stmntMin;
			}
			set
			{
				m_stmntMin = value;
			}
		}      

		public char StmntMinus
		{
			get
			{
				return m_stmntMinus;
			}
			set
			{
				m_stmntMinus = value;
			}
		}

		public bool StmntOld
		{
			get
			{
				return m_stmntOld;
			}
			set
			{
				m_stmntOld = value;
			}
		}

		public bool StmntPlus
		{
			get
			{
				return m_stmntPlus;
			}
			set
			{
				m_stmntPlus = value;
			}
		}

		public int TaxAcntRecNum
		{
			get
			{
				return m_taxAcntRecNum;
			}
			set
			{
				m_taxAcntRecNum = value;
			}
		}

		public string CreditStatusMsg
		{
			get
			{
				return this.m_creditStatusMsg;
			}
			set 
			{
				this.m_creditStatusMsg = value;
			}
		}

		public string NextCCM
		{
			get
			{
				return this.m_nextCCM;
			}
			set
			{
				this.m_nextCCM = value;
			}
		}

		public string NextQuote
		{
			get
			{
				return this.m_nextQuote;
			}
			set
			{
				this.m_nextQuote = value;
			}
		}

		public string NextProposal
		{
			get
			{
				return this.m_nextProposal;
			}
			set
			{
				this.m_nextProposal = value;
			}
		}

		public string NextSO
		{
			get
			{
				return this.m_nextSO;
			}
			set
			{
				this.m_nextSO = value;
			}
		}

		public string NextEmailCCM
		{
			get
			{
				return this.m_nextEmailCCM;
			}
			set
			{
				this.m_nextEmailCCM = value;
			}
		}

		public string NextEmailInvoice
		{
			get
			{
				return this.m_nextEmailInvoice;
			}
			set
			{
				this.m_nextEmailInvoice = value;
			}
		}

		public string NextEmailQuote
		{
			get
			{
				return this.m_nextEmailQuote;
			}
			set
			{
				this.m_nextEmailQuote = value;
			}
		}

		public PaymentTermsData Terms
		{
			get
			{
				// A single default PaymentTermsData is created on first read. Later reads return
				// that same instance, so changes made through it stay on this object.
				if (m_terms == null)
				{
					m_terms = new PaymentTermsData();
				}
				return m_terms;
			}
			set
			{
				m_terms = value;
			}
		}

		public string DefTaxCode
		{
			get
			{
				return this.m_defTaxCode;
			}
			set
			{
				this.m_defTaxCode = value;
			}
		}

		public MerchantInfoData MerchantInfo
		{
			get
			{
				// Built the same way as Terms: one shared default instance, created the first time
				// the field is null.
				if (this.m_merchantInfo == null)
				{
					this.m_merchantInfo = new MerchantInfoData();
				}
				return this.m_merchantInfo;
			}
			set
			{
				this.m_merchantInfo = value;
			}
		}

		public int DefPrtStatementType
		{
			get
			{
				return m_defPrtStatementType;
			}
			set
			{
				m_defPrtStatementType = value;
			}
		}

		public override  int GetGroupNumber(string propertyName)
		{
			// A C# string switch compares case-sensitively and exactly. For example, "Terms"
			// returns 0, while "terms" or any unlisted name falls through to -1. "Revision" is
			// listed here although no property of that name is declared in this class.
			switch (propertyName)
			{
				case "DefPrtStatementType" :
				case "AccountingModule" :
				case "AgeByDueDate" :
				case "AgeDefinitions" :
				case "ARAcctRecNum" :
				case "CashAcntRecNum" :
				case "CreditStatus" :
				case "CustomFields" :
				case "DefaultSalesAccount" :
				case "DepositDateOptions" :
				case "DiscAcntRecNum" :
				case "DunnAgeBracket" :
				case "DunnForBracket" :
				case "FinanceChargeBalance1" :
				case "FinanceChargeDaysOverdue" :
				case "FinanceChargeRate1" :
				case "FinanceChargeRate2" :
				case "FinanceChargeRevenueAcntNumber" :
				case "FinanceChargesOnFinanceCharges" :
				case "FinanceChargeWarningMessage" :
				case "FinChargeMessage" :
				case "FinChrgShowAs" :
				case "Guid" :
				case "LastAccountUsed" :
				case "MinimumFinanceCharge" :
				case "NextInvoice" :
				case "PaymentMethods" :
				case "PrintFinanceChargeWarningMessage" :
				case "PrintStmntZero" :
				case "PrtCompName" :
				case "RecentMethod" :
				case "Revision" :
				case "SalesType" :
				case "StmntAge" :
				case "StmntForAnyAct" :
				case "StmntMin" :
				case "StmntMinus" :
				case "StmntOld" :
				case "StmntPlus" :
				case "TaxAcntRecNum" :
				case "Terms" :
				case "MerchantInfo" :
				case "CreditStatusMsg" :
				case "NextCCM" :
				case "NextQuote" :
				case "NextProposal" :
				case "NextSO" :
				case "NextEmailCCM" :
				case "NextEmailInvoice" :
				case "NextEmailQuote" :
				case "DefTaxCode" :
					return 0;
			}
			// -1 means the name belongs to no group, which IsPropertyLoaded treats as a signal to
			// defer to the base class.
			return -1;
		}

		public override  bool IsPropertyLoaded(string propertyName)
		{
			// A group of 0 or more is answered by HasGroupBeenLoaded for that group. Because every
			// listed name maps to 0, all of those properties count as loaded or not loaded
			// together.
			int group = GetGroupNumber(propertyName);
			if (group >= 0)
				return HasGroupBeenLoaded(group);
			return base.IsPropertyLoaded(propertyName);
		}

		public override object Clone()
		{
			// The base copy comes first. Each block after it swaps a shared reference-type field
			// in that copy for a separate copy, so changing the clone's arrays or nested objects
			// leaves the original untouched.
			ARDefaultsDHO o =  (ARDefaultsDHO)base.Clone();
			// Reads fields, not properties, so cloning does not set off lazy creation. A null
			// field stays null in the copy, which then builds its own defaults when first read.
			if (m_ageDefinitions != null)
			{
				// Each element array goes through Helpers.DeepCopyArrayUsingClone instead of
				// Array.Clone, because a plain array clone would copy only the element references.
				o.m_ageDefinitions = Helpers.DeepCopyArrayUsingClone<AgeDefinitionData>(m_ageDefinitions);
			}
			
			if (m_customFields != null)
			{
				o.m_customFields = Helpers.DeepCopyArrayUsingClone<CustomFieldData>(m_customFields);
			}

			if (m_dunnAgeBracket != null)
			{
				// Array.Clone makes a new array. Here that is enough, since ushort elements are
				// values and string elements cannot be changed in place.
				o.m_dunnAgeBracket = (ushort[])m_dunnAgeBracket.Clone();
			}

			if (m_dunnForBracket != null)
			{
				o.m_dunnForBracket = (string[])m_dunnForBracket.Clone();
			}
			if (m_paymentMethods != null)
			{
				o.m_paymentMethods = (string[])m_paymentMethods.Clone();
			}
			if (m_salesType != null)
			{
				o.m_salesType = Helpers.DeepCopyArrayUsingClone<SalesTypeDetailData>(m_salesType);
			}

			if (this.m_terms != null)
			{
				// Both nested objects are copied with their own Clone, and the result is cast back
				// to the concrete type.
				o.m_terms = (PaymentTermsData)this.m_terms.Clone();
			}

			if (this.m_merchantInfo != null)
			{
				o.m_merchantInfo = (MerchantInfoData)this.m_merchantInfo.Clone();
			}
			return o;
		}
	}
}
