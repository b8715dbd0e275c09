using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Employee-side counterpart of GLCompanyBenefitList; only the three-list Load does real work.
    /// </summary>
    public class GLEmployeeBenefitList: IPayrollSetupWizard, IPayrollSetupWizardCollection
    {
        private BasicList<ExpensePayrollBenefit> m_benefitList;
        private int m_position;


        public GLEmployeeBenefitList()
        {
            m_benefitList = new BasicList<ExpensePayrollBenefit>();
        }

        /// <summary>
        /// Gets/Sets the List of Employee ExpensePayrollBenefits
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
        /// Build list of employee side benefits (i.e. employee only and company and employee).
        /// Removes non-compliant benefits.
        /// </summary>
        public bool Load(InsurancePlanList insurancePlanList, RetirementBenefitList retirementBenefitList, FSAPlanList fsaPlanList )
        {
            // Cleared first so reloading replaces the previous contents.
            List.Clear();
            foreach(InsurancePlan plan in insurancePlanList.List) 
            {
                // EmployeeOnly or Both contributors only; unlike the company list there is no memo
                // check on insurance plans.
                if (plan.PlanContributorType == PlanContributorType.EmployeeOnly
                    || plan.PlanContributorType == PlanContributorType.Both)
                {
                    // check for plan completeness
                    if (plan.IsCompleted)
                    {
                        List.Add(plan);
                    }
                }
            }
            foreach(RetirementPlan plan in retirementBenefitList.List) 
            {
                if (plan.PlanContributorType == PlanContributorType.EmployeeOnly
                    || plan.PlanContributorType == PlanContributorType.Both)
                {
                    if (plan.IsCompleted)
                    {
                        List.Add(plan);
                    }
                }
            }

            foreach(FSAPlan plan in fsaPlanList) 
            {
                if (plan.PlanContributorType == PlanContributorType.EmployeeOnly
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
