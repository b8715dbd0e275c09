using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.BusinessLogic.ExtendedTaxInfo;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Used in Setup to object that contains all taxes related business object and collections
    /// </summary>
    public class SetupPayrollTaxes : ValidatingComponent, IPayrollSetupWizard
    {
        private PayrollSetupWizardModel m_payrollSetupWizard;
        private Zenvato.BusinessLogic.TaxInfoDefaults m_taxInfoDefaults;
        private PayrollField m_grossWages;
        private PayrollField m_employeeMeals;
        private PayrollField m_employeeTips;
        private PayrollTaxList m_payrollTaxList;

        private uint    m_compesationAccountID = 0;
        private uint    m_liabAccountRecNum = 0;
        private uint    m_expenseAccountRecNum = 0;

        private string  m_stateAbbreviation = string.Empty;

        private bool    m_usingLocality = false;
        private string  m_localityName = string.Empty;
        private decimal? m_localityPercentage = 0.0M;
        private decimal? m_originalLocalityPercentage = null;

        private decimal? m_unemploymentRate = 0.0M;
        private decimal? m_originalUnemploymentRate = null;

        private decimal? m_secondaryCompanyUnemploymentRate = 0.0M;
        private decimal? m_originalSecondaryCompanyUnemploymentRate = null;

        private decimal? m_secondaryEmployeeUnemploymentRate = 0.0M;
        private decimal? m_originalSecondaryEmployeeUnemploymentRate = null;

        private bool m_taxesAlreadySetup = false;

        private bool m_created2SUIinEditMode = false;
        private bool m_deleted2SUIinEditMode = false;
        private bool m_fixedSUIinEditMode = false;
        private bool m_removedSUIFixInEditMode = false;
        private bool m_fixed2SUIinEditMode = false;
        private bool m_removed2SUIFixInEditMode = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="payrollSetupWizard"></param>
        public SetupPayrollTaxes(PayrollSetupWizardModel payrollSetupWizard)
        {
            m_payrollSetupWizard = payrollSetupWizard;
            m_stateAbbreviation = Zenvato.BusinessLogic.W2Defaults.Instance.Residence.State.Trim().ToUpper();
            m_payrollTaxList = new PayrollTaxList(payrollSetupWizard);
            Load();
        }

        /// <summary>
        /// Accessor for the payrollSetupWizard
        /// </summary>
        public PayrollSetupWizardModel PayrollSetupWizard
        {
            get { return m_payrollSetupWizard; }
        }

        /// <summary>
        /// proeprty for StateAbbreviation
        /// This is the state where the tax setup will be created for.
        /// </summary>
        protected string StateAbbreviation
        {
            get 
            {
                // Original state abbreviation can be change over the 
                // Wizard period, as tax setup even executed before 
                // Seting Employee Residence step.
                // Employer's original State Abbreviation
                return m_stateAbbreviation;
            }
            set 
            {   
                PrePropertySet("StateAbbreviation", StateAbbreviation, value);

                HandleStateAbbreviationChange(value);
                 
                PostPropertySet("StateAbbreviation", value);
            }
        }

        /// <summary>
        /// Property to retieve Original State Abbreviation.
        /// This property is not listed to PrePropertySert and PostPropertySet events.
        /// It is used in Setup Wizard and Edit mode in order to identify 
        /// the right states for State related tax (e.g. SUI)
        /// </summary>
        protected string OriginalStateAbbreviation
        {
            get 
            {
                string state = StateAbbreviation.Trim().ToUpper();
                // When the state is not the original residence state, the original state is
                // substituted. Secondary SUI rates are decoded against it.
                if (! IsUsingOriginalStateTax(state))
                {
                    // Employer's original State Abbreviation
                    state = Zenvato.BusinessLogic.W2Defaults.Instance.OriginalResidence.State.Trim(); 
                }
                return state;
            }
        }

        /// <summary>
        /// Meals and tips field existence state. If both meals and tips fields exist,
        /// function returns true, otherwise false. This function doesn't check existing
        /// of one from these two fields.
        /// </summary>
        public bool MealsAndTips
        {
            get 
            {
                if (m_employeeMeals != null && m_employeeTips != null) return true;
                return false;
            }

            set
            { HandleMealsTipsChange(value); }
        }

        /// <summary>
        /// Accessor to the account PayrollField
        /// </summary>
        public uint CompensationAccountID
        {
            get { return m_compesationAccountID; }
            set { m_compesationAccountID = value; }
        }

        /// <summary>
        /// Property for the liabilty account record number
        /// </summary>
        public uint LiabilityAccountRecNum
        {
            get { return m_liabAccountRecNum; }
            set { m_liabAccountRecNum = value; }
        }

        /// <summary>
        /// Property for the liability account
        /// </summary>
        public string LiabilityAccount
        {
            get
            {
                if (LiabilityAccountRecNum == 0) return string.Empty;
                var acct = new Zenvato.BusinessLogic.Account();
                try
                {
                    acct.Load((int)LiabilityAccountRecNum);
                }
                catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
                {
                    return string.Empty;
                }
                return acct.ID;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {                    
                    try
                    {
                        var acct = new Zenvato.BusinessLogic.Account();
                        acct.Load(value);
                        LiabilityAccountRecNum = (uint)acct.GLAccountNumber;
                    }
                    catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
                    {
                        LiabilityAccountRecNum = 0;
                    }
                }
                else
                {
                    LiabilityAccountRecNum = 0;
                }
            }
        }

        /// <summary>
        /// Property for the account PayrollPayrollField record number
        /// </summary>
        public uint ExpenseAccountRecNum
        {
            get { return m_expenseAccountRecNum; }
            set { m_expenseAccountRecNum = value; }
        }

        /// <summary>
        /// Property for the expense account
        /// </summary>
        public string ExpenseAccount
        {
            get
            {
                if (ExpenseAccountRecNum == 0) return string.Empty;
                var acct = new Zenvato.BusinessLogic.Account();
                try
                {
                    acct.Load((int)ExpenseAccountRecNum);
                }
                catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
                {
                    return string.Empty;
                }
                return acct.ID;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        var acct = new Zenvato.BusinessLogic.Account();
                        acct.Load(value);
                        ExpenseAccountRecNum = (uint)acct.GLAccountNumber;
                    }
                    catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
                    {
                        ExpenseAccountRecNum = 0;
                    }
                }
                else
                {
                    ExpenseAccountRecNum = 0;
                }
            }
        }

        /// <summary>
        /// Property indicating whether a locality needs to be setup
        /// </summary>
        public bool UsingLocality
        {
            get { return m_usingLocality; }
            set 
            {
                PrePropertySet("UsingLocality", UsingLocality, value);

                m_usingLocality = value;

                PostPropertySet("UsingLocality", value);            
            }
        }

        /// <summary>
        /// Property for the name of the locality
        /// </summary>
        public string LocalityName
        {
            get { return m_localityName; }
            set 
            { 
                PrePropertySet("LocalityName", LocalityName, value);

                m_localityName = value.Trim();

                PostPropertySet("LocalityName", value);            
            }
        }

        /// <summary>
        /// Accessor for the locality wage base percentage.
        /// Need to keep this protected, as original paarameters setting through the 
        /// Setup Wizard is not allowed. It can be set only behind class.
        /// </summary>
        protected decimal? OriginalLocalityPercentage
        {
            get { return m_originalLocalityPercentage; }
            set { m_originalLocalityPercentage = value;}
        }

        /// <summary>
        /// Accessor for the locality wage base percentage
        /// </summary>
        public decimal? LocalityPercentage
        {
            get { return m_localityPercentage; }
            set 
            { 
                PrePropertySet("LocalityPercentage", LocalityPercentage, value);

                m_localityPercentage = value;

                PostPropertySet("LocalityPercentage", value);          
            }
        }

        /// <summary>
        /// Accessor for the new locality dropdown list
        /// </summary>
        public string[] TaxLocalities
        {
            get { return TaxInfoDefaults.Localities; }
        }

        /// <summary>
        /// Accessor for the unemployment rate.
        /// Need to keep this protected, as original paarameters setting through the 
        /// Setup Wizard is not allowed. It can be set only behind class.
        /// </summary>
        protected decimal? OriginalUnemploymentRate
        {
            get { return m_originalUnemploymentRate; }
            set { m_originalUnemploymentRate = value; }
        }

        /// <summary>
        /// Accessor for the unemployment rate
        /// </summary>
        public decimal? UnemploymentRate
        {
            get { return m_unemploymentRate; }
            set 
            { 
                PrePropertySet("UnemploymentRate", UnemploymentRate, value);

                m_unemploymentRate = value;

                PostPropertySet("UnemploymentRate", value);            
            }
        }

        /// <summary>
        /// Accesor for the original secondary company unemployment rate.
        /// Need to keep this protected, as original paarameters setting through the 
        /// Setup Wizard is not allowed. It can be set only behind class.
        /// </summary>
        protected decimal? OriginalSecondaryCompanyUnemploymentRate
        {
            get { return m_originalSecondaryCompanyUnemploymentRate; }
            set { m_originalSecondaryCompanyUnemploymentRate = value; }
        }

        /// <summary>
        /// Accessor for the secondary company unemployment rate
        /// </summary>
        public decimal? SecondaryCompanyUnemploymentRate
        {
            get { return m_secondaryCompanyUnemploymentRate; }
            set 
            {
                PrePropertySet("SecondaryCompanyUnemploymentRate",
                    SecondaryCompanyUnemploymentRate, value);
                m_secondaryCompanyUnemploymentRate = value;

                PostPropertySet("SecondaryCompanyUnemploymentRate", value);
            }
        }


        /// <summary>
        /// Accesor for the original secondary employee unemployment rate.
        /// </summary>
        public decimal? OriginalSecondaryEmployeeUnemploymentRate
        {
            get { return m_originalSecondaryEmployeeUnemploymentRate; }
            set { m_originalSecondaryEmployeeUnemploymentRate = value; }
        }

        /// <summary>
        /// Accessor for the secondary employee unemployment rate
        /// </summary>
        public decimal? SecondaryEmployeeUnemploymentRate
        {
            get { return m_secondaryEmployeeUnemploymentRate; }
            set 
            {
                PrePropertySet("SecondaryEmployeeUnemploymentRate",
                    SecondaryEmployeeUnemploymentRate, value);
                m_secondaryEmployeeUnemploymentRate = value;

                PostPropertySet("SecondaryEmployeeUnemploymentRate", value);
            }
        }

        /// <summary>
        /// Accessor for the member indicating whether taxes needed to be built
        /// </summary>
        public bool TaxesAlreadySetup
        {
            get { return m_taxesAlreadySetup; }
            set { m_taxesAlreadySetup = value; }
        }

        /// <summary>
        /// Property for the tax settup in edit mode.
        /// This property us used to identify the fact of creation of new secondary SUI in 
        /// the Edit mode, during the creation of Payroll Checks.
        /// When property is true it indicates that employee has created secondary SUI in Edit mode.
        /// So Application has to save this fact, even if user doesn't do anything to save setup wizard.
        /// When user open Edit Payroll Tax Form for PA resident, calling CreateStandardTax method,
        /// we should not recreate(delete and create) second SUI. 
        /// Otherwise we  lost information about second SUI rates, because after recreation 
        /// setup wizard sets the default PA rates.
        /// SecondSUI property is saved with setting SUI2CreatedInEditMode to false.
        /// </summary>
        public bool SUI2CreatedInEditMode
        {
            get { return m_created2SUIinEditMode; }
            set { m_created2SUIinEditMode = value; }
        }

        /// <summary>
        /// Property for the tax settup in edit mode.
        /// This property is used to identify the fact that secondary SUI  
        /// was removed before edit, and was not saved.
        /// This is revers of a SUI2CreatedInEditMode: when secondary SUI wasn't created 
        /// in edit mode, and was requested to delete in edit mode, we don't need to 
        /// have this ability here, we can simply remove SUI2CreatedInEditMode.
        /// However when SUI2 was valid before edit, Application should has ability 
        /// to delete it, even if not save changes later.
        /// Therefore SUI2DeletedInEditMode is using in the SaveForLate method. 
        /// </summary>
        public bool SUI2DeletedInEditMode
        {
            get { return m_deleted2SUIinEditMode; }
            set { m_deleted2SUIinEditMode = value; }
        }

        /// <summary>
        /// Property for the tax setup in edit mode. Property is used to identify that a priamry SUI formula
        /// has been fixed during an edit. 
        /// </summary>
        public bool SUIFixedInEditMode
        {
            get { return m_fixedSUIinEditMode; }
            set { m_fixedSUIinEditMode = value; }
        }

        /// <summary>
        /// Property for the tax setup in edit mode. Property is used to identify that a primary SUI formula 
        /// has been removed during an edit.
        /// This is revers of a  SUIFixedInEditMode. 
        /// </summary>
        public bool SUIFixRemovedInEditMode
        {
            get { return m_removedSUIFixInEditMode; }
            set { m_removedSUIFixInEditMode = value; }
        }

        /// <summary>
        /// Property for the tax setup in edit mode. Property is used to identify that a secondary SUI formula 
        /// has been fixed during an edit. This indicates that the existing SUI formulas don't have a 
        /// "MaxEquals" parameter.  
        /// </summary>
        public bool SUI2FixedInEditMode
        {
            get { return m_fixed2SUIinEditMode; }
            set { m_fixed2SUIinEditMode = value; }
        }

        /// <summary>
        /// Property for the tax setup in edit mode. Property is used to identify that a SUI formula 
        /// has been removed during an edit. 
        /// This is revers of a  SUI2FixedInEditMode.  
        /// </summary>
        public bool SUI2FixRemovedInEditMode
        {
            get { return m_removed2SUIFixInEditMode; }
            set { m_removed2SUIFixInEditMode = value; }
        }

        /// <summary>
        /// Accessor to the PayrollTaxList object
        /// </summary>
        public PayrollTaxList PayrollTaxList
        {
            get { return m_payrollTaxList; }
        }

        /// <summary>
        /// This function returns true, if we using original state (W2Defaults.State)
        /// for state specific tax - such as SUI.
        /// </summary>
        /// <param name="state">state (upper case) to be checked</param>
        /// <returns>bool</returns>
        public bool IsUsingOriginalStateTax(string state)
        {
            bool usingOrigStateForTaxCreation = true;

            // Before the wizard completes, the original state is always used. After it completes,
            // this returns true only for a case-insensitive match with OriginalResidence.State.
            if (PayrollSetupWizardModel.IsCompleted &&
                string.Compare(Zenvato.BusinessLogic.W2Defaults.Instance.OriginalResidence.State.Trim(),
                                        state, true) != 0)
            {
                usingOrigStateForTaxCreation = false;
            }

            return usingOrigStateForTaxCreation;
        }

        /// <summary>
        /// Property for the primary SUI Rate indicating whether that rate has been parsed
        /// from the description. This is being used during editing to ensure that we don't
        /// update formulas that weren't parsed. 
        /// </summary>
        public bool PrimarySUIRateParsed
        {
            get { return OriginalUnemploymentRate.HasValue; }
        }

        /// <summary>
        /// Property for the secondary company SUI Rate indicating whether that rate has been parsed
        /// from the description. This is being used during editing to ensure that we don't
        /// update formulas that weren't parsed. 
        /// </summary>
        public bool SecondarySUICompanyRateParsed
        {
            get { return OriginalSecondaryCompanyUnemploymentRate.HasValue; }
        }

        /// <summary>
        /// Property for the secondary employee SUI Rate indicating whether that rate has been parsed
        /// from the description. This is being used during editing to ensure that we don't
        /// update formulas that weren't parsed. 
        /// </summary>
        public bool SecondarySUIEmployeeRateParsed
        {
            get { return OriginalSecondaryEmployeeUnemploymentRate.HasValue; }
        }

        /// <summary>
        /// Property for the LIT Percentage indicating whether that percentage has been parsed
        /// from the description. This is being used during editing to ensure that we don't
        /// update formulas that weren't parsed. 
        /// </summary>
        public bool LITPercentageParsed
        {
            get { return OriginalLocalityPercentage.HasValue; }
        }
        
        /// <summary>
        /// Property for the tax info defaults
        /// </summary>
        protected Zenvato.BusinessLogic.TaxInfoDefaults TaxInfoDefaults
        {
            get 
            {
                if (m_taxInfoDefaults == null)
                {
                    m_taxInfoDefaults = new Zenvato.BusinessLogic.TaxInfoDefaults(m_stateAbbreviation);
                }
                return m_taxInfoDefaults;
            }
            set { m_taxInfoDefaults = value; }
        }
        
        #region IPayrollSetupWizard Members
        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">the object to compare with this object</param>
        /// <returns>A Boolean value indicating whether the current instance of SetupPayrollTaxes is equal to obj.</returns>
        public override bool Equals(object obj)
        {
            SetupPayrollTaxes setupTaxes = obj as SetupPayrollTaxes;
            // This uses reference equality for TaxInfoDefaults and PayrollTaxList, so a clone made
            // with fresh instances will not compare equal. A null field on this side matches
            // anything on the other side.
            if (setupTaxes != null &&
                TaxInfoDefaults == setupTaxes.TaxInfoDefaults &&
                StateAbbreviation == setupTaxes.StateAbbreviation &&
                m_liabAccountRecNum == setupTaxes.m_liabAccountRecNum &&
                m_expenseAccountRecNum == setupTaxes.m_expenseAccountRecNum &&
                m_usingLocality == setupTaxes.m_usingLocality &&
                m_localityName == setupTaxes.m_localityName &&
                m_unemploymentRate == setupTaxes.m_unemploymentRate &&
                m_secondaryCompanyUnemploymentRate == setupTaxes.m_secondaryCompanyUnemploymentRate &&
                m_secondaryEmployeeUnemploymentRate == setupTaxes.m_secondaryEmployeeUnemploymentRate &&
                m_localityPercentage == setupTaxes.m_localityPercentage &&
                (m_grossWages == null || m_grossWages.Equals(setupTaxes.m_grossWages)) &&
                (m_employeeMeals == null || m_employeeMeals.Equals(setupTaxes.m_employeeMeals)) &&
                (m_employeeTips == null || m_employeeTips.Equals(setupTaxes.m_employeeTips)) &&
                (m_payrollTaxList == null || m_payrollTaxList == setupTaxes.m_payrollTaxList))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the hash code for this instance
        /// </summary>
        /// <returns>A Int32 hash code for the current Object.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clone the current object
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            SetupPayrollTaxes clone = new SetupPayrollTaxes(this.PayrollSetupWizard);
            // The constructor's Load already ran against the source wizard. The fields copied
            // below then overwrite what was loaded.
            clone.TaxInfoDefaults = new Zenvato.BusinessLogic.TaxInfoDefaults(this.StateAbbreviation);

            clone.m_stateAbbreviation = this.StateAbbreviation;
            clone.m_liabAccountRecNum = m_liabAccountRecNum;
            clone.m_expenseAccountRecNum = m_expenseAccountRecNum;
            clone.m_unemploymentRate = m_unemploymentRate;
            clone.m_secondaryCompanyUnemploymentRate = m_secondaryCompanyUnemploymentRate;
            clone.m_secondaryEmployeeUnemploymentRate = m_secondaryEmployeeUnemploymentRate;
            clone.m_usingLocality = m_usingLocality;
            clone.m_localityName = m_localityName;
            clone.m_localityPercentage = m_localityPercentage;

            if (m_grossWages != null)
            {
                clone.m_grossWages = m_grossWages.Clone() as PayrollField;
            }
            if (m_employeeMeals != null)
            {
                clone.m_employeeMeals = m_employeeMeals.Clone() as PayrollField;
            }
            if (m_employeeTips != null)
            {
                clone.m_employeeTips = m_employeeTips.Clone() as PayrollField;
            }

            clone.m_payrollTaxList = (PayrollTaxList)m_payrollTaxList.Clone();
            return clone;
        }

        /// <summary>
        /// Create the default SetupEmployeeTaxes object
        /// </summary>
        /// <returns>True - if attempt to create was successfull, False - otherwise.</returns>
        public virtual bool Create()
        {
            if ( ! EnoughPayrollFieldsForNewTaxes(StateAbbreviation))
            {
                throw new InvalidOperationException("Insufficient Payroll fields available for the current " +
                    "state abbreviation!");
            }
            
            Create(StateAbbreviation);    

            return true;
        }

        /// <summary>
        /// Attempts to locate the Compensation Payroll Field from the PayrollField table
        /// and sets its category to "Company Compensation" and creates a new field if
        /// that can't be done.
        /// </summary>
        /// <returns></returns>
        protected virtual bool FixCompanyGrossWages()
        {
            int idx = PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.EmployeeCompensation);
            // An index of 0 means no field with that category was found. In that case the field
            // named Employee Gross is looked up and given the compensation category.
            if (idx != 0)
            {
                m_grossWages = new PayrollField(idx);
                return true;
            }
            else
            {
                idx = PayrollField.FindEmployeePayrollFieldIndex(Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_Gross_FieldName);
                m_grossWages = new PayrollField(idx);
                if (m_grossWages != null)
                {
                    m_grossWages.PayrollFieldCategory = PayrollFieldCategory.EmployeeCompensation;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Create the default payroll Tax setup information includes gross wages, roll ups and Taxes
        /// </summary>
        protected virtual bool Create(string stateAbbreviation)
        {
            m_stateAbbreviation = stateAbbreviation;

            SetupTaxInfoDefaults(stateAbbreviation);

            FixCompanyGrossWages();

            return m_payrollTaxList.CreateStandardTaxes( TaxInfoDefaults, LiabilityAccountRecNum, ExpenseAccountRecNum);            
        }

        /// <summary>
        /// Loads the Payroll Setup object. Fields, Rollups and Taxes
        /// </summary>
        public virtual bool Load()
        {
            // Load returns false when no compensation field exists yet. Callers use that result to
            // decide whether taxes must be created.
            TaxesAlreadySetup = LoadExistingTaxFields();

            if (CompensationAccountID == 0)
            {
                CompensationAccountID = Convert.ToUInt32(
                    PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.EmployeeCompensation));
            }
            if (LiabilityAccountRecNum == 0)
            {
                CompanyPayrollTax comp = GetCompanySocSecTax();
                if (comp != null)
                {
                    LiabilityAccountRecNum = (uint)comp.Account;
                }
                else
                {
                    LiabilityAccountRecNum = Convert.ToUInt32(
                        PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Taxes));
                }
            }

            if (ExpenseAccountRecNum == 0)
            {
                CompanyPayrollTax comp = GetCompanySocSecTax();
                if (comp != null)
                {
                    ExpenseAccountRecNum = (uint)comp.ContraAccount;
                }
                else
                {
                    ExpenseAccountRecNum = Convert.ToUInt32(
                        PayrollSetupWizardUtils.GetDefaultExpenseAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.Taxes));
                }
            }

            LoadInformationFromStateFormulas(StateAbbreviation);

            // Local tax rates are loaded only in the wizard, because edit mode does not edit the
            // local formula.
            if (!PayrollSetupWizardModel.IsCompleted)
            {
                LoadInformationFromLocalFormulas(StateAbbreviation);
            }

            return TaxesAlreadySetup;
        }

        /// <summary>
        /// Loads the state unemployment rates
        /// If paramter hasn't specified, tries to get state from W2Defults.State.
        /// W2Defaults.State is used in Setup Wizard, since Employee/Employer Residence
        /// step is located further than Tax setup step.
        /// W2Defaults.Residence is used in Edit Mode.
        /// </summary>
        public virtual void LoadInformationFromStateFormulas(string state)
        {
            if (string.IsNullOrEmpty(state))
            { 
                UnemploymentRate = 0.0M;                
                OriginalUnemploymentRate = null;

                SecondaryCompanyUnemploymentRate = 0.0M;                
                OriginalSecondaryCompanyUnemploymentRate = null;

                SecondaryEmployeeUnemploymentRate = 0.0M;                
                OriginalSecondaryEmployeeUnemploymentRate = null;

                return;
            }
            
            
            CompanyPayrollTax comp = GetCompanySUI();
            if (comp != null)
            {
                string formula = comp.LoadFormula(
                    Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_StateUnempIns_FormulaName,
                    state);
                if (formula != null)
                {
                    UnemploymentRate = comp.DecodeValue(formula, state);
                    OriginalUnemploymentRate = UnemploymentRate;
                }
                else
                {
                    UnemploymentRate = 0.0M;                
                    OriginalUnemploymentRate = null;
                }                
            }            

            CompanyPayrollTax compSecondary = GetSecondaryCompanySUI();
            if (compSecondary != null)
            {
                string formula = compSecondary.LoadFormula(
                    Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_FormulaName,
                    state);
                if (formula != null)
                {
                    SecondaryCompanyUnemploymentRate = compSecondary.DecodeValue(formula, 
                        OriginalStateAbbreviation);
                    OriginalSecondaryCompanyUnemploymentRate = SecondaryCompanyUnemploymentRate;
                }
                else
                {
                    SecondaryCompanyUnemploymentRate = 0.0M;                
                    OriginalSecondaryCompanyUnemploymentRate = null;
                }                
            }


            EmployeePayrollTax empSecondary = GetSecondaryEmployeeSUI();
            if (empSecondary != null)
            {
                string formula = empSecondary.LoadFormula(
                     Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_FormulaName,
                    state);
                if (formula != null)
                {
                    SecondaryEmployeeUnemploymentRate = empSecondary.DecodeValue(formula, 
                        OriginalStateAbbreviation);
                    OriginalSecondaryEmployeeUnemploymentRate = SecondaryEmployeeUnemploymentRate;
                }
                else
                {
                    SecondaryEmployeeUnemploymentRate = 0.0M;                
                    OriginalSecondaryEmployeeUnemploymentRate = null;
                }                
            }
        }

        /// <summary>
        /// Loads the local income tax 
        /// </summary>
        protected virtual void LoadInformationFromLocalFormulas(string state)
        {
            if (string.IsNullOrEmpty(state))
            {
                LocalityName = string.Empty;
                UsingLocality = false;
                LocalityPercentage = 0.0M;
                OriginalLocalityPercentage = null;

                return;
            }

            EmployeePayrollTax emp = GetEmployeeLocalTax();
            if (emp != null)
            {
                string formula = emp.LoadFormula(
                            Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_LocalIncome_FormulaName,
                            state);
                if (formula != null)
                {
                    LocalityPercentage = emp.DecodeValue(formula, state);
                    OriginalLocalityPercentage = LocalityPercentage;
                }
                else
                {
                    LocalityPercentage = 0.0M;
                    OriginalLocalityPercentage = null;
                }                
            }
        }

        
        /// <summary>
        /// Load function for all tax objects
        /// </summary>
        /// <returns>bool - indicates if any tax setup have already been made</returns>
        protected virtual bool LoadExistingTaxFields()
        {
            int idx = PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.EmployeeCompensation);
            if (idx != 0)
            {
                // Constructing Gross Wade PayrollField in Edit Mode
                m_grossWages = new PayrollField(idx);
            }
            else
            {
                return false;
            }

            idx = PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.Meals);
            if (idx != 0)
            {
                // Constructing Meals Payroll Field in Edit Mode
                m_employeeMeals = new PayrollField(idx);
            }

            idx = PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.Tips);
            if (idx != 0)
            {
                // Constructing Tips Payroll Field in Edit Mode
                m_employeeTips = new PayrollField(idx);
            }

            m_payrollTaxList.LoadStandardTaxes();

            // A non-empty W2 residence locality turns on locality use and sets the locality name.
            if (!string.IsNullOrEmpty(Zenvato.BusinessLogic.W2Defaults.Instance.Residence.Locality.Trim()))
            {
                // Employee Employer Locality if it is not empty
                // it means that employee has LIT (PA uses the Locality, as an LIT name)
                UsingLocality = true;
                LocalityName = Zenvato.BusinessLogic.W2Defaults.Instance.Residence.Locality;
            }
            
            return m_payrollTaxList.AreTaxesSet;
        }

        /// <summary>
        /// Switch the state for the current payroll tax setup. Any tax fields will be deleted and re-created with the new abbreviation.
        /// Means are not modified, as wizard continues existing through original sequence: Setup Wizard->Payroll Setup.
        /// As a result Payroll Fields already exist for Tax Setup at this moment.
        ///
        /// In the edit mode this function is not used, as State Abbreviation field is not editable. 
        /// </summary>
        /// <param name="newStateAbbreviation"></param>
        protected virtual bool ChangeState(string newStateAbbreviation)
        {
            // Consider two "Load()" calls here:
            // 1. m_stateAbbreviation can has empty value during running PayrollSetupWizard first time.
            // When m_stateAbbreviation = string.Empty, we need to Create [Payroll Fields, Psyroll Rollup, 
            // Payroll Taxes - in case "TaxesAlreadySetup = false"].
            // 2. However Load method can not create taxes, when m_stateAbbreviation string is empty - 
            // is required new one. 
            if (string.Compare(m_stateAbbreviation, string.Empty) == 0)
            {
                m_stateAbbreviation = newStateAbbreviation;
                if (!Load())
                {
                    // Create Taxes just once - next step - use Load()
                    return Create(newStateAbbreviation);
                }
            }
            
            // This early return is also reached right after the Load path above when taxes already
            // exist for the new state.
            if (m_stateAbbreviation == newStateAbbreviation && TaxesAlreadySetup)
            {
                // If the state hasn't changed and taxes have already been created just return
                return true;
            }

            // Local Payroll Fields should be deleted
            if (UsingLocality)
            {
                LocalityName = string.Empty;
                Zenvato.BusinessLogic.W2Defaults.Instance.Residence.Locality = string.Empty;
            }

            // Delete all tax payroll fields, so they can be re-created
            m_payrollTaxList.Delete(true);

            UnemploymentRate = 0.0M;
            OriginalUnemploymentRate = null;

            SecondaryCompanyUnemploymentRate = 0.0M;
            OriginalSecondaryCompanyUnemploymentRate = null;

            SecondaryEmployeeUnemploymentRate = 0.0M;
            OriginalSecondaryEmployeeUnemploymentRate = null;

            LocalityName = string.Empty;
            UsingLocality = false;

            LocalityPercentage = 0.0M;
            OriginalLocalityPercentage = null;
            
            // Clearing the defaults makes the TaxInfoDefaults getter rebuild them lazily if Create
            // does not set them first.
            TaxInfoDefaults = null;

            Create(newStateAbbreviation);

            return true;
        }

        /// <summary>
        /// Update payroll fields
        /// </summary>
        /// <param name="singletonsSavedByParent">Indicates whether the singletons have been saved by the Parent PayrollTax Object of this function</param>
        /// <returns></returns>
        public virtual bool UpdatePayrollFields(bool singletonsSavedByParent)
        {
            if (m_grossWages != null)
            {
                m_grossWages.PayrollFieldCategory = PayrollFieldCategory.EmployeeCompensation;
                m_grossWages.ShowPayrollFieldInW2Box = (int)W2BoxIndex.aUnused;
                m_grossWages.Account = (int)CompensationAccountID;
                m_grossWages.Status = PRStatusTracking.MarkedForCreate;
                m_grossWages.SaveForLater(singletonsSavedByParent);
            }

            if (m_employeeMeals != null)
            {
                m_employeeMeals.UpdatePayrollField(
                    Zenvato.Payroll.Properties.Resources.PayrollSetup_CompanyPolicy_Meals_PayrollFieldName,
                    PayrollFieldCategory.Meals,
                    0,
                    false,
                    string.Empty,
                    0M,
                    true,
                    false,
                    false,
                    0,
                    W2BoxIndex.aUnused,
                    PRStatusTracking.MarkedForCreate);

                m_employeeMeals.SaveForLater(singletonsSavedByParent);
            }

            if (m_employeeTips != null)
            {
                m_employeeTips.UpdatePayrollField(
                    Zenvato.Payroll.Properties.Resources.PayrollSetup_CompanyPolicy_Tips_PayrollFieldName,
                    PayrollFieldCategory.Tips,
                    0,
                    false,
                    string.Empty,
                    0M,
                    true,
                    false,
                    false,
                    0,
                    W2BoxIndex.m, // This stores data in the unique category for Gross Tips Tag.
                    PRStatusTracking.MarkedForCreate);

                m_employeeTips.SaveForLater(singletonsSavedByParent);
            }
            return true;
        }

        /// <summary>
        /// Update the tax payroll fields
        /// </summary>
        public virtual void UpdateTaxParyollFields(bool singletonsSavedByParent, bool updateAccounts)
        {
            m_payrollTaxList.UpdateTaxParyollFields(singletonsSavedByParent, updateAccounts);
        }

        /// <summary>
        /// Update the Employee W2 Locality
        /// </summary>
        /// <returns></returns>
        public virtual bool UpdateW2Locality(bool singletonsSavedByParent)
        {
            Zenvato.BusinessLogic.W2Defaults.Instance.Residence.Locality = LocalityName;
            if (!PayrollSetupWizardModel.IsCompleted) // Wizard step
            {
                Zenvato.BusinessLogic.W2Defaults.Instance.OriginalResidence.Locality =
                    Zenvato.BusinessLogic.W2Defaults.Instance.Residence.Locality;
            }
            if (!singletonsSavedByParent)
            {
                Zenvato.BusinessLogic.W2Defaults.Instance.Save();
            }

            return true;
        }

        /// <summary>
        /// Updates the PRUserTable for the state unemployment formulas
        /// </summary>
        /// <returns></returns>
        public virtual bool UpdateUserStateTaxFormulas(string stateAbbreviation)
        {
            CompanyPayrollTax comp = GetCompanySUI();
            if (comp != null)
            {
                // Create/Update SUI Formula if we are in Wizard mode or
                // if Rate was parsed in Edit mode and the Rate was changed 
                if (PayrollSetupWizardModel.IsCompleted == false || 
                    (PrimarySUIRateParsed == false && UnemploymentRate.HasValue) ||
                    OriginalUnemploymentRate != UnemploymentRate)
                {
                    Zenvato.BusinessLogic.UserTaxTable userTaxTable = comp.CreateTaxFormula(stateAbbreviation, 
                                                                      true,
                                                                      UnemploymentRate,
                                                                      TaxInfoDefaults.SUILimit,
                                                                      GovernmentType.State,
                                                                      string.Empty,
                                                                      true);
                    userTaxTable.TransactionAuditDescription = "Payroll Setup Wizard";
                    userTaxTable.Save();
                }
            }

            CompanyPayrollTax compSecondary = GetSecondaryCompanySUI();
            // Secondary SUI formulas are written only for the original residence state. Primary
            // SUI formulas are written for any state.
            if (compSecondary != null && IsUsingOriginalStateTax(stateAbbreviation))
            {
                // Create/Update SUI Formula if we are in Wizard mode or
                // if Rate was parsed in Edit mode and the Rate was changed 
                if (PayrollSetupWizardModel.IsCompleted == false ||
                    (SecondarySUICompanyRateParsed == false && SecondaryCompanyUnemploymentRate.HasValue) ||
                    OriginalSecondaryCompanyUnemploymentRate != SecondaryCompanyUnemploymentRate)
                {
                    Zenvato.BusinessLogic.UserTaxTable userTaxTable = compSecondary.CreateTaxFormula(stateAbbreviation, 
                                                                               true,
                                                                               SecondaryCompanyUnemploymentRate,
                                                                               TaxInfoDefaults.SUILimit,
                                                                               GovernmentType.State,
                                                                               string.Empty,
                                                                               true);
                    userTaxTable.TransactionAuditDescription = "Payroll Setup Wizard";
                    userTaxTable.Save();
                }
            }

            EmployeePayrollTax empSecondary = GetSecondaryEmployeeSUI();
            if (empSecondary != null && IsUsingOriginalStateTax(stateAbbreviation))
            {
                // Create/Update SUI Formula if we are in Wizard mode or
                // if Rate was parsed in Edit mode and the Rate was changed 
                if (PayrollSetupWizardModel.IsCompleted == false ||
                    (SecondarySUIEmployeeRateParsed == false && SecondaryEmployeeUnemploymentRate.HasValue) ||
                    OriginalSecondaryEmployeeUnemploymentRate != SecondaryEmployeeUnemploymentRate)
                {
                    Zenvato.BusinessLogic.UserTaxTable userTaxTable = empSecondary.CreateTaxFormula(stateAbbreviation, 
                                                                              false,
                                                                              SecondaryEmployeeUnemploymentRate,
                                                                              0.0M,
                                                                              GovernmentType.State,
                                                                              string.Empty,
                                                                              true);
                    userTaxTable.TransactionAuditDescription = "Payroll Setup Wizard";
                    userTaxTable.Save();
                }
            }

            return true;
        }

        /// <summary>
        /// Updates the PRUserTable for the local income formula
        /// </summary>
        /// <returns></returns>
        public virtual void UpdateUserLocalTaxFormulas(string stateAbbreviation)
        {
            EmployeePayrollTax emp = GetEmployeeLocalTax();

            if (emp != null) // At least one local tax(LIT, wage base) exists
            {
                // The formula is written only when the state has no locality list and has some LIT
                // amount, LIT percent or company LIT. States with localities never get a formula
                // here.
                bool anyLocalTaxExist = ! TaxInfoDefaults.HasLocalities && // False also if local tax doesn't exist
                   (TaxInfoDefaults.HasLITAmount || TaxInfoDefaults.HasLITPercent  ||
                    TaxInfoDefaults.CompanyTaxInfo.HasLIT);                   
                    
                if (anyLocalTaxExist)
                {
                    Zenvato.BusinessLogic.UserTaxTable userTaxTable = emp.CreateTaxFormula(stateAbbreviation,
                                                            false,
                                                            LocalityPercentage,
                                                            0.0M,
                                                            GovernmentType.Locality,
                                                            LocalityName,
                                                            false);
                    userTaxTable.TransactionAuditDescription = "Payroll Setup Wizard";
                    userTaxTable.Save();
                }
            }
        }


        /// <summary>
        /// Saves state of the taxes. Fixed values are PayrollFields and 
        /// PayrollRollupTable which can be saved later with SaveBulk() method.
        /// </summary>
        /// <param name="singletonsSavedByParent">
        /// Indicates whether the singleton objects (such as PRDefaults and W2Defaults etc.) are already saved by Parent 
        /// PayrollTax Object. If TRUE singletons are saved and should not be save again by child classes below
        /// the PayrollTax object. If FALSE the caller is SetupPayrollTaxes which contains no parent object.
        /// </param>
        /// <returns></returns>
        public virtual bool SaveForLater(bool singletonsSavedByParent)
        {
            bool retVal = false;

            // In edit mode only the SUI fix and add state, the singletons and the SUI formulas are
            // saved. Payroll fields, the locality and the local formulas are left as they are.
            if (PayrollSetupWizardModel.IsCompleted)
            {
                // Tax Setup Wizard through Edit has Ablilty only partially edit Setup - SUI.
                // Other formulas doesn't display. And can't be edited throug Edit mode.
                // So SaveForLater function can be simplified next way:
                bool saveSingletonRequired = false;
                // These three calls can only raise saveSingletonRequired, so PRDefaults is saved
                // once if any of them touched a tax.
                SaveSUIFixedInEditMode(ref saveSingletonRequired);
                SaveSecondarySUIAddedInEditMode(ref saveSingletonRequired); 
                SaveSecondarySUIFixedInEditMode(ref saveSingletonRequired); 

                if (saveSingletonRequired)
                {
                    Zenvato.BusinessLogic.PRDefaults.Instance.Save();
                }
                UpdateUserStateTaxFormulas(PayrollSetupWizard.CompanyPolicy.StateAbbreviation);
                retVal = true;
            }
            else
            {
                // Wizard order: fields and tax fields first, then PRDefaults, then W2Defaults,
                // then formulas. Passing true stops the helpers from saving singletons themselves,
                // because they are saved explicitly here.
                UpdatePayrollFields(true);

                UpdateTaxParyollFields(true, true);
                Zenvato.BusinessLogic.PRDefaults.Instance.Save();

                UpdateW2Locality(true);
                Zenvato.BusinessLogic.W2Defaults.Instance.Save();

                UpdateUserLocalTaxFormulas(StateAbbreviation);      // local income tax
                UpdateUserStateTaxFormulas(StateAbbreviation);      // state specific taxes
                retVal = true;
            }

            return retVal;

        }

        
        /// <summary>
        /// save and commit for the tax settup
        /// </summary>
        /// <param name="singletonsSavedByParent">
        /// Indicates whether the singleton objects (such as PRDefaults and W2Defaults etc.) are already saved by Parent 
        /// PayrollTax Object. If TRUE singletons are saved and should not be save again by child classes below
        /// the PayrollTax object. If FALSE the caller is SetupPayrollTaxes which contains no parent object.
        /// </param>
        /// <returns></returns>
        public virtual bool Finish(bool singletonsSavedByParent)
        {
            return SaveForLater(singletonsSavedByParent);
        }

        /// <summary>
        /// Virtual method that is ran after the setup is performed
        /// </summary>
        /// <param name="singletonsUpdatedByParent">Indicates whether the singletons have been saved by the Parent PayrollTax Object of this function</param>
        public virtual void Delete(bool singletonsUpdatedByParent)
        {
            
        }

        /// <summary>
        /// Called right before updating Payroll Fields, Roll-up Fields and the Taxes.
        /// It provides the code with an opportunity to stop the Save of the Taxes or
        /// to perform any preparations prior to doing the Save.
        /// </summary>
        /// <param name="taxinfo">The object that contains all of the Tax Information</param>
        /// <param name="stopSave">Boolean that can be set to true to stop the Save (default is false)</param>
        public virtual void PrepareForSaveForLater(Zenvato.BusinessLogic.TaxInfoDefaults taxinfo, ref bool stopSave)
        {
            
        }
        #endregion

        #region Handler for property set-events from BindingSource
        /// <summary>
        /// Handles Set Change event. Updates values in Tax Setup
        /// </summary>
        /// <param name="stateAbbreviation">State Abbrevation</param>
        protected void HandleStateAbbreviationChange(string stateAbbreviation)
        {
            string state = stateAbbreviation.Trim().ToUpper();            
            if (string.IsNullOrEmpty(state))
            {
                throw new System.ArgumentException("State abbreviation is invalid!");
            }

            // Only the wizard checks field capacity. Edit mode only reloads defaults and SUI rates
            // for the new state.
            if (PayrollSetupWizardModel.IsCompleted == false && 
                CanChangeStateAbbreviation(state) == false)
            {
                throw new System.ArgumentException("Cannot change state abbreviation. Call" +
                    " CanChangeStateAbbreviation() before to ensure that you can change state!");
            }
            // Payroll Fields and Payroll Rollup can be created and update and be stored in PRUserTable.
            // Payroll Taxes can be modified in PRUserTable immediately, after Create and Build 
            
            if (PayrollSetupWizardModel.IsCompleted) // Edit Mode
            {                
                SetupTaxInfoDefaults(state);
                LoadInformationFromStateFormulas(state);
            }
            else // Wizard navigation step
            {
                ChangeState(state);
            }
        }

        /// <summary>
        /// Handles Set Change event. Updates values in Tax Setup
        /// </summary>
        /// <param name="enableMealsAndTips">Enables or Disables Meals and Tips functionality.</param>
        private void HandleMealsTipsChange(bool enableMealsAndTips)
        {
            if (PayrollSetupWizardModel.IsCompleted) // Edit Mode -  tax setup is fixed
            {
                return;
            }

            // Nothing changes when both fields already match the flag. A mixed state, with one
            // field present and one missing, falls through and is rebuilt.
            if (enableMealsAndTips == (m_employeeMeals != null) &&
                enableMealsAndTips == (m_employeeTips != null))
            {
                // Flag is same - Meals/Tips fields are already set according to flag
                // Nothing to do
                return;
            }

            if (enableMealsAndTips)
            {
                if (CanChangeMealsAndTips())
                {
                    int fieldIndex;
                    fieldIndex = PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.Meals);
                    if (fieldIndex == 0)
                    {
                        m_employeeMeals = new PayrollField(PayrollFieldCategory.Meals,
                            Zenvato.Payroll.Properties.Resources.PayrollSetup_CompanyPolicy_Meals_PayrollFieldName, false);
                    }
                    else // exists in PayrollField table
                    {
                        m_employeeMeals = new PayrollField(fieldIndex);                        
                    }

                    fieldIndex = PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.Tips);
                    if (fieldIndex == 0)
                    {
                        m_employeeTips = new PayrollField(PayrollFieldCategory.Tips,
                            Zenvato.Payroll.Properties.Resources.PayrollSetup_CompanyPolicy_Tips_PayrollFieldName, false);                        
                    }
                    else // exists in PayrollField table
                    {
                        m_employeeTips = new PayrollField(fieldIndex);                       
                    }
                }
                else
                {
                    throw new System.ArgumentException("Cannot enable Meals and Tips. Call" +
                        " CanChangeMealsAndTips() before to ensure that you can change!");
                }
            }
            else // Disable M&T
            {
                if (m_employeeMeals != null)
                {
                    m_employeeMeals.Clear();
                    m_employeeMeals = null;
                }

                if (m_employeeTips != null)
                {
                    m_employeeTips.Clear();
                    m_employeeTips = null;
                }
            }

            // Fix Taxability Gross with remove/add Meals/Tips Payroll Fields.
            if (! PayrollSetupWizardModel.IsCompleted) // Wizard navigation step
            {
                // As far as in Setup Wizard variables assigned to PayrollField object,
                // PayrollRollupTable and PayrollAdjustment doesn't exist and can be constructed 
                // Save() for future store in SQL DB,
                // However GLFieldList doesn't have new items and its TaxablilityDeductions must
                // be fixed with new list item.
                // So pass false to the parameter singletonsUpdatedByParent.
                // this mean it will update memory instances, but it will not save them to Database.
                // This behaviour doesn't initialize Taxability Gross.
                m_payrollTaxList.UpdateTaxability(false);
            }
        }

        /// <summary>
        /// Accessor for the local income tax 
        /// </summary>
        protected EmployeePayrollTax GetEmployeeLocalTax()
        {
            EmployeePayrollTax tax = null;
            PayrollTax standardTax = m_payrollTaxList.FindPayrollTax(PayrollFieldCategory.LocalTax, PayrollTaxType.LocalTax);
            if (standardTax != null)
            {
                tax = standardTax.EmployeePayrollTax;
            }

            return tax;
        }

        /// <summary>
        /// Accessor for an employee generic tax type - in case it was setup
        /// </summary>
        protected EmployeePayrollTax GetEmployeeGenericTax(PayrollFieldCategory cat, PayrollTaxType type, string name)
        {
            EmployeePayrollTax tax = null;
            PayrollTax standardTax = m_payrollTaxList.FindPayrollTax(cat, type, name);
            if (standardTax != null)
            {
                tax = standardTax.EmployeePayrollTax;
            }
            return tax;
        }

        
        /// <summary>
        /// Accessor for a company generic tax type - in case it was setup
        /// </summary>
        protected CompanyPayrollTax GetCompanyGenericTax(PayrollFieldCategory cat, PayrollTaxType type, string name)
        {
            CompanyPayrollTax tax = null;
            PayrollTax standardTax = m_payrollTaxList.FindPayrollTax(cat, type, name);
            if (standardTax != null)
            {
                tax = standardTax.CompanyPayrollTax;
            }

            return tax;
        }

        /// <summary>
        /// Accesor for the primary company state unemployment tax object
        /// </summary>
        protected CompanyPayrollTax GetCompanySUI()
        {
            CompanyPayrollTax tax = null;
            PayrollTax standardTax = m_payrollTaxList.FindPayrollTax(PayrollFieldCategory.StateTax, PayrollTaxType.StateUnemployment);
            if (standardTax != null)
            {
                tax = standardTax.CompanyPayrollTax;
            }

            return tax;
        }

        /// <summary>
        /// Accesor for the secondary company state unemployment tax object
        /// </summary>
        protected CompanyPayrollTax GetSecondaryCompanySUI()
        {
            CompanyPayrollTax tax = null;
            PayrollTax standardTax = m_payrollTaxList.FindPayrollTax(PayrollFieldCategory.StateTax, PayrollTaxType.SecondStateUnemployment);
            if (standardTax != null)
            {
                tax = standardTax.CompanyPayrollTax;
            }

            return tax;
        }


        /// <summary>
        /// Accessor for the secondary employee state unemployment tax object
        /// </summary>
        protected EmployeePayrollTax GetSecondaryEmployeeSUI()
        {
            EmployeePayrollTax tax = null;
            PayrollTax standardTax = m_payrollTaxList.FindPayrollTax(PayrollFieldCategory.StateTax, PayrollTaxType.SecondStateUnemployment);
            if (standardTax != null)
            {
                tax = standardTax.EmployeePayrollTax;
            }

            return tax;
        }

        /// <summary>
        /// Accessor for the company soical security tax object
        /// </summary>
        protected CompanyPayrollTax GetCompanySocSecTax()
        {
            CompanyPayrollTax tax = null;
            PayrollTax sovSecTax = m_payrollTaxList.FindPayrollTax(PayrollFieldCategory.FederalTax, PayrollTaxType.SocSec);
            if (sovSecTax != null)
            {
                tax = sovSecTax.CompanyPayrollTax;
            }

            return tax;         
        }

        /// <summary>
        /// Utility function that determines whether enough employee payroll fields
        /// are available to create the meals and tips fields.
        /// </summary>
        /// <returns>true if the meals and tips fields can be enabled</returns>
        public bool CanChangeMealsAndTips()
        {
            int numNeeded = 0;

            if (PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.Meals) == 0)
            {
                ++numNeeded;
            }
            if (PayrollField.FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory.Tips) == 0)
            {
                ++numNeeded;
            }

            // An existing meals or tips field needs no free slot, so 0 needed always passes.
            if (Zenvato.BusinessLogic.PRDefaults.Instance.AvailableEmployeeFields >= numNeeded)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates whether the tax setup in edit mode supports changing the rate for the SUI2.  This
        /// support is enabled if SUI2 currenlty exists or if it was created by this instance of the Edit
        /// Payroll Tax Setup form.  In some cases we want to disable the formula if it did not originally
        /// exist.  
        /// </summary>
        /// <returns>True if the editable controls should be enabled, false otherwise</returns>
        public bool ChangeOfSUI2Supported()
        {
            if (!PayrollSetupWizardModel.IsCompleted)
            {
                return true;
            }
            if (SUI2CreatedInEditMode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if any secondary SUI Payroll fields exist 
        /// </summary>
        /// <returns></returns>
        public bool SecondarySUIPayrollFieldsExist()
        {
            CompanyPayrollTax compSecondary = GetSecondaryCompanySUI();
            EmployeePayrollTax empSecondary = GetSecondaryEmployeeSUI();

            if (compSecondary != null || empSecondary != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles any necessary details when the SUI state and rates have changed in the Edit Payroll
        /// Tax Setup form. 
        /// </summary>
        public void HandleSUIChangeInEditMode(string stateAbbreviation)
        {
            // No need to check anything if we aren't in edit mode.
            if (!PayrollSetupWizardModel.IsCompleted)
            {
                return;
            }

            // See if we need to fix the formula - in this case we need to use the new state 
            if (NeedToFixSUI(stateAbbreviation))
            {
                CompanyPayrollTax primaryCompanySUITax = GetCompanySUI();

                // This formula does not support the return of the SUI rate, so update the formula
                // so we have it in the future
                if (primaryCompanySUITax != null && !primaryCompanySUITax.Calculateable && !SUIFixedInEditMode)
                {
                    primaryCompanySUITax.Calculateable = true;
                    primaryCompanySUITax.FormulaName = Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_StateUnempIns_FormulaName;
                    SUIFixedInEditMode = true;
                }
            }
            // Otherwise we need to reset the flags in case the user changed the abbreviation
            // back to NH
            else
            {
                if (SUIFixedInEditMode)
                {
                    CompanyPayrollTax primaryCompanySUITax = GetCompanySUI();
                    // This assumes the primary SUI still exists, because the fix flag was set only
                    // when it was found.
                    primaryCompanySUITax.Calculateable = false;
                    primaryCompanySUITax.FormulaName = string.Empty;

                    SUIFixedInEditMode = false; 
                    SUIFixRemovedInEditMode = true;
                }
            }
        }

        /// <summary>
        /// Handles any necessary details when the secondary SUI state and rates have changed in the Edit Payroll
        /// Tax Setup form. 
        /// </summary>
        public void HandleSecondarySUIChangeInEditMode(string stateAbbreviation)
        {
            // No need to check anything if we aren't in edit mode.
            if (!PayrollSetupWizardModel.IsCompleted)
            {
                return;
            }

            // See if we need to create the secondary suis - in this case we need to create new ones
            if (NeedToCreateSecondarySUI(stateAbbreviation))
            {
                // We already created the secondary SUI so we don't need to do anything here
                if (SUI2CreatedInEditMode == true)
                {
                    return;
                }
                
                var localTaxInfoDefaults = new Zenvato.BusinessLogic.TaxInfoDefaults(stateAbbreviation);
                TaxContributorType employeeOrEmployer = PayrollTax.GetSecondarySUIContributor(localTaxInfoDefaults);
                
                // This must run before fields are reserved. It throws if secondary SUI fields are
                // already there.
                m_payrollTaxList.CheckSecondarySUIFields(employeeOrEmployer);       // throws an exception if any are around (they shouldn't be)

                int employeeIndex = 0;
                int companyIndex = 0;
                GetPayrollFieldsForSecondarySUI(ref employeeIndex, ref companyIndex); // throws an exception if we don't have any available

                SUI2CreatedInEditMode = m_payrollTaxList.CreateSecondarySUI(employeeOrEmployer, // create new ones
                                                                            localTaxInfoDefaults,
                                                                            LiabilityAccountRecNum,
                                                                            ExpenseAccountRecNum);
            }
            else
            {
                // We need to remove the created secondary SUi somtime earlier 
                if (SUI2CreatedInEditMode == true)
                {
                    // A secondary SUI added in this edit session is removed again when the state
                    // no longer needs it. Then the fix logic is skipped.
                    DeleteSecondarySUIInEditMode();
                    return;
                }
                
                if (NeedToFixSecondarySUI(stateAbbreviation))
                {
                    CompanyPayrollTax secondaryCompanySUITax = GetSecondaryCompanySUI();

                    // This formula does not support the return of the SUI rate, so update the formula
                    // so we have it in the future
                    if (secondaryCompanySUITax != null && !secondaryCompanySUITax.Calculateable && !SUI2FixedInEditMode)
                    {
                        secondaryCompanySUITax.Calculateable = true;
                        secondaryCompanySUITax.FormulaName = Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_FormulaName;
                        SUI2FixedInEditMode = true;
                    }
                }
                else
                {
                    if (SUI2FixedInEditMode)
                    {
                        CompanyPayrollTax secondaryCompanySUITax = GetSecondaryCompanySUI();
                        secondaryCompanySUITax.Calculateable = false;
                        secondaryCompanySUITax.FormulaName = string.Empty;

                        SUI2FixedInEditMode = false;
                        SUI2FixRemovedInEditMode = true;
                    }
                }
            }
        }

        /// <summary>
        /// Utility function to delete the created secondary SUIs when needed in edit mode.  This deletes
        /// the Payroll Fields and the Taxes.
        /// </summary>
        /// <returns>True if the item was actually deleted, false otherwise</returns>
        protected bool DeleteSecondarySUIInEditMode()
        {
            bool deletedSUI = false;

            if (!SUI2CreatedInEditMode)
            {
                return deletedSUI;
            }

            deletedSUI = m_payrollTaxList.DeleteSecondarySUI();

            SUI2CreatedInEditMode = false;          // reset the flag since we deleted it
            SUI2DeletedInEditMode = true;

            return deletedSUI;
        }

        /// <summary>
        /// Saves the state of the secondary SUI during edit mode.  If none exists we do nothing.
        /// </summary>
        /// <param name="saveSingletonRequired">Returns a flag to indicate if the singleton needs to be saved
        /// because the secondary sui exists now or existed before.</param>
        protected void SaveSecondarySUIAddedInEditMode(ref bool saveSingletonRequired)
        {
            // Nothing to set!
            if (!SUI2CreatedInEditMode && !SUI2DeletedInEditMode)
            {
                return;
            }

            CompanyPayrollTax companySUI = GetSecondaryCompanySUI();
            if (companySUI != null)
            {
                // Need to tell the tax what it's K4 bits are, before retrieving taxability gross
                companySUI.ClearAdjustBitMap(); //Calling with no tax fields, so just clear-set 0
                PayrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRulesForTax(companySUI, false);
            }
            EmployeePayrollTax employeeSUI = GetSecondaryEmployeeSUI();
            if (employeeSUI != null)
            {
                employeeSUI.ClearAdjustBitMap(); //Calling with no tax fields, so just clear-set 0
                PayrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRulesForTax(employeeSUI, false);
            }

            saveSingletonRequired = true;
        }

        /// <summary>
        /// Handles details for saving the properties in the singleton.
        /// </summary>
        protected void SaveSUIFixedInEditMode(ref bool saveSingletonRequired)
        {
            if (!SUIFixedInEditMode && !SUIFixRemovedInEditMode)
            {
                return;
            }

            CompanyPayrollTax companySUI = GetCompanySUI();
            if (companySUI != null)
            {
                if (SUIFixedInEditMode && companySUI != null)
                {
                    // Fix up Payroll K4 Bits in PayrollAdjustPDTable for updated PayrollTax 
                    companySUI.ClearAdjustBitMap(); // no tax fields in state setup, so clear bit-map
                    PayrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRulesForTax(companySUI, false);                    
                }
                saveSingletonRequired = true;
            }
        }

        /// <summary>
        /// Handles details for saving the properties in the singleton.
        /// </summary>
        protected void SaveSecondarySUIFixedInEditMode(ref bool saveSingletonRequired)
        {
            if (!SUI2FixedInEditMode && !SUI2FixRemovedInEditMode)
            {
                return;
            }

            CompanyPayrollTax companySUI = GetSecondaryCompanySUI();
            EmployeePayrollTax employeeSUI = GetSecondaryEmployeeSUI();
            if (companySUI != null || employeeSUI != null)
            {
                if (SUI2FixedInEditMode)
                {
                    if (companySUI != null)
                    {
                        // Fix up Payroll K4 Bits in PayrollAdjustPDTable for updated PayrollTax 
                        companySUI.ClearAdjustBitMap(); // no tax fields in state setup, so clear bit-map
                        PayrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRulesForTax(companySUI, false);                        
                    }

                    if (employeeSUI != null)
                    {
                        // Fix up Payroll K4 Bits in PayrollAdjustPDTable for updated PayrollTax 
                        employeeSUI.ClearAdjustBitMap(); // no tax fields in state setup, so clear bit-map
                        PayrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRulesForTax(employeeSUI, false);
                    }
                }
                saveSingletonRequired = true;
            }
        }

        /// <summary>
        /// Indicates whether a new secondary SUI needs to be created in edit mode based on the abbreviation
        /// requested.  This also checks to see if the SUI2CreatedInEditMode is true.  We do this case to 
        /// handle the editing of an existing secondarySUI account for PA.
        /// </summary>
        public bool NeedToCreateSecondarySUI(string stateAbbreviation)
        {
            if (!IsUsingOriginalStateTax(stateAbbreviation))
            {
                return false;       // we never create secondary SUIs for one's that aren't the residence state
            }

            if (SUI2CreatedInEditMode)
            {
                return true;
            }

            CompanyPayrollTax companySUI = GetSecondaryCompanySUI();
            EmployeePayrollTax employeeSUI = GetSecondaryEmployeeSUI();

            if ((companySUI != null) || (employeeSUI != null))
            {
                return false;
            }

            var localTaxInfoDefaults = new Zenvato.BusinessLogic.TaxInfoDefaults(stateAbbreviation);
            return PayrollTax.GetSecondarySUIContributor(localTaxInfoDefaults) != TaxContributorType.None;       // if the state has a tax we connot support, just don't create
        }

        /// <summary>
        /// Indicates whether we need to fix the primary company SUI formula because it does not have the 
        /// correct formula parameters during an edit.
        /// </summary>
        /// <param name="stateAbbreviation">The current abbreviation we are changing the SUI to during an edit</param>
        public bool NeedToFixSUI(string stateAbbreviation)
        {
            // No fixing necessary if the state isn't supported
            if (!Zenvato.BusinessLogic.TaxInfoDefaults.IsStateSupported(stateAbbreviation))
            {
                return false;       
            }

            if (SUIFixedInEditMode)
            {
                return true;
            }

            CompanyPayrollTax companySUI = GetCompanySUI();
            if (companySUI != null && !companySUI.Calculateable)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Indicates whether we need to create a new or fix the SUI formula, because it does not have the 
        /// correct formula parameters during an edit.
        /// </summary>
        /// <param name="stateAbbreviation">The current abbreviation we are changing the SUI to during an edit</param>
        public bool NeedToFixSecondarySUI(string stateAbbreviation)
        {
            if (!IsUsingOriginalStateTax(stateAbbreviation))
            {
                return false;       // we never create secondary SUIs for one's that aren't the residence state
            }

            if (SUI2FixedInEditMode)
            {
                return true;
            }

            CompanyPayrollTax companySUI = GetSecondaryCompanySUI();
            if (companySUI != null && !companySUI.Calculateable)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines how many employee and company PayrollField objects we need to create the secondary SUI
        /// for a particular state during an edit.
        /// </summary>
        /// <param name="employeeIndex">Returns the number of employee fields needed (0 or 1)</param>
        /// <param name="companyIndex">Returns the number of company fields nededed (0 or 1)</param>
        public void GetPayrollFieldsForSecondarySUI(ref int employeeIndex, ref int companyIndex)
        {
            TaxContributorType taxcont = PayrollTax.GetSecondarySUIContributor(TaxInfoDefaults);
            employeeIndex = 0;
            companyIndex = 0;

            if (taxcont == TaxContributorType.Employee ||
                taxcont == TaxContributorType.Both)
            {
                employeeIndex = PayrollField.FindEmptyEmployeePayrollField();
                if (employeeIndex == 0)
                {
                    throw new EmployeePayrollFldUnAvailabeException();
                }
            }
            if (taxcont == TaxContributorType.Company ||
                taxcont == TaxContributorType.Both)
            {
                companyIndex = PayrollField.FindEmptyCompanyPayrollField();
                if (companyIndex == 0)
                {
                    throw new CompanyPayrollFldUnavailableException();
                }
            }
        }

        /// <summary>
        /// Creates the tax info defaults for the given state abbreviation.
        /// </summary>
        /// <param name="stateAbbreviation">State abbreviation</param>
        protected void SetupTaxInfoDefaults(string stateAbbreviation)
        {
            string state = stateAbbreviation.Trim().ToUpper();
            TaxInfoDefaults = new Zenvato.BusinessLogic.TaxInfoDefaults(state);
        }

        /// <summary>
        /// Function that returns number of Employee and number of company payroll
        /// fields occupied by taxes for the specified state abbreviation. 
        /// Parameters employeeCount and companyCount are not initialized inside of the function.
        /// In case if invalid state is specified, function returns minimum occupied number 
        /// of payroll fields, which is Federal* and State**, and Locality*** taxes are inclueded.
        /// </summary>
        /// <param name="strStateAbbreviation">State abbreviation.</param>
        /// <param name="employeeCount">Taxes occupied by Employee payroll fields (including Federal tax list)</param>
        /// <param name="companyCount">Taxes occupied by Company payroll fields (including Federal tax list)</param>
        public static void CountPayrollTaxesForState(string strStateAbbreviation,
            ref int employeeCount, ref int companyCount)
        {
            // The minimum mandatory number of employee fields (Federal * and State **):
            //   * Soc Sec Tax Emp (SocSecTaxEmp), 
            //     Medicare Tax Emp (MediTaxEmp)
            //   ** State Income Tax (StateIncomeTax)
            employeeCount = 3; // Federal *
            
            // The minimum mandatory number of company fields (Federal):
            //   Soc Sec Tax Co   (FCASSec), 
            //   Medicare Tax Co  (MediTaxCo)
            //   Federal Unemp.Ins(FedUnempIns)
            companyCount = 3;
            
            // have to check to make sure its a valid state first, because CheckForSIT
            // barfs on an invalid one.:
            if (strStateAbbreviation.Trim() == string.Empty)
            {
                // Just return the minimum fields, which is Federal tax (+ default state),
                // since State code is empty string and there are no
                // information available for further calculation.
                return;
            }
            
            // Unsupported states stop at the federal minimum, because TaxInfoDefaults is not built
            // for them.
            if (Zenvato.BusinessLogic.TaxInfoDefaults.IsStateSupported(strStateAbbreviation) == false)
            {
                return;
            }
            
            var taxinfo = new Zenvato.BusinessLogic.TaxInfoDefaults(strStateAbbreviation);

            // Every supported state adds one company SUI field, whatever its other flags are.
            ++companyCount; // Company SUI

            if (taxinfo.HasSIT)
            {
                ++employeeCount; // Employee SIT
            }
            if (taxinfo.HasLITAmount || taxinfo.HasLITPercent)
            {
                ++employeeCount; // Employee local income tax
            }
            if (taxinfo.EmployeeTaxInfo.HasSUI)
            {
                ++employeeCount; // the employee suppemental tax
            }
            if (taxinfo.EmployeeTaxInfo.HasSDI)
            {
                ++employeeCount; // the employee supp tax
            }

            if (taxinfo.CompanyTaxInfo.HasSDI)
            {
                ++companyCount; // the company supp tax
            }
            if (taxinfo.CompanyTaxInfo.HasLIT) // Local wage base
            {
                ++companyCount; // the company LIT tax
            }
            if (taxinfo.HasSpecialTax)
            {
                ++employeeCount; // state supp tax
            }

            // Generic taxes
            // Payroll fields occupied by generic taxes depend on tax authority (federal or state)
            ExtendedTaxInfoController controller = new ExtendedTaxInfoController();
            GenericTaxFieldInfo[] taxesByFederal = 
                controller.GetGenericTaxesForTaxAuthority("Federal");
            // Both loops index the returned arrays by the length of GenericFieldW2Indexes. They
            // assume each authority returns at least that many entries.
            for (int i = 0; i < ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                if (taxesByFederal[i].FieldUsed)
                {
                    if (taxesByFederal[i].CompanyTax)
                    {
                        companyCount++;
                    }
                    else
                    {
                        employeeCount++;
                    }
                }
            }

            GenericTaxFieldInfo[] taxesByState =
                controller.GetGenericTaxesForTaxAuthority(strStateAbbreviation);
            for (int i = 0; i < ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                if (taxesByState[i].FieldUsed)
                {
                    if (taxesByState[i].CompanyTax)
                    {
                        companyCount++;
                    }
                    else
                    {
                        employeeCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether enough payroll fields are available to replace the taxes of the
        /// current state abbreviation with the taxes of the new one.
        /// </summary>
        /// <param name="newStateAbbreviation">The new state abbreviation</param>
        /// <returns></returns>
        public bool EnoughPayrollFieldsForNewTaxes(string newStateAbbreviation)
        {
            int newEmployeeCount = 0;           
            int newCompanyCount = 0;           
            int curEmployeeCount = 0;           
            int curCompanyCount = 0;
            
             // When m_stateAbbreviation is still empty, the current count is only the 3 employee
             // and 3 company minimum. So a first state choice is checked against that baseline.
             CountPayrollTaxesForState(m_stateAbbreviation, 
                ref curEmployeeCount, ref curCompanyCount);
             CountPayrollTaxesForState(newStateAbbreviation, 
                ref newEmployeeCount, ref newCompanyCount);

            // Any Payroll fields destinated for taxes are added here.
            int availCompany = Zenvato.BusinessLogic.PRDefaults.Instance.AvailableCompanyFields + curCompanyCount - newCompanyCount;
            int availEmployee = Zenvato.BusinessLogic.PRDefaults.Instance.AvailableEmployeeFields + curEmployeeCount - newEmployeeCount;

            if (availCompany >= 0 &&
                availEmployee >= 0)
            {
                return true;
            }
        
            return false;
        }

        /// <summary>
        /// Sets the state abbreviation to a new value.  This doesn't handle the building
        /// of anything.  It's a temporary state. Use this only when PayrollSetupWizard is not completed 
        /// for taking into account all fields and its occupance by Tax*.
        /// </summary>
        /// <param name="stateAbbreviation"></param>
        public void SetStateAbbreviation(string stateAbbreviation)
        {
            StateAbbreviation = stateAbbreviation;
        }

        /// <summary>
        /// Utility function that determines if you can change the state abbreviation value.
        /// It will switch state (delete state generic setup and build state generic setup for new state)
        /// or throw us back to StateAndTax setup form if we don't have enough available payroll fields
        /// </summary>
        /// <returns>true if it's okay - else false</returns>
        public bool CanChangeStateAbbreviation(string newStateAbbreviation)
        {
            return EnoughPayrollFieldsForNewTaxes(newStateAbbreviation);
        }
        /// <summary>
        /// Retrieves the list of taxable fields
        /// </summary>
        /// <returns></returns>
        private BindingList<PayrollField> GetTaxList()
        {
            // Get the list of all taxable fields
            var filteredFieldsBindingList = m_payrollTaxList.GetPayrollFieldList();

            if (m_employeeMeals != null)
            {
                filteredFieldsBindingList.Add(m_employeeMeals);
            }

            if (m_employeeTips != null)
            {
                filteredFieldsBindingList.Add(m_employeeTips);
            }

            return filteredFieldsBindingList;
        }
        /// <summary>
        /// Filters list of adjusted gross objects. The filtered list is returned.
        /// <param name="list">AGI list</param>
        /// <returns>Filtered AGI list.</returns>
        /// </summary>
        public BindingList<AdjustedGrossItem> FilterAGIList(BindingList<AdjustedGrossItem> list)
        {
            // Get the list of all taxable fields
            var filteredFieldsBindingList = GetTaxList();
            
            for (int index = 0; index < list.Count; index++)
            {
                AdjustedGrossItem agiItem = list[index];
                bool fGoodItem = false; // True - item should exist in the AGI list with other words was used as taxable for created taxes; false - o/w

                foreach (PayrollField taxablePayrollField in filteredFieldsBindingList)
                {
                    if (taxablePayrollField.PayrollFieldName == agiItem.PayrollFieldName) 
                    {
                        fGoodItem = true; // Item should exist in the AGI list. We can break the loop here, as AGI list item is added since boolean flag false set to true. 
                        break;
                    }
                }

                if (fGoodItem != true)
                { 
                    // Remove the item from the list
                    list.Remove(agiItem);
                    // After a removal the scan restarts from the beginning, because the loop's
                    // increment turns -1 into 0. Each removal therefore costs a full rescan, but
                    // no item is skipped when the list shifts down.
                    index = -1;
                }
            }

            return list;
        }

        /// <summary>
        /// Builds generic fields for given state if needed.
        /// The function checks correcteness of current configuration 
        /// and available PayrollFields
        /// </summary>
        /// <param name="stateAbbreviation">State Abbreviation</param>
        /// <returns>True always.</returns>
        public bool BuildGenericFieldsIfNeeded(string stateAbbreviation)
        {
            bool retVal = true;
            m_stateAbbreviation = stateAbbreviation;

            SetupTaxInfoDefaults(stateAbbreviation);
            FixCompanyGrossWages();
            // In edit mode the federal and state generic taxes are rebuilt before the field check.
            if (PayrollSetupWizardModel.IsCompleted)
            {
                // Edit Mode
                // Rebuild Federal, because ExtendedTaxInfo doesn't exist in Edit Mode
                // ExtendedTaxInfo is creted where taxes are setuped (in Wizard and in Edit)  
                m_payrollTaxList.BuildGenericTaxes("Federal", 
                    LiabilityAccountRecNum, ExpenseAccountRecNum);

                m_payrollTaxList.BuildGenericTaxes(TaxInfoDefaults.State, 
                    LiabilityAccountRecNum, ExpenseAccountRecNum);           
                
            }
            if (EnoughPayrollFieldsForNewTaxes(StateAbbreviation)) // Checking Wizard page/Part1 "is Enough Payroll Fields for Employee" and"is Enough Payroll Fields for Company."
            {
                bool singletonsSavedByParent = true, 
                     updateAccounts = false;

                // As far as in Setup Wizard variables assigned to PayrollField object,
                // PayrollRollupTable and PayrollAdjustment doesn't exist and can be constructed 
                // Save() for future store in SQL DB,
                // However GLFieldList doesn't have new items and its TaxablilityDeductions must
                // be fixed with new list item.
                m_payrollTaxList.UpdateTaxability(singletonsSavedByParent);

                // Update Payroll Rollup table. This step will not save any changes to Database, 
                // as far as in Wizard mode we have rollback operation. So changes will be applied in
                // Database once its commited.
                UpdateTaxParyollFields(singletonsSavedByParent, updateAccounts);

            }
            return retVal;
        }
        #endregion
    }
}
