/*
 * Base benefit record for the payroll setup wizard, holding a benefit's name, field category,
 * benefit type, contributor type, tracking statuses, formulas and wizard page ID as plain
 * properties. Equality and Clone use only the name, benefit type and contributor type. The setup
 * wizard methods are defaults that do nothing and report success, so derived types can override
 * them. A static helper turns contributor types into display labels.
 */
using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class PayrollBenefit : ValidatingComponent, IPayrollSetupWizard
    {

        #region constructors
        /// <summary>
        /// Both constructors set the wizard page ID to 6; category, tracking statuses and formulas
        /// keep their default values.
        /// </summary>
        public PayrollBenefit()
        {
            m_name = string.Empty;
            m_payrollBenefitType = PayrollBenefitType.None;
            m_planContributorType = PlanContributorType.Undefined;
            m_payrollWizardPageID = 6;

        }
        public PayrollBenefit(string benefitName, PayrollBenefitType payrollBenefitType, PlanContributorType planContributorType)
        {
            m_name = benefitName;
            m_payrollBenefitType = payrollBenefitType;
            m_planContributorType = planContributorType;
            m_payrollWizardPageID = 6;
        }

        #endregion

        #region properties

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public virtual PayrollFieldCategory PayrollFieldCategory 
        { 
            get { return m_payrollFieldCategory; }
            set{m_payrollFieldCategory = value;}
        }
        public virtual PayrollBenefitType PayrollBenefitType 
        { 
            get { return m_payrollBenefitType; }
            set { m_payrollBenefitType = value; }
        }
        public virtual PlanContributorType PlanContributorType 
        { 
            get { return m_planContributorType; }
            set { m_planContributorType = value; }
        }
        public PRStatusTracking EmployeeTrackingStatus
        {
            get { return m_emptrackingStaus; }
            set { m_emptrackingStaus = value; }
        }
        public PRStatusTracking CompanyTrackingStatus
        {
            get { return m_cotrackingStaus; }
            set { m_cotrackingStaus = value; }
        }

        /// <summary>
        /// Defaults to 6 from either constructor; InsurancePlanList compares it with an excluded
        /// page ID when looking for duplicate plans.
        /// </summary>
        public virtual int PayrollWizardPageID
        {
            get { return m_payrollWizardPageID; }
            set { m_payrollWizardPageID = value; }
        }
        public virtual string EmployeeFormula 
        {
            get { return m_employeeFormula; }
            set { m_employeeFormula = value; }
            
        }
        public virtual string CompanyFormula 
        {
            get { return m_companyFormula; }
            set { m_companyFormula = value; }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Two benefits are equal when name, contributor type and benefit type all match; category,
        /// page ID, tracking statuses and formulas are ignored. Names compare ordinally and
        /// case-sensitively, so "Dental" and "dental" differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            PayrollBenefit benefit = obj as PayrollBenefit;
            //Always type check before casting!
            if (benefit == null)
            {
                return false;
            }
            else if (m_name != benefit.m_name)
            {
                return false;
            }
            else if (m_planContributorType != benefit.m_planContributorType)
            {
                return false;
            }
            else if (m_payrollBenefitType != benefit.m_payrollBenefitType)
            {
                return false;
            }

            return true;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// The copy goes through the three-argument constructor, so it keeps the name and both
        /// types but gets page ID 6 and default category, statuses and formulas.
        /// </summary>
        public override object Clone()
        {
            return new PayrollBenefit(m_name, m_payrollBenefitType, m_planContributorType);
        }
        #endregion

        #region IPayrollSetupWizardMethods

        /// <summary>
        /// Each wizard method succeeds without doing anything unless a derived type overrides it.
        /// </summary>
        public virtual Boolean Create()
        { return true; }

        public virtual Boolean Load()
        { return true; }
        public virtual Boolean SaveForLater(Boolean singletonsSavedByParent)
        { return true; }
        public virtual Boolean Finish(Boolean singletonsSavedByParent)
        { return true; }
        public virtual void Delete(Boolean singletonsUpdatedByParent)
        { }

        public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
        { }

        /// <summary>
        /// The default returns null, not an empty list.
        /// </summary>
        public virtual BindingList<AdjustedGrossItem> GetAdjustedGrossItemList(PlanContributorType planContributor, Boolean employeeList, Boolean showTaxesOnly)
        { return null; }

        #endregion
        #region data member
        private string m_name;
        private PayrollFieldCategory m_payrollFieldCategory;
        private PayrollBenefitType m_payrollBenefitType;
        private PlanContributorType m_planContributorType;
        private PRStatusTracking m_emptrackingStaus;
        private PRStatusTracking m_cotrackingStaus;
        private int m_payrollWizardPageID;
        private string m_companyFormula;
        private string m_employeeFormula;
        #endregion

        #region static methods
        /// <summary>
        /// Maps each contributor type to its display label; any value not listed yields an empty
        /// string.
        /// </summary>
        public static string PlanContributorTypeToString(PlanContributorType type)
        {
            string typeStr = string.Empty;
            switch (type)
            {
                case PlanContributorType.Undefined:
                    typeStr = "N/A";
                    break;
                case PlanContributorType.EE:
                    typeStr = "Employee only";
                    break;
                case PlanContributorType.ER:
                    typeStr = "Company only";
                    break;
                case PlanContributorType.ER_EE:
                    typeStr = "Company and employee";
                    break;
                default:
                    break;
            }
            return typeStr;
        }
        #endregion
    }
}
