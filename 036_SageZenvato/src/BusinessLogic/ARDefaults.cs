using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class ARDefaults : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public ARDefaults()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public ARDefaults(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public ARDefaults(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public ARDefaults(ARDefaultsDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public ARDefaults(ITracksChanges parent, string parentPropertyName, ARDefaultsDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected ARDefaultsDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as ARDefaultsDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return ARDefaultsDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new ARDefaultsDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new ARDefaults(DHO.Key);
        }

        public ushort AccountingModule
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AccountingModule; }
            set
            {
                if (AccountingModule != value)
                {
                    PrePropertySet("AccountingModule", AccountingModule, value);
                    try
                    {
                        MyDHO.AccountingModule = value;
                    }
                    finally
                    {
                        PostPropertySet("AccountingModule", value);
                    }
                }
            }
        }

        public bool AgeByDueDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AgeByDueDate; }
            set
            {
                if (AgeByDueDate != value)
                {
                    PrePropertySet("AgeByDueDate", AgeByDueDate, value);
                    try
                    {
                        MyDHO.AgeByDueDate = value;
                    }
                    finally
                    {
                        PostPropertySet("AgeByDueDate", value);
                    }
                }
            }
        }

        public AgeDefinitionData[] AgeDefinitions
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AgeDefinitions; }
            set
            {
                if (!object.Equals(AgeDefinitions, value))
                {
                    PrePropertySet("AgeDefinitions", AgeDefinitions, value);
                    try
                    {
                        MyDHO.AgeDefinitions = value;
                    }
                    finally
                    {
                        PostPropertySet("AgeDefinitions", value);
                    }
                }
            }
        }

        public int ARAcctRecNum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ARAcctRecNum; }
            set
            {
                if (ARAcctRecNum != value)
                {
                    PrePropertySet("ARAcctRecNum", ARAcctRecNum, value);
                    try
                    {
                        MyDHO.ARAcctRecNum = value;
                    }
                    finally
                    {
                        PostPropertySet("ARAcctRecNum", value);
                    }
                }
            }
        }

        public int CashAcntRecNum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CashAcntRecNum; }
            set
            {
                if (CashAcntRecNum != value)
                {
                    PrePropertySet("CashAcntRecNum", CashAcntRecNum, value);
                    try
                    {
                        MyDHO.CashAcntRecNum = value;
                    }
                    finally
                    {
                        PostPropertySet("CashAcntRecNum", value);
                    }
                }
            }
        }

        public CustomerCreditStatus CreditStatus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditStatus; }
            set
            {
                if (CreditStatus != value)
                {
                    PrePropertySet("CreditStatus", CreditStatus, value);
                    try
                    {
                        MyDHO.CreditStatus = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditStatus", value);
                    }
                }
            }
        }

        public CustomFieldData[] CustomFields
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomFields; }
            set
            {
                if (!object.Equals(CustomFields, value))
                {
                    PrePropertySet("CustomFields", CustomFields, value);
                    try
                    {
                        MyDHO.CustomFields = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomFields", value);
                    }
                }
            }
        }

        public int DefaultSalesAccount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DefaultSalesAccount; }
            set
            {
                if (DefaultSalesAccount != value)
                {
                    PrePropertySet("DefaultSalesAccount", DefaultSalesAccount, value);
                    try
                    {
                        MyDHO.DefaultSalesAccount = value;
                    }
                    finally
                    {
                        PostPropertySet("DefaultSalesAccount", value);
                    }
                }
            }
        }

        public int DepositDateOptions
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DepositDateOptions; }
            set
            {
                if (DepositDateOptions != value)
                {
                    PrePropertySet("DepositDateOptions", DepositDateOptions, value);
                    try
                    {
                        MyDHO.DepositDateOptions = value;
                    }
                    finally
                    {
                        PostPropertySet("DepositDateOptions", value);
                    }
                }
            }
        }

        public int DiscAcntRecNum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DiscAcntRecNum; }
            set
            {
                if (DiscAcntRecNum != value)
                {
                    PrePropertySet("DiscAcntRecNum", DiscAcntRecNum, value);
                    try
                    {
                        MyDHO.DiscAcntRecNum = value;
                    }
                    finally
                    {
                        PostPropertySet("DiscAcntRecNum", value);
                    }
                }
            }
        }

        public ushort[] DunnAgeBracket
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DunnAgeBracket; }
            set
            {
                if (!object.Equals(DunnAgeBracket, value))
                {
                    PrePropertySet("DunnAgeBracket", DunnAgeBracket, value);
                    try
                    {
                        MyDHO.DunnAgeBracket = value;
                    }
                    finally
                    {
                        PostPropertySet("DunnAgeBracket", value);
                    }
                }
            }
        }

        public string[] DunnForBracket
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DunnForBracket; }
            set
            {
                if (!object.Equals(DunnForBracket, value))
                {
                    PrePropertySet("DunnForBracket", DunnForBracket, value);
                    try
                    {
                        MyDHO.DunnForBracket = value;
                    }
                    finally
                    {
                        PostPropertySet("DunnForBracket", value);
                    }
                }
            }
        }

        public decimal FinanceChargeBalance1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinanceChargeBalance1; }
            set
            {
                if (FinanceChargeBalance1 != value)
                {
                    PrePropertySet("FinanceChargeBalance1", FinanceChargeBalance1, value);
                    try
                    {
                        MyDHO.FinanceChargeBalance1 = value;
                    }
                    finally
                    {
                        PostPropertySet("FinanceChargeBalance1", value);
                    }
                }
            }
        }

        public ushort FinanceChargeDaysOverdue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinanceChargeDaysOverdue; }
            set
            {
                if (FinanceChargeDaysOverdue != value)
                {
                    PrePropertySet("FinanceChargeDaysOverdue", FinanceChargeDaysOverdue, value);
                    try
                    {
                        MyDHO.FinanceChargeDaysOverdue = value;
                    }
                    finally
                    {
                        PostPropertySet("FinanceChargeDaysOverdue", value);
                    }
                }
            }
        }

        public decimal FinanceChargeRate1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinanceChargeRate1; }
            set
            {
                if (FinanceChargeRate1 != value)
                {
                    PrePropertySet("FinanceChargeRate1", FinanceChargeRate1, value);
                    try
                    {
                        MyDHO.FinanceChargeRate1 = value;
                    }
                    finally
                    {
                        PostPropertySet("FinanceChargeRate1", value);
                    }
                }
            }
        }

        public decimal FinanceChargeRate2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinanceChargeRate2; }
            set
            {
                if (FinanceChargeRate2 != value)
                {
                    PrePropertySet("FinanceChargeRate2", FinanceChargeRate2, value);
                    try
                    {
                        MyDHO.FinanceChargeRate2 = value;
                    }
                    finally
                    {
                        PostPropertySet("FinanceChargeRate2", value);
                    }
                }
            }
        }

        public int FinanceChargeRevenueAcntNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinanceChargeRevenueAcntNumber; }
            set
            {
                if (FinanceChargeRevenueAcntNumber != value)
                {
                    PrePropertySet("FinanceChargeRevenueAcntNumber", FinanceChargeRevenueAcntNumber, value);
                    try
                    {
                        MyDHO.FinanceChargeRevenueAcntNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("FinanceChargeRevenueAcntNumber", value);
                    }
                }
            }
        }

        public bool FinanceChargesOnFinanceCharges
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinanceChargesOnFinanceCharges; }
            set
            {
                if (FinanceChargesOnFinanceCharges != value)
                {
                    PrePropertySet("FinanceChargesOnFinanceCharges", FinanceChargesOnFinanceCharges, value);
                    try
                    {
                        MyDHO.FinanceChargesOnFinanceCharges = value;
                    }
                    finally
                    {
                        PostPropertySet("FinanceChargesOnFinanceCharges", value);
                    }
                }
            }
        }

        public string FinanceChargeWarningMessage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinanceChargeWarningMessage; }
            set
            {
                if (FinanceChargeWarningMessage != value)
                {
                    PrePropertySet("FinanceChargeWarningMessage", FinanceChargeWarningMessage, value);
                    try
                    {
                        MyDHO.FinanceChargeWarningMessage = value;
                    }
                    finally
                    {
                        PostPropertySet("FinanceChargeWarningMessage", value);
                    }
                }
            }
        }

        public string FinChargeMessage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinChargeMessage; }
            set
            {
                if (FinChargeMessage != value)
                {
                    PrePropertySet("FinChargeMessage", FinChargeMessage, value);
                    try
                    {
                        MyDHO.FinChargeMessage = value;
                    }
                    finally
                    {
                        PostPropertySet("FinChargeMessage", value);
                    }
                }
            }
        }

        public string FinChrgShowAs
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FinChrgShowAs; }
            set
            {
                if (FinChrgShowAs != value)
                {
                    PrePropertySet("FinChrgShowAs", FinChrgShowAs, value);
                    try
                    {
                        MyDHO.FinChrgShowAs = value;
                    }
                    finally
                    {
                        PostPropertySet("FinChrgShowAs", value);
                    }
                }
            }
        }

        public Guid Guid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Guid; }
            set
            {
                if (Guid != value)
                {
                    PrePropertySet("Guid", Guid, value);
                    try
                    {
                        MyDHO.Guid = value;
                    }
                    finally
                    {
                        PostPropertySet("Guid", value);
                    }
                }
            }
        }

        public int LastAccountUsed
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastAccountUsed; }
            set
            {
                if (LastAccountUsed != value)
                {
                    PrePropertySet("LastAccountUsed", LastAccountUsed, value);
                    try
                    {
                        MyDHO.LastAccountUsed = value;
                    }
                    finally
                    {
                        PostPropertySet("LastAccountUsed", value);
                    }
                }
            }
        }

        public decimal MinimumFinanceCharge
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.MinimumFinanceCharge; }
            set
            {
                if (MinimumFinanceCharge != value)
                {
                    PrePropertySet("MinimumFinanceCharge", MinimumFinanceCharge, value);
                    try
                    {
                        MyDHO.MinimumFinanceCharge = value;
                    }
                    finally
                    {
                        PostPropertySet("MinimumFinanceCharge", value);
                    }
                }
            }
        }

        public string NextInvoice
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextInvoice; }
            set
            {
                if (NextInvoice != value)
                {
                    PrePropertySet("NextInvoice", NextInvoice, value);
                    try
                    {
                        MyDHO.NextInvoice = value;
                    }
                    finally
                    {
                        PostPropertySet("NextInvoice", value);
                    }
                }
            }
        }

        public string[] PaymentMethods
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PaymentMethods; }
            set
            {
                if (!object.Equals(PaymentMethods, value))
                {
                    PrePropertySet("PaymentMethods", PaymentMethods, value);
                    try
                    {
                        MyDHO.PaymentMethods = value;
                    }
                    finally
                    {
                        PostPropertySet("PaymentMethods", value);
                    }
                }
            }
        }

        public bool PrintFinanceChargeWarningMessage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PrintFinanceChargeWarningMessage; }
            set
            {
                if (PrintFinanceChargeWarningMessage != value)
                {
                    PrePropertySet("PrintFinanceChargeWarningMessage", PrintFinanceChargeWarningMessage, value);
                    try
                    {
                        MyDHO.PrintFinanceChargeWarningMessage = value;
                    }
                    finally
                    {
                        PostPropertySet("PrintFinanceChargeWarningMessage", value);
                    }
                }
            }
        }

        public char PrintStmntZero
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PrintStmntZero; }
            set
            {
                if (!object.Equals(PrintStmntZero, value))
                {
                    PrePropertySet("PrintStmntZero", PrintStmntZero, value);
                    try
                    {
                        MyDHO.PrintStmntZero = value;
                    }
                    finally
                    {
                        PostPropertySet("PrintStmntZero", value);
                    }
                }
            }
        }

        public bool PrtCompName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PrtCompName; }
            set
            {
                if (PrtCompName != value)
                {
                    PrePropertySet("PrtCompName", PrtCompName, value);
                    try
                    {
                        MyDHO.PrtCompName = value;
                    }
                    finally
                    {
                        PostPropertySet("PrtCompName", value);
                    }
                }
            }
        }

        public string RecentMethod
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.RecentMethod; }
            set
            {
                if (RecentMethod != value)
                {
                    PrePropertySet("RecentMethod", RecentMethod, value);
                    try
                    {
                        MyDHO.RecentMethod = value;
                    }
                    finally
                    {
                        PostPropertySet("RecentMethod", value);
                    }
                }
            }
        }

        public SalesTypeDetailData[] SalesType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SalesType; }
            set
            {
                if (!object.Equals(SalesType, value))
                {
                    PrePropertySet("SalesType", SalesType, value);
                    try
                    {
                        MyDHO.SalesType = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesType", value);
                    }
                }
            }
        }

        public ushort StmntAge
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StmntAge; }
            set
            {
                if (StmntAge != value)
                {
                    PrePropertySet("StmntAge", StmntAge, value);
                    try
                    {
                        MyDHO.StmntAge = value;
                    }
                    finally
                    {
                        PostPropertySet("StmntAge", value);
                    }
                }
            }
        }

        public bool StmntForAnyAct
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StmntForAnyAct; }
            set
            {
                if (StmntForAnyAct != value)
                {
                    PrePropertySet("StmntForAnyAct", StmntForAnyAct, value);
                    try
                    {
                        MyDHO.StmntForAnyAct = value;
                    }
                    finally
                    {
                        PostPropertySet("StmntForAnyAct", value);
                    }
                }
            }
        }

        public decimal StmntMin
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StmntMin; }
            set
            {
                if (StmntMin != value)
                {
                    PrePropertySet("StmntMin", StmntMin, value);
                    try
                    {
                        MyDHO.StmntMin = value;
                    }
                    finally
                    {
                        PostPropertySet("StmntMin", value);
                    }
                }
            }
        }

        public char StmntMinus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StmntMinus; }
            set
            {
                if (!object.Equals(StmntMinus, value))
                {
                    PrePropertySet("StmntMinus", StmntMinus, value);
                    try
                    {
                        MyDHO.StmntMinus = value;
                    }
                    finally
                    {
                        PostPropertySet("StmntMinus", value);
                    }
                }
            }
        }

        public bool StmntOld
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StmntOld; }
            set
            {
                if (StmntOld != value)
                {
                    PrePropertySet("StmntOld", StmntOld, value);
                    try
                    {
                        MyDHO.StmntOld = value;
                    }
                    finally
                    {
                        PostPropertySet("StmntOld", value);
                    }
                }
            }
        }

        public bool StmntPlus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StmntPlus; }
            set
            {
                if (StmntPlus != value)
                {
                    PrePropertySet("StmntPlus", StmntPlus, value);
                    try
                    {
                        MyDHO.StmntPlus = value;
                    }
                    finally
                    {
                        PostPropertySet("StmntPlus", value);
                    }
                }
            }
        }

        public int TaxAcntRecNum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.TaxAcntRecNum; }
            set
            {
                if (TaxAcntRecNum != value)
                {
                    PrePropertySet("TaxAcntRecNum", TaxAcntRecNum, value);
                    try
                    {
                        MyDHO.TaxAcntRecNum = value;
                    }
                    finally
                    {
                        PostPropertySet("TaxAcntRecNum", value);
                    }
                }
            }
        }

        public string CreditStatusMsg
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditStatusMsg; }
            set
            {
                if (CreditStatusMsg != value)
                {
                    PrePropertySet("CreditStatusMsg", CreditStatusMsg, value);
                    try
                    {
                        MyDHO.CreditStatusMsg = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditStatusMsg", value);
                    }
                }
            }
        }

        public string NextCCM
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextCCM; }
            set
            {
                if (NextCCM != value)
                {
                    PrePropertySet("NextCCM", NextCCM, value);
                    try
                    {
                        MyDHO.NextCCM = value;
                    }
                    finally
                    {
                        PostPropertySet("NextCCM", value);
                    }
                }
            }
        }

        public string NextQuote
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextQuote; }
            set
            {
                if (NextQuote != value)
                {
                    PrePropertySet("NextQuote", NextQuote, value);
                    try
                    {
                        MyDHO.NextQuote = value;
                    }
                    finally
                    {
                        PostPropertySet("NextQuote", value);
                    }
                }
            }
        }

        public string NextProposal
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextProposal; }
            set
            {
                if (NextProposal != value)
                {
                    PrePropertySet("NextProposal", NextProposal, value);
                    try
                    {
                        MyDHO.NextProposal = value;
                    }
                    finally
                    {
                        PostPropertySet("NextProposal", value);
                    }
                }
            }
        }

        public string NextSO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextSO; }
            set
            {
                if (NextSO != value)
                {
                    PrePropertySet("NextSO", NextSO, value);
                    try
                    {
                        MyDHO.NextSO = value;
                    }
                    finally
                    {
                        PostPropertySet("NextSO", value);
                    }
                }
            }
        }

        public string NextEmailCCM
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextEmailCCM; }
            set
            {
                if (NextEmailCCM != value)
                {
                    PrePropertySet("NextEmailCCM", NextEmailCCM, value);
                    try
                    {
                        MyDHO.NextEmailCCM = value;
                    }
                    finally
                    {
                        PostPropertySet("NextEmailCCM", value);
                    }
                }
            }
        }

        public string NextEmailInvoice
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextEmailInvoice; }
            set
            {
                if (NextEmailInvoice != value)
                {
                    PrePropertySet("NextEmailInvoice", NextEmailInvoice, value);
                    try
                    {
                        MyDHO.NextEmailInvoice = value;
                    }
                    finally
                    {
                        PostPropertySet("NextEmailInvoice", value);
                    }
                }
            }
        }

        public string NextEmailQuote
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.NextEmailQuote; }
            set
            {
                if (NextEmailQuote != value)
                {
                    PrePropertySet("NextEmailQuote", NextEmailQuote, value);
                    try
                    {
                        MyDHO.NextEmailQuote = value;
                    }
                    finally
                    {
                        PostPropertySet("NextEmailQuote", value);
                    }
                }
            }
        }

        public PaymentTermsData Terms
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Terms; }
            set
            {
                if (!object.Equals(Terms, value))
                {
                    PrePropertySet("Terms", Terms, value);
                    try
                    {
                        MyDHO.Terms = value;
                    }
                    finally
                    {
                        PostPropertySet("Terms", value);
                    }
                }
            }
        }

        public string DefTaxCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DefTaxCode; }
            set
            {
                if (DefTaxCode != value)
                {
                    PrePropertySet("DefTaxCode", DefTaxCode, value);
                    try
                    {
                        MyDHO.DefTaxCode = value;
                    }
                    finally
                    {
                        PostPropertySet("DefTaxCode", value);
                    }
                }
            }
        }

        private MerchantInfoType m_merchantInfo;

        /// <summary>
        /// The card processing merchant's id and key, kept encrypted under the company's merchant
        /// key (read and written through MerchantInfoType).
        /// </summary>
        public MerchantInfoType MerchantInfo
        {
            get
            {
                if (m_merchantInfo == null)
                {
                    m_merchantInfo = new MerchantInfoType(this, "MerchantInfo", MyDHO.MerchantInfo);
                }
                return m_merchantInfo;
            }
        }

        /// <summary>The merchant's id and key are encrypted into the row before it is saved.</summary>
        protected override void PreSave()
        {
            if (m_merchantInfo != null)
            {
                MyDHO.MerchantInfo = m_merchantInfo.Data;
            }
            base.PreSave();
        }

        public int DefPrtStatementType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DefPrtStatementType; }
            set
            {
                if (DefPrtStatementType != value)
                {
                    PrePropertySet("DefPrtStatementType", DefPrtStatementType, value);
                    try
                    {
                        MyDHO.DefPrtStatementType = value;
                    }
                    finally
                    {
                        PostPropertySet("DefPrtStatementType", value);
                    }
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        private static ARDefaults s_instance;

        static ARDefaults()
        {
            CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(OnCompanyClosed);
        }

        /// <summary>
        /// The receivables defaults of the open company (its one row), loaded on first use and
        /// dropped when the company closes.
        /// </summary>
        public static ARDefaults Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ARDefaults(new KeyInfo<ushort>(1));
                return s_instance;
            }
        }

        private static void OnCompanyClosed(object sender, EventArgs e)
        {
            s_instance = null;
        }

    }
}
