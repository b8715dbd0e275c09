using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Company-side benefits for the payroll setup wizard; only the three-list Load does real work,
    /// and the remaining wizard members are stubs.
    /// </summary>
    public class GLCompanyBenefitList: IPayrollSetupWizard, IPayrollSetupWizardCollection
    {
        private BasicList<ExpensePayrollBenefit> m_benefitList;
        private int m_position;


        public GLCompanyBenefitList()
        {
            m_benefitList = new BasicList<ExpensePayrollBenefit>();
        }

        /// <summary>
        /// Gets/Sets the List of Company ExpensePayrollBenefits
        /// </summary>
        public Sage.DALRONO.RALNONO.Framework.Common.Collections.BasicList<ExpensePayrollBenefit> List
        {
            get
            {
                if (m_benefitList == null)
                {
                    m_benefitList = new BasicList<ExpensePayrollBenefit>();
                }
                return m_benefitList;
            }
            protected set
            {
                m_benefitList = value;
            }
        }

        /// <summary>
        /// Gets the cursor position
        /// </summary>
        public int Position
        {
            get { return m_position; }
        }

        public virtual bool Create()
        {
            return true;
        }

        public virtual bool Load()
        {
            return false;
        }
        /// <summary>
        /// Load data from supplied InsurancePlanList, RetirementBenefitList and FSAPlanList.
        /// Build list of company side benefits (i.e. company only and company and employee).
        /// Removes non-compliant benefits.
        /// </summary>
        public bool Load(InsurancePlanList insurancePlanList, RetirementBenefitList retirementBenefitList, FSAPlanList fsaPlanList )
        {
            // The list is rebuilt from scratch on each call, so calling Load twice gives no
            // duplicates.
            List.Clear();
            foreach(InsurancePlan plan in insurancePlanList.List) 
            {
                // Only CompanyOnly or Both contributors count as company-side; EmployeeOnly plans
                // are skipped.
                if (plan.PlanContributorType == PlanContributorType.CompanyOnly
                    || plan.PlanContributorType == PlanContributorType.Both)
                {
                    // check for plan completeness
                    if (plan.IsCompleted && plan.CompanyPayrollFieldMemo == false)
                    {
                        // Insurance plans are also skipped when CompanyPayrollFieldMemo is set;
                        // retirement and FSA plans have no such check.
                        List.Add(plan);
                    }
                }
            }
            // Added after all insurance plans, so list order is insurance, then retirement, then
            // FSA.
            foreach(RetirementPlan plan in retirementBenefitList.List) 
            {
                if (plan.PlanContributorType == PlanContributorType.CompanyOnly
                      || plan.PlanContributorType == PlanContributorType.Both)
                {
                    // check for plan completeness
                    if (plan.IsCompleted)
                    {
                        List.Add(plan);
                    }
                }
            }

            // FSAPlanList is enumerated directly, unlike the other two lists, which go through
            // their List property.
            foreach(FSAPlan plan in fsaPlanList) 
            {
                if (plan.PlanContributorType == PlanContributorType.CompanyOnly
                    || plan.PlanContributorType == PlanContributorType.Both)
                {
                    // check for plan completeness
                    if (plan.IsCompleted)
                    {
                        List.Add(plan);
                    }
                }
            }

            return true;
        }

        public virtual bool SaveForLater(bool singletonsSavedByParent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual bool Finish(bool singletonsSavedByParent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void Delete(bool singletonsUpdatedByParent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <descriptions>
        ///  This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </descriptions>
        public virtual void PrepareForSaveForLater(Sage.Zenvato.BusinessLogic.TaxInfoDefaults taxinfo, ref bool stopSave)
        {
        }

        /// <descriptions>
        ///  This is needed because of a virtual call in the IncomePayrollTaxLiabilityDetails but not required for this class
        /// </descriptions>
        public bool PayrollFieldExists(string payrollFieldName)
        {
            return false;
        }
        #region IPayrollWizard Members

        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </summary>
        public void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName)
        {
            
        }

        #endregion

        #region IPayrollWizard Members

        public Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent Current
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }
}
