/*
 * Keeps the insurance and benefit plans edited by the payroll setup wizard in a bindable list,
 * along with an index that marks the plan currently being edited, where -1 means none. Load
 * rebuilds the list from named benefit payroll fields, and Create and SetCurrentInsurancePlanTo
 * add or select plans. The removal methods delete plans and shift CurrentIndex so it keeps
 * pointing at the same plan. Current and CurrentInsurancePlan read the plan at that index, so the
 * validate and mark-completed calls need a plan selected first. Saving walks every plan, and
 * PrepareForSaveForLater first drops all plans not yet completed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class InsurancePlanList : IPayrollSetupWizard, IPayrollSetupWizardCollection
    {
        #region properties

        /// <summary>
        /// Created on first read if null, so a null assigned through the protected setter is
        /// replaced by an empty list rather than returned.
        /// </summary>
        public BindingList<InsurancePlan> List
        {
            get
            {
                if (m_insurancePlanList == null)
                {
                    m_insurancePlanList = new BindingList<InsurancePlan>();
                }
                return m_insurancePlanList;
            }
            protected set
            {
                m_insurancePlanList = value;
            }
        }

        /// <summary>
        /// Index into List of the plan being edited, or -1 for none; the removal methods shift it
        /// down when an earlier plan is removed so it stays on the same plan.
        /// </summary>
        public int CurrentIndex
        {
            get 
            {
                return m_currentIdx; 
            }
            protected set { m_currentIdx = value; }
        }

        /// <summary>
        /// Null when no plan is current, since Current then returns null.
        /// </summary>
        public InsurancePlan CurrentInsurancePlan
        {
            get
            {
                return this.Current as InsurancePlan;
            }
        }

        /// <summary>
        /// Only -1 is treated as no plan; any other value counts as set, whether or not it is
        /// within List.
        /// </summary>
        public bool IsSetToACurrentPlan
        {
            get
            {
                if (m_currentIdx == -1)
                {
                    return false;
                }
                return true;        
            }
        }

        /// <summary>
        /// Counts across all benefit types; GetNumOfCompletedPlan below applies the same count to
        /// one type only.
        /// </summary>
        public int CountOfCompletedPlans
        {
            get
            {
                int count = 0;
                foreach (InsurancePlan item in List)
                {
                    if(item.IsCompleted)
                        count++;
                }
                return count;
            }
        }
        public int GetNumOfCompletedPlan(PayrollBenefitType benefitType)
        {
            int count = 0;
            foreach (InsurancePlan item in List)
            {
                if (item.PayrollBenefitType == benefitType && item.IsCompleted)
                    count++;
            }
            return count;

        }
        #endregion

        #region methods

        /// <summary>
        /// Requires a current plan: with CurrentIndex at -1, CurrentInsurancePlan is null and this
        /// call throws.
        /// </summary>
        public void ValidateCurrentInsurancePlan()
        {
            this.CurrentInsurancePlan.ValidateInsurancePlan();		
        }

        /// <summary>
        /// Same requirement as validation: a plan must be current or this call throws.
        /// </summary>
        public void MarkCurrentInsurancePlanAsCompleted()
        {
            this.CurrentInsurancePlan.MarkThisInsurancePlanAsCompleted();		
        }

        public void SetToNoCurrentPlan()
        {
            m_currentIdx = -1;
        }

        /// <summary>
        /// Removes every plan that is not completed or, with OnlyPlanWithEmptyName, only those that
        /// also have an empty name. Each plan is deleted and collected first and taken out of List
        /// in a second pass, so the index loop never runs over a list that shrinks under it.
        /// </summary>
        public void RemoveIncompleteInsurancePlans(Boolean OnlyPlanWithEmptyName)
        {
            List<InsurancePlan> removeList = new List<InsurancePlan>();
            for (int idx = 0; idx < List.Count; idx++)
            {
                if (!List[idx].IsCompleted)
                {
                    if (OnlyPlanWithEmptyName == true)
                    {
                        if (List[idx].Name == string.Empty)
                        {
                            List[idx].Delete(false);
                            // Reference comparison, so only the very object that is current
                            // matches; clearing the current plan here keeps CurrentIndex from
                            // pointing at an item the second pass removes.
                            if (IsSetToACurrentPlan && (object)List[idx] == (object)List[CurrentIndex])
                            {
                                this.SetToNoCurrentPlan();
                            }
                            removeList.Add(List[idx]);
                        }
                    }
                    else
                    {
                        List[idx].Delete(false);
                        if (IsSetToACurrentPlan && (object)List[idx] == (object)List[CurrentIndex])
                        {
                            this.SetToNoCurrentPlan();
                        }
                        removeList.Add(List[idx]);
                    }
                }
            }
            // Each removal before the current plan shifts it down by one, using the position read
            // before Remove. Example: current at 4 with plans at 1 and 2 removed; the first
            // removal gives 3, the second item has moved to 1, so the index ends at 2.
            for (int idx = 0; idx < removeList.Count; idx++)
            {
                int removedIdx = List.IndexOf(removeList[idx]);
                List.Remove(removeList[idx]);
                if (IsSetToACurrentPlan && removedIdx != -1 && removedIdx < CurrentIndex)
                {
                    CurrentIndex--;
                }
                removeList[idx] = null;
            }
        }

        /// <summary>
        /// Selects the first plan whose name matches exactly; when none does, a new empty-named
        /// plan is added and selected, and it does not receive the name passed in.
        /// </summary>
        public void SetCurrentInsurancePlanTo(string InsurancePlanName)
        {
            int info = FindInsurancePlanIdx(InsurancePlanName);
            if (info == -1)
            {//Not found the InsurancePlan then create a new one.
                this.Create();

            }
            else
            {
                this.CurrentIndex = info;
            }
        }
        /// <summary>
        /// Uses ==, so the match is ordinal and case-sensitive; returns the first match or -1. The
        /// overload taking a page ID ignores case.
        /// </summary>
        protected int FindInsurancePlanIdx(string InsurancePlanName)
        {
            for(int i =0; i<List.Count; i++)
            {
                if(List[i].Name == InsurancePlanName)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns null when no plan has that name.
        /// </summary>
        public InsurancePlan FindInsurancePlan(string InsurancePlanName)
        {
            InsurancePlan cur = null;
            int idx = FindInsurancePlanIdx(InsurancePlanName);
            
            if(idx != -1)
                cur = List[idx];

            return cur;
        }
        #endregion
        #region IPayrollSetupWizardCollection

        /// <summary>
        /// The new plan gets an empty name, and CurrentIndex is found by searching for the first
        /// empty-named plan rather than taken from the end of the list.
        /// </summary>
        public virtual bool Create()
        {
            InsurancePlan insurancePlan = new InsurancePlan(m_payrollSetupWizard, string.Empty);
            List.Add(insurancePlan);
            int info = FindInsurancePlanIdx(string.Empty);
            if (info != -1)
            {
                this.CurrentIndex = info;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds List from named payroll fields, first in the employee range and then in the
        /// company range. It keeps only Benefits fields of the plan, generic, HSA, medical FSA and
        /// dependent care FSA types. Clearing first means repeated loads do not duplicate plans.
        /// </summary>
        public virtual bool Load()
        {
            List.Clear();
            List<string> plantList = new List<string>();
            for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastEmployeeField; i++)
            {
                //check existance of this payroll field
                if (PayrollField.IsNamedPayrollField(i))
                {
                    PayrollField pField = new PayrollField(i);
                    if (pField != null && pField.PayrollFieldCategory == PayrollFieldCategory.Benefits)
                    {
                        if (pField.BenefitType == PayrollBenefitType.Plan
                            || pField.BenefitType == PayrollBenefitType.Generic
                            || pField.BenefitType == PayrollBenefitType.HSA
                            || pField.BenefitType == PayrollBenefitType.MedicalFSA
                            || pField.BenefitType == PayrollBenefitType.DependentCareFSA
                            )
                        {
                            string planName = pField.PayrollFieldName;
                            plantList.Add(planName);
                            this.List.Add(new InsurancePlan(this.m_payrollSetupWizard, planName));
                        }

                    }
                }
            }
            // Company field names have the company suffix removed and are skipped when a field has
            // already produced that name, so an employee and company field pair for one benefit
            // yields a single plan.
            for (int i = PRDefaults.FirstCompanyField; i <= PRDefaults.LastCompanyField; i++)
            {
                //check existance of this payroll field
                if (PayrollField.IsNamedPayrollField(i))
                {
                    PayrollField pField = new PayrollField(i);
                    if (pField != null && pField.PayrollFieldCategory == PayrollFieldCategory.Benefits)
                    {
                        if (pField.BenefitType == PayrollBenefitType.Plan
                            || pField.BenefitType == PayrollBenefitType.Generic
                            || pField.BenefitType == PayrollBenefitType.HSA
                            || pField.BenefitType == PayrollBenefitType.MedicalFSA
                            || pField.BenefitType == PayrollBenefitType.DependentCareFSA
                            )
                        {
                            string planName = PayrollSetupWizardUtils.RemoveCompanySuffix(pField.PayrollFieldName);

                            if (!plantList.Contains(planName))
                            {
                                plantList.Add(planName);
                                this.List.Add(new InsurancePlan(this.m_payrollSetupWizard, planName));
                            }
                        }

                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Saves every plan, passing true to each regardless of singletonsSavedByParent; the result
        /// is always true.
        /// </summary>
        public virtual bool SaveForLater(bool singletonsSavedByParent, TaxInfoDefaults taxInfo)
        {
            foreach (InsurancePlan insurancePlan in List)
            {
                insurancePlan.SaveForLater(true, taxInfo);
            }

            return true;
        }

        /// <summary>
        /// The overload without tax info saves nothing and returns false, as does Finish(bool)
        /// below.
        /// </summary>
        public virtual bool SaveForLater(bool singletionSavedByParent)
        {
            return false;
        }

        /// <summary>
        /// Finishing is the same as saving each plan for later.
        /// </summary>
        public virtual bool Finish(bool singletonsSavedByParent, TaxInfoDefaults taxInfo)
        {
            return this.SaveForLater(singletonsSavedByParent, taxInfo);
        }

        public bool Finish(bool singleetonsSaveeByParent)
        {
            return false;
        }

        /// <summary>
        /// Empty: deleting the collection itself touches no plans.
        /// </summary>
        public virtual void Delete(bool singletonsUpdatedByParent)
        {
        }

        /// <summary>
        /// Clears the current plan before removing it. Removing a plan that sits before the current
        /// one shifts CurrentIndex down.
        /// </summary>
        public void DeletePlan(string planName)
        {
            int index = this.FindInsurancePlanIdx(planName);
            if (index != -1)
            {
                if (this.IsSetToACurrentPlan && (CurrentIndex == index))
                {
                    this.SetToNoCurrentPlan();
                }
                // The plan's own Delete runs before it leaves List, while index still refers to
                // it.
                this.List[index].Delete(false);
                this.List.Remove(this.List[index]);
                if (this.IsSetToACurrentPlan && index < CurrentIndex)
                {
                    CurrentIndex--;
                }
            }
        }

        /// <summary>
        /// Drops every incomplete plan, named or not; stopSave is never set here.
        /// </summary>
        public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
        {
            this.RemoveIncompleteInsurancePlans(false);
        }
        /// <summary>
        /// Always false, whatever name is passed.
        /// </summary>
        public bool PayrollFieldExists(string payrollFieldName)
        {
            return false;
        }
        public void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName)
        {

        }
        #endregion

        #region ValidatingComponent
        /// <summary>
        /// The selected plan, typed as ValidatingComponent, or null when CurrentIndex is -1.
        /// </summary>
        public Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent Current
        {

            get
            {
                InsurancePlan cur = null;
                if (this.IsSetToACurrentPlan)
                {
                    cur = this.List[this.CurrentIndex];
                }

                return cur;
            }
        }

        
        #endregion

        /// <summary>
        /// Expects a different plan with the same name to sit at an index lower than the current
        /// plan. Example: the old plan is at 1 and the current plan at 3. The current plan is
        /// inserted at 1, the old plan moves to 2 and the current plan to 4. The copy is taken from
        /// index 2, index 2 is removed, and then index 3 is removed. CurrentIndex is then set to 1,
        /// where the current plan now sits.
        /// </summary>
        public void ReplaceExistingBenefit()
        {
            
            // get the index 
            int oldPlanIndex = FindInsurancePlanIdx(CurrentInsurancePlan.Name);
            int currentplanIndex = this.CurrentIndex;

            // insert the current at the placed of the old plan but before that
            List.Insert(oldPlanIndex, CurrentInsurancePlan);

            // replace the payroll field of the old plan with the current one
            List[oldPlanIndex].CopyPayrollFieldFrom(List[oldPlanIndex+1]);

            // remove the current/new plan
            List.RemoveAt(oldPlanIndex + 1);

            // remove the old plan
            List.RemoveAt(currentplanIndex);

            // mark the new plan as complete
            List[oldPlanIndex].IsCompleted = true;
            this.CurrentIndex = oldPlanIndex;
        }

        /// <summary>
        /// Removes a plan that has the current plan's name, compared without case, and a wizard
        /// page ID other than excludePageId. Its payroll fields are freed rather than the plan
        /// deleted. CurrentIndex shifts down when the removed plan came first: current at 3 and
        /// duplicate at 1 leaves it at 2.
        /// </summary>
        public void RemoveDuplicateBenefit(int excludePageId)
        {
            int idx = this.FindInsurancePlanIdx(this.CurrentInsurancePlan.Name, excludePageId);
            // just free up the PRFields,but don' delete/destroy a plan
            List[idx].FreePRFieldsForCompletedInsurancePlan();
            List.RemoveAt(idx);
            if (idx < CurrentIndex)
            {
                CurrentIndex--;
            }
        }

        /// <summary>
        /// Case-insensitive name match that skips plans on the excluded wizard page; returns the
        /// first match or -1.
        /// </summary>
        protected int FindInsurancePlanIdx(string payrollFieldName, int excludePageId)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (String.Compare(List[i].Name, payrollFieldName, true) == 0  && List[i].PayrollWizardPageID != excludePageId)
                    return i;
            }
            return -1;
        }

        #region private variables
        private BindingList<InsurancePlan> m_insurancePlanList;
        /// <summary>
        /// -1 marks that no plan is current.
        /// </summary>
        private int m_currentIdx = -1;
        /// <summary>
        /// Passed to each InsurancePlan that Load or Create builds.
        /// </summary>
        private PayrollSetupWizardModel m_payrollSetupWizard = null;
        #endregion

        #region constructor

        public InsurancePlanList(PayrollSetupWizardModel payrollSetupWizard)
        {
            this.m_payrollSetupWizard = payrollSetupWizard;
            m_insurancePlanList = new BindingList<InsurancePlan>();
        }
        #endregion
    }
}
