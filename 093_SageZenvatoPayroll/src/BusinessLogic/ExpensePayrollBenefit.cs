using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Benefit linked to company and employee payroll fields, with GL account, expense, liability
    /// and W-2 box settings loaded from those fields.
    /// </summary>
    public class ExpensePayrollBenefit : PayrollBenefit
    {
        // Payroll fields
        private PayrollField m_companyPayrollField;
        /// <summary>
        /// Either payroll field may be null when the plan has only one contributor side.
        /// </summary>
        private PayrollField m_employeePayrollField;
        private decimal  m_companyPayPerCheckAmount;
        private decimal  m_employeePayPerCheckAmount;

        // Some GL information for expense deductions
        //For existing account number
        private uint m_gLAccountNumber;
        // For undefined account (not in Chart of Accounts) will use undefined account
        private string m_gLAccountUndefinedNumber;

        // Some GL information for expense deductions
        // For existing account number
        private uint m_gLExpenseAccountNumber;
        // For undefined account (not in Chart of Accounts) will use undefined account
        private string m_gLExpenseAccountUndefinedNumber;

        // Option of offsetting liability payments to a specific account 
        // such as to separate contributions from different sources (i.e. union, non-union)
        private bool m_usesLiabilityAccount;
        // For existing account number
        private uint m_gLLiabilityAccountNumber;
        // For undefined account (not in Chart of Accounts) will use undefined account
        private string m_gLLiabilityAccountUndefinedNumber;

        // Index of which w2 box pertains to this benefit
        private int m_w2BoxIndex;

        //The following variables are NOT saved in the database,
        //they are used in payroll set up wizard 
        private bool m_isCompanyTaxabilitySet;
        /// <summary>
        /// These taxability flags exist only for the wizard and are not reset by Load.
        /// </summary>
        private bool m_isEmployeeTaxabilitySet;
        
        public ExpensePayrollBenefit(string benefitPlanName)
        {
            // Undefined account strings start empty, so the GL getters look up the numeric
            // accounts until a name fails to resolve.
            Name = benefitPlanName;
            m_gLAccountUndefinedNumber = string.Empty;
            m_gLExpenseAccountUndefinedNumber = string.Empty;
            m_gLLiabilityAccountUndefinedNumber = string.Empty;
            PayrollFieldCategory = PayrollFieldCategory.Benefits;
        }

        /// <summary>
        /// Return Company Paid Benefit as Payroll Field
        /// </summary>
        public virtual PayrollField CompanyPayrollField
        {
            get
            {
                return m_companyPayrollField;   
            }
            set
            {
                m_companyPayrollField = value;
            }
        }

        /// <summary>
        /// Return Employee Deduction Benefit as Payroll Field
        /// </summary>
        public virtual PayrollField EmployeePayrollField
        {
            get
            {
                return m_employeePayrollField;
            }
            set
            {
                m_employeePayrollField = value;
            }
        }

        /// <summary>
        /// Return Company Paid Benefit amount per benefit pay check
        /// </summary>
        public virtual decimal CompanyPayPerPayCheckAmount
        {
            get
            {
                return m_companyPayPerCheckAmount;
            }
            set
            {
                m_companyPayPerCheckAmount = value;
            }
        }

        /// <summary>
        /// Return Employee Deduction Benefit amount per benefit pay check
        /// </summary>
        public virtual decimal EmployeePayPerPayCheckAmount
        {
            get
            {
                return m_employeePayPerCheckAmount;
            }
            set
            {
                m_employeePayPerCheckAmount = value;
            }
        }
        
        /// <summary>
        /// Gets / Sets the account number from employee payroll fields
        /// </summary>
        public virtual uint AccountNumber
        {
            get
            {
                return m_gLAccountNumber;
            }
            set
            {
                m_gLAccountNumber  = value;
            }
        }

        /// <summary>
        /// Return GL Account number if it doesn't exist in Chart Of Accounts
        /// </summary>
        public string AccountNumberUndefined
        {
            get
            {
                return m_gLAccountUndefinedNumber;
            }
            set
            {
                m_gLAccountUndefinedNumber = value;
            }
        }

        /// <summary>
        /// Indicates Double-entry should be used for company payroll tax field
        /// </summary>
        public virtual bool UsesLiabilityAccount
        {
            get
            {
                return m_usesLiabilityAccount;
            }
            set
            {
                m_usesLiabilityAccount = value;
            }
        }

        /// <summary>
        /// Gets / Sets the account number from company payroll fields
        /// </summary>
        public virtual uint ExpenseAccountNumber
        {
            get
            {
                return m_gLExpenseAccountNumber;
            }
            set
            {
                m_gLExpenseAccountNumber  = value;
            }
        }

        /// <summary>
        /// Gets/Sets the optional GLAccountUndefined field
        /// </summary>
        public string ExpenseAccountNumberUndefined
        {
            get
            {
                return m_gLExpenseAccountUndefinedNumber;
            }
            set
            {
                m_gLExpenseAccountUndefinedNumber = value;
            }
        }

        /// <summary>
        /// Gets / Sets the offset account number from company payroll field
        /// </summary>
        public virtual uint LiabilityAccountNumber
        {
            get
            {
                return m_gLLiabilityAccountNumber;
            }
            set
            {
                m_gLLiabilityAccountNumber  = value;
            }
        }

        /// <summary>
        /// Return GL offset account number if it doesn't exist in Chart Of Accounts
        /// </summary>
        public string LiabilityAccountNumberUndefined
        {
            get
            {
                return m_gLLiabilityAccountUndefinedNumber;
            }
            set
            {
                m_gLLiabilityAccountUndefinedNumber = value;
            }
        }

        /// <summary>
        /// Gets/Sets the GLAccount field
        /// </summary>
        public string GLAccount
        {
            get
            {
                // An empty undefined string means the numeric account is authoritative; otherwise
                // the unresolved name entered by the user is returned.
                if (AccountNumberUndefined == string.Empty)
                {
                    // If the account is not found, return an empty string.
                    Sage.Zenvato.BusinessLogic.Account gLBankAccount = new Account();
                    // With account number 0 no lookup happens and the ID of a fresh, unloaded
                    // Account is returned.
                    if (AccountNumber > 0)
                    {
                        try
                        {
                            gLBankAccount.Load((int)AccountNumber);
                        }
                        catch (RecordNotFoundException)
                        {
                            // A number that no longer exists in the chart of accounts shows as
                            // blank instead of throwing.
                            return string.Empty;
                        }
                    }
                    return gLBankAccount.ID;
                }
                else
                {
                    return AccountNumberUndefined;
                }
            }
            set
            {
                Sage.Zenvato.BusinessLogic.Account gLAccount = new Account();
                // Null or empty clears both the number and the undefined name.
                if ((value != string.Empty) && (value != null))
                {
                    try
                    {
                        // A known account stores its number and clears the undefined name; an
                        // unknown one keeps the earlier number and stores the text as undefined.
                        gLAccount.Load(value);
                        this.AccountNumber = (uint)gLAccount.GLAccountNumber;
                        this.AccountNumberUndefined = string.Empty;
                    }
                    catch (RecordNotFoundException)
                    {
                        this.AccountNumberUndefined = value;
                    }
                }
                else
                {
                    this.AccountNumberUndefined = string.Empty;
                    this.AccountNumber = 0;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the LiabilityAccount field
        /// </summary>
        public string LiabilityAccount
        {
            get
            {
                // Same rule as GLAccount, applied to the liability account pair.
                if (LiabilityAccountNumberUndefined == string.Empty)
                {
                    Sage.Zenvato.BusinessLogic.Account gLBankAccount = new Account();
                    if (LiabilityAccountNumber > 0)
                    {
                        try
                        {
                            gLBankAccount.Load((int)LiabilityAccountNumber);
                        }
                        catch (RecordNotFoundException)
                        {
                            return string.Empty;
                        }
                    }
                    return gLBankAccount.ID;
                }
                else
                {
                    return LiabilityAccountNumberUndefined;
                }
            }
            set
            {
                Sage.Zenvato.BusinessLogic.Account gLAccount = new Account();
                if ((value != string.Empty) && (value != null))
                {
                    try
                    {
                        gLAccount.Load(value);
                        this.LiabilityAccountNumber = (uint)gLAccount.GLAccountNumber;
                        this.LiabilityAccountNumberUndefined = string.Empty;
                    }
                    catch (RecordNotFoundException)
                    {
                        // The earlier LiabilityAccountNumber is left as it was; the getter ignores
                        // it while this string is non-empty.
                        this.LiabilityAccountNumberUndefined = value;
                    }
                }
                else
                {
                    this.LiabilityAccountNumberUndefined = string.Empty;
                    this.LiabilityAccountNumber = 0;
                }
            }
        }
        
        /// <summary>
        /// Gets/Sets the ExpenseAccount field
        /// </summary>
        public string ExpenseAccount
        {
            get
            {
                // Same rule as GLAccount, applied to the expense account pair.
                if (ExpenseAccountNumberUndefined == string.Empty)
                {
                    Sage.Zenvato.BusinessLogic.Account gLAccountDM = new Account();
                    if (ExpenseAccountNumber > 0)
                    {
                        try
                        {
                            gLAccountDM.Load((int)ExpenseAccountNumber);
                        }
                        catch (RecordNotFoundException)
                        {
                            return string.Empty;
                        }
                    }
                    return gLAccountDM.ID;
                }
                else
                {
                    return ExpenseAccountNumberUndefined;
                }
            }
            set
            {
                Sage.Zenvato.BusinessLogic.Account gLAccountDM = new Account();
                if ((value != string.Empty) && (value != null))
                {
                    try
                    {
                        gLAccountDM.Load(value);
                        this.ExpenseAccountNumber = (uint)gLAccountDM.GLAccountNumber;
                        this.ExpenseAccountNumberUndefined = string.Empty;
                    }
                    catch (RecordNotFoundException)
                    {
                        // The earlier ExpenseAccountNumber is left as it was; the getter ignores
                        // it while the undefined string is set.
                        this.ExpenseAccountNumberUndefined = value;
                    }
                }
                else
                {
                    this.ExpenseAccountNumberUndefined = string.Empty;
                    this.ExpenseAccountNumber = 0;
                }
            }
        }

        /// <summary>
        /// Gets / Sets the W2 box index
        /// </summary>
        public virtual int W2BoxIndex
        {
            get
            {
                return m_w2BoxIndex;
            }
            set
            {
                m_w2BoxIndex  = value;
            }

        }

        /// <summary>
        /// Set by the wizard; Load does not touch it.
        /// </summary>
        public bool IsCompanyTaxabilitySet
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_isCompanyTaxabilitySet; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_isCompanyTaxabilitySet = value; }
        }

        public bool IsEmployeeTaxabilitySet
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_isEmployeeTaxabilitySet; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_isEmployeeTaxabilitySet = value; }
        }

        // Maintenance Methods
        public override bool Equals(object obj)
        {
            ExpensePayrollBenefit duplicateBenefit = obj as ExpensePayrollBenefit;
            if (duplicateBenefit == null)
                return false;

            // Undefined account strings, pay-per-check amounts and taxability flags are not
            // compared, so benefits that differ only there count as equal.
            if (Name != duplicateBenefit.Name
                || (m_companyPayrollField != duplicateBenefit.m_companyPayrollField)
                || (m_employeePayrollField != duplicateBenefit.m_employeePayrollField)
                || (this.PlanContributorType != duplicateBenefit.PlanContributorType)
                || (this.PayrollBenefitType != duplicateBenefit.PayrollBenefitType)
                || (m_gLAccountNumber != duplicateBenefit.m_gLAccountNumber)
                || (m_gLExpenseAccountNumber != duplicateBenefit.m_gLExpenseAccountNumber)
                || (m_usesLiabilityAccount != duplicateBenefit.m_usesLiabilityAccount)
                || (m_gLLiabilityAccountNumber != duplicateBenefit.m_gLLiabilityAccountNumber)
                || (m_w2BoxIndex != duplicateBenefit.m_w2BoxIndex))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Uses the base hash while Equals compares values, so equal benefits can hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Create ExpensePayrollDeduction.
        /// </summary>
        public override bool Create()
        {
            return true;
        }

        /// <summary>
        /// Load ExpensePayrollDeduction.
        /// </summary>
        public override bool Load()
        {
            // Check for invalid call
            if (string.Compare(Name, string.Empty) == 0)
                throw (new InvalidOperationException("Invalid benefitPlanName! Field should not be empty!"));

            // Reset first so fields from an earlier load do not survive when the lookup fails.
            m_companyPayrollField = null;
            m_employeePayrollField = null;
            m_gLAccountNumber = 0;
            m_gLExpenseAccountNumber = 0;
            m_usesLiabilityAccount = false;
            m_gLLiabilityAccountNumber = 0;
            // -1 means no W-2 box; it stays that way unless an employee payroll field is found.
            m_w2BoxIndex = -1;
            bool foundPayrollFields = false;
            PlanContributorType planContributorType = default(PlanContributorType);
            // Lookup by category and benefit type; on success it also returns the contributor type
            // and the two payroll fields through ref.
            if (PayrollField.GetPayrollFieldsFromCatSubcat(this.PayrollFieldCategory, this.PayrollBenefitType,
                ref planContributorType, ref m_companyPayrollField,
                ref m_employeePayrollField))
            {
                foundPayrollFields = true;
                this.PlanContributorType = planContributorType;

                if (m_companyPayrollField != null)
                {
                    // going to use a separate account for employee vs. company liabilities
                    m_usesLiabilityAccount = true;
                    // A company field's Account becomes the liability account and its
                    // ContraAccount the expense account.
                    m_gLLiabilityAccountNumber = (uint)m_companyPayrollField.Account;
                    m_gLExpenseAccountNumber = (uint)m_companyPayrollField.ContraAccount;
                }
                if (m_employeePayrollField != null)
                {
                    // The employee field supplies the main account and the W-2 box.
                    m_gLAccountNumber = (uint)m_employeePayrollField.Account;
                    m_w2BoxIndex = m_employeePayrollField.ShowPayrollFieldInW2Box;
                }

            }

            // False leaves every field at its reset value and PlanContributorType unchanged.
            return foundPayrollFields;
        }

        /// <summary>
        /// Save Payroll Deduction Expense.
        /// </summary>
        public override bool SaveForLater(bool singletonsSavedByParent)
        {
            return true;
        }

        /// <summary>
        /// Save ExpensePayrollDeduction.
        /// </summary>
        public override bool Finish(bool singletonsSavedByParent)
        {
            return true;
        }

        /// <summary>
        /// Delete ExpensePayrollDeduction.
        /// </summary>
        public override void Delete(bool singletonsUpdatedByParent)
        {
        }
    }
}
