using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Payroll.Properties;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// An insurance plan is made up of one company payroll field and/or one employee payroll field.
    /// Each of these fields has a set of attributes that are set in the ValidateInsurancePlan() method.
    /// In addition, each employee payroll field has a W-2 Box 14 index.
    /// 
    /// <exception cref="Sage.Zenvato.Payroll.BlankBenefitNameException"/>
    /// <exception cref="Sage.Zenvato.Payroll.InvalidContributorException"/>
    /// <exception cref="Sage.Zenvato.Payroll.BenefitUsedOnTransactionException"/>
    /// <exception cref="Sage.Zenvato.Payroll.BlankFormulaNameException"/>
    /// </summary>
    /// <remarks>
    /// Here are the special cases that the class must handle:
    ///  * user switches the type of the payroll field from a company/employee contribution, to a company only contribution.
    ///    the payroll field no longer needed is kept in progress when it is used on a transaction, otherwise it is cleared.
    ///    the "company" suffix is appended at the end of the name of the company payroll field.
    /// </remarks>
    public class InsurancePlan : ExpensePayrollBenefit
    {
        #region delegates

        /// <summary>
        /// Used when we are deleting a plan 
        /// </summary>
        public delegate void PlanDeletedHandler(string planName);

        #endregion

        #region private types

        /// <summary>
        /// Lets Load and reset paths set the memo without triggering the used-and-changed check.
        /// </summary>
        private enum CompanyPayrollFieldMemoValidation
        {
            Validate = 0,
            BypassValidation = 1,
        }

        #endregion

        #region private data members

        bool m_showEmpContrOnW2;	// default value is false
        bool m_isCompleted;

        PayrollSetupWizardModel m_payrollSetupWizard;

        bool m_memoUsedAndChanged;
        BaseForCompanyContributionType m_baseCompanyCont;

        //the last name that this plan was validated with
        string m_lastValidatedName = string.Empty;
        string m_prevName = string.Empty;
        int m_w2Box14Index = -1;

        #endregion

        #region events

        /// <summary>
        /// This event is fired when the plan is deleted 
        /// </summary>
        public PlanDeletedHandler PlanDeleted;

        #endregion

        #region public methods

        /// <summary>
        /// Constructor
        /// </summary>
        public InsurancePlan(PayrollSetupWizardModel payrollSetupWizard, string insurancePlanName) : base(insurancePlanName)
        {
            m_payrollSetupWizard = payrollSetupWizard;
            Load();
        }

        /// <summary>
        /// Returns the tax name a payroll may take depending on the payroll type being
        /// added. This is used to differentiate between and ID field and a regular 
        /// payroll field for all the insurance tax types like plan, medical, etc.
        /// </summary>
        private string TaxInfoNameForEmpField
        {
            get
            {
                // Stays empty for PayrollBenefitType.None.
                string strTaxName = string.Empty;

                switch (PayrollBenefitType)
                {
                    case PayrollBenefitType.HealthInsurance:
                        strTaxName = "AllMedicalPlans";
                        break;

                    case PayrollBenefitType.DentalInsurance:
                        strTaxName = "AllDentalPlans";
                        break;

                    case PayrollBenefitType.VisionInsurance:
                        strTaxName = "AllVisionPlans";
                        break;

                    case PayrollBenefitType.LongTermDisability:
                        strTaxName = "LT_Dis";
                        break;

                    case PayrollBenefitType.ShortTermDisability:
                        strTaxName = "ST_Dis";
                        break;
                }
                return strTaxName;
            }
        }

        /// <summary>
        /// Returns the tax name a payroll may take depending on the payroll type being
        /// added. This is used to differentiate between an ID field and a regular 
        /// payroll field for all the insurance tax types like plan, medical, etc.
        /// </summary>
        private string TaxInfoNameForCompField
        {
            get
            {
                string strTaxName = string.Empty;

                switch (PayrollBenefitType)
                {
                    case PayrollBenefitType.HealthInsurance:
                        strTaxName = "AllMedicalPlans";
                        break;

                    case PayrollBenefitType.DentalInsurance:
                        strTaxName = "AllDentalPlans";
                        break;

                    case PayrollBenefitType.VisionInsurance:
                        strTaxName = "AllVisionPlans";
                        break;

                    case PayrollBenefitType.LongTermDisability:
                        // The disability types use separate company and employee tax names, while
                        // the plan types share one name for both.
                        strTaxName = "LT_Dis_C";
                        break;

                    case PayrollBenefitType.ShortTermDisability:
                        strTaxName = "ST_Dis_C";
                        break;
                }
                return strTaxName;
            }
        }

        /// <summary>
        /// true to show the employee contribution on the W2
        /// </summary>
        public bool ShowEmpContrOnW2
        {
            get { return m_showEmpContrOnW2; }
            set
            {
                PrePropertySet("ShowEmpContrOnW2", ShowEmpContrOnW2, value);
                m_showEmpContrOnW2 = value;
                PostPropertySet("ShowEmpContrOnW2", value);
            }
        }

        /// <summary>
        /// PayrollBenefitType property
        /// </summary>
        override public PayrollBenefitType PayrollBenefitType
        {
            get { return base.PayrollBenefitType; }
            set
            {
                // Any benefit type outside the insurance set falls back to HealthInsurance.
                if (value == PayrollBenefitType.None ||
                    value == PayrollBenefitType.ShortTermDisability ||
                    value == PayrollBenefitType.LongTermDisability ||
                    value == PayrollBenefitType.HealthInsurance ||
                    value == PayrollBenefitType.DentalInsurance ||
                    value == PayrollBenefitType.VisionInsurance)
                {
                    base.PayrollBenefitType = value;
                }
                else
                {
                    // default the value in case of an invalid value
                    base.PayrollBenefitType = PayrollBenefitType.HealthInsurance;
                }
            }
        }

        /// <summary>
        /// IsCompleted property - true if the benefit is saved in the DB
        /// </summary>
        public bool IsCompleted
        {
            get { return m_isCompleted; }
            set { m_isCompleted = value; }
        }

        #region Name
        /// <summary>
        /// Name property
        /// </summary>
        override public string Name
        {
            get { return base.Name; }
            set
            {
                // The previous name is captured even when the new value is the same.
                // ValidateInsurancePlan compares against it to decide whether to rename the
                // company field.
                m_prevName = base.Name;
                PrePropertySet("Name", Name, value);
                base.Name = value;
                PostPropertySet("Name", value);
            }
        }

        /// <summary>
        /// PrevName property - HACK so that we handle editing of an existing plan correctly
        /// The host page cannot handle the change of currentRow, hence we have this...
        /// </summary>
        public string PrevName { get { return m_prevName; } }

        /// <summary>
        /// LastValidatedName property
        /// </summary>
        public string LastValidatedName { get { return m_lastValidatedName; } }


        #endregion

        /// <summary>
        /// W2Box14Index used by W2 Box 14 Pane
        /// </summary>
        public int W2Box14Index
        {
            get { return m_w2Box14Index; }
            set { m_w2Box14Index = value; }
        }


        /// <summary>
        /// CompanyPayrollFieldCalculateable property
        /// </summary>
        public bool CompanyPayrollFieldCalculateable
        {
            get
            {
                bool boolCompanyPayrollFieldCalculateable = false;

                if (CompanyPayrollField != null)
                {
                    boolCompanyPayrollFieldCalculateable = CompanyPayrollField.Calculateable;
                }
                else
                {
                    boolCompanyPayrollFieldCalculateable = false;
                }
                return boolCompanyPayrollFieldCalculateable;
            }

            set
            {
                if (CompanyPayrollField != null)
                {
                    CompanyPayrollField.Calculateable = value;
                }
            }
        }

        /// <summary>
        /// EmployeePayrollFieldCalculateable property
        /// </summary>
        public bool EmployeePayrollFieldCalculateable
        {
            get
            {
                bool boolEmployeePayrollFieldCalculateable = false;

                if (EmployeePayrollField != null)
                {
                    boolEmployeePayrollFieldCalculateable = EmployeePayrollField.Calculateable;
                }
                else
                {
                    boolEmployeePayrollFieldCalculateable = false;
                }
                return boolEmployeePayrollFieldCalculateable;
            }

            set
            {
                if (EmployeePayrollField != null)
                {
                    EmployeePayrollField.Calculateable = value;
                }
            }
        }

        /// <summary>
        /// BaseForCompanyContributionType property
        /// </summary>
        public BaseForCompanyContributionType BaseForCompanyContributionType
        {
            get { return m_baseCompanyCont; }
            set
            {
                // Any value other than Flat or Formula falls back to Flat.
                if (value == BaseForCompanyContributionType.Flat ||
                    value == BaseForCompanyContributionType.Formula)
                {
                    m_baseCompanyCont = value;
                }
                else
                {
                    m_baseCompanyCont = BaseForCompanyContributionType.Flat;
                }
            }
        }

        /// <summary>
        /// CompanyPayrollFieldMemo property.
        /// In addition to reading/writing the Memo property of the payroll field, it records the case
        /// where the memo field is saved while the payroll field is used.
        /// </summary>
        public bool CompanyPayrollFieldMemo
        {
            get
            {
                bool boolCompanyPayrollFieldMemo = false;

                if (CompanyPayrollField != null)
                {
                    boolCompanyPayrollFieldMemo = CompanyPayrollField.Memo;
                }
                else
                {
                    boolCompanyPayrollFieldMemo = false;
                }
                return boolCompanyPayrollFieldMemo;
            }

            set
            {
                SetCompanyPayrollFieldMemo(CompanyPayrollFieldMemoValidation.Validate, value);
            }
        }

        private void SetCompanyPayrollFieldMemo(CompanyPayrollFieldMemoValidation validationSetting, bool value)
        {
            if (CompanyPayrollField != null)
            {
                if (validationSetting == CompanyPayrollFieldMemoValidation.Validate &&
                    CompanyPayrollField.IsPRFieldUsed() &&
                    CompanyPayrollField.Memo != value)
                {
                    // A memo change on a company field already used on a transaction is not
                    // applied. Only the flag is set here, and ValidateInsurancePlan later throws
                    // BenefitUsedOnTransactionException for it.
                    m_memoUsedAndChanged = true;
                }
                else
                {
                    // now set the memo property
                    CompanyPayrollField.Memo = value;

                    // Memo company contributions post to no GL account, so both account numbers
                    // are zeroed.
                    if (value)
                    {
                        //memo is on and hence no GL Account needed
                        UsesLiabilityAccount = false;
                        LiabilityAccountNumber = 0;
                        ExpenseAccountNumber = 0;
                    }
                    else
                    {
                        //memo is off and hence will use a liability account
                        if (LiabilityAccountNumber == 0)
                        {
                            LiabilityAccountNumber =
                            PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Insurance);
                        }
                        if (ExpenseAccountNumber == 0)
                        {
                            ExpenseAccountNumber =
                            PayrollSetupWizardUtils.GetDefaultExpenseAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Insurance);
                        }
                    }
                    m_memoUsedAndChanged = false;
                }
            }
        }

        /// <summary>
        /// we don't support payroll field customization through this wizard. This is handled
        /// through the Setup Payroll Fields wizard. You cannot customize a payroll field
        /// and transfer it to this wizard! This method is where a distinction is made between
        /// what is an SPW field and what is not!
        /// </summary>
        override public bool Load()
        {
            // first let's seet all the payroll fields to null
            CompanyPayrollField = null;
            EmployeePayrollField = null;

            // reset all values (except the name)
            PayrollBenefitType = PayrollBenefitType.HealthInsurance;
            PlanContributorType = PlanContributorType.Company_And_Employee;

            AccountNumber = PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Insurance);
            ExpenseAccountNumber = PayrollSetupWizardUtils.GetDefaultExpenseAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Insurance);
            LiabilityAccountNumber = PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Insurance);
            UsesLiabilityAccount = false;


            // Bypass so that resetting the memo never records a used-and-changed state.
            SetCompanyPayrollFieldMemo(CompanyPayrollFieldMemoValidation.BypassValidation, false);

            // -1 is a valid W2 box index which corresponds to "don't show the contribution on W2"
            W2BoxIndex = -1;

            // same thing here
            W2Box14Index = -1;

            bool retVal = false;
            PlanContributorType type = PlanContributorType.None;

            // if the name is empty then we do not need to do anyhting, hence just create the payroll fields
            if (Name == string.Empty)
            {
                Create();
                IsCompleted = false;

                IsCompanyTaxabilitySet = false;
                IsEmployeeTaxabilitySet = false;
                return retVal;
            }

            //Name is not empty now check if there are payroll fields created or not

            PayrollField comp = null;
            PayrollField emp = null;

            //check if there are company and/or employee payroll fields which need to be
            // assigned to this plan. If there is none, then don't worry about it

            if (PayrollField.GetPayrollFieldsFromUnqualifiedName(this.Name, ref type, ref comp, ref emp))
            {
                //Initialize the fields to what we have got
                CompanyPayrollField = comp;
                EmployeePayrollField = emp;

                IsCompleted = true;
                retVal = true;
                //Initialize the properties of the company and employee payroll fields here

                //Change the contributor type correctly on load. You cannot rely on the
                //number of CompanyPayrollField, and EmployeePayrollField assigned.
                this.PlanContributorType = type;

                if (CompanyPayrollField != null)
                {
                    // This also sets CompanyPayPerPayCheckAmount when the formula is a flat one,
                    // so it must run before any code that reads that amount.
                    BaseForCompanyContributionType = LoadInfoFromCompanyFormula(CompanyPayrollField);
                    this.CompanyFormula = CompanyPayrollField.FormulaName;
                    // Bypass so that loading a memo value from a used field does not set the
                    // used-and-changed flag.
                    this.SetCompanyPayrollFieldMemo(CompanyPayrollFieldMemoValidation.BypassValidation, CompanyPayrollField.Memo);
                    this.UsesLiabilityAccount = CompanyPayrollField.Calculateable;
                    this.AccountNumber = (uint)CompanyPayrollField.Account;
                    this.LiabilityAccountNumber = (uint)CompanyPayrollField.Account;
                    this.ExpenseAccountNumber = (uint)CompanyPayrollField.ContraAccount;
                    this.PayrollBenefitType = CompanyPayrollField.BenefitType;
                    IsCompanyTaxabilitySet = true;
                }
                else // no company field, hence the contribution defaults to a flat amount.
                {
                    BaseForCompanyContributionType = BaseForCompanyContributionType.Flat;
                }

                if (EmployeePayrollField != null)
                {
                    // When both fields exist, the employee field's account replaces the company
                    // account assigned above.
                    this.AccountNumber = (uint)EmployeePayrollField.Account;
                    if (EmployeePayrollField.Calculateable == true)
                    {
                        this.EmployeeFormula = EmployeePayrollField.FormulaName;
                        this.EmployeePayPerPayCheckAmount = 0.00M;
                    }
                    else
                    {
                        this.EmployeeFormula = string.Empty;
                        // Employee deductions are stored as negative default amounts. A stored
                        // -25.00 loads as 25.00 per paycheck.
                        this.EmployeePayPerPayCheckAmount = (decimal)EmployeePayrollField.DefaultAmount * -1.0M;
                    }
                    this.W2BoxIndex = EmployeePayrollField.ShowPayrollFieldInW2Box;

                    //the value is -1 when the field is not shown in W-2 box 14
                    this.W2Box14Index = W2Defaults.Instance.GetW2Box14FieldUsingPayrollFieldIndex(
                                                                            EmployeePayrollField.Index);
                    // Only turns the flag on. A field not found in box 14 leaves it as it was.
                    if (this.W2Box14Index != -1)
                    {
                        m_showEmpContrOnW2 = true;
                    }

                    this.PayrollBenefitType = EmployeePayrollField.BenefitType;
                    // Keeps W2Box14Index in step when another field changes a box 14 slot. Each
                    // call to Load subscribes to the newly loaded field.
                    EmployeePayrollField.W2BoxUpdatedPayrollFieldUsed += new W2BoxUpdatedPayrollFieldUsedHandler(EmployeePayrollField_W2BoxUpdatedPayrollFieldUsed);
                    IsEmployeeTaxabilitySet = true;
                }

                // update the validate name
                m_lastValidatedName = Name;
            }
            return retVal;
        }

        protected BaseForCompanyContributionType LoadInfoFromCompanyFormula(PayrollField payrollfld)
        {
            BaseForCompanyContributionType baseCompanyContribution = BaseForCompanyContributionType.Flat;

            if (!string.IsNullOrEmpty(payrollfld.FormulaName))
            {
                string strFormula = payrollfld.LoadFormula(payrollfld.FormulaName);

                if (!string.IsNullOrEmpty(strFormula))
                {
                    try
                    {
                        string strContribType = null;
                        decimal decContribution = 0.0M;

                        // Captures the word after the opening quote that comes before " formula "
                        // (case-insensitive). For example, a formula beginning with "FLAT formula
                        // ... yields FLAT.
                        Match namesMatch = Regex.Match(strFormula, @"(?: *)(?:\"")(?: *)(?<ContribType>\w*)(?i: +formula )(?:.*)");

                        if (namesMatch.Groups.Count > 0)
                        {
                            strContribType = namesMatch.Groups["ContribType"].Value;
                        }

                        if (!string.IsNullOrEmpty(strContribType))
                        {
                            // Case-sensitive comparison, so "Flat" or "flat" falls through to the
                            // Formula classification.
                            if (string.Compare("FLAT", strContribType) == 0)
                            {

                                // Reads the flat amount written by the flat formula template. For
                                // example, ANSWER=-12.50 "The value user entered" yields 12.50.
                                Match valueMatch = Regex.Match(strFormula, "ANSWER=-(?<CompanyContribution>.*) \"The value user entered\"");

                                if (valueMatch.Success && valueMatch.Groups.Count > 0)
                                {
                                    // If parsing fails, decContribution stays 0, and the plan is
                                    // still classed as Flat with a zero company amount.
                                    decimal.TryParse(valueMatch.Groups["CompanyContribution"].Value, out decContribution);
                                    baseCompanyContribution = BaseForCompanyContributionType.Flat;
                                }
                                else
                                {
                                    baseCompanyContribution = BaseForCompanyContributionType.Formula;
                                }
                                this.CompanyPayPerPayCheckAmount = decContribution;
                            }
                            else
                            {
                                baseCompanyContribution = BaseForCompanyContributionType.Formula;
                            }
                        }
                        else
                        {
                            baseCompanyContribution = BaseForCompanyContributionType.Formula;
                        }
                    }
                    catch (SystemException) { baseCompanyContribution = BaseForCompanyContributionType.Formula; }
                }
            }

            return baseCompanyContribution;
        }

        /// <summary>
        /// call this when you do not have any information about the plan - this clears the two
        /// payroll fields
        /// </summary>
        override public bool Create()
        {
            CompanyPayrollField = null;
            EmployeePayrollField = null;
            return true;
        }

        /// <summary>
        /// Validates the plan, fills its constituent payroll fields and saves them for later.
        /// </summary>    
        public bool SaveForLater(bool singletonsSavedByParent, TaxInfoDefaults taxInfo)
        {
            // Any validation exception is swallowed and reported as false. In that case no field
            // is linked or saved.
            try { ValidateInsurancePlan(); }
            catch { return false; }

            switch (PlanContributorType)
            {
                case PlanContributorType.Company_And_Employee:
                    // Both fields are non-null here because ValidateInsurancePlan reserved both
                    // for this contributor type. Each field records the other's index as its
                    // related field.
                    CompanyPayrollField.RelatedField = EmployeePayrollField.Index;
                    EmployeePayrollField.RelatedField = CompanyPayrollField.Index;
                    SaveCompanyField();
                    SaveEmployeeField();
                    SaveCompanyFormula();
                    break;

                case PlanContributorType.Employee_Only:
                    // A single-field plan has no related field, so its link is set to 0.
                    EmployeePayrollField.RelatedField = 0;
                    SaveEmployeeField();
                    break;

                case PlanContributorType.Company_Only:
                    CompanyPayrollField.RelatedField = 0;
                    SaveCompanyField();
                    SaveCompanyFormula();
                    break;
            }

            if (EmployeePayrollField != null)
            {
                EmployeePayrollField.SaveForLater(singletonsSavedByParent);
            }
            if (CompanyPayrollField != null)
            {
                CompanyPayrollField.SaveForLater(singletonsSavedByParent);
            }
            return true;
        }

        // Save for later will not know anything about taxability settings for this insurance plan.
        // So not a good idea to call without the tax parameter
        override public bool SaveForLater(bool singletonsSavedByParent)
        {
            // This overload always returns false, because saving needs the taxability settings
            // passed to the other overload.
            return false;
        }

        override public bool Finish(bool singletonsSavedByParent)
        {
            PRDefaults.Instance.Save();
            return true;
        }

        override public void Delete(bool singletonsUpdatedByParent)
        {
            DeletePlan(singletonsUpdatedByParent);
        }

        public bool DeletePlan(bool singletonsUpdatedByParent)
        {
            //if the company payroll field is used then just throw an exception
            if (CompanyPayrollField != null && CompanyPayrollField.IsPRFieldUsed())
            {
                throw new BenefitUsedOnTransactionException();
            }
            if (EmployeePayrollField != null && EmployeePayrollField.IsPRFieldUsed())
            {
                throw new BenefitUsedOnTransactionException();
            }

            if (CompanyPayrollField != null)
            {
                CompanyPayrollField.Clear();
                CompanyPayrollField = null;
            }
            if (EmployeePayrollField != null)
            {
                EmployeePayrollField.Clear();
                EmployeePayrollField = null;
            }

            //fire an event that the plan has been deleted
            OnPlanDeleted();

            return true;
        }

        /// <summary>
        /// Returns the adjusted gross item list based on the plan contributor selected.
        /// </summary>
        override public BindingList<AdjustedGrossItem> GetAdjustedGrossItemList(PlanContributorType planContributor, bool employeeList, bool showTaxesOnly)
        {
            BindingList<AdjustedGrossItem> agList = null;
            PayrollField pfld = null;

            // set the type of PayrollField that we are going to pull out
            //  the AGI list from 
            switch (planContributor)
            {
                case PlanContributorType.Employee_Only:
                case PlanContributorType.Company_And_Employee:
                    pfld = EmployeePayrollField;
                    break;

                case PlanContributorType.Company_Only:
                    pfld = CompanyPayrollField;
                    break;
            }


            //  the AGI list from either the employee list or the company list
            if (employeeList)
            {
                // pfld is set only for the three real contributor types.
                agList = pfld.AGIListEmployee;
            }
            else
            {
                agList = pfld.AGIListCompany;
            }

            if (showTaxesOnly)
            {
                agList = m_payrollSetupWizard.SetupPayrollTaxes.FilterAGIList(agList);
            }
            return agList;
        }

        /// <summary>
        /// Marks the plan as completed and sets up the benefit type, category and
        /// taxability settings of its payroll fields.
        /// </summary>
        public void MarkThisInsurancePlanAsCompleted()
        {
            // The benefit type and category are copied onto the fields before the tax info is set
            // up, so the taxability rules see the current type.
            m_isCompleted = true;

            if (EmployeePayrollField != null)
            {
                EmployeePayrollField.BenefitType = PayrollBenefitType;
                EmployeePayrollField.PayrollFieldCategory = PayrollFieldCategory.Benefit;
                EmployeePayrollField.CompanyTax = false;
                SetupEmployeeTaxInfo();
            }

            if (CompanyPayrollField != null)
            {
                CompanyPayrollField.BenefitType = PayrollBenefitType;
                CompanyPayrollField.PayrollFieldCategory = PayrollFieldCategory.Benefit;
                CompanyPayrollField.CompanyTax = true;
                SetupCompanyTaxInfo();
            }
        }

        /// <summary>
        /// Saves the company field to the payroll fields database
        /// </summary>
        private bool SaveCompanyField()
        {
            // set all the properties of the payroll field
            CompanyPayrollField.BenefitType = PayrollBenefitType;
            CompanyPayrollField.PayrollFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
            CompanyPayrollField.Account = (int)LiabilityAccountNumber;
            CompanyPayrollField.ContraAccount = (int)ExpenseAccountNumber;
            // The company field is calculated when it posts to a liability account, or when it is
            // a memo with a formula. GetCompanyFormula returns text for every accepted insurance
            // type, so for those types the memo alone makes the field calculated.
            CompanyPayrollField.Calculateable = (UsesLiabilityAccount) ||
                                                (CompanyPayrollFieldMemo && !string.IsNullOrEmpty(GetCompanyFormula()));
            CompanyPayrollField.FormulaName = CompanyFormula;
            CompanyPayrollField.DefaultAmount = 0;

            CompanyPayrollField.PayrollFieldCategory = PayrollFieldCategory.Benefit;
            CompanyPayrollField.Memo = CompanyPayrollFieldMemo;
            CompanyPayrollField.RunningBalance = false;
            CompanyPayrollField.CompanyTax = true;

            CompanyPayrollField.ShowPayrollFieldInW2Box = -1;

            CompanyPayrollField.Status = PRStatusTracking.Saved;

            return true;
        }

        private void SetupEmployeeTaxInfo()
        {
            // Company-only plans have no employee field, so there is nothing to set up.
            if (PlanContributorType == PlanContributorType.Company_Only) 
                return;

            // Settings already applied or loaded are not overwritten.
            if (IsEmployeeTaxabilitySet)
                return;

            // The order matters: clear the bitmap, apply the taxability rules, mark taxability as
            // set, then always include employee gross.
            EmployeePayrollField.ClearAdjustBitMap();
            m_payrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRules(EmployeePayrollField);
            IsEmployeeTaxabilitySet = true;
            EmployeePayrollField.IncludeInAdjustBitMap(Resources.PayrollSetup_SetupPayrollTaxes_Employee_Gross_FieldName);
        }

        private void SetupCompanyTaxInfo()
        {
            if (PlanContributorType == PlanContributorType.Employee_Only)
                return;

            // Settings already applied or loaded are not overwritten.
            if (IsCompanyTaxabilitySet)
                return;

            CompanyPayrollField.ClearAdjustBitMap();
            m_payrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRules(CompanyPayrollField);
            IsCompanyTaxabilitySet = true;
            CompanyPayrollField.IncludeInAdjustBitMap(Resources.PayrollSetup_SetupPayrollTaxes_Employee_Gross_FieldName);

        }

        /// <summary>
        /// Saves the employee field to the payroll fields database
        /// </summary>
        private bool SaveEmployeeField()
        {
            // set all the properties of the payroll field

            this.EmployeePayrollField.BenefitType = PayrollBenefitType;
            this.EmployeePayrollField.PayrollFieldName = Name;
            this.EmployeePayrollField.Account = (int)AccountNumber;
            this.EmployeePayrollField.PayrollFieldCategory = PayrollFieldCategory.Benefit;
            if (EmployeePayrollField.Calculateable)
            {
                this.EmployeePayrollField.FormulaName = EmployeeFormula;
                this.EmployeePayrollField.DefaultAmount = 0;
            }
            else
            {
                this.EmployeePayrollField.FormulaName = string.Empty;
                // Inverse of the load conversion: 25.00 per paycheck is stored as a DefaultAmount
                // of -25.00.
                this.EmployeePayrollField.DefaultAmount = EmployeePayPerPayCheckAmount * -1.00M;
            }

            this.EmployeePayrollField.Memo = false;
            this.EmployeePayrollField.RunningBalance = false;
            this.EmployeePayrollField.CompanyTax = false;

            if (this.ShowEmpContrOnW2)
            {
                //this method fetches the W2 Box 14 index corresponding to the specified payroll field (@Index)
                if (W2Defaults.Instance.GetW2Box14FieldUsingPayrollFieldIndex(EmployeePayrollField.Index) == -1)
                {
                    // The box 14 slot is assigned only if this field has none yet, and the field
                    // records the slot it was given.
                    int w2BoxIndex = W2Defaults.Instance.FindFirstUnusedW2Box14Field();
                    W2Defaults.Instance.W2Box[w2BoxIndex] = (ushort)EmployeePayrollField.Index;
                    EmployeePayrollField.ShowPayrollFieldInW2Box = w2BoxIndex;
                }
            }
            else
            {
                if (W2Defaults.Instance.GetW2Box14FieldUsingPayrollFieldIndex(EmployeePayrollField.Index) != -1)
                {
                    EmployeePayrollField.ShowPayrollFieldInW2Box = -1;

                    int i = 0;
                    i = W2Defaults.Instance.GetW2Box14FieldUsingPayrollFieldIndex(EmployeePayrollField.Index);
                    // Same left shift as in RemovePayrollFieldFromW2Box14, starting at the slot
                    // looked up for this field, and the last slot is reset afterwards.
                    for (; i < W2Defaults.FirstW2Box14Index +
                                  W2Defaults.NumberOfW2Box14Fields - 1; i++)
                    {
                        W2Defaults.Instance.W2Box[i] = W2Defaults.Instance.W2Box[i + 1];
                    }
                    W2Defaults.Instance.W2Box[W2Defaults.FirstW2Box14Index +
                                              W2Defaults.NumberOfW2Box14Fields - 1] =
                                                (ushort)MiniPayrollField.None.Index;
                }
            }

            //set the employeePayrollField to saved state
            this.EmployeePayrollField.Status = PRStatusTracking.Saved;

            return true;
        }

        /// <summary>
        /// Handles W2 Box update notification genereated by the PayrollField object
        /// </summary>
        private void EmployeePayrollField_W2BoxUpdatedPayrollFieldUsed(object sender, W2BoxUpdatedPayrollFieldUsedArguments args)
        {
            //if the W2 Box is in the range of the W-2 box 14 fields, we need to recalculate the W2Box14Index because
            //another user might have changed the W2 box
            if (args.W2BoxIndexChanged >= W2Defaults.FirstW2Box14Index && args.W2BoxIndexChanged < (W2Defaults.FirstW2Box14Index + W2Defaults.NumberOfW2Box14Fields))
            {
                // The slot is looked up again because shifts caused by other fields can move this
                // field's position.
                this.W2Box14Index = W2Defaults.Instance.GetW2Box14FieldUsingPayrollFieldIndex(EmployeePayrollField.Index);
                EmployeePayrollField.ShowPayrollFieldInW2Box = this.W2Box14Index;
                if (this.W2Box14Index != -1)
                {
                    m_showEmpContrOnW2 = true;
                }
                else
                {
                    m_showEmpContrOnW2 = false;
                }
            }
        }

        #region Validation
        /// <summary>
        /// utility method to validate the insurance plan.
        /// </summary>    
        public void ValidateInsurancePlan()
        {
            // first check if the memo field has been changed illegally
            if (m_memoUsedAndChanged)
            {
                throw new BenefitUsedOnTransactionException();
            }

            //we throw a check here if the plan does not have a name
            if (Name == string.Empty)
            {
                throw new BlankBenefitNameException();
            }

            //check if name is a valid name.
            if (!PayrollField.ValidPayrollFieldName(Name))
            {
                throw new InvalidBenefitNameException();
            }

            // Check to see if the user name conflicts with any dictionary criteria.
            if (PayrollField.NameIsReservedFor(Name, (int)PayrollBenefitType, PayrollFieldCategory.Benefit) != null)
            {
                throw new ReservedFieldNameException();
            }

            int comp = -1;
            int emp = -1;

            // get the indexes of the company and employee payroll fields
            if (CompanyPayrollField != null) comp = CompanyPayrollField.Index;
            if (EmployeePayrollField != null) emp = EmployeePayrollField.Index;

            // this special case: there is only ONE payroll field for
            // short and long term disability

            int indexOfExistingCompany;
            int indexOfExistingEmployee;

            // Short- and long-term disability allow only one payroll field each across all plans.
            if (PayrollBenefitType == PayrollBenefitType.ShortTermDisability ||
                PayrollBenefitType == PayrollBenefitType.LongTermDisability)
            {
                indexOfExistingCompany = PayrollField.FindCompanyPayrollFieldIndex(PayrollFieldCategory.Benefit,
                                                                                    PayrollBenefitType);
                indexOfExistingEmployee = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.Benefit,
                                                                                    PayrollBenefitType);

                // if the existing company or employee values exist and are not the current ones then its a duplicate
                if ((((indexOfExistingEmployee != 0) &&
                                            (indexOfExistingEmployee != emp)) ||
                        ((indexOfExistingCompany != 0) &&
                                            (indexOfExistingCompany != comp))))
                {
                    throw new DuplicateBenefitException(Name);
                }
            }

            PayrollField.DuplicatePayrollFieldInfo info = null;

            //check if the name exists in the database. There are two conditions here
            //one when there is a CompanyPayrollField and another when there is not
            if (comp > 0)
            {
                //check the company payroll df first
                if (CompanyPayrollField.PayrollFieldName == Name ||
                    CompanyPayrollField.PayrollFieldName == PayrollSetupWizardUtils.AddCompanySuffix(Name))
                {
                    info = PayrollField.IsFieldNameUsed(CompanyPayrollField.PayrollFieldName, comp);
                }
                else
                {
                    info = PayrollField.IsFieldNameUsed(
                    PayrollSetupWizardUtils.AddCompanySuffix(Name), comp);
                }
            }
            else
            {
                if (PlanContributorType == PlanContributorType.Company_And_Employee ||
                    PlanContributorType == PlanContributorType.Company_Only)
                {
                    info = PayrollField.IsFieldNameUsed(
                            PayrollSetupWizardUtils.AddCompanySuffix(Name), comp);
                }
            }

            //if the company check produces NULL then check the employee payroll fields
            if (info == null)
            {
                //do all the checks for the employee payroll fields
                if (emp > 0)
                {
                    info = PayrollField.IsFieldNameUsed(Name, emp);
                }
                else
                {
                    if (PlanContributorType == PlanContributorType.Company_And_Employee ||
                        PlanContributorType == PlanContributorType.Employee_Only)
                    {
                        info = PayrollField.IsFieldNameUsed(Name, comp);
                    }
                }
            }

            // do we have a duplicate? if so then throw
            if (info != null)
            {
                if (PayrollBenefitType == PayrollBenefitType.ShortTermDisability ||
                    PayrollBenefitType == PayrollBenefitType.LongTermDisability)
                {
                    throw new DuplicateBenefitException(Name);
                }
                else
                {
                    throw new DuplicateBenefitNameException();
                }
            }

            if (!PayrollSetupWizardUtils.HasCompanySuffix(Name))
            {
                PayrollSetupWizardUtils.HasOldCompanySuffix(Name);
            }

            //dissociate the payroll fields not being used and reserve new one depending on the contributor type

            switch (PlanContributorType)
            {
                //if the user has specified the contributor type as COMPANY then free the employee payroll field
                case PlanContributorType.Company_Only:
                    if (EmployeePayrollField != null)
                    {
                        // The W-2 flag and box 14 slot are cleared while EmployeePayrollField is
                        // still set, because removal needs its Index.
                        ShowEmpContrOnW2 = false;
                        RemovePayrollFieldFromW2Box14();

                        //mark the employee field as unavailable
                        if (EmployeePayrollField.IsPRFieldUsed())
                        {
                            EmployeePayrollField.DefaultAmount = 0;
                            EmployeePayrollField.Calculateable = false;
                            EmployeePayrollField.Status = PRStatusTracking.InProgress;
                        }
                        else
                        {
                            EmployeePayrollField.Status = PRStatusTracking.NotUsed;
                            EmployeePayrollField.Clear();
                        }
                        EmployeePayrollField = null;
                    }
                    //reserve the company payroll fields if required
                    ReserveCompanyPayrollField();
                    // An existing company field is renamed only when it has no name or the plan
                    // was renamed.
                    if (CompanyPayrollField.PayrollFieldName == string.Empty || m_prevName != Name)
                    {
                        CompanyPayrollField.PayrollFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
                    }
                    break;

                //if the user wants the plan to be of employee paid category, then we need to free the
                //company payroll fields.
                case PlanContributorType.Employee_Only:
                    if (CompanyPayrollField != null)
                    {
                        // Same rule as for the employee field: a used company field is parked
                        // InProgress instead of being cleared.
                        if (CompanyPayrollField.IsPRFieldUsed())
                        {
                            CompanyPayrollField.DefaultAmount = 0;
                            CompanyPayrollField.Calculateable = false;
                            CompanyPayrollField.Status = PRStatusTracking.InProgress;
                        }
                        else
                        {
                            CompanyPayrollField.Clear();
                        }
                        CompanyPayrollField = null;
                    }
                    //reserve the employee payroll fields
                    ReserveEmployeePayrollField();
                    EmployeePayrollField.PayrollFieldName = Name;
                    break;

                // if there is no free payroll field then an exception is thrown
                case PlanContributorType.Company_And_Employee:
                    ReserveCompanyPayrollField();
                    ReserveEmployeePayrollField();

                    EmployeePayrollField.PayrollFieldName = Name;
                    CompanyPayrollField.PayrollFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
                    break;

                // None is rejected only after the name checks. Reached with None, no fields were
                // reserved or freed.
                case PlanContributorType.None:
                    throw new InvalidContributorException();
            }

            //check if the amounts are valid
            if (CompanyPayPerPayCheckAmount < 0)
            {
                throw new NegativeValueException("CompanyPayPerPayCheckAmount");
            }

            if (EmployeePayPerPayCheckAmount < 0)
            {
                throw new NegativeValueException("EmployeePayPerPayCheckAmount");
            }

            //check if the contribution is of formula base and does not have a formula name
            if (EmployeePayrollFieldCalculateable)
            {
                if (string.IsNullOrEmpty(EmployeeFormula))
                {
                    throw new BlankFormulaNameException(true);
                }
            }
            // Calculation Method as Formula
            if (CompanyPayrollFieldCalculateable && BaseForCompanyContributionType == BaseForCompanyContributionType.Formula)
            {
                if (string.IsNullOrEmpty(CompanyFormula))
                {
                    throw new BlankFormulaNameException(false);
                }
            }


            //if its successfully exited then this name has been validated
            m_lastValidatedName = Name;

            // confirm that the Plan is completed
            IsCompleted = true;
        }

        /// <summary>
        /// Reserve the employee payroll field
        /// </summary>
        private void ReserveEmployeePayrollField()
        {
            int employeeIndex = 0;
            if (EmployeePayrollField == null)
            {
                // if there are no employee payroll fields free, then you need to throw an exception
                if (PRDefaults.Instance.AvailableEmployeeFields == 0)
                {
                    throw new EmployeePayrollFldUnAvailabeException();
                }

                employeeIndex = PayrollField.FindEmptyEmployeePayrollField();
                EmployeePayrollField = new PayrollField(employeeIndex);
                EmployeePayrollField.PayrollFieldName = Name;
                EmployeePayrollField.Status = PRStatusTracking.InProgress;
            }
        }

        /// <summary>
        /// Reserve the company payroll field
        /// </summary>
        private void ReserveCompanyPayrollField()
        {
            int companyIndex = 0;
            if (CompanyPayrollField == null)
            {
                //if there are no company payroll fields free, then you need to throw an exception
                if (PRDefaults.Instance.AvailableCompanyFields == 0)
                {
                    throw new CompanyPayrollFldUnavailableException();
                }
                //Reserve a new payroll field
                companyIndex = PayrollField.FindEmptyCompanyPayrollField();
                CompanyPayrollField = new PayrollField(companyIndex);
                CompanyPayrollField.PayrollFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
                CompanyPayrollField.Status = PRStatusTracking.InProgress;
                // New company fields start as calculated, because company contributions are
                // computed by a formula.
                CompanyPayrollField.Calculateable = true;
            }
        }

        public void CopyPayrollFieldFrom(InsurancePlan plan)
        {
            int fieldIndex = 0;
            switch (this.PlanContributorType)
            {
                case PlanContributorType.Company_And_Employee:
                    // The source plan's field objects are shared, not copied.
                    if (plan.CompanyPayrollField != null)
                    {
                        CompanyPayrollField = plan.CompanyPayrollField;
                    }
                    else
                    {
                        fieldIndex = PayrollField.FindEmptyCompanyPayrollField();
                        CompanyPayrollField = new PayrollField(fieldIndex);
                        CompanyPayrollField.PayrollFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
                    }

                    if (plan.EmployeePayrollField != null)
                    {
                        EmployeePayrollField = plan.EmployeePayrollField;
                    }
                    else
                    {
                        fieldIndex = PayrollField.FindEmptyEmployeePayrollField();
                        EmployeePayrollField = new PayrollField(fieldIndex);
                        EmployeePayrollField.PayrollFieldName = Name;
                    }
                    break;

                case PlanContributorType.Employee_Only:
                    if (plan.EmployeePayrollField != null)
                    {
                        EmployeePayrollField = plan.EmployeePayrollField;
                    }
                    else
                    {
                        fieldIndex = PayrollField.FindEmptyEmployeePayrollField();
                        EmployeePayrollField = new PayrollField(fieldIndex);
                        EmployeePayrollField.PayrollFieldName = Name;
                    }

                    //free the contribuutor who was a company payroll field
                    if (plan.CompanyPayrollField != null)
                    {
                        // Blanking the name on the source plan's unused field releases it from
                        // that plan.
                        plan.CompanyPayrollField.PayrollFieldName = string.Empty;
                    }
                    break;

                case PlanContributorType.Company_Only:
                    if (plan.CompanyPayrollField != null)
                    {
                        CompanyPayrollField = plan.CompanyPayrollField;
                    }
                    else
                    {
                        fieldIndex = PayrollField.FindEmptyCompanyPayrollField();
                        CompanyPayrollField = new PayrollField(fieldIndex);
                        CompanyPayrollField.PayrollFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
                    }

                    //free the contributor who was an employee payroll field
                    if (plan.EmployeePayrollField != null)
                    {
                        plan.EmployeePayrollField.PayrollFieldName = string.Empty;
                    }
                    break;
            }
        }

        /// <summary>
        /// Associates the employee payroll field to a W2 index
        /// </summary>
        public void AddPayrollFieldToW2Box14()
        {
            int payrollFieldIndex = EmployeePayrollField.Index;

            // A field is never added twice. If it already has a box 14 slot, nothing changes.
            if (W2Defaults.Instance.GetW2Box14FieldUsingPayrollFieldIndex(payrollFieldIndex) == -1)
            {
                // The field is placed in the first free box 14 slot, which the left shift on
                // removal keeps contiguous.
                int tempPayrollIndex = W2Defaults.Instance.FindFirstUnusedW2Box14Field();
                W2Defaults.Instance.W2Box[tempPayrollIndex] = (ushort)payrollFieldIndex;
            }
        }

        /// <summary>
        /// Removes the association of the payroll field from the W2 box 14 field index
        /// </summary>
        public void RemovePayrollFieldFromW2Box14()
        {
            int payrollFieldIndex = EmployeePayrollField.Index;
            int w2Box14Index = W2Defaults.Instance.GetW2Box14FieldUsingPayrollFieldIndex(payrollFieldIndex);
            if (w2Box14Index != -1)
            {
                //loop through all the values from indexOfPayrollField to the end of the list
                // and shift each of these to the left by one to make up for the missing field.

                int i = 0;
                i = w2Box14Index;
                // Shifts every later box 14 slot one place left to close the gap. Example with
                // FirstW2Box14Index = F and NumberOfW2Box14Fields = 4, removing slot F+1: F+1
                // takes F+2, F+2 takes F+3, then F+3 is set to None below.
                for (; i < W2Defaults.FirstW2Box14Index +
                              W2Defaults.NumberOfW2Box14Fields - 1; i++)
                {
                    W2Defaults.Instance.W2Box[i] = W2Defaults.Instance.W2Box[i + 1];
                }
                //set the last W-2 Box 14 field to 0
                W2Defaults.Instance.W2Box[W2Defaults.FirstW2Box14Index +
                                          W2Defaults.NumberOfW2Box14Fields - 1] =
                                            (ushort)MiniPayrollField.None.Index;
            }
        }

        /// <summary>
        /// call this to free the payroll fields - so that the array which this includes now 
        /// becomes available to another payroll plan
        /// </summary>        
        public void FreePRFieldsForCompletedInsurancePlan()
        {
            switch (PlanContributorType)
            {
                case PlanContributorType.Employee_Only:
                    // The flag is cleared and the box 14 slot freed before the field is cleared
                    // and dropped, because removal reads its Index.
                    ShowEmpContrOnW2 = false;
                    RemovePayrollFieldFromW2Box14();
                    EmployeePayrollField.Clear();
                    EmployeePayrollField = null;
                    break;

                case PlanContributorType.Company_Only:
                    CompanyPayrollField.Clear();
                    CompanyPayrollField = null;
                    break;

                case PlanContributorType.Company_And_Employee:
                    ShowEmpContrOnW2 = false;
                    RemovePayrollFieldFromW2Box14();
                    EmployeePayrollField.Clear();
                    EmployeePayrollField = null;

                    CompanyPayrollField.Clear();
                    CompanyPayrollField = null;
                    break;

                default:
                    break;
            }
        }


        private string GetCompanyFormulaId()
        {
            // The formula ID uses at most the first 6 characters of the name, trimmed. For
            // example, "Dental Plan" gives "Dental" and "Med" gives "Med".
            int substringLength = Name.Length > 6 ?
                6 : Name.Length;
            string formulaName = Name.Substring(0, substringLength).Trim();
            switch (this.PayrollBenefitType)
            {
                case PayrollBenefitType.HealthInsurance:
                case PayrollBenefitType.DentalInsurance:
                case PayrollBenefitType.VisionInsurance:
                    return PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, formulaName);
                case PayrollBenefitType.ShortTermDisability:
                    return PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, Resources.PayrollSetup_CompanyInsurance_FormulaID_ShortDisability);
                case PayrollBenefitType.LongTermDisability:
                    return PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, Resources.PayrollSetup_CompanyInsurance_FormulaID_LongDisability);
            }
            // Reached only for PayrollBenefitType.None, where there is no formula ID.
            return string.Empty;
        }

        private string GetCompanyFormulaName()
        {
            switch (this.PayrollBenefitType)
            {
                case PayrollBenefitType.HealthInsurance:
                case PayrollBenefitType.DentalInsurance:
                case PayrollBenefitType.VisionInsurance:
                    return PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, this.Name);
                case PayrollBenefitType.ShortTermDisability:
                    return PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, Resources.PayrollSetup_CompanyInsurance_FormulaName_ShortDisability);
                case PayrollBenefitType.LongTermDisability:
                    return PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, Resources.PayrollSetup_CompanyInsurance_FormulaName_LongDisability);
            }
            return string.Empty;
        }

        private string GetCompanyFormula()
        {
            PayrollBenefitType current = PayrollBenefitType;
            switch (current)
            {
                case PayrollBenefitType.HealthInsurance:
                case PayrollBenefitType.DentalInsurance:
                case PayrollBenefitType.VisionInsurance:
                case PayrollBenefitType.ShortTermDisability:
                case PayrollBenefitType.LongTermDisability:
                    // The flat formula template receives the per-paycheck company amount as its
                    // placeholder value.
                    return string.Format(Resources.PayrollSetup_CompanyInsurance_Formula_Flat, this.CompanyPayPerPayCheckAmount);
            }
            return string.Empty;
        }

        private void SaveCompanyFormula()
        {
            string formulaID = GetCompanyFormulaId();
            string formula = string.Empty; 
            string formulaName = string.Empty;

            if (BaseForCompanyContributionType != BaseForCompanyContributionType.Formula)
            {
                formula = GetCompanyFormula();
                formulaName = GetCompanyFormulaName();
            }
            else
            {
                // A null formula tells SaveInternal not to write a tax table. The user's existing
                // formula is referenced by name only.
                formula = null;
                formulaName = CompanyFormula;
            }

                       
            CompanyPayrollField.ContraAccount = (int)ExpenseAccountNumber;
            CompanyPayrollField.Account = (int)LiabilityAccountNumber;

            SaveInternal(formulaID, formula, formulaName, CompanyPayrollField);
        }

        private void SaveInternal(string formulaID, string formula, string formulaName, PayrollField prField)
        {
            uint year = GLPeriods.Instance.YearOfCurrentPeriod;
            string fullFormulaName = UserTaxTable.CreateFullFormulaName(formulaName, year);

            prField.Memo = this.CompanyPayrollFieldMemo;
            prField.FormulaName = formulaName;
            prField.PayrollFieldCategory = PayrollFieldCategory.Benefit;
            prField.BenefitType = PayrollBenefitType;
            prField.Status = PRStatusTracking.Saved;

            //persist the payroll defaults
            PRDefaults.Instance.Save();

            // A tax table is written only for calculated fields with generated formula text.
            // Formula-based plans keep their own user formula untouched.
            if (prField.Calculateable && formula != null)
            {
                // An existing table with the same name for the current year is updated in place.
                // Otherwise a new table gets an ID generated from formulaID.
                UserTaxTable taxTable = UserTaxTable.GetUserTaxTableByName(prField.FormulaName, year);
                if (taxTable == null)
                {
                    taxTable = new UserTaxTable();
                    taxTable.GenerateUniqueId(formulaID);
                }
                taxTable.Formula = formula;
                taxTable.Name = fullFormulaName;
                taxTable.TaxType = TaxType.Miscellaneous;
                taxTable.Classification = FormulaClassification.Addition;
                taxTable.GovernmentType = 2;
                taxTable.Residence.Locality = string.Empty;
                taxTable.FilingStatus = 3;
                taxTable.TaxReport = false;
                taxTable.TransactionAuditDescription = "Payroll Setup Wizard";
                taxTable.Save();
            }

        }
        #endregion

        #endregion

        #region private methods
        private void OnPlanDeleted()
        {
            if (PlanDeleted != null)
            {
                // The current name is passed, so listeners identify the plan by the name it has at
                // deletion.
                PlanDeleted(Name);
            }
        }
        #endregion
    }
}
