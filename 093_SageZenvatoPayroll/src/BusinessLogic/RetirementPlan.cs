/*
 * Holds the setup wizard's working copy of one retirement plan and maps it onto up to two stored
 * payroll fields (employee side and company side), the formula tables that calculate them, and W-2
 * Box 12 entries. Load finds the fields by category and benefit type, parses the stored formula
 * text back into contribution settings, and snapshots those settings into the Original*
 * properties. The page edits the public properties. MoveInfoForSavingPlan then validates, acquires
 * or frees fields, copies values into them and sets taxability and W-2 data. SaveFormula runs
 * after that and rebuilds a formula only when a value or base type differs from what was loaded.
 * Delete and Merge clear or hand over the fields and report through the delegate fields, and the
 * MapPlanNameToType table links plan names, types, field names, formula ids and templates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Bc = Sage.Zenvato.BusinessLogic;
using Res = Sage.Zenvato.Payroll.Properties.Resources;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// This class represents retirement plan data for the setup wizard
    /// and its lowest level logic
    /// </summary>
    public class RetirementPlan : ExpensePayrollBenefit
    {
        /// <summary>
        /// Creates a plan with an empty name. Create later fills in the name from the plan-type
        /// table when it is still empty.
        /// </summary>
        public RetirementPlan( PayrollSetupWizardModel payrollSetupWizard )
            : base( string.Empty )
        {
            // Later code reads the wizard's SetupPayrollTaxes and TaxabilityRulesInstance through
            // this reference without a null check, so it must be set.
            m_payrollSetupWizard = payrollSetupWizard;
        }

        /// <summary>
        /// additional constructor
        /// </summary>
        /// <param name="retirmentPlanName"></param>
        /// <param name="subcategory"></param>
        public RetirementPlan( PayrollSetupWizardModel payrollSetupWizard, string retirmentPlanName, PayrollBenefitType subcategory )
            : base( retirmentPlanName )
        {
            m_payrollSetupWizard = payrollSetupWizard;

            // This assignment goes through the overridden setter, so any subcategory outside the
            // nine supported retirement types is stored as FourOneK.
            PayrollBenefitType = subcategory;
        }

        /// <summary>
        /// Created lazily by TheClassStatus. It carries the flags that Load sets and that
        /// MoveToCompanyPRRecord and CreateCompanyFormula later read.
        /// </summary>
        private ClassStatus m_classStatus;
        private BaseForCompanyContributionType m_baseCompanyCont;
        /// <summary>
        /// Each editable value has a paired Original field. The paired fields are written only
        /// while a stored formula is parsed during Load. The Have*Changed properties compare each
        /// pair, so for a plan that was never loaded both sides stay at their defaults.
        /// </summary>
        private BaseForCompanyContributionType m_originalBaseCompanyCont;
        private BaseForEmployeeContributionType m_baseEmployeeCont;
        private BaseForEmployeeContributionType m_originalBaseEmployeeCont;
        private decimal m_flatAmount;
        private decimal m_originalFlatAmount;
        private decimal m_companyContPercentage;
        private decimal m_originalCompanyContPercentage;
        private decimal m_companyContPercentageLimit;
        private decimal m_originalCompanyContPercentageLimit;
        private decimal m_companyContPercentageAdvanced;
        private decimal m_originalCompanyContPercentageAdvanced;
        private decimal m_companyContPercentageLimitAdvanced;
        private decimal m_originalCompanyContPercentageLimitAdvanced;
        private decimal m_companyThenContributesUpToPercentage;
        private decimal m_originalCompanyThenContributesUpToPercentage;
        private decimal m_companyMaximumContribution;
        private decimal m_originalCompanyMaximumContribution;
        private bool m_showEmpContrInW2;
        private bool m_completed;
        private bool m_loaded;
        private bool m_stage1Saved;
        /// <summary>
        /// Copied to and from the payroll field's Sequence during Load and the MoveTo*PRRecord
        /// methods.
        /// </summary>
        private int m_sequencNbr;
        /// <summary>
        /// The formula names become the payroll fields' FormulaName and serve as the key for
        /// finding the matching formula table for the current year.
        /// </summary>
        private string m_companyFormulaName;
        private string m_employeeFormulaName;
        /// <summary>
        /// The calculating flags are written to each payroll field's Calculateable property when
        /// the record is moved. A used field that is being cleared has its flag turned off.
        /// </summary>
        private bool m_companyCalculating;
        private bool m_employeeCalculating;
        private PayrollSetupWizardModel m_payrollSetupWizard;
        /// <summary>
        /// Set only by Load. ShouldRegenerateEmployeeFormula uses it to detect a contributor change
        /// that adds the employee side.
        /// </summary>
        private PlanContributorType m_originalPlanContributorType;

        /// <summary>
        /// Box 12 codes, one per benefit type, that MoveEmployeeInfoToW2Record writes. Simple and
        /// 401k use the same code. The company side only ever writes the 457b entry.
        /// </summary>
        private string m_w2BoxesUsedSimple = "D";
        private string m_w2BoxesUsed401k = "D";
        private string m_w2BoxesUsedR401k = "AA";
        private string m_w2BoxesUsed403b = "E";
        private string m_w2BoxesUsedR403b = "BB";
        private string m_w2BoxesUsed457b = "G";
        private string m_w2BoxesUsed408kSEP = "F";

        /// <summary>
        /// Have any of the formula specific values changed?
        /// </summary>
        private bool HaveFormulaValuesChanged
        {
            // Compares only the value group that belongs to the current company base type. For
            // example, with the base set to Percentage, a changed FlatAmount reports no change.
            // EnterFormula falls to the default case because no formula is generated for it.
            get
            {
                bool changed = false;

                switch (BaseForCompanyContributionType)
                {
                    case BaseForCompanyContributionType.Percentage:
                        changed = HavePercentageEmployeeContriubutionValuesChanged;
                        break;

                    case BaseForCompanyContributionType.FlatDollarAmount:
                        changed = HaveFlatAmountContributionValuesChanged;
                        break;

                    case BaseForCompanyContributionType.Advanced:
                        changed = HaveAdvancedFormulaContributionValuesChanged;
                        break;

                    default:
                        changed = false;
                        break;
                }

                return ( changed );
            }
        }

        /// <summary>
        /// Have any of the percentage based formula specific values changed?
        /// </summary>
        private bool HavePercentageEmployeeContriubutionValuesChanged
        {
            get
            {
                // Decimal equality ignores scale, so 5.0 and 5.00 compare equal and do not count
                // as an edit.
                return ( CompanyContPercentage != OriginalCompanyContPercentage
                        || CompanyContPercentageLimit != OriginalCompanyContPercentageLimit );
            }
        }

        /// <summary>
        /// Have any of the Flat Dollar based formula specific values changed?
        /// </summary>
        private bool HaveFlatAmountContributionValuesChanged
        {
            get
            {
                return ( FlatAmount != OriginalFlatAmount );
            }
        }

        /// <summary>
        /// Have any of the advanced formula specific values changed?
        /// </summary>
        private bool HaveAdvancedFormulaContributionValuesChanged
        {
            get
            {
                // All four advanced inputs take part. Changing any one of them, for example the
                // maximum from 100.00 to 50.00, regenerates the company formula.
                return ( CompanyContPercentageAdvanced != OriginalCompanyContPercentageAdvanced
                        || CompanyContPercentageLimitAdvanced != OriginalCompanyContPercentageLimitAdvanced
                        || CompanyThenContributesUpToPercentage != OriginalCompanyThenContributesUpToPercentage
                        || CompanyMaximumContribution != OriginalCompanyMaximumContribution );
            }
        }

        /// <summary>
        /// Should the company formula be regenerated?
        /// </summary>
        private bool ShouldRegenerateCompanyFormula
        {
            get
            {
                // Two things trigger a rebuild. The first is a base type switch to a generated
                // kind; a switch to EnterFormula is excluded because the user supplies that
                // formula. The second is an edit to the values of the current kind. Example:
                // loaded Percentage 50 with limit 6, edited to limit 5, gives true.
                return ( BaseForCompanyContributionType != OriginalBaseForCompanyContributionType
                         && BaseForCompanyContributionType != BaseForCompanyContributionType.EnterFormula )
                       || HaveFormulaValuesChanged;
            }
        }

        /// <summary>
        /// Should the employee formula be regenerated?
        /// </summary>
        private bool ShouldRegenerateEmployeeFormula
        {
            get
            {
                // Rebuilds when the employee base moves to a generated kind, or when the
                // contributor type changed to one that now includes the employee side (for example
                // Company to EmployeeAndCompany). A change to Company alone is not counted,
                // because CreateEmployeeFormula returns null for it.
                return ( BaseForEmployeeContributionType != OriginalBaseForEmployeeContributionType
                        && BaseForEmployeeContributionType != BaseForEmployeeContributionType.EnterFormula )
                       || ( OriginalPlanContributorType != PlanContributorType
                            && ( PlanContributorType == PlanContributorType.Employee
                                 || PlanContributorType == PlanContributorType.EmployeeAndCompany ) );
            }
        }

        /// <summary>
        /// Internal class to encapsulate flags to track certain things
        /// </summary>
        protected ClassStatus TheClassStatus
        {
            get
            {
                // Created on first access, so callers never see null.
                if ( m_classStatus == null )
                {
                    m_classStatus = new ClassStatus();
                }
                return m_classStatus;
            }
        }

        /// <summary>
        /// Create clears this flag. Load and MoveInfoForSavingPlan set it. Both W-2 move methods do
        /// nothing once it is true, so W-2 entries are written only on the first save of a plan
        /// that was not loaded.
        /// </summary>
        public bool IsCompleted
        {
            [DebuggerStepThrough()]
            get { return m_completed; }

            [DebuggerStepThrough()]
            set { m_completed = value; }
        }

        /// <summary>
        /// True only after a successful Load. It decides whether the plan's fields are checked for
        /// use on employees, whether Merge is skipped, and whether an unchanged formula may be left
        /// alone.
        /// </summary>
        public bool WasLoaded
        {
            [DebuggerStepThrough()]
            get { return m_loaded; }

            [DebuggerStepThrough()]
            set { m_loaded = value; }
        }

        /// <summary>
        /// Set after MoveInfoForSavingPlan finishes. Create and Load reset it.
        /// </summary>
        public bool HasPlanBeenPreSaved
        {
            [DebuggerStepThrough()]
            get { return m_stage1Saved; }

            [DebuggerStepThrough()]
            set { m_stage1Saved = value; }
        }

        public int SequenceNumber
        {
            [DebuggerStepThrough()]
            get { return m_sequencNbr; }

            [DebuggerStepThrough()]
            set { m_sequencNbr = value; }
        }

        public bool EmployeeIsCalculating
        {
            [DebuggerStepThrough()]
            get { return m_employeeCalculating; }

            [DebuggerStepThrough()]
            set { m_employeeCalculating = value; }
        }

        public bool CompanyIsCalculating
        {
            [DebuggerStepThrough()]
            get { return m_companyCalculating; }

            [DebuggerStepThrough()]
            set { m_companyCalculating = value; }
        }

        /// <summary>
        /// True when the contributor type includes the employee side and no employee field has been
        /// acquired yet. A company-only plan never needs one.
        /// </summary>
        public bool EmployeePayrollFieldNeeded
        {
            get
            {
                if ( PlanContributorType == PlanContributorType.Company )
                {
                    return false;
                }

                return ( EmployeePayrollField == null ? true : false );
            }
        }

        /// <summary>
        /// Mirror of EmployeePayrollFieldNeeded: an employee-only plan never needs a company field.
        /// </summary>
        public bool CompanyPayrollFieldNeeded
        {
            get
            {
                if ( PlanContributorType == PlanContributorType.Employee )
                {
                    return false;
                }

                return ( CompanyPayrollField == null ? true : false );
            }
        }

        /// <summary>
        /// The type of payroll benefit
        /// </summary>
        /// <remarks>
        /// overriden to limit valid values
        /// </remarks>
        public override PayrollBenefitType PayrollBenefitType
        {
            [DebuggerStepThrough()]
            get { return ( base.PayrollBenefitType ); }

            // Limits the type to the nine supported plans. Any other value, including Invalid
            // returned by TypeForPlanName for an unknown name, is stored as FourOneK.
            set
            {
                switch ( value )
                {
                    case PayrollBenefitType.Simple:
                    case PayrollBenefitType.FourOneK:
                    case PayrollBenefitType.ROthFourOneK:
                    case PayrollBenefitType.IRA:
                    case PayrollBenefitType.RIRA:
                    case PayrollBenefitType.ThreeB:
                    case PayrollBenefitType.RThreeB:
                    case PayrollBenefitType.FiveSevenB:
                    case PayrollBenefitType.FourEightSEP:
                        base.PayrollBenefitType = value;
                        break;

                    default:
                        base.PayrollBenefitType = PayrollBenefitType.FourOneK;
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the employee field for Employee or EmployeeAndCompany and the company field for
        /// Company. It then returns that field's employee or company AGI list, optionally narrowed
        /// through the wizard's payroll-taxes filter.
        /// </summary>
        public override System.ComponentModel.BindingList<AdjustedGrossItem> GetAdjustedGrossItemList( PlanContributorType planContributor, bool employeeList, bool showTaxesOnly )
        {
            BindingList<AdjustedGrossItem> newAGIList = null;
            PayrollField pField = null;

            switch ( planContributor )
            {
                case PlanContributorType.Employee:
                case PlanContributorType.EmployeeAndCompany:
                    pField = EmployeePayrollField;
                    break;

                case PlanContributorType.Company:
                    pField = CompanyPayrollField;
                    break;
            }

            if ( employeeList )
            {
                newAGIList = pField.AGIListEmployee;
            }
            else
            {
                newAGIList = pField.AGIListCompany;
            }

            if ( showTaxesOnly )
            {
                newAGIList = m_payrollSetupWizard.SetupPayrollTaxes.FilterAGIList( newAGIList );
            }

            return ( newAGIList );
        }

        public BaseForCompanyContributionType BaseForCompanyContributionType
        {
            [DebuggerStepThrough()]
            get { return m_baseCompanyCont; }

            // Values outside the four supported kinds are stored as Percentage.
            set
            {
                switch ( value )
                {
                    case BaseForCompanyContributionType.Percentage:
                    case BaseForCompanyContributionType.FlatDollarAmount:
                    case BaseForCompanyContributionType.Advanced:
                    case BaseForCompanyContributionType.EnterFormula:
                        m_baseCompanyCont = value;
                        break;

                    default:
                        m_baseCompanyCont = BaseForCompanyContributionType.Percentage;
                        break;
                }
            }
        }

        public BaseForEmployeeContributionType BaseForEmployeeContributionType
        {
            [DebuggerStepThrough()]
            get { return m_baseEmployeeCont; }

            // Values outside Standard and EnterFormula are stored as Standard.
            set
            {
                switch ( value )
                {
                    case BaseForEmployeeContributionType.Standard:
                    case BaseForEmployeeContributionType.EnterFormula:
                        m_baseEmployeeCont = value;
                        break;

                    default:
                        m_baseEmployeeCont = BaseForEmployeeContributionType.Standard;
                        break;
                }
            }
        }

        /// <summary>
        /// Snapshot set by Load. ShouldRegenerateCompanyFormula compares against it.
        /// </summary>
        protected BaseForCompanyContributionType OriginalBaseForCompanyContributionType
        {
            [DebuggerStepThrough()]
            get { return m_originalBaseCompanyCont; }

            [DebuggerStepThrough()]
            set { m_originalBaseCompanyCont = value; }
        }

        protected BaseForEmployeeContributionType OriginalBaseForEmployeeContributionType
        {
            [DebuggerStepThrough()]
            get { return m_originalBaseEmployeeCont; }

            [DebuggerStepThrough()]
            set { m_originalBaseEmployeeCont = value; }
        }

        public string CompanyFormulaName
        {
            [DebuggerStepThrough()]
            get { return m_companyFormulaName; }

            [DebuggerStepThrough()]
            set { m_companyFormulaName = value; }
        }

        public string EmployeeFormulaName
        {
            [DebuggerStepThrough()]
            get { return m_employeeFormulaName; }

            [DebuggerStepThrough()]
            set { m_employeeFormulaName = value; }
        }

        // Flat Dollar Amount portion
        public decimal FlatAmount
        {
            [DebuggerStepThrough()]
            get { return m_flatAmount; }

            [DebuggerStepThrough()]
            set { m_flatAmount = value; }
        }

        protected decimal OriginalFlatAmount
        {
            [DebuggerStepThrough()]
            get { return m_originalFlatAmount; }

            [DebuggerStepThrough()]
            set { m_originalFlatAmount = value; }
        }

        // Percent of Employee Contribution portion
        public decimal CompanyContPercentage
        {
            [DebuggerStepThrough()]
            get { return m_companyContPercentage; }

            [DebuggerStepThrough()]
            set { m_companyContPercentage = value; }
        }

        protected decimal OriginalCompanyContPercentage
        {
            [DebuggerStepThrough()]
            get { return m_originalCompanyContPercentage; }

            [DebuggerStepThrough()]
            set { m_originalCompanyContPercentage = value; }
        }

        public decimal CompanyContPercentageLimit
        {
            [DebuggerStepThrough()]
            get { return m_companyContPercentageLimit; }

            [DebuggerStepThrough()]
            set { m_companyContPercentageLimit = value; }
        }

        protected decimal OriginalCompanyContPercentageLimit
        {
            [DebuggerStepThrough()]
            get { return m_originalCompanyContPercentageLimit; }

            [DebuggerStepThrough()]
            set { m_originalCompanyContPercentageLimit = value; }
        }

        // Advanced Formula portion
        public decimal CompanyContPercentageAdvanced
        {
            [DebuggerStepThrough()]
            get { return m_companyContPercentageAdvanced; }

            [DebuggerStepThrough()]
            set { m_companyContPercentageAdvanced = value; }
        }

        protected decimal OriginalCompanyContPercentageAdvanced
        {
            [DebuggerStepThrough()]
            get { return m_originalCompanyContPercentageAdvanced; }

            [DebuggerStepThrough()]
            set { m_originalCompanyContPercentageAdvanced = value; }
        }

        public decimal CompanyContPercentageLimitAdvanced
        {
            [DebuggerStepThrough()]
            get { return m_companyContPercentageLimitAdvanced; }

            [DebuggerStepThrough()]
            set { m_companyContPercentageLimitAdvanced = value; }
        }

        protected decimal OriginalCompanyContPercentageLimitAdvanced
        {
            [DebuggerStepThrough()]
            get { return m_originalCompanyContPercentageLimitAdvanced; }

            [DebuggerStepThrough()]
            set { m_originalCompanyContPercentageLimitAdvanced = value; }
        }

        public decimal CompanyThenContributesUpToPercentage
        {
            [DebuggerStepThrough()]
            get { return m_companyThenContributesUpToPercentage; }

            [DebuggerStepThrough()]
            set { m_companyThenContributesUpToPercentage = value; }
        }

        protected decimal OriginalCompanyThenContributesUpToPercentage
        {
            [DebuggerStepThrough()]
            get { return m_originalCompanyThenContributesUpToPercentage; }

            [DebuggerStepThrough()]
            set { m_originalCompanyThenContributesUpToPercentage = value; }
        }

        public decimal CompanyMaximumContribution
        {
            [DebuggerStepThrough()]
            get { return m_companyMaximumContribution; }

            [DebuggerStepThrough()]
            set { m_companyMaximumContribution = value; }
        }

        protected decimal OriginalCompanyMaximumContribution
        {
            [DebuggerStepThrough()]
            get { return m_originalCompanyMaximumContribution; }

            [DebuggerStepThrough()]
            set { m_originalCompanyMaximumContribution = value; }
        }

        /// <summary>
        /// Show in W2 the Employee Contributions
        /// </summary>
        /// <remarks>
        /// This is converted to Box 12 memo entry
        /// </remarks>
        public bool ShowEmpContrInW2
        {
            [DebuggerStepThrough()]
            get { return m_showEmpContrInW2; }

            [DebuggerStepThrough()]
            set { m_showEmpContrInW2 = value; }
        }

        protected PlanContributorType OriginalPlanContributorType
        {
            [DebuggerStepThrough()]
            get { return m_originalPlanContributorType; }

            [DebuggerStepThrough()]
            set { m_originalPlanContributorType = value; }
        }

        /// <summary>
        /// Validation error list
        /// </summary>
        public enum ValidationError
        {
            /// <summary>
            /// Result codes used by IsOkToSave, ValidPercentage, ValidDollarAmt and the
            /// ClearInternal methods. Ok is first, so a default-initialised value means Ok.
            /// </summary>
            Ok, DuplicatePlan, PlanContributorInvalid, NoFormulaForUserDefinedContribution, NameInvalid,
            NoPlanAvailable, ArgsError, NoPayrollFieldsAvailable, NoCurrentPlan, PlanNotFound, PlanIsInUse,
            CannotMergeLoadedPlan, PercentageIsNegative, PercentageIsGreaterThanMaxAllowed, DollarAmtIsNegative,
            PayrollFieldExists,
        }

        /// <summary>
        /// Thrown by MoveInfoForSavingPlan when IsOkToSave fails. It carries the plan name, type,
        /// failing code and the property or field name that failed.
        /// </summary>
        public class ValidationErrorException: System.Exception
        {
            public string planName;
            public Sage.Zenvato.DataTypes.PayrollBenefitType planType;
            public ValidationError rc;
            public string fieldName;

            public ValidationErrorException( string name, Sage.Zenvato.DataTypes.PayrollBenefitType type, ValidationError code, string fldName )
            {
                planName = name;
                planType = type;
                rc = code;
                fieldName = fldName;
            }
        }

        /// <summary>
        /// is the plan all set to be saved
        /// </summary>
        /// <param name="fldName"></param>
        /// <returns></returns>
        public ValidationError IsOkToSave( ref string fldName )
        {
            // Runs its checks in a fixed order and stops at the first failure. It sets fldName to
            // the failing property name, or to the plan name (with the company suffix on the
            // company side) for a name clash. An empty or null Name fails before anything else.
            if ( string.IsNullOrEmpty( Name ) )
            {
                fldName = "Name";
                return ( ValidationError.NameInvalid );
            }

            if ( PlanContributorType == PlanContributorType.EmployeeAndCompany
                || PlanContributorType == PlanContributorType.Employee )
            {
                switch ( BaseForEmployeeContributionType )
                {
                    case BaseForEmployeeContributionType.EnterFormula:
                        // A user-formula employee side needs a formula name only when a
                        // calculating employee field already exists. A new plan with no field yet
                        // passes this check.
                        if ( ( string.IsNullOrEmpty( EmployeeFormulaName ) )
                             && EmployeePayrollField != null
                             && EmployeePayrollField.Calculateable )
                        {
                            fldName = "EmployeeFormulaName";
                            return ( ValidationError.NoFormulaForUserDefinedContribution );
                        }
                        break;
                    case BaseForEmployeeContributionType.Standard:
                        break;
                }

                // Check that the employee Payroll Field index for the given type matches what we would expect for the type.
                PayrollField pf = PayrollField.FindEmployeePayrollField( MapPlanNameToType.PayrollFieldNameForType( PayrollBenefitType ) );
                if ( pf != null
                     && pf.PayrollFieldCategory != PayrollFieldCategory.RetirementPlansAndContributions
                     && pf.BenefitType != PayrollBenefitType )
                {
                    fldName = Name;
                    return ( ValidationError.PayrollFieldExists );
                }
            }

            if ( PlanContributorType == PlanContributorType.EmployeeAndCompany
                || PlanContributorType == PlanContributorType.Company )
            {
                // The company side is checked according to its base type. Every percentage must
                // lie between 0 and 100.00, and the flat amount must not be negative.
                switch ( BaseForCompanyContributionType )
                {
                    case BaseForCompanyContributionType.Percentage:
                        {
                            ValidationError rc;
                            rc = ValidPercentage( CompanyContPercentage );
                            if ( rc != ValidationError.Ok )
                            {
                                fldName = "CompanyContPercentage";
                                return ( rc );
                            }

                            rc = ValidPercentage( CompanyContPercentageLimit );
                            if ( rc != ValidationError.Ok )
                            {
                                fldName = "CompanyContPercentageLimit";
                                return ( rc );
                            }
                        }
                        break;
                    case BaseForCompanyContributionType.FlatDollarAmount:
                        {
                            ValidationError rc;
                            rc = ValidDollarAmt( FlatAmount );
                            if ( rc != ValidationError.Ok )
                            {
                                fldName = "FlatAmount";
                                return ( rc );
                            }
                        }
                        break;
                    case BaseForCompanyContributionType.Advanced:
                        {
                            ValidationError rc;
                            rc = ValidPercentage( CompanyContPercentageAdvanced );
                            if ( rc != ValidationError.Ok )
                            {
                                fldName = "CompanyContPercentageAdvanced";
                                return ( rc );
                            }

                            rc = ValidPercentage( CompanyContPercentageLimitAdvanced );
                            if ( rc != ValidationError.Ok )
                            {
                                fldName = "CompanyContPercentageLimitAdvanced";
                                return ( rc );
                            }

                            rc = ValidPercentage( CompanyThenContributesUpToPercentage );
                            if ( rc != ValidationError.Ok )
                            {
                                fldName = "CompanyThenContributesUpToPercentage";
                                return ( rc );
                            }

                            // The maximum contribution goes through the same percentage check, so
                            // it is held to the range 0 to 100.00.
                            rc = ValidPercentage( CompanyMaximumContribution );
                            if ( rc != ValidationError.Ok )
                            {
                                fldName = "CompanyMaximumContribution";
                                return ( rc );
                            }

                        }
                        break;
                    case BaseForCompanyContributionType.EnterFormula:
                        {
                            // This company branch tests whether the company field calculates; that
                            // field may still be null here for a new plan.
                            if ( ( string.IsNullOrEmpty( CompanyFormulaName ) )
                                && CompanyPayrollField != null
                                && CompanyPayrollField.Calculateable )
                            {
                                fldName = "CompanyFormulaName";
                                return ( ValidationError.NoFormulaForUserDefinedContribution );
                            }
                        }
                        break;
                }

                // Check that the company Payroll Field index for the given type matches what we would expect for the type.
                PayrollField pf = PayrollField.FindCompanyPayrollField( GetCompanyFieldName( MapPlanNameToType.PayrollFieldNameForType( PayrollBenefitType ) ) );
                if ( pf != null
                     && pf.PayrollFieldCategory != PayrollFieldCategory.RetirementPlansAndContributions
                     && pf.BenefitType != PayrollBenefitType )
                {
                    fldName = PayrollSetupWizardUtils.AddCompanySuffix( Name );
                    return ( ValidationError.PayrollFieldExists );
                }
            }

            return ( ValidationError.Ok );
        }

        protected ValidationError ValidPercentage( decimal value )
        {
            // Example: -0.01 returns PercentageIsNegative before the upper bound is tested.
            if ( decimal.Zero > value )
            {
                return ( ValidationError.PercentageIsNegative );
            }

            // Builds 10000 with scale 2, which is 100.00. A value of 100.00 passes and 100.01 is
            // rejected.
            decimal percentLimit = new decimal( 10000, 0, 0, false, 2 );
            if ( value > percentLimit )
            {
                return ( ValidationError.PercentageIsGreaterThanMaxAllowed );
            }

            return ( ValidationError.Ok );
        }

        protected ValidationError ValidDollarAmt( decimal value )
        {
            if ( decimal.Zero > value )
            {
                return ( ValidationError.DollarAmtIsNegative );
            }

            return ( ValidationError.Ok );
        }

        /// <summary>
        /// A company only plan without a user formula uses the flat dollar amount contribution
        /// </summary>
        protected void UpdateBaseForContributionType()
        {
            // A company-only plan is moved off Percentage and Advanced. CreateCompanyFormula
            // formats those templates with the employee field's name, and GetRequiredPayrollFields
            // drops the employee field for company-only plans.
            if ( PlanContributorType == PlanContributorType.Company
                 && BaseForCompanyContributionType != BaseForCompanyContributionType.EnterFormula )
            {
                BaseForCompanyContributionType = BaseForCompanyContributionType.FlatDollarAmount;
            }
        }

        /// <summary>
        /// Determine how we need to save off the plan and move the in memory info to the Payroll fields
        /// </summary>
        /// <param name="taxinfo"></param>
        /// <returns></returns>
        public ValidationError MoveInfoForSavingPlan( TaxInfoDefaults taxinfo, ref bool needToSave, ref bool needToSaveW2 )
        {
            // This flag is never cleared, so needToSave always comes back true when the method
            // gets past the field lookup.
            bool saveAllFields = true;

            // A null argument returns ArgsError before any state changes. Every other failure
            // either throws or returns after the type and base type have already been updated.
            if ( taxinfo == null )
            {
                return ( ValidationError.ArgsError );
            }

            // The benefit type must come from the name first, because validation and field
            // acquisition look up default field names by type.
            SetPlanBenefitTypeBasedOnName();
            UpdateBaseForContributionType();

            ValidationError rc = ValidationError.Ok;
            string fldName = null;
            rc = IsOkToSave( ref fldName );
            if ( rc != ValidationError.Ok )
            {
                // A validation failure throws instead of returning the code, so callers must catch
                // ValidationErrorException.
                throw new ValidationErrorException( Name, PayrollBenefitType, rc, fldName );
            }

            bool fieldChanged = false;

            // May release a field the contributor type no longer uses. Its ref flag reports
            // whether that touched the W-2 data, and it feeds needToSaveW2 below.
            if ( !GetRequiredPayrollFields( ref fieldChanged ) )
            {
                return ( ValidationError.NoPayrollFieldsAvailable );
            }

            // Default accounts are filled in before the record moves, because those moves copy the
            // account numbers into the fields.
            SetCrossFieldsStandardDefaults();

            MoveToEmployeePRRecord();
            MoveToCompanyPRRecord();

            // For a two-sided plan, each field records the other's index. This step needs both
            // fields to have been acquired above.
            if ( PlanContributorType == PlanContributorType.EmployeeAndCompany )
            {
                EmployeePayrollField.RelatedField = CompanyPayrollField.Index;
                CompanyPayrollField.RelatedField = EmployeePayrollField.Index;
            }

            // Taxability rules are applied only the first time per side, guarded by
            // IsEmployeeTaxabilitySet and IsCompanyTaxabilitySet. Load presets those flags, so
            // loaded plans keep their stored bit maps.
            SetEmployeeTaxInfoFields();
            SetCompanyTaxInfoFields();

            needToSave = needToSave || saveAllFields;

            bool w2changed = false;
            // Runs before IsCompleted is set below. That order is what lets a new plan get its Box
            // 12 entry on this first save.
            MoveToW2Record( ref w2changed );
            needToSaveW2 = needToSaveW2 || ( w2changed || fieldChanged );

            // ready for a fresh page
            TheClassStatus.LoadedBaseForCompayContributionType = BaseForCompanyContributionType;
            IsCompleted = true;
            HasPlanBeenPreSaved = true;

            return ( rc );
        }

        /// <summary>
        /// save the employee and company formulas
        /// </summary>
        /// <param name="taxinfo"></param>
        /// <returns></returns>
        public ValidationError SaveFormula( Sage.Zenvato.BusinessLogic.TaxInfoDefaults taxinfo )
        {
            // Both builders read field names and formula names that MoveInfoForSavingPlan wrote,
            // so that method must run first. Either builder may return null (side not present,
            // user formula, or an unchanged loaded plan), and that side is then skipped.
            UserTaxTable empFormula = CreateEmployeeFormula( taxinfo );
            UserTaxTable comFormula = CreateCompanyFormula( taxinfo );

            if ( empFormula != null )
            {
                empFormula.TransactionAuditDescription = "Payroll Setup Wizard";
                empFormula.Save();
            }
            if ( comFormula != null )
            {
                comFormula.TransactionAuditDescription = "Payroll Setup Wizard";
                comFormula.Save();
            }

            // Always reports Ok. Any failure from the saves surfaces only as an exception.
            return ( ValidationError.Ok );
        }

        /// <summary>
        /// Get the fields an retail appropriate fields from persistent storage
        /// </summary>
        /// <returns>true for success, false for fail</returns>
        protected bool GetRequiredPayrollFields( ref bool needToSaveW2 )
        {
            bool removedEmployeeField = false;
            bool removedCompanyField = false;

            if ( CompanyPayrollField != null
                && PlanContributorType == PlanContributorType.Employee )
            {
                ClearInternalCompany( out removedCompanyField, false );
            }
            else if ( EmployeePayrollField != null
                && PlanContributorType == PlanContributorType.Company )
            {
                ClearInternalEmployee( out removedEmployeeField, false );
            }

            // Overwrites the caller's value instead of adding to it.
            needToSaveW2 = ( removedEmployeeField || removedCompanyField );

            // Get the Payroll Fields if we need to add / update them
            bool success_pf_e = true;
            bool success_pf_c = true;

            if ( PlanContributorType == PlanContributorType.Employee
                 || PlanContributorType == PlanContributorType.EmployeeAndCompany )
            {
                if ( EmployeePayrollField == null )
                {
                    // Returns either the field already holding this category and type, or an empty
                    // slot. An empty name marks the empty slot, which is reset and given the
                    // default field name.
                    EmployeePayrollField = PayrollField.FindExistingOrEmptyEmployeePayrollField( PayrollFieldCategory.RetirementPlansAndContributions, PayrollBenefitType );

                    if ( string.IsNullOrEmpty( EmployeePayrollField.PayrollFieldName ) )
                    {
                        EmployeePayrollField.ClearAdjustBitMap();

                        string name = MapPlanNameToType.PayrollFieldNameForType( PayrollBenefitType );
                        EmployeePayrollField.PayrollFieldName = name;
                    }
                }
                // The employee side is switched to calculating only when the field found has a
                // formula name or already calculates. Otherwise EmployeeIsCalculating keeps
                // whatever value it had.
                if ( !string.IsNullOrEmpty( EmployeePayrollField.FormulaName ) // we found an existing pay field that may need to be updated if it is the desired one
                     || EmployeePayrollField.Calculateable ) // we found an existing pf that is calculateable and may need to be resurected must look at the formula people check boxes
                {
                    EmployeeIsCalculating = true;
                }
                EmployeeTrackingStatus = PRStatusTracking.Tracked;

                success_pf_e = ( EmployeePayrollField != null );
            }

            if ( PlanContributorType == PlanContributorType.Company
                 || PlanContributorType == PlanContributorType.EmployeeAndCompany )
            {
                if ( CompanyPayrollField == null )
                {
                    CompanyPayrollField = PayrollField.FindExistingOrEmptyCompanyPayrollField( PayrollFieldCategory.RetirementPlansAndContributions, PayrollBenefitType );

                    if ( string.IsNullOrEmpty( CompanyPayrollField.PayrollFieldName ) )
                    {
                        // found a pay field that may need to be updated if it is the desired one
                        CompanyPayrollField.ClearAdjustBitMap();
                        CompanyPayrollField.PayrollFieldName = GetCompanyFieldName( MapPlanNameToType.PayrollFieldNameForType( PayrollBenefitType ) );
                    }
                }

                // Unlike the employee side, the company side is always marked as calculating and
                // tracked.
                CompanyIsCalculating = true;
                CompanyTrackingStatus = PRStatusTracking.Tracked;

                success_pf_c = ( CompanyPayrollField != null );
            }

            return ( success_pf_e && success_pf_c );
        }

        /// <summary>
        /// create a new object instance
        /// </summary>
        /// <returns></returns>
        public override bool Create()
        {
            IsCompleted = false;
            IsCompanyTaxabilitySet = false;
            IsEmployeeTaxabilitySet = false;
            WasLoaded = false;
            HasPlanBeenPreSaved = false;

            if ( string.IsNullOrEmpty( Name ) )
            {
                Name = MapPlanNameToType.PlanNameForType( PayrollBenefitType );
            }
            CompanyPayrollField = null;
            EmployeePayrollField = null;

            return ( true );
        }

        /// <summary>
        /// Clears the plan's fields the same way Delete does, but tells listeners through
        /// PlanDeleted that the removal came from a merge.
        /// </summary>
        public void MergeDelete()
        {
            DeleteInternal( false );
            OnPlanDeleted( true );
        }

        public override void Delete( bool singletonsUpdatedByParent )
        {
            DeleteInternal( singletonsUpdatedByParent );
            OnPlanDeleted( false );
        }

        public void DeleteInternal( bool singletonsUpdatedByParent )
        {
            bool updatedW2 = false;
            // Only PlanIsInUse becomes an exception. Other results are ignored. Because
            // doingDelete is true here, a used field stops the delete before anything is cleared.
            if ( ClearInternalBoth( out updatedW2, true ) == ValidationError.PlanIsInUse )
            {
                throw ( new BenefitUsedOnTransactionException() );
            }
        }

        /// <summary>
        /// With doingDelete true, either side in use on an employee aborts before either side is
        /// cleared. Without it, used sides are only untracked, unused sides are cleared, and
        /// PlanIsInUse is still returned at the end. Use can only be detected for a loaded plan.
        /// </summary>
        protected ValidationError ClearInternalBoth( out bool updatedw2, bool doingDelete )
        {
            updatedw2 = false;

            if ( EmployeePayrollField == null
                && CompanyPayrollField == null )
            {
                return ( ValidationError.Ok );
            }

            bool empFieldUsed = DetermineIfEmpFieldIsUsed();
            if ( empFieldUsed && doingDelete )
            {
                return ( ValidationError.PlanIsInUse );
            }

            bool comFieldUsed = DetermineIfCoFieldIsUsed();
            if ( comFieldUsed && doingDelete )
            {
                return ( ValidationError.PlanIsInUse );
            }

            bool employeeChanged = false;
            bool companyChanged = false;

            ValidationError emplrc = DoClearOfInternalEmployee( out employeeChanged, empFieldUsed, doingDelete );
            ValidationError comprc = DoClearOfInternalCompany( out companyChanged, comFieldUsed, doingDelete );

            updatedw2 = employeeChanged || companyChanged;

            // Both sides have already been processed. If both report errors, the employee error is
            // the one returned.
            if ( emplrc != ValidationError.Ok )
            {
                return ( emplrc );
            }
            else if ( comprc != ValidationError.Ok )
            {
                return ( comprc );
            }

            if ( empFieldUsed || comFieldUsed )
            {
                return ( ValidationError.PlanIsInUse );
            }

            return ( ValidationError.Ok );
        }

        protected ValidationError ClearInternalEmployee( out bool updatedw2, bool doingDelete )
        {
            updatedw2 = false;

            if ( EmployeePayrollField == null )
            {
                return ( ValidationError.Ok );
            }

            // Same in-use rule as ClearInternalBoth, applied to the employee side only.
            bool empFieldUsed = DetermineIfEmpFieldIsUsed();
            if ( empFieldUsed && doingDelete )
            {
                return ( ValidationError.PlanIsInUse );
            }

            return ( DoClearOfInternalEmployee( out updatedw2, empFieldUsed, doingDelete ) );
        }

        protected ValidationError ClearInternalCompany( out bool updatedw2, bool doingDelete )
        {
            updatedw2 = false;

            if ( CompanyPayrollField == null )
            {
                return ( ValidationError.Ok );
            }

            // Same in-use rule as ClearInternalBoth, applied to the company side only.
            bool comFieldUsed = DetermineIfCoFieldIsUsed();
            if ( comFieldUsed && doingDelete )
            {
                return ( ValidationError.PlanIsInUse );
            }

            return ( DoClearOfInternalCompany( out updatedw2, comFieldUsed, doingDelete ) );
        }

        protected ValidationError DoClearOfInternalEmployee( out bool updatedw2, bool used, bool doingDelete )
        {
            updatedw2 = false;
            if ( EmployeePayrollField == null )
            {
                return ( ValidationError.Ok );
            }

            // A field already used on employees is kept attached. It is only switched off and
            // untracked, so its history stays valid.
            if ( used )
            {
                EmployeeIsCalculating = false;
                EmployeeTrackingStatus = PRStatusTracking.Untracked;

                return ( ValidationError.Ok );
            }

            // Clear the fields
            updatedw2 = false;
            // An index of 0 or a W-2 box of -1 means no Box 12 entry to remove. Otherwise the
            // entry is cleared and the caller is told the W-2 data changed.
            if ( EmployeePayrollField.Index > 0
                && EmployeePayrollField.ShowPayrollFieldInW2Box != -1  // anything that is in use or was previously and should be blown away
                )
            {
                PayrollField.W2Defaults.ClearBox12EntryForPayrollFieldIdx( EmployeePayrollField.Index, EmployeePayrollField.ShowPayrollFieldInW2Box );
                updatedw2 = true;
            }

            // A delete also removes the field from every calculation that refers to it. A plain
            // clear only resets the field itself.
            if ( doingDelete )
            {
                EmployeePayrollField.ClearAndRemoveFromAllCalculations();
            }
            else
            {
                EmployeePayrollField.Clear();
            }

            EmployeePayrollField = null;

            return ( ValidationError.Ok );
        }

        protected ValidationError DoClearOfInternalCompany( out bool updatedw2, bool used, bool doingDelete )
        {
            updatedw2 = false;
            if ( CompanyPayrollField == null )
            {
                return ( ValidationError.Ok );
            }

            // Company counterpart of the employee branch: a used field stays attached, stopped and
            // untracked.
            if ( used )
            {
                CompanyIsCalculating = false;
                CompanyTrackingStatus = PRStatusTracking.Untracked;

                return ( ValidationError.Ok );
            }

            // Clear the fields
            updatedw2 = false;
            // Company counterpart of the Box 12 cleanup above.
            if ( CompanyPayrollField.Index > 0
                && CompanyPayrollField.ShowPayrollFieldInW2Box != -1 // anything that is in use or was previously and should be blown away
                )
            {
                PayrollField.W2Defaults.ClearBox12EntryForPayrollFieldIdx( CompanyPayrollField.Index, CompanyPayrollField.ShowPayrollFieldInW2Box );
                updatedw2 = true;
            }

            if ( doingDelete )
            {
                CompanyPayrollField.ClearAndRemoveFromAllCalculations();
            }
            else
            {
                CompanyPayrollField.Clear();
            }

            CompanyPayrollField = null;

            return ( ValidationError.Ok );
        }

        /// <summary>
        /// loading will occur when one is read from the persisted payroll field setup information
        /// </summary>
        /// <returns></returns>
        public override bool Load()
        {
            // A plan needs its name before loading. An empty name returns false without resetting
            // anything.
            if ( Name == string.Empty )
            {
                return ( false );
            }

            // preset for loading
            IsCompleted = false;
            WasLoaded = false;
            HasPlanBeenPreSaved = false;
            CompanyPayrollField = null;
            EmployeePayrollField = null;

            // read from disk
            PlanContributorType pct = PlanContributorType.Invalid;
            // Both locals are null at this point, because the references were just reset. The
            // lookup fills them together with the contributor type found on disk.
            PayrollField co_pf = CompanyPayrollField;
            PayrollField emp_pf = EmployeePayrollField;
            bool success = PayrollField.GetPayrollFieldsFromCatSubcat( PayrollFieldCategory.RetirementPlansAndContributions, PayrollBenefitType, ref pct, ref co_pf, ref emp_pf );
            CompanyPayrollField = co_pf;
            EmployeePayrollField = emp_pf;

            if ( success )
            {
                // get the "template" for the particular plan
                PlanNameToType ms = PlanNameToType.Empty;

                // Called before parsing. The advanced limit therefore defaults to 100.00 unless
                // the stored advanced formula supplies its own value.
                SetCoContribAmtFldsToStandardDefaults();
                PlanContributorType = pct;
                OriginalPlanContributorType = pct;

                // Load the right info into the right place
                if ( PlanContributorType == PlanContributorType.Employee
                     || PlanContributorType == PlanContributorType.EmployeeAndCompany )
                {
                    // For a two-sided plan the employee field supplies the benefit type, template
                    // and sequence. The company block below does not overwrite them.
                    PayrollBenefitType = EmployeePayrollField.BenefitType;
                    ms = MapPlanNameToType.ObjectForType( PayrollBenefitType );
                    AccountNumber = (uint)EmployeePayrollField.Account;
                    SequenceNumber = EmployeePayrollField.Sequence;
                    EmployeeTrackingStatus = EmployeePayrollField.Status;
                    EmployeeIsCalculating = EmployeePayrollField.Calculateable;
                    EmployeeFormulaName = EmployeePayrollField.FormulaName;

                    // The parsed base type is also recorded as the original and as the loaded
                    // value. This lets the later moves and regeneration checks detect a switch.
                    BaseForEmployeeContributionType = LoadInfoFromEmployeeFormula( EmployeePayrollField );
                    OriginalBaseForEmployeeContributionType = BaseForEmployeeContributionType;

                    TheClassStatus.LoadedBaseForEmployeeContributionType = BaseForEmployeeContributionType;
                }

                if ( PlanContributorType == PlanContributorType.Company
                     || PlanContributorType == PlanContributorType.EmployeeAndCompany )
                {
                    if ( PlanContributorType != PlanContributorType.EmployeeAndCompany )
                    {
                        PayrollBenefitType = CompanyPayrollField.BenefitType;
                        ms = MapPlanNameToType.ObjectForType( PayrollBenefitType );
                        SequenceNumber = CompanyPayrollField.Sequence;
                    }

                    LiabilityAccountNumber = (uint)CompanyPayrollField.Account;
                    ExpenseAccountNumber = (uint)CompanyPayrollField.ContraAccount;
                    CompanyIsCalculating = CompanyPayrollField.Calculateable;
                    CompanyTrackingStatus = CompanyPayrollField.Status;
                    CompanyFormulaName = CompanyPayrollField.FormulaName;

                    BaseForCompanyContributionType = LoadInfoFromCompanyFormula( CompanyPayrollField );
                    OriginalBaseForCompanyContributionType = BaseForCompanyContributionType;

                    TheClassStatus.LoadedBaseForCompayContributionType = BaseForCompanyContributionType;
                    // A formula flagged as erroneous is marked for replacement.
                    // CreateCompanyFormula deletes and rebuilds it on the next save.
                    if ( TheClassStatus.ErrorInCurrentFormula )
                    {
                        TheClassStatus.BlowAwayCurrentFormula = true;
                    }
                }

                // set the mapping type for the name that appears in the page
                Name = ms.PlanName;

                // ready for a fresh page
                IsCompleted = true;
                // A loaded side counts as already having its taxability set. This keeps
                // SetEmployeeTaxInfoFields and SetCompanyTaxInfoFields from overwriting the stored
                // adjust bit maps.
                IsCompanyTaxabilitySet = ( ( PlanContributorType == PlanContributorType.Company ) || ( PlanContributorType == PlanContributorType.EmployeeAndCompany ) );
                IsEmployeeTaxabilitySet = ( ( PlanContributorType == PlanContributorType.Employee ) || ( PlanContributorType == PlanContributorType.EmployeeAndCompany ) );
                WasLoaded = true;
            }

            return ( WasLoaded );
        }

        /// <summary>
        /// Works out which company input mode produced a stored formula and restores its numbers.
        /// It returns Percentage when the field has no formula name or the text is empty, and
        /// EnterFormula when the text cannot be recognised.
        /// </summary>
        protected BaseForCompanyContributionType LoadInfoFromCompanyFormula( PayrollField payrollfld )
        {
            BaseForCompanyContributionType bcct = BaseForCompanyContributionType.Percentage;

            if ( !string.IsNullOrEmpty( payrollfld.FormulaName ) )
            {
                string loadedFormula = payrollfld.LoadFormula();
                if ( !string.IsNullOrEmpty( loadedFormula ) )
                {
                    try
                    {
                        // find out what kind of formula it is of the three types given for the company

                        // Regex : (?: *)(?:")(?: *)(?<ContribType>\w*)(?i: +formula )(?:.*)

                        string type = null;
                        // The pattern is: optional spaces, a double quote, optional spaces, a word
                        // captured as ContribType, then spaces and "formula " in any case.
                        // Example: text starting with a quote, PERCENT and " formula " yields
                        // PERCENT.
                        System.Text.RegularExpressions.Match formulaValue = System.Text.RegularExpressions.Regex.Match(
                            loadedFormula,
                            @"(?: *)(?:"")(?: *)(?<ContribType>\w*)(?i: +formula )(?:.*)"
                            );
                        // Group 0 always exists, so this test always passes. On a failed match the
                        // named group's Value is empty, which leads to EnterFormula below.
                        if ( formulaValue.Groups.Count > 0 )
                        {
                            type = formulaValue.Groups[ "ContribType" ].Value;
                        }

                        if ( !string.IsNullOrEmpty( type ) )
                        {
                            // A case-sensitive comparison: a lowercase "percent" does not match
                            // and the formula is treated as user-entered.
                            if ( 0 == string.Compare( "PERCENT", type ) )
                            {
                                // Reads the numbers between a token and the next semicolon.
                                // Example: text containing "B=50;C=6;" gives a percentage of 50
                                // and a limit of 6.
                                CompanyContPercentage = DecodeADecimal( loadedFormula, "B=", ";" );
                                OriginalCompanyContPercentage = CompanyContPercentage;
                                CompanyContPercentageLimit = DecodeADecimal( loadedFormula, "C=", ";" );
                                OriginalCompanyContPercentageLimit = CompanyContPercentageLimit;

                                bcct = BaseForCompanyContributionType.Percentage;
                            }
                            else if ( 0 == string.Compare( "FLAT", type ) )
                            {
                                // The flat template stores the amount in parentheses. Example:
                                // "A=(25.00)" gives 25.00.
                                FlatAmount = DecodeADecimal( loadedFormula, "A=(", ")" );
                                OriginalFlatAmount = FlatAmount;

                                bcct = BaseForCompanyContributionType.FlatDollarAmount;

                            }
                            else if ( 0 == string.Compare( "ADVANCED", type ) )
                            {
                                // The advanced template stores its four values under A, B, C and
                                // D, each ending in a semicolon.
                                CompanyThenContributesUpToPercentage = DecodeADecimal( loadedFormula, "A=", ";" );
                                OriginalCompanyThenContributesUpToPercentage = CompanyThenContributesUpToPercentage;

                                CompanyContPercentageAdvanced = DecodeADecimal( loadedFormula, "B=", ";" );
                                OriginalCompanyContPercentageAdvanced = CompanyContPercentageAdvanced;

                                CompanyContPercentageLimitAdvanced = DecodeADecimal( loadedFormula, "C=", ";" );
                                OriginalCompanyContPercentageLimitAdvanced = CompanyContPercentageLimitAdvanced;

                                CompanyMaximumContribution = DecodeADecimal( loadedFormula, "D=", ";" );
                                OriginalCompanyMaximumContribution = CompanyMaximumContribution;

                                bcct = BaseForCompanyContributionType.Advanced;
                            }
                            else
                            {
                                bcct = BaseForCompanyContributionType.EnterFormula;
                            }
                        }
                        else
                        {
                            bcct = BaseForCompanyContributionType.EnterFormula;
                        }
                    }
                    catch ( System.SystemException )
                    {
                        // hmmm... should not happen, but if it does, just default to the formula
                        bcct = BaseForCompanyContributionType.EnterFormula;
                    }

                    // The formula name is copied only when the formula text could be loaded.
                    CompanyFormulaName = payrollfld.FormulaName;
                }
            }

            return ( bcct );
        }

        /// <summary>
        /// STANDARD maps to Standard and any other recognised or unrecognised text maps to
        /// EnterFormula. With no formula name, a field that calculates is Standard and one that
        /// does not is EnterFormula.
        /// </summary>
        protected BaseForEmployeeContributionType LoadInfoFromEmployeeFormula( PayrollField payrollfld )
        {
            BaseForEmployeeContributionType beft = BaseForEmployeeContributionType.Standard;

            if ( !string.IsNullOrEmpty( payrollfld.FormulaName ) )
            {
                string loadedFormula = payrollfld.LoadFormula();
                if ( !string.IsNullOrEmpty( loadedFormula ) )
                {
                    try
                    {
                        // find out what kind of formula it is for the employee

                        // Regex : (?: *)(?:")(?: *)(?<ContribType>\w*)(?i: +formula )(?:.*)

                        string type = null;
                        System.Text.RegularExpressions.Match formulaValue = System.Text.RegularExpressions.Regex.Match(
                            loadedFormula,
                            @"(?: *)(?:"")(?: *)(?<ContribType>\w*)(?i: +formula )(?:.*)"
                            );
                        if ( formulaValue.Groups.Count > 0 )
                        {
                            type = formulaValue.Groups[ "ContribType" ].Value;
                        }

                        if ( !string.IsNullOrEmpty( type ) )
                        {
                            if ( 0 == string.Compare( "STANDARD", type ) )
                            {
                                beft = BaseForEmployeeContributionType.Standard;
                            }
                            else
                            {
                                beft = BaseForEmployeeContributionType.EnterFormula;
                            }
                        }
                        else
                        {
                            beft = BaseForEmployeeContributionType.EnterFormula;
                        }
                    }
                    catch ( System.SystemException )
                    {
                        // hmmm... should not happen, but if it does, just default to the formula
                        beft = BaseForEmployeeContributionType.EnterFormula;
                    }

                    EmployeeFormulaName = payrollfld.FormulaName;
                }
            }
            else if ( !payrollfld.Calculateable )
            {
                beft = BaseForEmployeeContributionType.EnterFormula;
            }

            return ( beft );
        }

        /// <summary>
        /// Returns 0 when the token or the end marker is missing. A missing token makes IndexOf
        /// return -1, so from becomes length-1, which fails the first test. Example: in "B=50;C=6;"
        /// the token "C=" sits at 5, so from=7, ";" is at 8, to=1, and "6" is parsed.
        /// </summary>
        protected decimal DecodeADecimal( string formulaString, string tokenToFind, string endOfString )
        {
            decimal myDecimal = 0.0M;
            string searchFor = tokenToFind;
            int from = formulaString.IndexOf( searchFor ) + searchFor.Length;
            int to = formulaString.IndexOf( endOfString, from ) - from;
            if ( from >= searchFor.Length && to >= 0 )
            {
                // Decimal.Parse uses the current culture and throws on text that is not a number.
                // The formula loaders catch that.
                myDecimal = Decimal.Parse( formulaString.Substring( from, to ) );
            }
            return ( myDecimal );
        }

        /// <summary>
        /// Same token scan as DecodeADecimal, but parses an Int32 and returns 0 when the token or
        /// end marker is absent.
        /// </summary>
        protected int DecodeAnInteger( string formulaString, string tokenToFind, string endOfString )
        {
            int myDecimal = 0;
            string searchFor = tokenToFind;
            int from = formulaString.IndexOf( searchFor ) + searchFor.Length;
            int to = formulaString.IndexOf( endOfString, from ) - from;
            if ( from >= searchFor.Length && to >= 0 )
            {
                myDecimal = Int32.Parse( formulaString.Substring( from, to ) );
            }
            return ( myDecimal );
        }

        public ValidationError AccessPlanInitialization()
        {
            return ( ValidationError.Ok );
        }

        /// <summary>
        /// Does no work and reports false. Saving goes through MoveInfoForSavingPlan and
        /// SaveFormula.
        /// </summary>
        public override bool SaveForLater( bool singletonsSavedByParent )
        {
            return ( false );
        }

        public override bool Finish( bool singletonsSavedByParent )
        {
            return ( false );
        }

        public virtual void SetFieldsToStandardDefaults()
        {
            // New plans default to both employee and company contributions.
            PlanContributorType = PlanContributorType.EmployeeAndCompany;

            SetCoContribAmtFldsToStandardDefaults();
        }

        public virtual void SetCoContribAmtFldsToStandardDefaults()
        {
            // Only the advanced limit gets a default, 100.00 in the same decimal form
            // ValidPercentage uses. The other amounts keep their current values.
            CompanyContPercentageLimitAdvanced = new decimal( 10000, 0, 0, false, 2 );

            // Snapshots the current company base type as the loaded one. Load overwrites this
            // snapshot for plans that have a company side.
            TheClassStatus.LoadedBaseForCompayContributionType = BaseForCompanyContributionType;
        }

        public void SetPlanBenefitTypeBasedOnName()
        {
            // An unknown name yields Invalid from the table, and the setter turns that into
            // FourOneK.
            PayrollBenefitType = MapPlanNameToType.TypeForPlanName( Name );
        }

        /// <summary>
        /// Fills in only accounts that are still zero, so any choice the user made is preserved.
        /// The liability account and the employee account share the retirement default.
        /// </summary>
        public virtual void SetCrossFieldsStandardDefaults()
        {
            if ( PlanContributorType == PlanContributorType.Employee
                 || PlanContributorType == PlanContributorType.EmployeeAndCompany )
            {
                if ( AccountNumber == 0 )
                {
                    AccountNumber = PayrollSetupWizardUtils.GetDefaultGLAcccount( PayrollSetupWizardUtils.DefaultAcntTypes.Retirement );
                }
            }

            if ( PlanContributorType == PlanContributorType.Company
                 || PlanContributorType == PlanContributorType.EmployeeAndCompany )
            {
                if ( LiabilityAccountNumber == 0 )
                {
                    LiabilityAccountNumber = PayrollSetupWizardUtils.GetDefaultGLAcccount( PayrollSetupWizardUtils.DefaultAcntTypes.Retirement );
                }
                if ( ExpenseAccountNumber == 0 )
                {
                    ExpenseAccountNumber = PayrollSetupWizardUtils.GetDefaultExpenseAcccount( PayrollSetupWizardUtils.DefaultAcntTypes.Retirement );
                }
            }
        }

        protected void MoveToCompanyPRRecord()
        {
            // For an employee-only plan a company field can still be attached when it was kept
            // because it is in use. Only its calculating flag and status are synced.
            if ( PlanContributorType == PlanContributorType.Employee )
            {
                if ( CompanyPayrollField != null )
                {
                    CompanyPayrollField.Calculateable = CompanyIsCalculating;
                    CompanyPayrollField.Status = CompanyTrackingStatus;
                }
                return;
            }

            PlanNameToType ms = MapPlanNameToType.ObjectForType( PayrollBenefitType );

            // The default field name is written unless the plan was loaded and the wizard is
            // completed. That condition preserves a name on a finished setup.
            if ( !WasLoaded
                 || !PayrollSetupWizardModel.IsCompleted )
            {
                CompanyPayrollField.PayrollFieldName = GetCompanyFieldName( ms.PayrollFldName );
            }
            CompanyPayrollField.BenefitType = PayrollBenefitType;
            CompanyPayrollField.PayrollFieldCategory = PayrollFieldCategory.RetirementPlansAndContributions;
            CompanyPayrollField.Account = (int)LiabilityAccountNumber;
            CompanyPayrollField.ContraAccount = (int)ExpenseAccountNumber;
            CompanyPayrollField.Sequence = SequenceNumber;
            uint currentTaxableYear = GLPeriods.Instance.YearOfCurrentPeriod;

            // There is no formula for these
            if ( TheClassStatus.LoadedBaseForCompayContributionType != BaseForCompanyContributionType
                && BaseForCompanyContributionType != BaseForCompanyContributionType.EnterFormula )
            {
                CompanyFormulaName = null;
                TheClassStatus.BlowAwayCurrentFormula = true;
            }

            // did they already supply a name ? 
            if ( string.IsNullOrEmpty( CompanyFormulaName )
                 || !WasLoaded
                  || !PayrollSetupWizardModel.IsCompleted )
            {
                if ( CompanyPayrollField.BenefitType == PayrollBenefitType.FourOneK )
                {
                    CompanyFormulaName = string.Format( "{0} {1}", ms.FormulaName, Res.PayrollSetup_RetirementPlan_401K_Company_Suffix );
                }
                else
                {
                    CompanyFormulaName = PayrollSetupWizardUtils.AddFormulaNameSuffix( PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, ms.FormulaName );
                }
            }
            CompanyPayrollField.FormulaName = CompanyFormulaName;

            CompanyPayrollField.Calculateable = CompanyIsCalculating;
            CompanyPayrollField.Status = CompanyTrackingStatus;

            // The retirement company field is neither a memo nor a running balance. CompanyTax
            // marks it as the company side; the employee record sets it false.
            CompanyPayrollField.Memo = false;
            CompanyPayrollField.RunningBalance = false;

            CompanyPayrollField.CompanyTax = true;
        }

        protected void MoveToEmployeePRRecord()
        {
            // Company-only counterpart of the branch in MoveToCompanyPRRecord: a kept employee
            // field only gets its flag and status synced.
            if ( PlanContributorType == PlanContributorType.Company )
            {
                if ( EmployeePayrollField != null )
                {
                    EmployeePayrollField.Calculateable = EmployeeIsCalculating;
                    EmployeePayrollField.Status = EmployeeTrackingStatus;
                }
                return;
            }

            PlanNameToType ms = MapPlanNameToType.ObjectForType( PayrollBenefitType );

            if ( !WasLoaded
                 || !PayrollSetupWizardModel.IsCompleted )
            {
                EmployeePayrollField.PayrollFieldName = ms.PayrollFldName;
            }
            EmployeePayrollField.BenefitType = PayrollBenefitType;
            EmployeePayrollField.PayrollFieldCategory = PayrollFieldCategory.RetirementPlansAndContributions;
            EmployeePayrollField.Account = (int)AccountNumber;
            EmployeePayrollField.Sequence = SequenceNumber;
            uint currentTaxableYear = GLPeriods.Instance.YearOfCurrentPeriod;

            // There is no formula for these
            if ( TheClassStatus.LoadedBaseForEmployeeContributionType != BaseForEmployeeContributionType
                && BaseForEmployeeContributionType != BaseForEmployeeContributionType.EnterFormula )
            {
                EmployeeFormulaName = null;
            }

            // did they already supply a name ? 
            if ( ( string.IsNullOrEmpty( EmployeeFormulaName ) && EmployeePayrollField.Calculateable )
                  || ( !WasLoaded || !PayrollSetupWizardModel.IsCompleted ) )
            {
                if ( EmployeePayrollField.BenefitType == PayrollBenefitType.FourOneK )
                {
                    EmployeeFormulaName = string.Format( "{0} {1}", ms.FormulaName, Res.PayrollSetup_RetirementPlan_401K_Employee_Suffix );
                }
                else
                {
                    EmployeeFormulaName = PayrollSetupWizardUtils.AddFormulaNameSuffix( PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee, ms.FormulaName );
                }
            }
            EmployeePayrollField.FormulaName = EmployeeFormulaName;

            EmployeePayrollField.Calculateable = EmployeeIsCalculating;
            EmployeePayrollField.Status = EmployeeTrackingStatus;

            EmployeePayrollField.Memo = false;
            EmployeePayrollField.RunningBalance = false;

            EmployeePayrollField.CompanyTax = false;
        }

        /// <summary>
        /// Adds or updates the employee field's Box 12 entry. It is skipped for company-only plans,
        /// IRA and Roth IRA types, and any plan already marked completed. needToSave is true only
        /// when a W-2 slot was actually linked.
        /// </summary>
        private void MoveEmployeeInfoToW2Record( ref bool needToSave )
        {
            needToSave = false;
            if ( PlanContributorType == PlanContributorType.Company )
            {
                return;
            }

            if ( PayrollBenefitType == PayrollBenefitType.IRA
                 || PayrollBenefitType == PayrollBenefitType.RIRA )
            {
                return; // no retirement plan box checked, or entry added, Just because they have a plan does doesn't mean they are required to put something in box 12, just for 401k type plans.
            }

            if ( IsCompleted )
            {
                return; // we are not doing anything in stage 2.
                // The retirement plan says whether the contribution is shown on the W2 form as Box 12 entry.
            }

            W2Defaults w2defaults = PayrollField.W2Defaults;
            int w2Idx = -1;

            // A field already tied to a W-2 index reuses that Box 12 entry. Otherwise the next
            // free entry is taken, and -1 means none is left.
            if ( EmployeePayrollField.ShowPayrollFieldInW2Box != -1 )
            {
                w2Idx = w2defaults.GetBox12EntryForW2Index( EmployeePayrollField.ShowPayrollFieldInW2Box );
            }
            else
            {
                w2Idx = w2defaults.GetNextBox12Entry();
            }

            if ( w2Idx == -1 )
            {
                return; // no spaces left to add
            }

            switch ( PayrollBenefitType )
            {
                case PayrollBenefitType.Simple:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsedSimple );
                    break;
                case PayrollBenefitType.FourOneK:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsed401k );
                    break;
                case PayrollBenefitType.ROthFourOneK:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsedR401k );
                    break;
                case PayrollBenefitType.ThreeB:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsed403b );
                    break;
                case PayrollBenefitType.RThreeB:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsedR403b );
                    break;
                case PayrollBenefitType.FiveSevenB:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsed457b );
                    break;
                case PayrollBenefitType.FourEightSEP:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsed408kSEP );
                    break;

                default:
                    break;
            }

            // Links both directions: the field records its W-2 index and that W-2 slot records the
            // field's index.
            int w2Index = w2defaults.GetW2IndexForBox12Entry( w2Idx );
            if ( w2Index != -1 )
            {
                EmployeePayrollField.ShowPayrollFieldInW2Box = w2Index;
                w2defaults.W2Box[ w2Index ] = (ushort)EmployeePayrollField.Index;
                needToSave = true;
            }
        }

        /// <summary>
        /// Company counterpart of MoveEmployeeInfoToW2Record. Only a 457b plan puts its company
        /// field in Box 12, with the same stage and slot rules as the employee side.
        /// </summary>
        private void MoveCompanyInfoToW2Record( ref bool needToSave )
        {
            needToSave = false;
            if ( PlanContributorType == PlanContributorType.Employee )
            {
                return;
            }

            if ( PayrollBenefitType != PayrollBenefitType.FiveSevenB )
            {
                return; // only one to look for right now
            }

            if ( IsCompleted )
            {
                return; // we are not doing anything in stage 2.
                // The retirement plan says whether the contribution is shown on the W2 form as Box 12 entry.
            }

            W2Defaults w2defaults = PayrollField.W2Defaults;
            int w2Idx = -1;

            if ( CompanyPayrollField.ShowPayrollFieldInW2Box != -1 )
            {
                w2Idx = w2defaults.GetBox12EntryForW2Index( CompanyPayrollField.ShowPayrollFieldInW2Box );
            }
            else
            {
                w2Idx = w2defaults.GetNextBox12Entry();
            }

            if ( w2Idx == -1 )
            {
                return; // no spaces left to add
            }

            switch ( PayrollBenefitType )
            {
                case PayrollBenefitType.FiveSevenB:
                    w2defaults.SetBox12Code( w2Idx, m_w2BoxesUsed457b );
                    break;
                default:
                    break;
            }

            int w2Index = w2defaults.GetW2IndexForBox12Entry( w2Idx );
            if ( w2Index != -1 )
            {
                CompanyPayrollField.ShowPayrollFieldInW2Box = w2Index;
                w2defaults.W2Box[ w2Index ] = (ushort)CompanyPayrollField.Index;
                needToSave = true;
            }
        }

        /// <summary>
        /// Runs both sides and reports true if either one linked a W-2 slot.
        /// </summary>
        public void MoveToW2Record( ref bool needToSave )
        {
            bool employeeNeedToSave = false;
            bool companyNeedToSave = false;

            MoveEmployeeInfoToW2Record( ref employeeNeedToSave );
            MoveCompanyInfoToW2Record( ref companyNeedToSave );

            needToSave = employeeNeedToSave || companyNeedToSave;
        }

        protected void SetCompanyTaxInfoFields()
        {
            // we already have the PayrollField stuff and need to set the stuff
            // related to taxes.
            if ( PlanContributorType == PlanContributorType.Employee
                 || IsCompanyTaxabilitySet )
            {
                return;
            }

            // The bit map is cleared before the wizard's rules are applied, so it reflects only
            // those rules. The employee gross field is then added last.
            CompanyPayrollField.ClearAdjustBitMap();
            // get the taxablity for the specific deduction
            m_payrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRules( CompanyPayrollField );

            IsCompanyTaxabilitySet = true;

            // mark it as taxable
            CompanyPayrollField.IncludeInAdjustBitMap( Res.PayrollSetup_SetupPayrollTaxes_Employee_Gross_FieldName );
        }

        protected void SetEmployeeTaxInfoFields()
        {
            // we already have the PayrollField stuff and need to set the stuff
            // related to taxes.
            if ( PlanContributorType == PlanContributorType.Company
                 || IsEmployeeTaxabilitySet )
            {
                return;
            }

            EmployeePayrollField.ClearAdjustBitMap();
            // get the taxablity for the specific deduction
            m_payrollSetupWizard.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRules( EmployeePayrollField );

            IsEmployeeTaxabilitySet = true;

            // mark it as taxable
            EmployeePayrollField.IncludeInAdjustBitMap( Res.PayrollSetup_SetupPayrollTaxes_Employee_Gross_FieldName );
        }

        /// <summary>
        /// Builds or updates the company formula table and returns it unsaved. It returns null for
        /// employee-only plans, user-entered formulas, and loaded plans in a completed setup whose
        /// settings are unchanged.
        /// </summary>
        protected UserTaxTable CreateCompanyFormula( TaxInfoDefaults taxinfo )
        {
            if ( PlanContributorType == PlanContributorType.Employee )
            {
                return ( null );
            }

            if ( BaseForCompanyContributionType == BaseForCompanyContributionType.EnterFormula )
            {
                return ( null );
            }

            if ( PayrollSetupWizardModel.IsCompleted
                 && ( WasLoaded && !ShouldRegenerateCompanyFormula ) )
            {
                return ( null );
            }

            UserTaxTable myUser = null;

            uint currentTaxableYear = Sage.Zenvato.BusinessLogic.GLPeriods.Instance.YearOfCurrentPeriod;
            PlanNameToType ms = MapPlanNameToType.ObjectForType( PayrollBenefitType );
            string formulaId = ms.FormulaId;
            // A 401k formula id takes the older suffix form, matching the older field-name suffix
            // that GetCompanyFieldName uses for 401k.
            if ( PayrollBenefitType == PayrollBenefitType.FourOneK )
            {
                formulaId = PayrollSetupWizardUtils.AddOldFormulaIDSuffix( PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, formulaId );
            }
            else
            {
                formulaId = PayrollSetupWizardUtils.AddFormulaIDSuffix( PayrollSetupWizardUtils.PayrollFieldsEntityType.Company, formulaId );
            }

            // The existing table is found by formula name and current GL year. If a loaded plan
            // flagged its formula for replacement, the table is deleted by id and then looked up
            // again.
            myUser = UserTaxTable.GetUserTaxTableByName( CompanyPayrollField.FormulaName, currentTaxableYear );
            if ( myUser != null
                 && WasLoaded
                 && TheClassStatus.BlowAwayCurrentFormula )
            {
                UserTaxTable.DeleteUserTaxTable( formulaId );
                myUser = UserTaxTable.GetUserTaxTableByName( CompanyPayrollField.FormulaName, currentTaxableYear );
            }

            // clear the flags that were set in the load that indicate there is a formula and
            // it needs to be updated - we are saving off so there is a new one being saved as appropriate
            TheClassStatus.BlowAwayCurrentFormula = false;
            TheClassStatus.ErrorInCurrentFormula = false;

            if ( myUser == null )
            {
                // A new table gets a unique id derived from the suffixed formula id.
                myUser = new UserTaxTable();
                // We can't use the regular save method, and we are going to have to find the order slot to put ours in
                // check for deletes, and actually do the save in this slightly different way.
                myUser.GenerateUniqueId( formulaId );
            }

            // The stored name combines the formula name with the current taxable year, so each
            // year has its own table.
            myUser.Name = UserTaxTable.CreateFullFormulaName( CompanyPayrollField.FormulaName, currentTaxableYear );
            myUser.Classification = FormulaClassification.Formula;
            myUser.GovernmentType = (short)GovernmentType.NotApplicable;
            myUser.TaxType = TaxType.Regular;
            myUser.FilingStatus = (short)FilingStatus.SignleAndHead;
            myUser.TaxReport = false;

            decimal limit = 0.0M;
            decimal climit = 0.0M;
            decimal sclimit = 0.0M;

            // The three limits come from TaxInfoDefaults by plan type. Types not covered leave
            // them at 0.
            GetTaxInfoValuesByType( taxinfo, ref limit, ref climit, ref sclimit );

            StringBuilder formulaString = new StringBuilder( myUser.Formula );
            if ( BaseForCompanyContributionType == BaseForCompanyContributionType.Percentage )
            {
                // Template arguments: 0 to 2 are the limits formatted "#.00" (19500 becomes
                // "19500.00", 0 becomes ".00"). Then come the percentage and its limit, and the
                // employee field name that the formula reads.
                formulaString = new StringBuilder( String.Format( ms.FormulaTemplateNamePercent, limit.ToString( "#.00" ), climit.ToString( "#.00" ), sclimit.ToString( "#.00" ), CompanyContPercentage, CompanyContPercentageLimit, EmployeePayrollField.PayrollFieldName ) );
            }
            else if ( BaseForCompanyContributionType == BaseForCompanyContributionType.FlatDollarAmount )
            {
                // The flat template receives the amount and the company field's own name instead
                // of the employee field name.
                formulaString = new StringBuilder( String.Format( ms.FormulaTemplateNameFlatDollar, limit.ToString( "#.00" ), climit.ToString( "#.00" ), sclimit.ToString( "#.00" ), FlatAmount, CompanyPayrollField.PayrollFieldName ) );
            }
            else if ( BaseForCompanyContributionType == BaseForCompanyContributionType.Advanced )
            {
                // The advanced template receives the three limits, then the four advanced inputs,
                // then the employee field name.
                formulaString = new StringBuilder( String.Format( ms.FormulaTemplateNameAdvanced, limit.ToString( "#.00" ), climit.ToString( "#.00" ), sclimit.ToString( "#.00" ), CompanyThenContributesUpToPercentage, CompanyContPercentageAdvanced, CompanyContPercentageLimitAdvanced, CompanyMaximumContribution, EmployeePayrollField.PayrollFieldName ) );
            }
            else if ( BaseForCompanyContributionType == BaseForCompanyContributionType.EnterFormula )
            {
                // We should never get here because it was alreay returned above if this is the formula chosen
                formulaString = new StringBuilder( string.Empty );
            }

            myUser.Formula = formulaString.ToString();

            ValidationProblemList validationProblemList = new ValidationProblemList();
            myUser.ValidateFormula( validationProblemList );

            return ( myUser );
        }

        /// <summary>
        /// Employee counterpart of CreateCompanyFormula. It has no deletion step, so an existing
        /// table for the name and year is reused and its text replaced when the base is Standard.
        /// </summary>
        protected UserTaxTable CreateEmployeeFormula( TaxInfoDefaults taxinfo )
        {
            if ( PlanContributorType == PlanContributorType.Company )
            {
                return ( null );
            }

            if ( BaseForEmployeeContributionType == BaseForEmployeeContributionType.EnterFormula )
            {
                return ( null );
            }

            if ( PayrollSetupWizardModel.IsCompleted
                 && ( WasLoaded && !ShouldRegenerateEmployeeFormula ) )
            {
                return ( null );
            }

            UserTaxTable myUser = null;

            uint currentTaxableYear = GLPeriods.Instance.YearOfCurrentPeriod;
            PlanNameToType ms = MapPlanNameToType.ObjectForType( PayrollBenefitType );

            string formulaId = ms.FormulaId;
            if ( PayrollBenefitType == PayrollBenefitType.FourOneK )
            {
                formulaId = PayrollSetupWizardUtils.AddOldFormulaIDSuffix( PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee, formulaId );
            }
            else
            {
                formulaId = PayrollSetupWizardUtils.AddFormulaIDSuffix( PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee, formulaId );
            }

            myUser = UserTaxTable.GetUserTaxTableByName( EmployeePayrollField.FormulaName, currentTaxableYear );
            if ( myUser == null )
            {
                myUser = new UserTaxTable();
                // We can't use the regular save method, and we are going to have to find the order slot to put ours in
                // check for deletes, and actually do the save in this slightly different way.
                myUser.GenerateUniqueId( formulaId );
            }

            myUser.Name = UserTaxTable.CreateFullFormulaName( EmployeePayrollField.FormulaName, currentTaxableYear );
            myUser.Classification = FormulaClassification.Formula;
            myUser.GovernmentType = (short)GovernmentType.NotApplicable;
            myUser.TaxType = TaxType.Regular;
            myUser.FilingStatus = (short)FilingStatus.SignleAndHead;
            myUser.TaxReport = false;

            decimal limit = 0.0M;
            decimal climit = 0.0M;
            decimal sclimit = 0.0M;

            GetTaxInfoValuesByType( taxinfo, ref limit, ref climit, ref sclimit );

            StringBuilder formulaString = new StringBuilder( myUser.Formula );
            if ( BaseForEmployeeContributionType == BaseForEmployeeContributionType.Standard )
            {
                // The standard employee template takes the three limits and the employee field's
                // own name.
                formulaString = new StringBuilder( String.Format( ms.FormulaTemplateName, limit.ToString( "#.00" ), climit.ToString( "#.00" ), sclimit.ToString( "#.00" ), EmployeePayrollField.PayrollFieldName ) );
            }

            myUser.Formula = formulaString.ToString();

            ValidationProblemList validationProblemList = new ValidationProblemList();
            myUser.ValidateFormula( validationProblemList );

            return ( myUser );
        }

        protected void GetTaxInfoValuesByType( TaxInfoDefaults taxinfo, ref decimal limit, ref decimal climit, ref decimal sclimit )
        {
            // Each supported type reads its own three limits from TaxInfoDefaults. An unlisted
            // type leaves the caller's values as they were.
            switch ( PayrollBenefitType )
            {
                case PayrollBenefitType.Simple:
                    limit = TaxInfoDefaults.LimitForSIMPLE;
                    climit = TaxInfoDefaults.LimitForSIMPLEC;
                    sclimit = TaxInfoDefaults.LimitForSIMPLESC;
                    break;

                case PayrollBenefitType.FourOneK:
                    limit = TaxInfoDefaults.LimitFor401K;
                    climit = TaxInfoDefaults.LimitFor401KC;
                    sclimit = TaxInfoDefaults.LimitFor401KSC;
                    break;

                case PayrollBenefitType.ROthFourOneK:
                    limit = TaxInfoDefaults.LimitForR401k;
                    climit = TaxInfoDefaults.LimitForR401KC;
                    sclimit = TaxInfoDefaults.LimitForR401KSC;
                    break;

                case PayrollBenefitType.IRA:
                    limit = TaxInfoDefaults.LimitForIRA;
                    climit = TaxInfoDefaults.LimitForIRAC;
                    sclimit = TaxInfoDefaults.LimitForIRASC;
                    break;

                case PayrollBenefitType.RIRA:
                    limit = TaxInfoDefaults.LimitForRIRA;
                    climit = TaxInfoDefaults.LimitForRIRAC;
                    sclimit = TaxInfoDefaults.LimitForRIRASC;
                    break;

                case PayrollBenefitType.ThreeB:
                    limit = TaxInfoDefaults.LimitFor403b;
                    climit = TaxInfoDefaults.LimitFor403BC;
                    sclimit = TaxInfoDefaults.LimitFor403BSC;
                    break;

                case PayrollBenefitType.RThreeB:
                    limit = TaxInfoDefaults.LimitForR403b;
                    climit = TaxInfoDefaults.LimitForR403BC;
                    sclimit = TaxInfoDefaults.LimitForR403BSC;
                    break;

                case PayrollBenefitType.FiveSevenB:
                    limit = TaxInfoDefaults.LimitFor457b;
                    climit = TaxInfoDefaults.LimitFor457BC;
                    sclimit = TaxInfoDefaults.LimitFor457BSC;
                    break;

                case PayrollBenefitType.FourEightSEP:
                    limit = TaxInfoDefaults.LimitFor408k;
                    climit = TaxInfoDefaults.LimitFor408KC;
                    sclimit = TaxInfoDefaults.LimitFor408KSC;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Turns tax-info strings into a key set sorted by the default comparer, leaving out "None"
        /// in any case. A null array gives an empty list. A repeated string makes SortedList.Add
        /// throw.
        /// </summary>
        public SortedList<string, string> TaxInfoToSortedList( string[] stringsFromTaxInfo )
        {
            SortedList<string, string> rc = new SortedList<string, string>();
            if ( stringsFromTaxInfo != null )
            {
                foreach ( string st in stringsFromTaxInfo )
                {
                    if ( 0 != string.Compare( st, "None", true ) )
                    {
                        rc.Add( st, null );
                    }
                }
            }

            return ( rc );
        }

        /// <summary>
        /// Orders plans by the enum value of the type looked up from each name, lowest first.
        /// Unknown names map to Invalid and sort by that value.
        /// </summary>
        public int ComparePlan( RetirementPlan right )
        {
            // map name strings to name types which each have an order number
            PayrollBenefitType lptype = MapPlanNameToType.TypeForPlanName( this.Name );
            PayrollBenefitType rptype = MapPlanNameToType.TypeForPlanName( right.Name );

            // simply compare the order values.  The one with the lowest number has the highest priority.
            if ( lptype == rptype )
            {
                return ( 0 );
            }
            else if ( lptype < rptype )
            {
                return ( -1 );
            }
            else
            {
                return ( 1 );
            }
        }

        /// Determine if the employee already has a plan - if they do we don't let them add/use a new one.
        /// The Employee Use has to be cleared first. This is on a per employee basis. 
        public bool DetermineIfEmpFieldIsUsed()
        {
            // if we didn't load preexisting we cannot have already been used.
            if ( !WasLoaded )
            {
                return ( false );
            }

            bool rc = false;
            if ( EmployeePayrollField != null )
            {
                rc = Employee.IsPRFieldUsedOnAnyEmployee( EmployeePayrollField.Index );
            }
            return ( rc );
        }

        /// <summary>
        /// Company counterpart of DetermineIfEmpFieldIsUsed, with the same loaded-only rule.
        /// </summary>
        public bool DetermineIfCoFieldIsUsed()
        {
            // if we didn't load preexisting we cannot have already been used.
            if ( !WasLoaded )
            {
                return ( false );
            }

            bool rc = false;
            if ( CompanyPayrollField != null )
            {
                rc = Employee.IsPRFieldUsedOnAnyEmployee( CompanyPayrollField.Index );
            }
            return ( rc );
        }

        /// <summary>
        /// Moves a plan read from disk into an unloaded page copy. It takes the source's accounts,
        /// amounts, formula names and tracking flags. It then clears its own fields without
        /// deleting them and takes over the source's field objects. A loaded target or a non-plan
        /// source returns without raising any event.
        /// </summary>
        public override void Merge( Object fromDisk, bool throwIfMergeRequired )
        {
            // if we already have the load info, a merge should never happen.
            if ( WasLoaded )
            {
                return;
            }

            RetirementPlan src = fromDisk as RetirementPlan;
            if ( src == null )
            {
                return;
            }

            OnMergeBegin( src );

            // take the auto-assigned account info
            AccountNumber = src.AccountNumber;
            LiabilityAccountNumber = src.LiabilityAccountNumber;
            ExpenseAccountNumber = src.ExpenseAccountNumber;

            // now take the info that the user might have changed.
            CompanyContPercentage = src.CompanyContPercentage;
            CompanyContPercentageLimit = src.CompanyContPercentageLimit;

            FlatAmount = src.FlatAmount;

            CompanyContPercentageAdvanced = src.CompanyContPercentageAdvanced;
            CompanyContPercentageLimitAdvanced = src.CompanyContPercentageLimitAdvanced;
            CompanyThenContributesUpToPercentage = src.CompanyThenContributesUpToPercentage;
            CompanyMaximumContribution = src.CompanyMaximumContribution;

            // the custom formula names
            EmployeeFormulaName = src.EmployeeFormulaName;
            CompanyFormulaName = src.CompanyFormulaName;

            // the custom tracking status 
            EmployeeIsCalculating = src.EmployeeIsCalculating;
            CompanyIsCalculating = src.CompanyIsCalculating;

            EmployeeTrackingStatus = src.EmployeeTrackingStatus;
            CompanyTrackingStatus = src.CompanyTrackingStatus;

            // A field this copy had already acquired is cleared but not removed from calculations,
            // then replaced by the source's field.
            if ( EmployeePayrollField != null )
            {
                bool dummy = false;
                DoClearOfInternalEmployee( out dummy, false, false );
            }
            EmployeePayrollField = src.EmployeePayrollField;
            if ( CompanyPayrollField != null )
            {
                bool dummy = false;
                DoClearOfInternalCompany( out dummy, false, false );
            }
            CompanyPayrollField = src.CompanyPayrollField;

            // The source gives up its references, so a later clear or delete on the source cannot
            // reset fields that now belong to this plan.
            src.EmployeePayrollField = null;
            src.CompanyPayrollField = null;

            // The source reports first, then the target. Both events carry this plan as target and
            // the source plan.
            src.OnMergeEndSource( this );
            OnMergeEnd( src );
        }

        /// <summary>
        /// Sets only the name. The returned type is still the one from before, until
        /// SetPlanBenefitTypeBasedOnName runs.
        /// </summary>
        public PayrollBenefitType JustSetPlanName( string name )
        {
            Name = name;
            return ( PayrollBenefitType );
        }

        /// <summary>
        /// A 401k gets the older company suffix and all other types get the current one. The
        /// formula-id suffixes follow the same split.
        /// </summary>
        private string GetCompanyFieldName( string baseName )
        {
            string name = baseName;

            if ( PayrollBenefitType == PayrollBenefitType.FourOneK )
            {
                name = PayrollSetupWizardUtils.AddOldCompanySuffix( name );
            }
            else
            {
                name = PayrollSetupWizardUtils.AddCompanySuffix( name );
            }

            return ( name );
        }

        /// <summary>
        /// One row of the plan table: display name, type, default field name, formula name, formula
        /// id, and the four formula templates.
        /// </summary>
        public struct PlanNameToType
        {
            public string PlanName;
            public PayrollBenefitType Type;
            public string PayrollFldName;
            public string FormulaName;
            public string FormulaId;
            public string FormulaTemplateName;
            public string FormulaTemplateNamePercent;
            public string FormulaTemplateNameFlatDollar;
            public string FormulaTemplateNameAdvanced;
            public static PlanNameToType Empty;

            public PlanNameToType( string planName, PayrollBenefitType type, string payrollFieldName, string formulaName, string formulaId, 
                string formulaTemplateName, string formulaTemplateNamePercent, string formulaTemplateNameFlatDollar, string formulaTemplateNameAdvanced )
            {
                PlanName = planName;
                Type = type;
                PayrollFldName = payrollFieldName;
                FormulaName = formulaName;
                FormulaId = formulaId;
                FormulaTemplateName = formulaTemplateName;
                FormulaTemplateNamePercent = formulaTemplateNamePercent;
                FormulaTemplateNameFlatDollar = formulaTemplateNameFlatDollar;
                FormulaTemplateNameAdvanced = formulaTemplateNameAdvanced;
            }

            // Constructors for statics
            static PlanNameToType()
            {
                // Empty keeps null strings and the Invalid type. Load starts from it before a real
                // row replaces it.
                Empty.Type = PayrollBenefitType.Invalid;
            }
        }

        public struct MapPlanNameToType
        {
            /// <summary>
            /// the supported plans with their payroll field, formula and formula template names
            /// </summary>
            public static RetirementPlan.PlanNameToType[] MapPlanNameList = new RetirementPlan.PlanNameToType[] 
            {
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_Simple, PayrollBenefitType.Simple,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_Simple, Res.PayrollSetup_RetirementPlan_FormulaName_Simple, Res.PayrollSetup_RetirementPlan_FormulaID_Simple,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_Simple, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_Simple, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_Simple, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_Simple ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_401k, PayrollBenefitType.FourOneK,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_401k, Res.PayrollSetup_RetirementPlan_FormulaName_401k, Res.PayrollSetup_RetirementPlan_FormulaID_401k,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_401k, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_401k, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_401k, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_401k ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_R401k, PayrollBenefitType.ROthFourOneK,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_R401k, Res.PayrollSetup_RetirementPlan_FormulaName_R401k, Res.PayrollSetup_RetirementPlan_FormulaID_R401k,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_R401k, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_R401k, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_R401k, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_R401k ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_IRA, PayrollBenefitType.IRA,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_IRA, Res.PayrollSetup_RetirementPlan_FormulaName_IRA, Res.PayrollSetup_RetirementPlan_FormulaID_IRA,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_IRA, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_IRA, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_IRA, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_IRA ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_RIRA, PayrollBenefitType.RIRA,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_RIRA, Res.PayrollSetup_RetirementPlan_FormulaName_RIRA, Res.PayrollSetup_RetirementPlan_FormulaID_RIRA,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_RIRA, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_RIRA, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_RIRA, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_RIRA ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_403b, PayrollBenefitType.ThreeB,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_403b, Res.PayrollSetup_RetirementPlan_FormulaName_403b, Res.PayrollSetup_RetirementPlan_FormulaID_403b,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_403b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_403b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_403b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_403b ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_R403b, PayrollBenefitType.RThreeB,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_R403b, Res.PayrollSetup_RetirementPlan_FormulaName_R403b, Res.PayrollSetup_RetirementPlan_FormulaID_R403b,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_R403b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_R403b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_R403b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_R403b ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_457b, PayrollBenefitType.FiveSevenB,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_457b, Res.PayrollSetup_RetirementPlan_FormulaName_457b, Res.PayrollSetup_RetirementPlan_FormulaID_457b,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_457b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_457b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_457b, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_457b ),
                new RetirementPlan.PlanNameToType( Res.PayrollSetup_RetirementPlan_PlanName_408kSEP, PayrollBenefitType.FourEightSEP,
                                                   Res.PayrollSetup_RetirementPlan_PayrollFieldName_408kSEP, Res.PayrollSetup_RetirementPlan_FormulaName_408kSEP, Res.PayrollSetup_RetirementPlan_FormulaID_408kSEP,
                                                   Res.PayrollSetup_RetirementPlan_TaxTable_Formula_408kSEP, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaPercent_408kSEP, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaFlatDollar_408kSEP, Res.PayrollSetup_RetirementPlan_TaxTable_FormulaAdvanced_408kSEP )
            };

            /// <summary>
            /// An unknown type returns a row with empty strings and Invalid. Unlike Empty, its
            /// strings are not null.
            /// </summary>
            public static PlanNameToType ObjectForType( PayrollBenefitType type )
            {
                foreach ( PlanNameToType ms in MapPlanNameList )
                {
                    if ( ms.Type == type )
                    {
                        return ( ms );
                    }
                }
                return new RetirementPlan.PlanNameToType( string.Empty, PayrollBenefitType.Invalid, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
            }

            public static string PlanNameForType( PayrollBenefitType type )
            {
                foreach ( PlanNameToType ms in MapPlanNameList )
                {
                    if ( ms.Type == type )
                    {
                        return ( ms.PlanName );
                    }
                }
                return ( string.Empty );
            }

            /// <summary>
            /// Matches the display name with a case-sensitive comparison. An unknown or null name
            /// returns Invalid.
            /// </summary>
            public static PayrollBenefitType TypeForPlanName( string planname )
            {
                foreach ( PlanNameToType ms in MapPlanNameList )
                {
                    if ( 0 == string.Compare( ms.PlanName, planname ) )
                    {
                        return ( ms.Type );
                    }
                }
                return ( PayrollBenefitType.Invalid );
            }

            public static string PayrollFieldNameForType( PayrollBenefitType type )
            {
                foreach ( PlanNameToType ms in MapPlanNameList )
                {
                    if ( ms.Type == type )
                    {
                        return ( ms.PayrollFldName );
                    }
                }
                return ( string.Empty );
            }
        }

        /// <summary>
        /// 
        /// Comparer used to sort the Retirement Plans in the correct order.
        /// 
        /// </summary>
        public class PlanComparer : IComparer<RetirementPlan>
        {
            /// <summary>
            /// Delegates to ComparePlan so List.Sort orders plans by type.
            /// </summary>
            public int Compare( RetirementPlan left, RetirementPlan right )
            {
                return left.ComparePlan( right );
            }
        }

        /// <summary>
        /// The notification hooks are public delegate fields, not events. Any holder can replace or
        /// invoke them.
        /// </summary>
        public delegate void PlanDeletedHandler( PlanInfo planDeletionInfo );

        public PlanDeletedHandler PlanDeleted;

        public class PlanInfo
        {
            public string planName;
            public PayrollBenefitType planType;
            public bool wasmerged;

            public PlanInfo( string name, PayrollBenefitType type, bool merged )
            {
                planName = name;
                planType = type;
                wasmerged = merged;
            }
        }

        public delegate void PlanMergedBeginHandler( MergePlanInfo mergeInfo );

        public PlanMergedBeginHandler MergedPlanBegin;

        public class MergePlanInfo
        {
            public object targetPlan;
            public object sourcePlan;
            public string planName;
            public PayrollBenefitType planType;

            public MergePlanInfo( string name, PayrollBenefitType type, object target, object source )
            {
                planName = name;
                planType = type;
                targetPlan = target;
                sourcePlan = source;
            }
        }
        public delegate void PlanMergedEndHandler( MergePlanInfo mergeInfo );

        public PlanMergedEndHandler MergedPlanEnd;

        public delegate void PlanMergedEndSourceHandler( MergePlanInfo mergeInfo );

        public PlanMergedEndSourceHandler MergedPlanEndSource;

        /// <summary>
        /// Flags shared between Load, the record moves and the formula builders: whether the stored
        /// formula is in error or must be replaced, and which base types were in place when loaded.
        /// </summary>
        public class ClassStatus
        {
            public bool ErrorInCurrentFormula = false;
            public bool BlowAwayCurrentFormula = false;
            public BaseForCompanyContributionType LoadedBaseForCompayContributionType;
            public BaseForEmployeeContributionType LoadedBaseForEmployeeContributionType;
        }

        private void OnPlanDeleted( bool merged )
        {
            // The delegate is copied to a local before the null check, so the check and the call
            // use the same target.
            PlanDeletedHandler TheEvent = PlanDeleted;
            if ( TheEvent != null )
            {
                // Invoke the event
                PlanInfo pi = new PlanInfo( Name, PayrollBenefitType, merged );
                TheEvent( pi );
            }
        }

        private void OnMergeBegin( RetirementPlan source )
        {
            PlanMergedBeginHandler TheEvent = MergedPlanBegin;
            if ( TheEvent != null )
            {
                // Invoke the event
                MergePlanInfo mpi = new MergePlanInfo( Name, PayrollBenefitType, this, source);
                TheEvent( mpi );
            }
        }

        /// <summary>
        /// Called on the source plan. It reports the target and itself, in the same order that
        /// OnMergeEnd uses.
        /// </summary>
        private void OnMergeEndSource( RetirementPlan target )
        {
            PlanMergedEndSourceHandler TheEvent = MergedPlanEndSource;
            if ( TheEvent != null )
            {
                // Invoke the event
                MergePlanInfo mpi = new MergePlanInfo( Name, PayrollBenefitType, target, this );
                TheEvent( mpi );
            }
        }

        private void OnMergeEnd( RetirementPlan source )
        {
            PlanMergedEndHandler TheEvent = MergedPlanEnd;
            if ( TheEvent != null )
            {
                // Invoke the event
                MergePlanInfo mpi = new MergePlanInfo( Name, PayrollBenefitType, this, source );
                TheEvent( mpi );
            }
        }

    }
}
