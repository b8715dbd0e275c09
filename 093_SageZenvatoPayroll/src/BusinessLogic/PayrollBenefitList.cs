using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Represents a list of employee payroll deduction and non-deduction fields included in the payroll
    /// tax liability.
    /// </summary>
    public class PayrollBenefitList: IPayrollSetupWizard, IPayrollSetupWizardCollection
    {
        /// <summary>
        /// Container for payroll benefits.
        /// </summary>
        private BindingList<PayrollBenefit> m_benefitList;
        /// <summary>
        /// The index of the payroll deduction in the selection list of possible 
        /// payroll benefits.
        /// </summary>
        private  int m_position;


        /// <summary>
        /// Constructor.
        /// </summary>
        public PayrollBenefitList()
        {
            // A BindingList is used so bound wizard grids are notified of adds and clears.
            m_benefitList = new BindingList<PayrollBenefit>();
        }

        /// <summary>
        /// Gets/Sets the List of payroll benefits.
        /// </summary>
        public BindingList<PayrollBenefit> List
        {
            get
            {
                if (m_benefitList == null)
                {
                    m_benefitList = new BindingList<PayrollBenefit>();
                }
                return m_benefitList;
            }
            protected set
            {
                m_benefitList = value;
            }
        }

        /// <summary>
        /// Gets the position of this PayrollDeduction within the employee list.
        /// </summary>
        public int Position
        {
            get { return m_position; }
        }


        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </summary>
        public virtual bool Create()
        {
            return true;
        }

        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </summary>
        public virtual bool Load()
        {
            return false;
        }
        /// <summary>
        /// Load data from supplied VacationTimeAccrual,SickTimeAccrual, InsurancePlanList, RetirementBenefitList and FSAPlanList.
        /// Build complete list of payroll benefits (time-off accruals and deduction/non-deduction plans).
        /// Removes non-compliant benefits.
        /// </summary>
        public bool Load(VacationTimeAccrual vacation, SickTimeAccrual sickTime, InsurancePlanList insurancePlanList, RetirementBenefitList retirementBenefitList, FSAPlanList fsaPlanList )
        {
            // Cleared first so each Load rebuilds the full list without duplicates.
            List.Clear();
            // Order is vacation, sick time, insurance, retirement, FSA; no contributor-type filter
            // applies here, unlike the GL lists.
            if (vacation.IsCompleted)
            {
                List.Add(vacation);
            }
            if (sickTime.IsCompleted)
            {
                List.Add(sickTime);
            }
            foreach (InsurancePlan plan in insurancePlanList.List)
            {
                if (plan.IsCompleted)
                {
                    List.Add(plan);
                }
            }
            foreach (RetirementPlan plan in retirementBenefitList.List)
            {
                if (plan.IsCompleted)
                {
                    List.Add(plan);
                }
            }

            foreach (FSAPlan plan in fsaPlanList)
            {
                if (plan.IsCompleted)
                {
                    List.Add(plan);
                }
            }
            return true;
        }

        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface, but not needed by this class
        /// </summary>        
        public virtual bool SaveForLater(bool singletonsSavedByParent)
        {
            // Calling this throws; the wizard must not route save-for-later to this list.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </summary>
        public virtual bool Finish(bool singletonsSavedByParent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </summary>
        public virtual void Delete(bool singletonsUpdatedByParent)
        {
        }

        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </summary>
        public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
        {
        }

        /// <summary>
        /// This is needed because of a virtual call in the IncomePayrollTaxLiabilityDetails but not required for this class
        /// </summary>
        public bool PayrollFieldExists(string payrollFieldName)
        {
            return false;
        }

        /// <summary>
        /// This is a component of the Payroll Setup Wizard; required by the interface but not needed by this class
        /// </summary>
        public void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName)
        {
            
        }

        #region IPayrollWizard Members

        public Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent Current
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }
}
