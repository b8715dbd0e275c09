using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Text.RegularExpressions;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.Properties;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// FSAPlan
    /// </summary>
    public class FSAPlan : ExpensePayrollBenefit
    {
        // These are the names of specific FSAPlans.
        public const string MedicalCare = "MedFSA";
        public const string DependentCare = "DepFSA";
        public const string HealthSavingsAccount = "HealthSav";
        public const string AdoptionAssistance = "Adopt";

        // private field variables
        decimal m_companyContribution;
        int m_sequence;
        bool m_isCompleted;
        PayrollSetupWizardModel m_payrollSetupWizard;
        BaseForCompanyContributionType m_baseCompanyCont;
        BaseForCompanyContributionType m_originalBaseCompanyCont;
        BaseForEmployeeContributionType m_baseEmployeeCont;
        BaseForEmployeeContributionType m_originalBaseEmployeeCont;
        string m_companyFormulaName;
        string m_employeeFormulaName;
        bool m_companyFieldWasLoaded;
        bool m_employeeFieldWasLoaded;

        [System.Runtime.InteropServices.DllImport("basics.dll", EntryPoint = "?ClearGeneralCache@@YGXXZ", ExactSpelling = true)]
        public static extern void ClearGeneralCache();

        /// <param name="payrollSetupWizard"></param>
        /// <param name="payrollFieldName"></param>
        public FSAPlan(PayrollSetupWizardModel payrollSetupWizard, string payrollFieldName)
            : base(payrollFieldName)
        {
            m_payrollSetupWizard = payrollSetupWizard;
            PlanContributorType = PlanContributorType.OnlyEmployee;
            OriginalPlanContributorType = PlanContributorType.OnlyEmployee;
            IsCompleted = false;
            BaseForCompanyContributionType = BaseForCompanyContributionType.UserEnteredAmount;
            BaseForEmployeeContributionType = BaseForEmployeeContributionType.UserEnteredAmount;
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
                // Setting the name also picks the benefit type that Load uses to find fields. An
                // unknown name leaves the benefit type unchanged.
                if (value == MedicalCare)
                {
                    PayrollBenefitType = PayrollBenefitType.AdjustedGrossFSAAmount;
                }
                else if (value == DependentCare)
                {
                    PayrollBenefitType = PayrollBenefitType.AdjustedGrossDependentFSAAmount;
                }
                else if (value == HealthSavingsAccount)
                {
                    PayrollBenefitType = PayrollBenefitType.AdjustedGrossHSAAmount;
                }
                else if (value == AdoptionAssistance)
                {
                    PayrollBenefitType = PayrollBenefitType.AdjustedGrossAdoptionAssistanceAmount;
                }
            }
        }


        /// <summary>
        /// Gets or sets the company contribution limit.
        /// </summary>
        /// <value>The company limit.</value>
        public virtual decimal CompanyContribution
        {
            get { return m_companyContribution; }
            set
            {
                PrePropertySet("CompanyContribution", CompanyContribution, value);
                m_companyContribution = value;
                PostPropertySet("CompanyContribution", value);
            }
        }

        public virtual decimal OriginalCompanyContribution { get; set; }

        /// <summary>
        /// Gets or sets the  payroll field sequence .
        /// </summary>
        /// <value>The sequence.</value>
        public virtual int Sequence
        {
            get { return m_sequence; }
            set
            {
                PrePropertySet("Sequence", Sequence, value);
                m_sequence = value;
                PostPropertySet("Sequence", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is completed.
        /// </summary>
        /// <value><c>true</c> if this instance is completed; otherwise, <c>false</c>.</value>
        public virtual bool IsCompleted
        {
            get { return m_isCompleted; }
            set
            {
                PrePropertySet("IsCompleted", IsCompleted, value);
                m_isCompleted = value;
                PostPropertySet("IsCompleted", value);
            }
        }

        /// <summary>
        /// true if we should save W2 info for this fsa plan.
        /// </summary>
        /// <value><c>true</c> if [save W2 info]; otherwise, <c>false</c>.</value>
        public virtual bool SaveW2Info
        {
            get
            {
                PlanContributorType pct = PlanContributorType;
                bool companyContributes = (pct == PlanContributorType.OnlyCompany) || (pct == PlanContributorType.BothCompanyAndEmployee);
                // Only HSA, adoption and dependent care need W2 info, and only when the company
                // contributes.
                bool planIsOneWith12Code = ((Name == HealthSavingsAccount) ||
                                            (Name == AdoptionAssistance) ||
                                            (Name == DependentCare));
                return companyContributes && planIsOneWith12Code;
            }
        }

        public BaseForCompanyContributionType BaseForCompanyContributionType
        {
            get { return m_baseCompanyCont; }
            set
            {
                // Only UserEnteredAmount and DeductionAmount are kept; any other value is stored
                // as UserEnteredAmount. The three setters below follow the same rule.
                if (value == BaseForCompanyContributionType.UserEnteredAmount || value == BaseForCompanyContributionType.DeductionAmount)
                    m_baseCompanyCont = value;
                else
                    m_baseCompanyCont = BaseForCompanyContributionType.UserEnteredAmount;
            }
        }

        protected BaseForCompanyContributionType OriginalBaseForCompanyContributionType
        {
            get { return m_originalBaseCompanyCont; }
            set
            {
                if (value == BaseForCompanyContributionType.UserEnteredAmount || value == BaseForCompanyContributionType.DeductionAmount)
                    m_originalBaseCompanyCont = value;
                else
                    m_originalBaseCompanyCont = BaseForCompanyContributionType.UserEnteredAmount;
            }
        }

        public BaseForEmployeeContributionType BaseForEmployeeContributionType
        {
            get { return m_baseEmployeeCont; }
            set
            {
                if (value == BaseForEmployeeContributionType.UserEnteredAmount || value == BaseForEmployeeContributionType.DeductionAmount)
                    m_baseEmployeeCont = value;
                else
                    m_baseEmployeeCont = BaseForEmployeeContributionType.UserEnteredAmount;
            }
        }

        protected BaseForEmployeeContributionType OriginalBaseForEmployeeContributionType
        {
            get { return m_originalBaseEmployeeCont; }
            set
            {
                if (value == BaseForEmployeeContributionType.UserEnteredAmount || value == BaseForEmployeeContributionType.DeductionAmount)
                    m_originalBaseEmployeeCont = value;
                else
                    m_originalBaseEmployeeCont = BaseForEmployeeContributionType.UserEnteredAmount;
            }
        }

        public string CompanyFormulaName
        {
            get { return m_companyFormulaName; }
            set
            {
                m_companyFormulaName = value;
            }
        }

        public string EmployeeFormulaName
        {
            get { return m_employeeFormulaName; }
            set
            {
                m_employeeFormulaName = value;
            }
        }

        protected PlanContributorType OriginalPlanContributorType { get; set; }


        /// <summary>
        /// Sets up default GL account for completed plan.
        /// </summary>
        public void SetUpDefaultGLAccountForCompletedPlan()
        {
            if (AccountNumber <= 0)
            {
                if ((PlanContributorType == PlanContributorType.OnlyEmployee) ||
                    (PlanContributorType == PlanContributorType.BothCompanyAndEmployee))
                {
                    AccountNumber = PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.FlexibleSpending);
                }
            }

            // Liability and expense defaults are filled only when both accounts are unset, so a
            // partly set pair is left alone.
            if ((LiabilityAccountNumber <= 0) && (ExpenseAccountNumber <= 0))
            {
                if ((PlanContributorType == PlanContributorType.OnlyCompany) ||
                    (PlanContributorType == PlanContributorType.BothCompanyAndEmployee))
                {
                    LiabilityAccountNumber = PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Retirement);
                    ExpenseAccountNumber = PayrollSetupWizardUtils.GetDefaultExpenseAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Retirement);
                }
            }
        }

        /// <summary>
        /// Verify that there are enough free fields to accomodate the change.
        /// We check for unavailable PRFields when the plan contributor type
        /// changes.
        /// </summary>
        /// <returns>
        /// The PlanContributorType causing the conflict.
        /// </returns>
        public PlanContributorType UnavailablePlanContributorType
        {
            get
            {
                PlanContributorType contributor = PlanContributorType.Neither;
                switch (PlanContributorType)
                {
                    case PlanContributorType.OnlyCompany:
                        // An existing field needs no free slot, so only a missing field counts
                        // against AvailableCompanyFields.
                        if ((CompanyPayrollField == null) && (PRDefaults.Instance.AvailableCompanyFields < 1))
                        {
                            contributor = PlanContributorType.OnlyCompany;
                        }
                        break;

                    case PlanContributorType.OnlyEmployee:
                        if ((EmployeePayrollField == null) && (PRDefaults.Instance.AvailableEmployeeFields < 1))
                        {
                            contributor = PlanContributorType.OnlyEmployee;
                        }
                        break;

                    // When both contributors are chosen and both sides lack a free slot, the
                    // result is BothCompanyAndEmployee. A side that already has a field never
                    // conflicts.
                    case PlanContributorType.BothCompanyAndEmployee:
                        if ((CompanyPayrollField == null) && (PRDefaults.Instance.AvailableCompanyFields < 1))
                        {
                            contributor = PlanContributorType.OnlyCompany;
                        }
                        if ((EmployeePayrollField == null) && (PRDefaults.Instance.AvailableEmployeeFields < 1))
                        {
                            if (contributor == PlanContributorType.OnlyCompany)
                            {
                                contributor = PlanContributorType.BothCompanyAndEmployee;
                            }
                            else
                            {
                                contributor = PlanContributorType.OnlyEmployee;
                            }
                        }
                        break;
                }
                return contributor;
            }
        }

        /// <summary>
        /// Reserves pr fields for completed fsa plans.
        /// </summary>
        public void ReservePRFieldForCompletedFSAPlan()
        {
            if (IsCompleted)
            {
                int index;
                switch (PlanContributorType)
                {
                    case PlanContributorType.OnlyEmployee:
                        // An employee-only plan releases any company field it held before. The
                        // next case does the reverse.
                        if (CompanyPayrollField != null) {DeletePayrollField(PlanContributorType.OnlyCompany);}
                        if (EmployeePayrollField == null)
                        {
                            // An index of 0 means no field is free. The field stays null, and the
                            // name assignment below then throws.
                            index = PayrollField.FindNamedOrEmptyEmployeePayrollFieldIndex(Name, null);
                            if (index != 0) {EmployeePayrollField = new PayrollField(index);}
                        }
                        EmployeePayrollField.PayrollFieldName = Name;
                        break;
                    case PlanContributorType.OnlyCompany:
                        if (EmployeePayrollField != null) {DeletePayrollField(PlanContributorType.OnlyEmployee);}
                        // Company fields use the plan name with the company suffix, so they don't
                        // clash with the employee field of the same plan.
                        string companyFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
                        if (CompanyPayrollField == null)
                        {
                            index = PayrollField.FindNamedOrEmptyCompanyPayrollFieldIndex(companyFieldName, null);
                            if (index != 0) {CompanyPayrollField = new PayrollField(index);}
                        }
                        CompanyPayrollField.PayrollFieldName = companyFieldName;
                        break;
                    case PlanContributorType.BothCompanyAndEmployee:
                    default:
                        string bothEmployeeFieldName = PayrollSetupWizardUtils.AddCompanySuffix(Name);
                        if (CompanyPayrollField == null)
                        {
                            index = PayrollField.FindNamedOrEmptyCompanyPayrollFieldIndex(bothEmployeeFieldName, null);
                            if (index != 0) {CompanyPayrollField = new PayrollField(index);}
                        }
                        CompanyPayrollField.PayrollFieldName = bothEmployeeFieldName;
                        if (EmployeePayrollField == null)
                        {
                            index = PayrollField.FindNamedOrEmptyEmployeePayrollFieldIndex(Name, null);
                            if (index != 0) {EmployeePayrollField = new PayrollField(index);}
                        }
                        EmployeePayrollField.PayrollFieldName = Name;
                        break;
                }
            }
        }

        /// <summary>
        /// Frees the pr fields for completed fsa plans.
        /// </summary>
        public void FreePRFieldsForCompletedFSAPlan()
        {
            if (IsCompleted)
            {
                switch (PlanContributorType)
                {
                    case PlanContributorType.OnlyEmployee:
                        DeletePayrollField(PlanContributorType.OnlyEmployee);
                        break;
                    case PlanContributorType.OnlyCompany:
                        DeletePayrollField(PlanContributorType.OnlyCompany);
                        break;
                    case PlanContributorType.BothCompanyAndEmployee:
                        DeletePayrollField(PlanContributorType.OnlyCompany);
                        DeletePayrollField(PlanContributorType.OnlyEmployee);
                        break;
                }
            }
        }

        /// <summary>
        /// Loads an FSAPlan from the PayrollField table, if it exists.
        /// </summary>
        /// <param name="payrollSetupWizardModel">The payroll setup wizard model.</param>
        /// <param name="payrollFieldName">Name of the payroll field.</param>
        public static FSAPlan Load(PayrollSetupWizardModel payrollSetupWizardModel, string payrollFieldName)
        {
            FSAPlan plan = new FSAPlan(payrollSetupWizardModel, payrollFieldName);
            if (plan.Load()) {return plan;}
            return null;
        }

        /// <summary>
        /// Loads this object.
        /// </summary>
        public override bool Load()
        {
            bool success = false;
            base.Load();
            // load company portion of the fsa plan
            int companyIndex = PayrollField.FindCompanyPayrollFieldIndex(PayrollFieldCategory.GlobalFSA,
                                                                         PayrollBenefitType);

            // load employee portion of the fsa plan
            int employeeIndex = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory.GlobalFSA,
                                                                           PayrollBenefitType);

            if (companyIndex != 0)
            {
                CompanyPayrollField = new PayrollField(companyIndex);
            }
            if (employeeIndex != 0)
            {
                EmployeePayrollField = new PayrollField(employeeIndex);
            }
            // A plan loads only when a field is in Used status. The company field decides first,
            // and the employee field then upgrades the plan to Both. Neither in use returns false,
            // and the static Load then yields null.
            if ((CompanyPayrollField != null) && (CompanyPayrollField.Status == PRStatusTracking.Used))
            {
                // employer portion was loaded
                m_companyFieldWasLoaded = true;
                LoadCompanyInfo();
                // The sequence comes from the company field when there is one, otherwise from the
                // employee field.
                Sequence = CompanyPayrollField.Sequence;
                if ((EmployeePayrollField != null) && (EmployeePayrollField.Status == PRStatusTracking.Used))
                {
                    // employee portion was also loaded
                    m_employeeFieldWasLoaded = true;
                    LoadEmployeeInfo();
                    PlanContributorType = PlanContributorType.BothCompanyAndEmployee;
                    OriginalPlanContributorType = PlanContributorType.BothCompanyAndEmployee;
                    // Taxability rules are already on the loaded fields, so the Set*TaxInfoFields
                    // steps will not reapply them.
                    IsEmployeeTaxabilitySet = true;
                }
                else
                {
                    // employee portion not loaded
                    PlanContributorType = PlanContributorType.OnlyCompany;
                    OriginalPlanContributorType = PlanContributorType.OnlyCompany;
                }
                IsCompleted = true;
                IsCompanyTaxabilitySet = true;
                success = true;
            }
            else if ((EmployeePayrollField != null) && (EmployeePayrollField.Status == PRStatusTracking.Used))
            {
                // employee portion was loaded
                m_employeeFieldWasLoaded = true;
                LoadEmployeeInfo();
                // company portion not loaded
                PlanContributorType = PlanContributorType.OnlyEmployee;
                OriginalPlanContributorType = PlanContributorType.OnlyEmployee;
                Sequence = EmployeePayrollField.Sequence;
                IsCompleted = true;
                IsEmployeeTaxabilitySet = true;
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Loads the company info.
        /// </summary>
        void LoadCompanyInfo()
        {
            CompanyFormulaName = CompanyPayrollField.FormulaName;
            BaseForCompanyContributionType = LoadInfoFromCompanyFormula(CompanyPayrollField);
            OriginalBaseForCompanyContributionType = BaseForCompanyContributionType;
        }

        /// <summary>
        /// Loads the employee info.
        /// </summary>
        void LoadEmployeeInfo()
        {
            EmployeeFormulaName = EmployeePayrollField.FormulaName;
            BaseForEmployeeContributionType = LoadInfoFromEmployeeFormula(EmployeePayrollField);
            OriginalBaseForEmployeeContributionType = BaseForEmployeeContributionType;
        }

        private void DecodeCompanyContribution()
        {
            if (PayrollBenefitType == PayrollBenefitType.AdjustedGrossHSAAmount)
            {
                // For HSA, the FLAT amounthard coded into Payroll Manager's formula
                // is an expense amount. Not only that, but it's a negative number
                // where as we want to store this internally as a positive number.
                CompanyContribution = ((decimal) CompanyPayrollField.DefaultAmount) * -1;
                OriginalCompanyContribution = CompanyContribution;
            }
        }

        /// <summary>
        /// Loads the info from formula.
        /// </summary>
        /// <param name="payrollfld">The payrollfld.</param>
        protected BaseForCompanyContributionType LoadInfoFromCompanyFormula(PayrollField payrollfld)
        {
            BaseForCompanyContributionType type = BaseForCompanyContributionType.UserEnteredAmount;
            if (!String.IsNullOrEmpty(payrollfld.FormulaName))
            {
                string formula = payrollfld.LoadFormula();
                if (!String.IsNullOrEmpty(formula))
                {
                    try
                    {
                        decimal contribution = 0.0M;     // either a company or employee contribution
                        // This captures the word after an opening quote and before " formula ",
                        // case-insensitive on "formula". The match against "FLAT" below is
                        // case-sensitive.
                        Match formulaParts = Regex.Match(formula,
                            "(?: *)(?:\")(?: *)(?<ContribType>\\w*)(?i: +formula )(?:.*)");
                        if (formulaParts.Success && formulaParts.Groups.Count > 0)
                        {
                            string formulaType = formulaParts.Groups["ContribType"].Value;
                            if (String.Compare("FLAT", formulaType) == 0) // matches Flat formula
                            {
                                Match annualParts;
                                // An HSA flat formula stores the amount as ANSWER=-(n) followed by
                                // a fixed description. Other plans store it as A=(n);.
                                if (PayrollBenefitType == PayrollBenefitType.AdjustedGrossHSAAmount)
                                {
                                    annualParts = Regex.Match(formula,
                                                              "ANSWER=-\\((?<CompanyContribution>.*)\\) \"The value user entered\"");
                                }
                                else
                                {
                                    annualParts = Regex.Match(formula,
                                                              "A=\\((?<CompanyContribution>.*)\\);");
                                }
                                if (annualParts.Success && annualParts.Groups.Count > 0)
                                {
                                    // If the parse fails, the contribution is left at 0 and is
                                    // still reported as UserEnteredAmount.
                                    Decimal.TryParse(annualParts.Groups["CompanyContribution"].Value, out contribution);
                                    type = BaseForCompanyContributionType.UserEnteredAmount;
                                }
                                else
                                {
                                    // This is a flat formula whose amount can't be found, so it is
                                    // treated as a deduction-based plan, and the contribution is
                                    // reset to 0 below.
                                    type = BaseForCompanyContributionType.DeductionAmount;
                                }
                                CompanyContribution = contribution;
                                OriginalCompanyContribution = contribution;
                            }
                            else   // not a match for Flat formula
                            {
                                type = BaseForCompanyContributionType.DeductionAmount;
                            }
                        }
                        else
                        {
                            type = BaseForCompanyContributionType.DeductionAmount;
                        }

                    }
                    catch (SystemException)
                    {
                        type = BaseForCompanyContributionType.DeductionAmount;
                    }
                }
            }
            // There is not a formula name associated with the payroll field;
            // it could still be a flat plan and staff could have changed the
            // DefaultAmount property.
            else if (!payrollfld.Calculateable)
            {
                type = BaseForCompanyContributionType.DeductionAmount;
            }
            return type;
        }

        /// <param name="payrollfld"></param>
        protected BaseForEmployeeContributionType LoadInfoFromEmployeeFormula(PayrollField payrollfld)
        {
            BaseForEmployeeContributionType type = BaseForEmployeeContributionType.UserEnteredAmount;
            if (!String.IsNullOrEmpty(payrollfld.FormulaName))
            {
                string formula = payrollfld.LoadFormula();
                if (!String.IsNullOrEmpty(formula))
                {
                    try
                    {
                        Match formulaParts = Regex.Match(formula,
                            "(?: *)(?:\")(?: *)(?<ContribType>\\w*)(?i: +formula )(?:.*)");
                        if (formulaParts.Success && formulaParts.Groups.Count > 0)
                        {
                            string formulaType = formulaParts.Groups["ContribType"].Value;
                            if (String.Compare("FLAT", formulaType) == 0) // matches Flat formula
                            {
                                type = BaseForEmployeeContributionType.UserEnteredAmount;
                            }
                            else   // not a match for Flat formula
                            {
                                type = BaseForEmployeeContributionType.DeductionAmount;
                            }
                        }
                        else
                        {
                            type = BaseForEmployeeContributionType.DeductionAmount;
                        }
                    }
                    catch (SystemException)
                    {
                        type = BaseForEmployeeContributionType.DeductionAmount;
                    }
                }
            }
            // There is not a formula name associated with the payroll field;
            // it could still be a flat plan and staff could have changed the
            // DefaultAmount property.
            else if ((payrollfld.BenefitType != PayrollBenefitType.AdjustedGrossHSAAmount) && !payrollfld.Calculateable)
            {
                type = BaseForEmployeeContributionType.DeductionAmount;
            }
            return type;
        }

        /// <summary>
        /// Saves for later.
        /// In this case, we do nothing because this is an FSAPlan;
        /// this function is implemented within the subclasses, however.
        /// </summary>
        /// <remarks>
        ///   <para>
        /// An FSAPlan cannot stand alone; it must be related to another FSAPlan
        /// when used in a Setup Wizard.
        ///   </para>
        ///   <para>
        /// It was implemented in the plan classes, but not this one,
        /// as a feature of the Setup Wizard.
        ///   </para>
        /// </remarks>
        /// <param name="singletonsSavedByParent">
        ///   Whether or not some unserializable element in this instance has been saved
        ///   by its parent, before the current save operation, causing the current save
        ///   operation to skip this element.
        /// </param>
        /// <returns>
        /// Whether or not the unique content associated with this plan and stored by
        /// instances of this class has been subjected to adjustment by its parent.
        /// Some but not all types of plans alter their own content to maintain the
        /// right balance between plans of their recognized related plan type,
        /// which can be another instance of this class.
        /// </returns>
        public override bool SaveForLater(bool singletonsSavedByParent)
        {
            return false;
        }

        public override BindingList<AdjustedGrossItem> GetAdjustedGrossItemList(
            PlanContributorType planContributor,
            bool employeeList,
            bool showTaxesOnly)
        {
            BindingList<AdjustedGrossItem> itemList = null;
            PayrollField theField = null;
            switch (planContributor)
            {
                case PlanContributorType.OnlyEmployee:
                case PlanContributorType.BothCompanyAndEmployee:
                    theField = EmployeePayrollField;
                    break;

                case PlanContributorType.OnlyCompany:
                    theField = CompanyPayrollField;
                    break;
            }
            // theField is null for PlanContributorType.Neither, and for a contributor whose field
            // was never reserved.
            if (employeeList)
            {
                itemList = theField.AGIListEmployee;
            }
            else
            {
                itemList = theField.AGIListCompany;
            }
            // honor the showtaxesonly parameter
            if (showTaxesOnly)
            {
                itemList = m_payrollSetupWizard.SetupPayrollTaxes.FilterAGIList(itemList);
            }
            return itemList;
        }

        /// <summary>
        /// When we set up the fsa plans, we haven't yet decided whether they are
        /// company-based or employee-based. We've only cycled through the wizard
        /// model.
        /// </summary>
        /// <param name="singletonsSavedByParent"></param>
        /// <param name="taxinfo"></param>
        // ReSharper disable once UnusedMethodReturnValue.Global
        // ReSharper disable once MemberCanBePrivate.Global
        public bool SaveForLater(bool singletonsSavedByParent, TaxInfoDefaults taxinfo)
        {
            switch (PlanContributorType)   // see PlanContributorType
            {
                case PlanContributorType.Neither:
                    // Nothing to do.
                    break;

                case PlanContributorType.OnlyEmployee:
                    return SaveEmployeeFSAPlan(taxinfo);

                case PlanContributorType.OnlyCompany:
                    return SaveCompanyFSAPlan(taxinfo);

                case PlanContributorType.BothCompanyAndEmployee:
                    return SaveBoth(taxinfo);
            }
            return false;
        }

        bool SaveEmployeeFSAPlan(TaxInfoDefaults taxinfo)
        {
            bool calculatable = GetEmployeeCalculatable();
            string formulaId = GetEmployeeFormulaId();
            string formulaString;
            string formulaName;
            if (BaseForEmployeeContributionType != BaseForEmployeeContributionType.DeductionAmount)
                {
                    formulaString = GetEmployeeFormula();
                    formulaName = GetEmployeeFormulaName();
                }
            else  // deduction formula
            {
                formulaString = null;
                formulaName = EmployeeFormulaName;
            }

            // if there was a company payroll field on this plan, free it
            if (PlanContributorType == PlanContributorType.OnlyEmployee)
            {
                DeletePayrollField(PlanContributorType.OnlyCompany);
                EmployeePayrollField.RelatedField = 0;
            }
            EmployeePayrollField.Account = (int)AccountNumber;
            EmployeePayrollField.CompanyTax = false;
            decimal defaultAmount = 0;
            // A newly reserved field starts at 0. A loaded field keeps its saved default amount.
            if (m_employeeFieldWasLoaded)
            {
                defaultAmount = (decimal)EmployeePayrollField.DefaultAmount;   // keep what was there
            }

            SaveInternal(calculatable, EmployeePayrollField, Name, formulaId, formulaName,
                         defaultAmount, formulaString,
                         taxinfo);
            return true;
        }

        String GetEmployeeFormulaId()
        {
            switch (Name)
            {
                case MedicalCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_MedicalCare);

                case DependentCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_DependentCare);

                case HealthSavingsAccount:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_HealthSavingsAccount);

                case AdoptionAssistance:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_AdoptionAssistance);

                // An unknown plan name gets an empty formula ID, name and formula.
                default:
                    return String.Empty;
            }
        }

        String GetEmployeeFormulaName()
        {
            switch (Name)
            {
                case MedicalCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee,
                                                                     Resources.PayrollSetup_FSAPlan_FormulaName_MedicalCare);

                case DependentCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee,
                                                                     Resources.PayrollSetup_FSAPlan_FormulaName_DependentCare);

                case HealthSavingsAccount:
                    // HSA has no employee formula name, matching the empty employee formula below.
                    return String.Empty;

                case AdoptionAssistance:
                    return
                        PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee,
                                                                     Resources.PayrollSetup_FSAPlan_FormulaName_AdoptionAssistance);

                default:
                    return String.Empty;
            }
        }

        String GetEmployeeFormula()
        {
            String formula = String.Empty;
            switch (Name)
            {
                case MedicalCare:
                    switch (PlanContributorType)    // see PlanContributorType
                    {
                        case PlanContributorType.OnlyEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_EmployeeMedical_EmployeeOnly,
                                    TaxInfoDefaults.LimitForMedFSA.ToString("#.00"));
                            break;

                        case PlanContributorType.BothCompanyAndEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_EmployeeMedical_Both,
                                    TaxInfoDefaults.LimitForMedFSA.ToString("#.00"));
                            break;
                    }
                    break;

                case DependentCare:
                    switch (PlanContributorType)    // see PlanContributorType
                    {
                        case PlanContributorType.OnlyEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_EmployeeDependentCare_EmployeeOnly,
                                    TaxInfoDefaults.LimitForDepJointFSA.ToString("#.00"),
                                    TaxInfoDefaults.LimitForDepSepFSA.ToString("#.00"));
                            break;

                        case PlanContributorType.BothCompanyAndEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_EmployeeDependentCare_Both,
                                    TaxInfoDefaults.LimitForDepJointFSA.ToString("#.00"),
                                    TaxInfoDefaults.LimitForDepSepFSA.ToString("#.00"));
                            break;
                    }
                    break;

                case HealthSavingsAccount:
                    formula = String.Empty;
                    break;

                case AdoptionAssistance:
                    switch (PlanContributorType)    // see PlanContributorType
                    {
                        case PlanContributorType.OnlyEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_EmployeeAdoption_EmployeeOnly,
                                    TaxInfoDefaults.LimitForAdoptFSA.ToString("#.00"));
                            break;

                        case PlanContributorType.BothCompanyAndEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_EmployeeAdoption_Both,
                                    TaxInfoDefaults.LimitForAdoptFSA.ToString("#.00"));
                            break;
                    }
                    break;

                default:
                    formula = String.Empty;
                    break;
            }
            return formula;
        }

        bool GetEmployeeCalculatable()
        {
            bool calculatable = false;
            // The stored calculatable flag is kept only for a loaded deduction-based field with no
            // formula name. Otherwise the value follows the plan name.
            if (m_employeeFieldWasLoaded &&
                BaseForEmployeeContributionType == BaseForEmployeeContributionType.DeductionAmount &&
                String.IsNullOrEmpty(EmployeeFormulaName))
            {
                calculatable = EmployeePayrollField.Calculateable;
            }
            else
            {
                switch (Name)
                {
                    case MedicalCare:
                    case DependentCare:
                    case AdoptionAssistance:
                        calculatable = true;
                        break;
                    case HealthSavingsAccount:
                        // HSA has no generated employee formula, so it is calculatable only when
                        // deduction-based.
                        calculatable = (BaseForEmployeeContributionType == BaseForEmployeeContributionType.DeductionAmount);
                        break;
                    default:
                        calculatable = false;
                        break;
                }
            }
            return calculatable;
        }

        /// <summary>
        /// Sets up the tax info of the payroll fields used by this plan.
        /// </summary>
        public void SetUpTaxInfoFields()
        {
            if ((PlanContributorType == PlanContributorType.OnlyEmployee) || (PlanContributorType == PlanContributorType.BothCompanyAndEmployee))
            {
                EmployeePayrollField.BenefitType = PayrollBenefitType;
                EmployeePayrollField.PayrollFieldCategory = PayrollFieldCategory.GlobalFSA;
                EmployeePayrollField.CompanyTax = false;
                SetEmployeeTaxInfoFields();
            }
            if ((PlanContributorType == PlanContributorType.OnlyCompany) || (PlanContributorType == PlanContributorType.BothCompanyAndEmployee))
            {
                CompanyPayrollField.BenefitType = PayrollBenefitType;
                CompanyPayrollField.PayrollFieldCategory = PayrollFieldCategory.GlobalFSA;
                CompanyPayrollField.CompanyTax = true;
                SetCompanyTaxInfoFields();
            }
        }

        protected void SetCompanyTaxInfoFields()
        {
            // only applicable to company-based
            if (PlanContributorType == PlanContributorType.OnlyEmployee) {return;}

            // only do this once
            if (IsCompanyTaxabilitySet) {return;}

            // clear any bits that were created when AGI selections were saved
            CompanyPayrollField.ClearAdjustBitMap();

            // Apply the tax setup rules for this field using the wizard's settings
            m_payrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRules(CompanyPayrollField);
            IsCompanyTaxabilitySet = true;

            // Wizard-driven changes must be saved in state; otherwise, Load() by PayrollSetupWizardModel
            // loses this data
            CompanyPayrollField.IncludeInAdjustBitMap(Resources.PayrollSetup_SetupPayrollTaxes_Employee_Gross_FieldName);
        }

        protected void SetEmployeeTaxInfoFields()
        {
            // only applicable to employee-based
            if (PlanContributorType == PlanContributorType.OnlyCompany) {return;}

            // only do this once
            if (IsEmployeeTaxabilitySet) {return;}

            // clear any bits that were created when AGI selections were saved
            EmployeePayrollField.ClearAdjustBitMap();

            // apply the tax setup rules for this field using the wizard's settings
            m_payrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRules(EmployeePayrollField);
            IsEmployeeTaxabilitySet = true;

            // Wizard-driven changes must be saved in state; otherwise, Load() by PayrollSetupWizardModel
            // loses this data
            EmployeePayrollField.IncludeInAdjustBitMap(Resources.PayrollSetup_SetupPayrollTaxes_Employee_Gross_FieldName);
        }

        bool SaveCompanyFSAPlan(TaxInfoDefaults taxinfo)
        {
            bool calculatable = GetCompanyCalculatable();
            String formulaId = GetCompanyFormulaId();
            decimal defaultAmount = (decimal)GetCompanyDefaultAmount();
            string formulaString;
            string formulaName;
            if (BaseForCompanyContributionType != BaseForCompanyContributionType.DeductionAmount)
            {
                formulaString = GetCompanyFormula();
                formulaName = GetCompanyFormulaName();
            }
            else  // deduction formula
            {
                formulaString = null;
                formulaName = CompanyFormulaName;
            }

            // if there was an employee payroll field on this plan, free it
            //
            if (PlanContributorType == PlanContributorType.OnlyCompany)
            {
                DeletePayrollField(PlanContributorType.OnlyEmployee);
                CompanyPayrollField.RelatedField = 0;
            }
            CompanyPayrollField.ContraAccount = (int)ExpenseAccountNumber;
            CompanyPayrollField.Account = (int)LiabilityAccountNumber;

            CompanyPayrollField.CompanyTax = true;

            SaveInternal(calculatable, CompanyPayrollField, PayrollSetupWizardUtils.AddCompanySuffix(Name), formulaId,
                         formulaName,
                         defaultAmount, formulaString,
                         taxinfo);
            return true;
        }


        String GetCompanyFormulaId()
        {
            switch (Name)
            {
                case MedicalCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_MedicalCare);

                case DependentCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_DependentCare);

                case HealthSavingsAccount:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_HealthSavingsAccount);

                case AdoptionAssistance:
                    return
                        PayrollSetupWizardUtils.AddFormulaIDSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                   Resources.PayrollSetup_FSAPlan_FormulaID_AdoptionAssistance);

                default:
                    return String.Empty;
            }
        }

        String GetCompanyFormulaName()
        {
            switch (Name)
            {
                case MedicalCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                     Resources.PayrollSetup_FSAPlan_FormulaName_MedicalCare);

                case DependentCare:
                    return
                        PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                     Resources.PayrollSetup_FSAPlan_FormulaName_DependentCare);

                case HealthSavingsAccount:
                    return
                        PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                     Resources.PayrollSetup_FSAPlan_FormulaName_HealthSavingsAccount);

                case AdoptionAssistance:
                    return
                        PayrollSetupWizardUtils.AddFormulaNameSuffix(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company,
                                                                     Resources.PayrollSetup_FSAPlan_FormulaName_AdoptionAssistance);

                default:
                    return String.Empty;
            }
        }

        String GetCompanyFormula()
        {
            String formula = String.Empty;
            switch (Name)
            {
                case MedicalCare:
                    switch (PlanContributorType)    // see PlanContributorType
                    {
                        case PlanContributorType.OnlyCompany:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_CompanyMedical_CompanyOnly,
                                    TaxInfoDefaults.LimitForMedFSA.ToString("#.00"), CompanyContribution);
                            break;

                        case PlanContributorType.BothCompanyAndEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_CompanyMedical_Both,
                                    TaxInfoDefaults.LimitForMedFSA.ToString("#.00"), CompanyContribution);
                            break;
                    }
                    break;

                case DependentCare:
                    switch (PlanContributorType)    // see PlanContributorType
                    {
                        case PlanContributorType.OnlyCompany:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_CompanyDependentCare_CompanyOnly,
                                    TaxInfoDefaults.LimitForDepJointFSA.ToString("#.00"),
                                    TaxInfoDefaults.LimitForDepSepFSA.ToString("#.00"), CompanyContribution);
                            break;

                        case PlanContributorType.BothCompanyAndEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_CompanyDependentCare_Both,
                                    TaxInfoDefaults.LimitForDepJointFSA.ToString("#.00"),
                                    TaxInfoDefaults.LimitForDepSepFSA.ToString("#.00"), CompanyContribution);
                            break;
                    }

                    break;
                case HealthSavingsAccount:
                    // The HSA company formula takes only the contribution, with no annual limit.
                    formula = String.Format(Resources.PayrollSetup_FSAPlan_Formula_CompanyHealthSavings, CompanyContribution);
                    break;
                case AdoptionAssistance:
                    switch (PlanContributorType)    // see PlanContributorType
                    {
                        case PlanContributorType.OnlyCompany:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_CompanyAdoption_CompanyOnly,
                                    TaxInfoDefaults.LimitForAdoptFSA.ToString("#.00"), CompanyContribution);
                            break;

                        case PlanContributorType.BothCompanyAndEmployee:
                            formula =
                                String.Format(
                                    Resources.PayrollSetup_FSAPlan_Formula_CompanyAdoption_Both,
                                    TaxInfoDefaults.LimitForAdoptFSA.ToString("#.00"), CompanyContribution);
                            break;
                    }
                    break;
                default:
                    formula = String.Empty;
                    break;
            }
            return formula;
        }

        Currency GetCompanyDefaultAmount()
        {
            switch (Name)
            {
                case MedicalCare:
                    // company limit is a strict upper limit; 0 is okay
                    // any number entered by user (including 0) defaults to 0
                    return (Currency) 0;
                case DependentCare:
                    // company limit is a strict upper limit; 0 is okay
                    // any number entered by user (including 0) defaults to 0
                    return (Currency) 0;
                case HealthSavingsAccount:
                    // A negative HSA contribution is flipped positive. Every other plan name
                    // always gets a default of 0 here.
                    if (CompanyContribution < 0)
                    {
                        return (Currency) (CompanyContribution * -1);
                    }
                    break;
                case AdoptionAssistance:
                    // company limit is a strict upper limit; 0 is okay
                    // any number entered by user (including 0) defaults to 0
                    return (Currency) 0;
                default:
                    return (Currency) 0;
            }
            return (Currency) CompanyContribution;
        }

        bool GetCompanyCalculatable()
        {
            bool calculatable = false;
            // This mirrors GetEmployeeCalculatable for the company side. Here "not
            // UserEnteredAmount" means DeductionAmount, because the setter allows only those two
            // values.
            if (m_companyFieldWasLoaded &&
                BaseForCompanyContributionType != BaseForCompanyContributionType.UserEnteredAmount &&
                String.IsNullOrEmpty(CompanyFormulaName))
            {
                calculatable = CompanyPayrollField.Calculateable;
            }
            else
            {
                switch (Name)
                {
                    case MedicalCare:
                    case DependentCare:
                    case AdoptionAssistance:
                    case HealthSavingsAccount:
                        calculatable = true;
                        break;
                    default:
                        calculatable = false;
                        break;
                }
            }
            return calculatable;
        }

        /// <param name="contributor"></param>
        // ReSharper disable once MethodTooLong
        void DeletePayrollField(PlanContributorType contributor)
        {
            // this is after the required fields check and when loading the object
            int index = 0;
            // The index is looked up by this plan's category and benefit type. Nothing is freed
            // when no such field is found (index 0).
            switch (contributor)
            {
                case PlanContributorType.OnlyEmployee:
                    index = PayrollField.FindEmployeePayrollFieldIndex(PayrollFieldCategory,
                                                                                   PayrollBenefitType);
                    break;

                case PlanContributorType.OnlyCompany:
                    index = PayrollField.FindCompanyPayrollFieldIndex(PayrollFieldCategory,
                                                                                  PayrollBenefitType);
                    break;
            }

            if (index > 0)
            {
                switch (contributor)
                {
                    case PlanContributorType.OnlyEmployee:
                        if (EmployeePayrollField != null)
                        {
                            // A field still referenced by an employee can't be freed. It is marked
                            // Modified, made non-calculatable, and its default is zeroed, but the
                            // reference is kept.
                            if (Employee.IsPRFieldUsedOnAnyEmployee(EmployeePayrollField.Index))
                            {
                                // reset object on both sides
                                EmployeePayrollField.Status = PRStatusTracking.Modified;
                                EmployeePayrollField.Calculateable = false;
                                // ReSharper disable once RedundantCast
                                EmployeePayrollField.DefaultAmount = (Currency)0;
                                // now will be saved as a Modified-status payroll field off to the side
                            }
                            else
                            {
                                // allow setups to rewrite this
                                EmployeePayrollField.Clear();
                                EmployeePayrollField = null;
                            }
                        }
                        break;
                    case PlanContributorType.OnlyCompany:
                        if (CompanyPayrollField != null)
                        {
                            if (Employee.IsPRFieldUsedOnAnyEmployee(CompanyPayrollField.Index))
                            {
                                // reset object on both sides
                                CompanyPayrollField.Status = PRStatusTracking.Modified;
                                CompanyPayrollField.Calculateable = false;
                                // ReSharper disable once RedundantCast
                                CompanyPayrollField.DefaultAmount = (Currency)0;
                                // now will be saved as a Modified-status payroll field off to the side
                            }
                            else
                            {
                                // allow setups to rewrite this
                                CompanyPayrollField.Clear();
                                CompanyPayrollField = null;
                            }
                        }
                        break;
                }
            }
        }

        // ReSharper disable once UnusedMethodReturnValue.Global
        // ReSharper disable once SuggestBaseTypeForParameter
        // ReSharper disable once MemberCanBePrivate.Global
        bool SaveBoth(TaxInfoDefaults taxinfo)
        {
            // The related-field links are set on both fields before either is saved. This needs
            // both fields non-null, so ReservePRFieldForCompletedFSAPlan must have run.
            EmployeePayrollField.RelatedField = CompanyPayrollField.Index;
            CompanyPayrollField.RelatedField = EmployeePayrollField.Index;
            // The && stops before the company save if the employee save returns false. Both
            // currently always return true.
            return (SaveEmployeeFSAPlan(taxinfo) && SaveCompanyFSAPlan(taxinfo));
        }

        /// <summary>
        /// Saves the inernal.
        /// </summary>
        /// <param name="calculatable">if set to <c>true</c> [calculatable].</param>
        /// <param name="prField">The pr field.</param>
        /// <param name="payrollFieldName">Name of the payroll field.</param>
        /// <param name="formulaID">The formula ID.</param>
        /// <param name="formulaName">Name of the formula.</param>
        /// <param name="defaultAmount">The default amount.</param>
        /// <param name="formula">The formula.</param>
        /// <param name="taxinfo">The taxinfo.</param>
        // ReSharper disable once TooManyArguments
        void SaveInternal(bool calculatable, PayrollField prField, string payrollFieldName,
            string formulaID, string formulaName, decimal defaultAmount, string formula, TaxInfoDefaults taxinfo)
        {
            // set the common fields
            uint year = GLPeriods.Instance.YearOfCurrentPeriod;
            // The full formula name carries the current period's year, and the user tax table is
            // also looked up by that year, so formulas are kept per year.
            string fullFormulaName = UserTaxTable.CreateFullFormulaName(formulaName, year);

            // An existing field name is kept; the given name is used only for an empty field.
            if (prField.PayrollFieldName == String.Empty)
            {
                prField.PayrollFieldName = payrollFieldName;
            }

            prField.DefaultAmount = (Currency) defaultAmount;
            prField.Calculateable = calculatable;
            prField.Memo = false;
            prField.FormulaName = formulaName;
            prField.Sequence = Sequence;
            prField.Status = PRStatusTracking.Used;

            // W2 placement happens only when the field has no box yet (-1) and it is the company
            // field of a plan that needs W2 info.
            if ((prField.ShowPayrollFieldInW2Box == -1) && SaveW2InfoForPayrollField(prField))
            {
                W2Defaults w2 = PayrollField.W2Defaults;
                String W2CodeDescription = string.Empty;

                if (Name == AdoptionAssistance)
                {
                    W2CodeDescription = Resources.PayrollSetup_AdoptW2Code;
                }
                else if (Name == HealthSavingsAccount)
                {
                    W2CodeDescription = Resources.PayrollSetup_HealthSavW2Code;
                }
                switch (PayrollBenefitType)
                {
                    case PayrollBenefitType.AdjustedGrossDependentFSAAmount:
                        // force dependent care to box 22
                        w2.W2Box[22] = (ushort)prField.Index;
                        prField.ShowPayrollFieldInW2Box = 22;
                        break;
                    case PayrollBenefitType.AdjustedGrossHSAAmount:
                    case PayrollBenefitType.AdjustedGrossAdoptionAssistanceAmount:
                        // Put Health Savings field into box 12
                        W2Defaults.Instance.AddPayrollFieldIndexToBox12(prField.Index, W2CodeDescription);
                        // The box number written back is the one W2Defaults assigned in box 12 for
                        // this field index.
                        prField.ShowPayrollFieldInW2Box = W2Defaults.Instance.GetW2Box12FieldUsingPayrollFieldIndex(prField.Index);
                        break;
                }
                w2.Save();
            }


            PRDefaults defaults = PRDefaults.Instance;
            defaults.Save();

            // we won't clear the old formula name if user switches the
            // contribution type; we want to keep it
            ClearGeneralCache();
            bool saveFormula = ShouldSaveFormula(prField.CompanyTax);

            // A formula is written only when the field is calculatable, a formula string was built
            // (null means the deduction-amount base, which keeps the existing formula), and
            // ShouldSaveFormula allows it.
            if (calculatable &&
                (formula != null) &&
                // don't save formula on all setups after first if formula not touched
                saveFormula)
            {
                // Get UsertaxTable for this formula.
                UserTaxTable tax = UserTaxTable.GetUserTaxTableByName(prField.FormulaName, year);
                
                if (tax == null)
                {
                    tax = new UserTaxTable();
                    tax.GenerateUniqueId(formulaID);
                    tax.Formula = formula;
                }
                else
                {
                    // only try to set the new value if the formula has the original format
                    Match annualParts = Regex.Match(tax.Formula, "A=ANNUAL\\((?<CompanyContribution>.*)\\);");
                    if (annualParts.Success && annualParts.Groups.Count > 0)
                    {
                        // This may have been manually changes to Anual or so by an expert user.
                        // The current implementation will keep the original Formula
                        // and just change the value in the A=, so that advanced users
                        // can maintain custom alterations they make to these formulas.
                        Group group = annualParts.Groups["CompanyContribution"];
                        int startIndex = group.Index;
                        int endIndex = group.Index + group.Length;
                        string tmpStart = tax.Formula.Substring(0, startIndex);
                        string tmpEnd = tax.Formula.Substring(endIndex, tax.Formula.Length - endIndex);
                        // The greedy ".*" in the pattern runs to the last ");" in the formula, so
                        // everything between "A=ANNUAL(" and that point is replaced, not just the
                        // first number.
                        tax.Formula = tmpStart + CompanyContribution + tmpEnd;
                    }
                    else
                    {
                        tax.Formula = formula;
                    }
                }
                
                tax.Name = fullFormulaName;
                tax.TaxType = TaxType.OngoingTax;
                tax.Classification = FormulaClassification.FixedValueAdjustedGross;
                tax.GovernmentType = (short)GovernmentType.CompanyTaxFormula;
                tax.Residence.Locality = String.Empty;
                // The formula is saved as an ongoing company formula with no residence locality
                // and no tax report.
                tax.FilingStatus = 3;
                tax.TaxReport = false;

                // This entity is audited, need to set the description
                tax.TransactionAuditDescription = "Payroll Setup Wizard";
                tax.Save();
            }
        }

        bool ShouldSaveFormula(bool isCompanyFormula)
        {
            // Keep this logic here so it can be more easily controlled globally
            bool save = true;
            // Only save formula on all setups after first if formula not touched.
            // This should be the only location that new formulas from FSAPlan are 
            // allowed to be created
            if (OriginalPlanContributorType == PlanContributorType)
            {
                if (isCompanyFormula)
                {
                    // Before the wizard model is completed, formulas are always saved.
                    save = !PayrollSetupWizardModel.IsCompleted ||
                            CompanyContributionTypeChangedToGenerate ||
                            CompanyFormulaValuesChanged;
                }
                else
                {
                    // Employee formulas have no amount check, because their text depends only on
                    // the plan and on fixed limits.
                    save = !PayrollSetupWizardModel.IsCompleted || EmployeeContributionTypeChangedToGenerate;
                }
            }
            else
            {
                //Payroll fields were changed, this is a different setup, save the formula
                save = true;
            }
            return save;

        }

        bool CompanyContributionTypeChangedToGenerate
        {
            get
            {
                // True only when the base type differs from the loaded one and the new base is not
                // DeductionAmount, which never generates a formula.
                return (OriginalBaseForCompanyContributionType != BaseForCompanyContributionType) // not going back to what this was to begin with
                      && (BaseForCompanyContributionType != BaseForCompanyContributionType.DeductionAmount); // not going to a no formula
            }
        }

        bool CompanyFormulaValuesChanged
        {
            get
            {
                bool changed = true;
                switch (BaseForCompanyContributionType)
                {
                    case BaseForCompanyContributionType.UserEnteredAmount:
                        // This compares the decimal values, so 100 and 100.00 count as unchanged.
                        changed = OriginalCompanyContribution != CompanyContribution;
                        break;
                    case BaseForCompanyContributionType.DeductionAmount:
                        changed = false;    // no formula
                        break;
                    default:
                        // Unreachable, since the setter limits the base type to the two cases
                        // above.
                        changed = false;    // no strategy
                        break;
                }
                return changed;
            }
        }

        bool EmployeeContributionTypeChangedToGenerate
        {
            get
            {
                return ((OriginalBaseForEmployeeContributionType != BaseForEmployeeContributionType) // not going back to what this was to begin with
                      && (BaseForEmployeeContributionType != BaseForEmployeeContributionType.DeductionAmount)); // not going to a no formula
            }
        }

        /// <summary>
        /// Finishes this instance of the object.
        /// </summary>
        /// <remarks>
        /// In this case, we do nothing because this is an FSAPlan;
        /// this function is implemented within the subclasses.
        /// </remarks>
        /// <param name="singletonsSavedByParent">
        ///   Whether or not some unserializable element in this instance has been saved
        ///   by its parent, before the current save operation, causing the current save
        ///   operation to skip this element.
        /// </param>
        /// <returns>
        /// Whether or not the unique content associated with this plan and stored by
        /// instances of this class has been subjected to adjustment by its parent.
        /// Some but not all types of plans alter their own content to maintain the
        /// right balance between plans of their recognized related plan type,
        /// which can be another instance of this class.
        /// </returns>
        public override bool Finish(bool singletonsSavedByParent)
        {
            return false;   // implemented in subclasses
        }

        /// <summary>
        /// Finishes this instance of the object.
        /// </summary>
        /// <returns>
        /// Returns true if the plan was saved, false otherwise.
        /// </returns>
        public bool Finish(bool singletonsSavedByParent, TaxInfoDefaults taxinfo)
        {
            // The base SaveForLater and Finish return false. This overload does the actual save by
            // contributor type.
            return SaveForLater(singletonsSavedByParent, taxinfo);
        }

        /// <summary>
        /// Deletes this instance of the object.
        /// </summary>
        public override void Delete(bool singletonsUpdatedByParent)
        {
            if ((CompanyPayrollField != null) && CompanyPayrollField.IsPRFieldUsed())
            {
                throw new BenefitUsedOnTransactionException();
            }

            if ((EmployeePayrollField != null) && EmployeePayrollField.IsPRFieldUsed())
            {
                throw new BenefitUsedOnTransactionException();
            }

            // get rid of Box12 placeholder when present
            if (SaveW2Info)
            {
                W2Defaults w2 = PayrollField.W2Defaults;
                if (CompanyPayrollField != null)
                {
                    W2Defaults.Instance.RemovePayrollFieldIndexFromBox12(CompanyPayrollField.Index);
                    if (w2.W2Box[22] == (ushort)(CompanyPayrollField.Index))
                    {
                        w2.W2Box[22] = (ushort)MiniPayrollField.None.Index;
                    }
                }
                if (EmployeePayrollField != null)
                {
                    W2Defaults.Instance.RemovePayrollFieldIndexFromBox12(EmployeePayrollField.Index);
                    if (w2.W2Box[22] == (ushort)(EmployeePayrollField.Index))
                    {
                        w2.W2Box[22] = (ushort)MiniPayrollField.None.Index;
                    }
                }
            }

            if (CompanyPayrollField != null)
            {
                DeletePayrollField(PlanContributorType.OnlyCompany);
            }
            if (EmployeePayrollField != null)
            {
                DeletePayrollField(PlanContributorType.OnlyEmployee);
            }
        }
        
        // private readonly field variables
        static readonly String[] s_fsaPayrollFieldNames = new [] {MedicalCare, DependentCare, HealthSavingsAccount, AdoptionAssistance};

        /// <summary>
        /// Provides an enumerator over the fsa payroll field names.
        /// </summary>
        /// <value>The names of the fsa payroll fields.</value>
        public static IEnumerable<String> FSAPayrollFieldNames
        {
            get
            {
                foreach (String name in s_fsaPayrollFieldNames)
                {
                    yield return name;
                }
            }
        }

        /// <param name="stringsFromTaxInfo"></param>
        public SortedList<String, String> TaxInfoToSortedList(string[] stringsFromTaxInfo)
        {
            SortedList<String, String> sortedList = new SortedList<string, string>();
            if (stringsFromTaxInfo != null)
            {
                foreach (string s in stringsFromTaxInfo)
                {
                    // Entries equal to "None" in any case are skipped. A duplicate string makes
                    // SortedList.Add throw.
                    if (String.Compare(s, "None", true /* ignore case */) != 0)
                        sortedList.Add(s, null);
                }
            }
            return sortedList;
        }

        /// <summary>
        /// Determines whether if needed to save W2 info for this payroll field.
        /// </summary>
        /// <param name="prField"></param>
        public bool SaveW2InfoForPayrollField(PayrollField prField)
        {
            switch (Name)
            {
                case DependentCare:
                    // Only the company field gets W2 info; an employee field never does.
                    return ((prField == CompanyPayrollField) ? SaveW2Info : false);

                case HealthSavingsAccount:
                case AdoptionAssistance:
                    return ((prField == CompanyPayrollField) ? SaveW2Info : false);

                default:
                    return false;
            }
        }
    }
}
