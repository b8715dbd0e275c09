/*
 * Keeps the FSA plans being set up in the payroll wizard as a bindable list and tracks one current
 * plan by index. Plans come in through Create or Load, and OnListChanged makes each newly added
 * plan current. MarkFSAPlanComplete checks the current plan for a name clash and then finishes its
 * setup. SaveForLater and Finish pass the work to each plan in list order and stop at the first
 * failure. Before a save for later, plans that are not completed are deleted and removed, and the
 * current index is adjusted to match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class FSAPlanList : BindingList<FSAPlan>, IPayrollSetupWizard, IPayrollSetupWizardCollection
    {
        /// <summary>
        /// The wizard model given to each plan that Create or Load builds.
        /// </summary>
        private PayrollSetupWizardModel m_payrollSetupWizard;

        // Zero based. Not valid index when set to -1
        private int m_currentIndex = -1;

        public FSAPlanList(PayrollSetupWizardModel payrollSetupWizard)
        {
            m_payrollSetupWizard = payrollSetupWizard;
        }

        public int CurrentIndex
        {
            get { return m_currentIndex; }
            // No range check is made here, so CurrentFSAPlan relies on callers setting a valid
            // index or -1.
            set { m_currentIndex = value; }
        }

        public bool IsSetToACurrentPlan
        {
            get { return (CurrentIndex != -1); }
        }

        private int SequenceNext
        {
            get
            {
                // With an empty list, numbering starts at 0.
                if (Count < 1)
                {
                    return 0;
                }

                // Uses the last item, not the largest value: sequences 0, 1, 4 in that order give
                // 5.
                return this[Count - 1].Sequence + 1;
            }
        }

        public int CountOfCompletedPlans
        {
            get
            {
                int countCompleted = 0;
                foreach (FSAPlan plan in this)
                {
                    if (plan.IsCompleted)
                    {
                        countCompleted++;
                    }
                }
                return countCompleted;
            }
        }

        public void AccessThisFSAPlan(string payrollFieldName)
        {
            // Leaves no current plan (-1) when nothing matches.
            CurrentIndex = FindFSAPlanIndex(payrollFieldName);
        }

        public void RemoveIncompleteFSAPlans()
        {
            
            int i = 0;
            // i only advances past kept plans, because RemoveAt shifts the next plan into slot i.
            while (i < Count)
            {
                if (this[i].IsCompleted)
                {
                    i++;
                }
                else
                {
                    // The plan is deleted before it is removed from the list.
                    this[i].Delete(false);
                    // The plan is compared by reference to the current one before it is removed.
                    // Removing the current plan clears the current index. Removing a plan ahead of
                    // it shifts CurrentIndex down by one.
                    if (IsSetToACurrentPlan && ((object)this[i] == (object)this[CurrentIndex]))
                    {
                        SetToNoCurrentPlan();
                    }
                    else if (i < CurrentIndex)
                    {
                        CurrentIndex--;
                    }
                    this.RemoveAt(i);
                }
            }
        }

        protected int FindFSAPlanIndex(string payrollFieldName)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // When the name is the add-new-plan text, the first plan not yet completed is
                // taken; otherwise names match without regard to case. Returns -1 if nothing
                // matches.
                if ((Properties.Resources.PayrollSetup_FSA_AddNewPlan == payrollFieldName) && !this[i].IsCompleted)
                {  // find the first plan that's not completed if user asks to add
                    return (i);
                }
                else if (string.Compare(this[i].Name, payrollFieldName, true) == 0)
                {
                    return (i);
                }
            }
            return -1;
        }

        /// <summary>
        /// Same case-insensitive name match, but plans on page excludePageId are skipped and the
        /// add-new rule does not apply.
        /// </summary>
        protected int FindFSAPlanIndex(string payrollFieldName, int excludePageId)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if ((string.Compare(this[i].Name, payrollFieldName, true) == 0) && (this[i].PayrollWizardPageID != excludePageId))
                {
                    return (i);
                }
            }
            return -1;
        }

        public FSAPlan FindFSAPlan(string payrollFieldName)
        {
            FSAPlan result = null;
            int index = FindFSAPlanIndex(payrollFieldName);
            if (index != -1)
            {
                result = this[index];
            }

            return result;
        }

        public virtual void MarkFSAPlanComplete()
        {
            // Only plans whose unavailable contributor type is OFFHCA are completed. The duplicate
            // check runs first, so a throw leaves the plan incomplete with no field reserved.
            if (IsSetToACurrentPlan && (this.CurrentFSAPlan.UnavailablePlanContributorType == UnavailablePayContributionTypes.OFFHCA))
            {
                TestCurrentFSAPlanForDuplicate();
                this.CurrentFSAPlan.IsCompleted = true;
                this.CurrentFSAPlan.SetUpDefaultGLAccountForCompletedPlan();
                this.CurrentFSAPlan.ReservePRFieldForCompletedFSAPlan();
                this.CurrentFSAPlan.SetUpTaxInfoFields();
            }
        }

        public void TestCurrentFSAPlanForDuplicate()
        {
            if (IsSetToACurrentPlan)
            {
                // The first plan with the name is found. With plans "A", "A": if current is 1,
                // index 0 differs and this throws; if current is 0, index 0 matches and nothing is
                // thrown.
                int index = FindFSAPlanIndex(this.CurrentFSAPlan.Name);
                if ((index != -1) && (index != this.CurrentIndex))
                {
                    throw new DuplicateBenefitException();
                }
            }
        }

        public virtual void RemoveDuplicateBenefit(int excludePageId)
        {
            // Needs a current plan and another plan with the same name on a different page. If
            // none is found, -1 is passed to the indexer, which throws.
            int duplicateIndex = FindFSAPlanIndex(this.CurrentFSAPlan.Name, excludePageId);
            this[duplicateIndex].FreePRFieldsForCompletedFSAPlan();
            this.RemoveAt(duplicateIndex);

            // decrement index if we're removing an earlier entry
            if (duplicateIndex < this.CurrentIndex)
            {
                CurrentIndex--;
            }
        }

        public bool FSAPlanIsComplete(string payrollFieldName)
        {
            FSAPlan plan = FindFSAPlan(payrollFieldName);
            // An unknown name counts as not complete.
            return ((plan == null) ? false : plan.IsCompleted);
        }

        public void SetToNoCurrentPlan()
        {
            CurrentIndex = -1;
        }


        #region IPayrollSetupWizard members

        public virtual bool Create()
        {
            // A plan is added only if its own Create succeeds. Adding it makes it current through
            // OnListChanged.
            FSAPlan plan = new FSAPlan(this.m_payrollSetupWizard, "MedFSA");
            if (plan.Create())
            {
                plan.Sequence = SequenceNext; // the wizard page order doesn't have to match the order in the collection
                this.Add(plan);
                return true;
            }

            return false;
        }

        public virtual bool Load()
        {
            // Clear does not reset CurrentIndex. Each Add below moves it, so the last loaded plan
            // ends up current.
            this.Clear();

            // want in order by sequence in the database i.e. created order
            SortedList<int,FSAPlan> sortedList = new SortedList<int,FSAPlan>();
            foreach(string payrollFieldName in FSAPlan.FSAPayrollFieldNames)
            {
                FSAPlan plan = FSAPlan.Load(m_payrollSetupWizard, payrollFieldName);
                if (plan != null)
                {
                    // add to the sorted list (with the key being the sequence)
                    bool addSuccess = false;
                    do
                    {
                        try
                        {
                            // If two plans share a sequence, the later one is bumped until its key
                            // is free: a second plan at 2 becomes 3, or 4 if 3 is taken.
                            sortedList.Add(plan.Sequence, plan);
                            addSuccess = true;
                        }
                        catch(ArgumentException)
                        {
                            plan.Sequence++;
                        }
                    } while(!addSuccess);
                }
            }

            // add in the sorted order into the list
            foreach (KeyValuePair<int,FSAPlan> keyValue in sortedList)
            {
                this.Add(keyValue.Value);
            }

            // Reports success only if at least one plan was loaded.
            if (this.Count > 0)
            {
                return true;
            }
    
            return false;
        }

        /// <summary>
        /// This overload does nothing and reports false; the work is in the overload that takes tax
        /// info.
        /// </summary>
        public virtual bool SaveForLater(bool singletonsSavedByParent)
        {
            return false;
        }

        public virtual bool SaveForLater(bool singletonsSavedByParent, TaxInfoDefaults taxinfo)
        {
            // The current plan is completed first. A DuplicateBenefitException here happens before
            // any plan is saved.
            this.MarkFSAPlanComplete();

            // process all defined FSA plans
            foreach (FSAPlan plan in this)
            {
                if (plan.SaveForLater(singletonsSavedByParent, taxinfo) == false)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// This overload does nothing and reports false, like SaveForLater without tax info.
        /// </summary>
        public virtual bool Finish(bool singletonsSavedByParent)
        {
            return false;
        }

        public bool Finish(bool singletonsSavedByParent, TaxInfoDefaults taxinfo)
        {
            // process all defined FSA plans
            foreach (FSAPlan plan in this)
            {
                // A false result stops the loop, so plans later in the list are not finished.
                if (plan.Finish(singletonsSavedByParent, taxinfo) == false)
                {
                    return false;
                }
            }

            return true;
        }
        public virtual void Delete(bool singletonsUpdatedByParent)
        {
            // delete all defined FSA plans
            foreach (FSAPlan plan in this)
            {
                // Plans are deleted but stay in the list.
                plan.Delete(singletonsUpdatedByParent);
            }
        }

        public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
        {
            // stopSave is left unchanged; only incomplete plans are dropped.
            RemoveIncompleteFSAPlans();
        }

        #endregion

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);
            
            // Every added item becomes current, at its new position.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                this.CurrentIndex = e.NewIndex;         // set new item to current
            }
        }

        #region IPayrollSetupWizardCollection members
        /// <summary>
        /// Uses the same lookup as FindFSAPlanIndex, so the add-new-plan text counts as existing
        /// whenever some plan is incomplete.
        /// </summary>
        public bool PayrollFieldExists(string payrollFieldName)
        {
            return (FindFSAPlanIndex(payrollFieldName) >= 0);
        }

        public void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName)
        {
        }

        public FSAPlan CurrentFSAPlan
        {
            // Callers should check IsSetToACurrentPlan first, since an index of -1 fails in the
            // indexer.
            get { return this[CurrentIndex]; }
        }
        /// <summary>
        /// Gives the current plan to the wizard as a validating component, with the same
        /// precondition as CurrentFSAPlan.
        /// </summary>
        public Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent Current
        {
            get { return CurrentFSAPlan; }
        }
        #endregion
    }
}
