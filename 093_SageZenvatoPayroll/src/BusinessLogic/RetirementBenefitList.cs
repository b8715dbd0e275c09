using System.ComponentModel;
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Holds the wizard's retirement plans and tracks which plan is being edited by its list index,
    /// where -1 means none.
    /// </summary>
    public class RetirementBenefitList : IPayrollSetupWizard, IPayrollSetupWizardCollection
    {
        #region Private Constructors

        private BindingList<RetirementPlan> m_retirementPlanList; // list of plans configured
        private PayrollSetupWizardModel     m_payrollSetupWizard;
        private const int                   FirstCurrentIdx=-1;
        /// <summary>
        /// Any method that removes entries from List must reset this index first when it could
        /// point at or past the removed plan.
        /// </summary>
        private int                         m_currentIdx=-1;    // idx of current plan being worked on,
                                                                // must refer to a current element if >= 0
        private int                         m_Listsequence=-1;  // largest sequence number assigned to a list entry 

        #endregion Private Constructors

        #region Construction
        /// <remarks>
        /// During the (entire) wizard process the following members of the payroll setup wizard should not be replaced:
        /// PayrollSetupWizard::payrollSetup
        ///     IPayrollSetup::PayrollTaxes
        ///     IPayrollSetup::PayrollConfiguration
        /// PayrollSetupWizard::taxInfo
        ///     TaxInfoDefaults::PayrollTaxData (read-only access)
        /// </remarks>
        public RetirementBenefitList(PayrollSetupWizardModel payrollSetupWizard)
        {
            m_payrollSetupWizard = payrollSetupWizard;
        }

        #endregion Construction

        #region Properties
        /// <summary>
        /// Created on first access so that callers never receive null.
        /// </summary>
        public BindingList<RetirementPlan> List {
            get {
                if (m_retirementPlanList == null) {
                    m_retirementPlanList = new BindingList<RetirementPlan>();
                }
                return m_retirementPlanList;
            }
            protected set {
                m_retirementPlanList = value;
            }
        }
        /// <summary>
        /// Returns the list of plans to be displayed by a grid
        /// </summary>
        /// <remarks>For this object simply return List</remarks>
        public BindingList<RetirementPlan> AsDataSource {
            get {
                return List;
            }
        }
        public RetirementPlan CurrentPlan {
            get {
                RetirementPlan retVal=null;
                if (IsSetToACurrentPlan) {
                    retVal = this.List[CurrentIndex];
                }
                return retVal;
            }
        }
        public int CurrentIndex {
            get {
                return m_currentIdx;
            }
            protected set {
                m_currentIdx = value;
            }
        }
        public bool IsSetToACurrentPlan {
            get {
                // Any value other than -1 counts as set; the index is not checked against the list
                // bounds.
                return m_currentIdx == FirstCurrentIdx ? false : true;
            }
        }
        public int CountOfCompletedPlans {
            get {
                int count=0;
                foreach (RetirementPlan plan in List) {
                    if (plan.IsCompleted) {
                        count++;
                    }
                }
                return count;
            }
        }
        #endregion Properties

        #region Methods
        public void SetToNoCurrentPlan()
        {
            m_currentIdx = FirstCurrentIdx;
        }

        public void UpdateListSequence(int newSequence)
        {
            // Only raises the value, so loading plans in any order leaves the largest sequence
            // number.
            if (newSequence > m_Listsequence) {
                m_Listsequence = newSequence;
            }
        }

        public int GetNewListSequence()
        {
            return ++m_Listsequence;
        }

        /// <summary>
        /// Save any modified Payroll and W2 fields of this Current plan into the payroll fields data members. If 
        /// there are already modifed fields (in PRDefaults or W2Defaults) from a previous plan, they will be 
        /// appended to.
        /// </summary>
        /// <returns>RetiementPlan.ValidationError</returns>
        public RetirementPlan.ValidationError MoveCurrentPlanToPayrollFlds(TaxInfoDefaults taxinfo)
        {
            RetirementPlan.ValidationError retVal = RetirementPlan.ValidationError.Ok;
            bool PayrollFldsDataMoved=false, W2DataMoved=false;

            if (!IsSetToACurrentPlan) {
                return RetirementPlan.ValidationError.NoPlanAvailable;
            }
            // Only completed plans count as duplicates here, and the current plan is excluded by
            // reference.
            if (FirstCurrentIdx != IsThisADuplicatePlanComparedWithCompletedPlans(CurrentPlan)) {
                return RetirementPlan.ValidationError.DuplicatePlan;
            }
            // The flag outputs are ignored here, so nothing is saved by this call.
            retVal = CurrentPlan.MoveInfoForSavingPlan(taxinfo, ref PayrollFldsDataMoved, ref W2DataMoved);
            return retVal;
        }

        /// <summary>
        /// This function checks for two plans in the list that are considered to be duplicates by the plan comparison function.
        /// </summary>
        public bool AreThereDuplicatePlans()
        {
            // here we use a SortedList to record each item we add; if we have added an item with the same (consider it temporary) "key", 
            // then observe this through an ArgumentException, which we interpret as having found a duplicate plan
            SortedList<RetirementPlan, int> planComparer = new SortedList<RetirementPlan, int>(new RetirementPlan.PlanComparer());
            try {
                for (int i = 0; i < this.List.Count; i++) {
                    planComparer.Add(this.List[i], i);
                }
            }
            catch (System.ArgumentException) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the argument plan to just the completed plans, if an equvalent copmleted plan is found the
        /// index of that plan is returned. FirstCurrentIdx (-1) indicates no matching plan found.
        /// </summary>
        public int IsThisADuplicatePlanComparedWithCompletedPlans(RetirementPlan chkPlan)
        {
            int idx;
            for (idx = 0; idx < this.List.Count; idx++) {
                // The reference check keeps a plan from matching itself.
                if (ReferenceEquals(List[idx], chkPlan) == false && 
                    List[idx].IsCompleted && 
                    chkPlan.ComparePlan(List[idx]) == 0) 
                {
                    return idx;
                }
            }
            return FirstCurrentIdx;
        }

        /// <summary>
        /// Compares the argument plan to all other plans in the list, if an equvalent plan is found the
        /// index of thatplan is returned. FirstCurrentIdx (-1) indicates no matching plan found.
        /// </summary>
        public int IsThisADuplicatePlan(RetirementPlan chkPlan)
        {
            int idx;
            for (idx = 0; idx < this.List.Count; idx++) {
                if (ReferenceEquals(List[idx], chkPlan) == false && 
                    chkPlan.ComparePlan(List[idx]) == 0) 
                {
                    return idx;
                }
            }
            return FirstCurrentIdx;
        }

        public bool AccessThisRetirementPlan(PayrollBenefitType planType)
        {
            // The current plan is cleared first, so on failure none is selected.
            SetToNoCurrentPlan();
            bool retval=false;
            // Only the first plan of the type is reused, whether or not it is complete.
            int planIdx = FindRetirementPlanIdx(planType, 0);
            if (planIdx == FirstCurrentIdx) {
                retval = AccessNewPlan(planType, false);
            }
            else {
                List[planIdx].AccessPlanInitialization();
                CurrentIndex = planIdx;
                retval = true;
            }
            return retval;
        }
        public bool AccessNewPlan(PayrollBenefitType planType, bool setFieldsToDefault)
        {
            bool retval=false;
            SetToNoCurrentPlan();

            // An existing incomplete plan is reused and retyped rather than adding another, and
            // setFieldsToDefault is ignored on that path.
            int NewPlanIdx = FindNewRetirementPlanIdx();
            if (NewPlanIdx != FirstCurrentIdx) {
                this.List[NewPlanIdx].PayrollBenefitType = planType;
                this.List[NewPlanIdx].Name = RetirementPlan.MapPlanNameToType.PlanNameForType(planType);
                CurrentIndex = NewPlanIdx;
                return true;
            }
            RetirementPlan newPlan = new RetirementPlan(m_payrollSetupWizard);
            newPlan.PayrollBenefitType = planType;
            newPlan.Create();
            
            this.List.Add(newPlan);

            // The added plan is found by searching again, so if an earlier incomplete plan exists
            // that one is selected instead of the new plan.
            NewPlanIdx = FindNewRetirementPlanIdx();
            if (NewPlanIdx != FirstCurrentIdx) {
                this.List[NewPlanIdx].AccessPlanInitialization();
                this.List[NewPlanIdx].SequenceNumber = this.GetNewListSequence();
                CurrentIndex = NewPlanIdx;
                if(setFieldsToDefault) {
                    CurrentPlan.SetFieldsToStandardDefaults();
                }
                retval = true;
            }
            return retval;
        }

        public int RemoveIncompleteRetirementPlans()
        {
            List<RetirementPlan> markedForRemoval = new List<RetirementPlan>();

            // we need to remove incomplete plans from the list that are being removed; then
            // delete the objects specified for removal.
            for (int i = 0; i < this.List.Count; i++) {
                if(List[i].IsCompleted == false) {
                    // Clearing the current plan on every match means no index is left pointing at
                    // a removed or shifted entry.
                    SetToNoCurrentPlan();
                    List[i].Delete(false);  // mark the plan for removal
                    markedForRemoval.Add(List[i]);
                }
            }
            int retVal = markedForRemoval.Count;

            for (int i = 0; i < markedForRemoval.Count; i++) {
                List.Remove(markedForRemoval[i]);
                markedForRemoval[i] = null;
            }
            return retVal;
        }

        public bool RemoveThisRetirementPlan(RetirementPlan removeThis)
        {
            return RemoveThisRetirementPlan(removeThis, false);
        }

        protected bool RemoveThisRetirementPlan(RetirementPlan removeThis, bool merging)
        {
            for (int planIdx = 0; planIdx < this.List.Count; ++planIdx) {
                if (ReferenceEquals(List[planIdx], removeThis)) {
                    // The current index is cleared or moved down before removal because Remove
                    // shifts later entries down.
                    if(IsSetToACurrentPlan && planIdx == CurrentIndex) {
                        SetToNoCurrentPlan();
                    }
                    else if(IsSetToACurrentPlan && planIdx < CurrentIndex) {
                        CurrentIndex = CurrentIndex - 1;
                    }
                    if(merging) {
                        List[planIdx].MergeDelete();
                    }
                    else {
                        List[planIdx].Delete(false);
                    } 
                    List.Remove(List[planIdx]);
                    return true;
                }
            }
            return false;
        }

        // Locates the plan currently being worked on & removes it from the list; if it is already in the list will simply
        // set CurrentIndex to the plan args CurrentPlanType
        public RetirementPlan.ValidationError MergeDuplicatePlanToCurrentPlan()
        {
            if (!IsSetToACurrentPlan) {
                return RetirementPlan.ValidationError.NoCurrentPlan;
            } else if (CurrentPlan.WasLoaded) { // got to this point but was in saved list
                return RetirementPlan.ValidationError.CannotMergeLoadedPlan;
            }
            int duplicatePlanIdx = IsThisADuplicatePlan(CurrentPlan);
            if (duplicatePlanIdx == FirstCurrentIdx) {
                return RetirementPlan.ValidationError.PlanNotFound;
            }
            PayrollBenefitType saveTheType = CurrentPlan.PayrollBenefitType;
            // The duplicate's data is merged into the current plan before the duplicate is
            // removed; the current plan is then selected again by its type, since removal may have
            // shifted its index.
            CurrentPlan.Merge(List[duplicatePlanIdx], false);
            RemoveThisRetirementPlan(List[duplicatePlanIdx], true);
            SetToNoCurrentPlan();
            duplicatePlanIdx = FindRetirementPlanIdx(saveTheType, 0);
            if (duplicatePlanIdx != FirstCurrentIdx) {
                CurrentIndex = duplicatePlanIdx;
            } 
            else {
                return RetirementPlan.ValidationError.NoCurrentPlan;
            }
            return RetirementPlan.ValidationError.Ok;
        }

        public void DeletePlan(PayrollBenefitType planType)
        {
            int idx = FindRetirementPlanIdx(planType, 0);
            if (idx != FirstCurrentIdx) {
                // Only the first plan of the type is deleted.
                if(IsSetToACurrentPlan && CurrentIndex == idx) {
                    SetToNoCurrentPlan();
                }
                else if(IsSetToACurrentPlan && idx < CurrentIndex) {
                    CurrentIndex = CurrentIndex - 1;
                }
                List[idx].Delete(false);
                List.Remove(List[idx]);
            }
        }

        /// <summary>
        /// Returns the index to the plan of type planType; if none found, the default value (FirstCurrentIdx) is
        /// returned.
        /// </summary>
        protected int FindRetirementPlanIdx(PayrollBenefitType planType, int startAt)
        {
            for(int i=startAt; i < this.List.Count; i++) {
                if(this.List[i].PayrollBenefitType == planType) {
                    return i;
                }
            }
            return FirstCurrentIdx;
        }
        /// <summary>
        /// Returns the index to a competed plan of type planType; if none found, the default value (FirstCurrentIdx) is
        /// returned.
        /// </summary>
        public int FindCompletedRetirementPlanIdx(PayrollBenefitType planType, int startAt)
        {
            for(int i=startAt; i < this.List.Count; i++) {
                if(this.List[i].PayrollBenefitType == planType && this.List[i].IsCompleted) {
                    return i;
                }
            }
            return FirstCurrentIdx;
        }

        /// <summary>
        /// Returns the index to the first plan that has not been set to complete; 
        /// if none found, the default value (FirstCurrentIdx) is returned.
        /// </summary>
        public int FindNewRetirementPlanIdx()
        {
            for(int i=0; i < this.List.Count; i++) {
                if(!this.List[i].IsCompleted) {
                    return i;
                }
            }
            return FirstCurrentIdx;
        }

        /// <summary>
        /// Returns the first plan of type planType; if none found, Null is returned.
        /// </summary>
        public RetirementPlan FindRetirementPlan(PayrollBenefitType planType)
        {
            RetirementPlan retplan=null;
            int planIdx = FindRetirementPlanIdx(planType, 0);
            if(planIdx != FirstCurrentIdx) {
                retplan = List[planIdx];
            }
            return retplan;
        }

        /// <summary>
        /// Returns whether the first plan of type planType is complete; if none found, false is returned.
        /// </summary>
        public bool RetirementPlanIsComplete(PayrollBenefitType planType)
        {
            RetirementPlan plan=FindRetirementPlan(planType);
            return (object)plan == null ? false : plan.IsCompleted;
        }

        public RetirementPlan GetRetirementPlanByIdx(int idx)
        {
            // Out-of-range indexes return null instead of throwing.
            if(idx >= List.Count || idx < 0) {
                return null;
            }
            return List[idx];
        }
        /// <summary>
        /// Have the plans move validated data from their member objects to more esoteric ones 
        /// based on the use of that plan.
        /// </summary>
        /// <remarks>
        /// It is right to think of it as transferring the new values (slated to save) into
        /// the payroll fields object; so that SaveForLater can save these new values 
        /// into the DB.
        /// </remarks>
        public RetirementPlan.ValidationError MovePlanInfoToPayrollFlds(TaxInfoDefaults taxinfo,
            out bool payrollFldsDataMoved, out bool[] thisPlanMovedData, out bool W2DataMoved)
        {
            RetirementPlan.ValidationError rc=RetirementPlan.ValidationError.Ok;
            payrollFldsDataMoved = false;
            W2DataMoved = false;
            // Flags stay aligned with the List indexes, and Finish reads them by the same index.
            thisPlanMovedData = new bool[List.Count];

            for (int i = 0; i < List.Count; i++) {
                try {
                    this.List[i].MoveInfoForSavingPlan(taxinfo, ref thisPlanMovedData[i], ref W2DataMoved);
                }
                catch (RetirementPlan.ValidationErrorException e) {
                    // A later plan's error overwrites an earlier one, so rc holds the last error,
                    // and the loop still moves the remaining plans.
                    rc = e.rc;
                }
                // Once rc has failed, later plans no longer add to payrollFldsDataMoved.
                if (rc == RetirementPlan.ValidationError.Ok) {
                    payrollFldsDataMoved |= thisPlanMovedData[i];
                }
            }
            return rc;
        }

        /// <summary>
        /// Returns a list of plans that have been sorted for use when saving the wizard information.  Plans that
        /// are in the sequence to save ordered list have no preferences ranktype with additional heirarchy required.
        /// </summary>
        public List<string> ListOfPlansBySequence()
        {
            List<string> retval=new List<string>(List.Count);
            try {
                SortedList<int,List<string>> seqList=new SortedList<int,List<string>>(List.Count);
                // Only loaded plans are listed; names are ordered by sequence number, and plans
                // with the same number keep their list order.
                for(int i=0; i < List.Count; i++) {
                    if(this.List[i].WasLoaded) {
                        if(! seqList.ContainsKey(this.List[i].SequenceNumber)) {
                            seqList.Add(this.List[i].SequenceNumber, new List<string>());
                        }
                        List<string> val=null;
                        seqList.TryGetValue(this.List[i].SequenceNumber, out val);
                        val.Add(this.List[i].Name);
                    }
                }
                // build the ordered name list
                foreach(KeyValuePair<int,List<string>> seqListVal in seqList) {
                    foreach(string planName in seqListVal.Value) {
                        retval.Add(planName);
                    }
                }
            }
            catch(System.SystemException e) {
                // The formatted message is discarded, so the exception is swallowed and a partial
                // list is returned.
                string.Format("RetirementsList - Exception in Generating plan name list: {0}", e.Message);
            }
            return retval;
        }
        #endregion Methods

        #region Wizard Interface Overrides
        /// <summary>
        /// Initialize the wizard object (for reporting load failure)
        /// </summary>
        public virtual bool Create()
        {
            return true;
        }

        /// <summary>
        /// Load the wizard object from the passed saved wizard state.
        /// </summary>
        public bool Load()
        {
            // from the list of all possible retirement plans build a list of saved plans
            // and prepare to have some of the state (already in the list) loaded by the 'Load'
            // calls...
            List.Clear();
	        // The current index is cleared along with the list so that it does not point into the
	        // emptied list.
	        SetToNoCurrentPlan();
            try {
                // iterate through the 'retirement plan' payroll fields
                foreach(RetirementPlan.PlanNameToType planPfldDsc in RetirementPlan.MapPlanNameToType.MapPlanNameList) {
                    RetirementPlan plan=new RetirementPlan(m_payrollSetupWizard, planPfldDsc.PayrollFldName, planPfldDsc.Type);
                    plan.Load();
                    if(plan.WasLoaded) {
                        List.Add(plan);
                        UpdateListSequence(plan.SequenceNumber);
                    }
                }
                return true;
            }
            catch(System.SystemException e) {
                string.Format("RetirementsList - Exception in Load: {0}", e.Message);
            }
            return false;
        }

        /// <summary>
        /// Save current state in member variables of the the class implementing this interface.
        /// </summary>
        public bool SaveForLater(bool singletonsSavedByParent)
        {
            // retirement data is read only, should never call this method
            return false;
        }

        /// <summary>
        ///	Save current state in member variables of the the class implementing this interface.
        /// </summary>
        public bool SaveForLater(bool singletonsSavedByParent, TaxInfoDefaults taxinfo)
        {
            // With taxinfo, saving for later performs a full Finish.
            return Finish(singletonsSavedByParent, taxinfo);
        }

        /// <summary>
        /// Finish the function of the wizard implemented by the class implementing this interface.
        /// </summary>
        public bool Finish(bool singletonsSavedByParent)
        {
            // retirement data is read only, should never call this method
            return false;
        }


        /// <summary>
        /// Finish the function of the wizard implemented by the class implementing this interface.
        /// </summary>
        public bool Finish(bool singletonsSavedByParent, TaxInfoDefaults taxinfo)
        {
            // prepare all the plans for saving (effectively moving their state to esoteric payroll fields (and their formula objects)
            // *note* validation occurs in 2 areas, MovePlanInfoToPayrollFlds() & CurrentPlan.MoveInfoForSavingPlan()
            // that validation should not be repeated in SaveFormula, however, we do check to ensure they WERE validated by checking:
            // planMoved[i] == true.
            try {
                bool[] planMoved=null;
                bool payrollFldsDataMoved=false, W2DataMoved=false;

                // Any validation error stops the save before any singleton or formula is written.
                if (MovePlanInfoToPayrollFlds(taxinfo, out payrollFldsDataMoved, out planMoved, out W2DataMoved) != RetirementPlan.ValidationError.Ok) {
                    return false;
                }
                // save any data previously moved to the singletons if necessary.
                if (payrollFldsDataMoved) {
                    Sage.Zenvato.BusinessLogic.PRDefaults.Instance.Save();
                }
                if (W2DataMoved) {
                    PayrollField.W2Defaults.Save();
                }
                bool retVal=true;
                // finally iterate through the list of plans and save them
                for (int i = 0; i < planMoved.Length; ++i) {
                    if (planMoved[i]) {
                        if(this.List[i].SaveFormula(taxinfo) != RetirementPlan.ValidationError.Ok) {
                            retVal = false;
                        } 
                    }
                }
                return retVal;
            }
            catch(System.SystemException e) {
                string.Format("RetirementsList - Exception in Finish: {0}", e.Message);
            }
            return false;
        }

        /// <summary>
        /// Does nothing; retirement data is read only.
        /// </summary>
        public void Delete(bool singletonsUpdatedByParent)
        {
            // retirement data is read only
            // no-op
        }

        /// <summary>
        /// Called by the wizard controller prior to the 'SaveForLater' call.
        /// </summary>
        /// <remarks>
        /// State validation should occur on the wizard state before return.
        /// Prefer to lazy evaluate validation as it's expensive. Evaluation
        /// should occur only if SaveForLater is happening on a solution that
        /// can be configured.
        /// </remarks>
        public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
        {
            // this object assumes that the list will be used to create 
            // an ordered list of plan names to present to the wizard for
            // saving AR-5 linkage information so incomplete plans must be
            // removed before the save is attempted.
            RemoveIncompleteRetirementPlans();
        }
        /// <summary>
        /// Always false; no payroll field is used by this object.
        /// </summary>
        public bool PayrollFieldExists(string payrollFieldName)
        {
            return false;
        }

        /// <summary>
        /// A no-op
        /// </summary>
        public void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName)
        {
        }

        /// <summary>
        /// Returns the current plan.
        /// </summary>
        public ValidatingComponent Current {
            get {
                return CurrentPlan;
            }
        }

        #endregion Wizard Interface Overrides
    }
}
