/*
 * Mediates between the payroll setup wizard view, a BindingAgent built over that view, and a
 * PayrollSetupWizardModel that holds the payroll data. Pages first choose what the model exposes
 * through SetModelType or the plan-selection methods, and the binding helpers then tie controls to
 * whatever object the model's BindingAgentSource currently holds. After the model loads, reloads
 * or swaps an object, PullDataFromAllBoundObjects refreshes the controls. Retirement, insurance,
 * FSA, vacation and sick plans are reached through lists on the model, and pages can subscribe to
 * and unsubscribe from plan deletion events. Two switch tables turn the current page ID into the
 * page that Back or Next should show.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.NavigationPanel;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.Payroll.Properties;
using Sage.Zenvato.BusinessLogic;



namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// Controller for the payroll setup wizard.
    /// </summary>
    public partial class PayrollSetupWizardController : IWizardController
    {
        /// <summary>
        /// Optional callback that OnNextPageButton invokes; it stays null until a caller assigns
        /// it, and OnNextPageButton then does nothing.
        /// </summary>
        public NextPageButtonHandler NextPageButton;
        /// <summary>
        /// The handler returns a page ID, but OnNextPageButton discards that value, so what it
        /// returns has no effect here.
        /// </summary>
        public delegate PayrollWizardPageIDs NextPageButtonHandler();


        /// <summary>
        /// Binding manager for the wizard view.
        /// </summary>
        public BindingAgent CurrentBindingAgent
        {
            // Returns the agent that the constructor creates over the view; every binding method
            // below adds, removes or searches mappings in this same agent.
            get { return m_BindingAgent; }
        }

        /// <summary>
        /// The steps run in order: the view is stored, the binding agent is built over that view,
        /// and only then is the model created. The binding methods later need both the agent and
        /// the model's BindingAgentSource.
        /// </summary>
        public PayrollSetupWizardController(
                    PayrollSetupWizardView view )
        {
            m_view = view;
            m_BindingAgent = new BindingAgent(m_view);
            // Goes through the protected CreateModel rather than a direct new, so the model the
            // controller uses comes from that method.
            m_payrollSetupWizardModel = CreateModel();
        }

        /// <summary>
        /// The methods below reach the model through this property or through
        /// m_payrollSetupWizardModel; both give the same instance that the constructor created.
        /// </summary>
        public PayrollSetupWizardModel PayrollSetupWizardModel
        {
            get
            {
                return m_payrollSetupWizardModel;
            }
        }

        public void PropagateStateChange(string stateToPropagate)
        {
            // Forwards the state string unchanged to the model's CompanyPolicy; the controller
            // does no checking or mapping of its own.
            PayrollSetupWizardModel.CompanyPolicy.PropagateStateChange(stateToPropagate);
        }

        public void PropagateSUIInEditMode(string stateToPropagate)
        {
            PayrollSetupWizardModel.CompanyPolicy.PropagateSUIInEditMode(stateToPropagate);
        }

        public void PropagateSUI2InEditMode(string stateToPropagate)
        {
            PayrollSetupWizardModel.CompanyPolicy.PropagateSUI2InEditMode(stateToPropagate);
        }

        public void PropagateMealsTipsChange()
        {
            PayrollSetupWizardModel.CompanyPolicy.PropagateMealsTipsChange();
        }

        /// <summary>
        /// Builds a fresh model with no arguments; the model holds no data until Load is called.
        /// </summary>
        protected PayrollSetupWizardModel CreateModel()
        {
            return new PayrollSetupWizardModel();
        }

        /// <summary>
        /// Sets the model's current type.
        /// </summary>
        /// <param name="payrollDataSource">PayrollWizardDataSource currently operating on.</param>
        /// <param name="payrollBenefitName">Name of the benefit currently operating on.</param>
        public void SetModelType(PayrollWizardDataSource payrollDataSource, string payrollBenefitName)
        {
            // Changes which object the model exposes as BindingAgentSource.Current, so call it
            // before CreateNewBinding, AssignBinding or AddControlMapping, which all read that
            // current object.
            m_payrollSetupWizardModel.SetCurrentDataSource(payrollDataSource, payrollBenefitName);
        }

        /// <summary>
        /// Overload that also passes the benefit type and mode to the model; it is virtual so that
        /// a subclass can change how the model's source is chosen.
        /// </summary>
        public virtual void SetModelType(PayrollWizardDataSource payrollDataSource, PayrollBenefitType payrollBenefitType, string payrollBenefitName, PayrollBenefitMode payrollBenefitMode)
        {
            m_payrollSetupWizardModel.SetCurrentDataSource(payrollDataSource, payrollBenefitType, payrollBenefitName, payrollBenefitMode);
        }

        /// <summary>
        /// Create a new binding for property
        /// </summary>
        public ControlBinding CreateNewBinding(object ctrl, string ctrlProperty, string propertyName)
        {

            // The binding records only the type of the current object, not the instance, so the
            // instance is attached afterwards through AssignBinding. If Current is null, calling
            // GetType throws NullReferenceException.
            return new ControlBinding(ctrl, ctrlProperty, m_payrollSetupWizardModel.BindingAgentSource.Current.GetType(), propertyName);
        }

        /// <summary>
        /// Assign binding to model
        /// </summary>
        public void AssignBinding(ControlBinding binding)
        {
            // Attaches a binding made by CreateNewBinding to the instance that is current now; if
            // SetModelType changes the source in between, the binding is attached to the new
            // object.
            m_BindingAgent.AddControlMapping(m_payrollSetupWizardModel.BindingAgentSource.Current, binding);
        }

        /// <summary>
        /// Remove binding
        /// </summary>
        public void RemoveBinding(object ctrl, string ctrlProperty, string boundObjectPropertyName)
        {
            // The as-cast gives null when the current object is not a ValidatingComponent, and
            // then no mapping is removed and no error is raised.
            ValidatingComponent component = m_payrollSetupWizardModel.BindingAgentSource.Current as ValidatingComponent;
            if (component != null)
            {
                m_BindingAgent.RemoveControlMapping(ctrl, ctrlProperty, component, boundObjectPropertyName);
            }
        }

         /// <summary>
        /// Asks the binding agent if there's a binding between the specified control/property and the specified object/property.
        /// If ctrlProperty is null, the search will only on the supplied control and boundObjectPropertyName.
        /// </summary>
        /// <param name="ctrl">The control involved in the binding.</param>
        /// <param name="ctrlProperty">The property of the control involved in the binding.</param>
        /// <param name="boundObjectPropertyName">The property by whose name the object was identified.</param>
        /// <returns>true if there's a binding, false otherwise.</returns>
        public bool DoesBindingExist(object ctrl, string ctrlProperty, string boundObjectPropertyName)
        {
            // Stays false when the current object is not a ValidatingComponent, so in that case
            // the method reports that no binding exists.
            bool binding = false;
            ValidatingComponent component = m_payrollSetupWizardModel.BindingAgentSource.Current as ValidatingComponent;
            if (component != null)
            {
                // Searches only the bindings that the agent keeps for this property of the current
                // component. The control is compared by reference, and a null ctrlProperty matches
                // any property of that control: with ctrlProperty null, a binding on the same
                // control's Text or Checked property both count as a match.
                binding = m_BindingAgent.GetBindingsForProperty(component, boundObjectPropertyName).Exists(
                delegate(ControlBinding aBinding)
                {
                    return (aBinding.Control == ctrl &&
                       (ctrlProperty == null || aBinding.ControlPropertyName == ctrlProperty));
                }
                );
            }
            return binding;

        }


       
        public void PullDataFromModel()
        {
            // Copies values from every bound object into its controls; use it after the model's
            // data has changed outside the controls.
            CurrentBindingAgent.PullDataFromAllBoundObjects();
        }
        
      
         /// <summary>
        /// Adds a mapping for the control's ctrlProperty to the objects PropertyName in the BindingAgentSource.Current
        /// </summary>
        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, string propertyName)
        {
            // Unlike the overload below, this one passes the model's CurrencyManager and the type
            // of the current object instead of a fixed component. The current object must be
            // non-null, or GetType throws.
            return m_BindingAgent.AddControlMapping(
                ctrl, ctrlProperty, m_payrollSetupWizardModel.CurrencyManager,
                m_payrollSetupWizardModel.BindingAgentSource.Current.GetType(), propertyName);

        }

        /// <summary>
        /// Binds directly to the component that is given, regardless of what BindingAgentSource
        /// currently holds.
        /// </summary>
        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, ValidatingComponent component, string propertyName)
        {
            return m_BindingAgent.AddControlMapping(
                ctrl, ctrlProperty, component, propertyName);

        }

        /// <summary>
        /// Call to load the Payroll Setup Model
        /// </summary>
        public void Load()
        {
            // Only fills the model; the controls keep showing their old values until the data is
            // pulled, which Reload does.
            PayrollSetupWizardModel.Load();
        }

        /// <summary>
        /// Call to reload the Payroll Setup Model
        /// </summary>
        public void Reload()
        {

            // The model is loaded first and the controls are refreshed afterwards; in the opposite
            // order the controls would show the data from before the load.
            Load();
            CurrentBindingAgent.PullDataFromAllBoundObjects();
        }

        /// <summary>
        /// Called when the user has not finished going thru the wizard.  This means
        /// that the fields displayed but not finished/reviewed will not be created
        /// in the DBA.
        /// </summary>
        public void SaveForLater()
        {
            // Passes true to the model's SaveForLater; the controller adds no logic of its own
            // around the save.
            PayrollSetupWizardModel.SaveForLater(true);
        }


        /// <summary>
        /// Called when the user has finised going thru the wizard.  This creates
        /// all the payroll setup records and fields inform the DBA.
        /// </summary>
        public void Finish()
        {
            // Passes true to the model's Finish, in the same way that SaveForLater passes true to
            // its own call.
            PayrollSetupWizardModel.Finish(true);
        }

        /// <summary>
        /// Reload the Singleton objects - Employer and PRDefaults
        /// </summary>
        internal void ReloadSingletons()
        {
            // Forwards to the model, which reloads the Employer and PRDefaults objects named in
            // the summary.
            PayrollSetupWizardModel.ReloadSingletons();
        }

        /// <summary>
        /// Revert the Singleton objects - Employer and PRDefaults
        /// </summary>
        internal void RevertSingletons()
        {
            // Forwards to the model, which reverts the same Employer and PRDefaults objects.
            PayrollSetupWizardModel.RevertSingletons();
        }
        public virtual void MarkBenefitComplete() 
        {
            // Virtual pass-through, so a subclass can change what happens when the current benefit
            // is marked complete.
            m_payrollSetupWizardModel.MarkBenefitComplete();
        }
        public virtual void TestCurrentBenfitForDuplicate()
        {
            // Asks the model to check the current benefit for a duplicate; the method returns
            // nothing, so any result stays inside the model.
            m_payrollSetupWizardModel.TestCurrentBenefitForDuplicate();
        }
        
        public virtual Sage.Zenvato.Payroll.BusinessLogic.PayrollWizardPageIDs RemoveDuplicateBenefit(int currentPageID)
        {
            // The model chooses the page to go to after a duplicate benefit is removed, based on
            // the page ID passed in; the controller returns that page ID unchanged.
            return m_payrollSetupWizardModel.RemoveDuplicateBenefit(currentPageID);
           
              
        }

        public virtual void CreateNewBenefit()
        {
           // The model supplies both the new component and the object it replaces, through out
           // parameters.
           ValidatingComponent componentCreated;
           ValidatingComponent originalObject;
           m_payrollSetupWizardModel.CreateNewBenefit(out componentCreated, out originalObject);
           // The agent moves the existing control mappings from the original object to the new
           // one, so controls that are already bound edit the new benefit without being bound
           // again.
           m_BindingAgent.ReplaceBoundObject(componentCreated,originalObject);
           // The refresh has to follow the swap, or the controls would keep showing values from
           // the replaced object.
           m_BindingAgent.PullDataFromAllBoundObjects();

        }

        public BindingList<Sage.Zenvato.Payroll.BusinessLogic.AdjustedGrossItem> GetAdjustedGrossItemList(PayrollBenefitType benefitType, PlanContributorType contributorType, bool employeeList, bool showTaxesOnly)
        {
            // Builds the list in the model, filtered by benefit type and contributor; the two
            // flags are passed through unchanged.
            return m_payrollSetupWizardModel.GetAdjustedGrossItemList(benefitType, contributorType, employeeList, showTaxesOnly);
        }

  
        public void ListenForVacationSickDeletion(VacationSickPageControl.PageType pageType, TimeAccrual.PlanDeletedHandler callback)
        {
            // The accrual stays null for any page type other than Vacation or Sick, and then
            // nothing is subscribed.
            TimeAccrual accrual = null;
            switch (pageType)
            {
                case VacationSickPageControl.PageType.Vacation:
                    accrual = PayrollSetupWizardModel.VacationTimeAccrual;                    
                    break;
                case VacationSickPageControl.PageType.Sick:
                    accrual = PayrollSetupWizardModel.SickTimeAccrual;
                    break;
                default:
                    break;
            }


            if (accrual != null)
            {
                // Adds the callback to the accrual object that the model holds now. To remove it,
                // StopListenForVacationSickDeletion must be called with the same page type and the
                // same delegate while the model still holds that accrual object.
                accrual.PlanDeleted += callback;
            }
        }
        public void StopListenForVacationSickDeletion(VacationSickPageControl.PageType pageType, TimeAccrual.PlanDeletedHandler callback)
        {
            // Chooses the accrual the same way as ListenForVacationSickDeletion, so the page types
            // that subscribe there are the ones that can unsubscribe here.
            TimeAccrual accrual = null;
            switch (pageType)
            {
                case VacationSickPageControl.PageType.Vacation:
                    accrual = PayrollSetupWizardModel.VacationTimeAccrual;
                    break;
                case VacationSickPageControl.PageType.Sick:
                    accrual = PayrollSetupWizardModel.SickTimeAccrual;
                    break;
                default:
                    break;
            }


            if (accrual != null)
            {
                // Removing a delegate that was never added leaves the event unchanged and throws
                // nothing.
                accrual.PlanDeleted -= callback;
            }
        }

        #region Retirement Plan listing methods

        /// <summary>
        /// Retirement Page #1 - 
        /// Dropdown 'This is the'
        /// 
        /// Brings to modelview, user to the top in draft mode for new plan or completed plan
        /// </summary>
        /// <param name="planType"></param>
        public void AccessThisRetirementPlan(PayrollBenefitType planType, bool PlanIsCompleted)
        {
            // A plan that is not completed gets a new draft plan, with true passed to
            // CreateNewRetirementPlan. A completed plan is instead selected from the model's list
            // for editing.
            if (PlanIsCompleted == false)
            {
                // allocate new plan, default contributor type to Employee and Company
                PayrollSetupWizardModel.CreateNewRetirementPlan(planType, true);
            }
            else // plan is already completed and we're going to bind edit to it.. but first we have to select it from the list..
            {
                PayrollSetupWizardModel.AccessThisRetirementPlan(planType);
            }
        }

        public bool IsRetirementPlanCompleted(PayrollBenefitType planType)
        {
            // Asks the model whether a plan of this benefit type has been completed.
            return PayrollSetupWizardModel.RetirementPlanIsComplete(planType);
        }

        public bool IsCurrentADuplicateRetirementPlan()
        {
             // The list returns -1 when the current plan matches no completed plan, so any other
             // value, such as index 2, makes this return true.
             return (PayrollSetupWizardModel.RetirementPlanList.IsThisADuplicatePlanComparedWithCompletedPlans(PayrollSetupWizardModel.RetirementPlanList.CurrentPlan) == -1) ? false : true;
        }

        public bool MoveCurrentRetirementPlanToPayroll()
        {
            try
            {
               // Returns true only when the model reports ValidationError.Ok; any other validation
               // result gives false.
               return (PayrollSetupWizardModel.MoveCurrentRetirementPlanToPayrollFlds() == Sage.Zenvato.Payroll.BusinessLogic.RetirementPlan.ValidationError.Ok ? true : false);
            }
            catch (System.SystemException ex)
            {
                // Any SystemException from the move is caught and the method falls through to
                // return false. Exceptions that do not derive from SystemException are not caught
                // and reach the caller.
                string msg = string.Format(@"Payroll Setup Controller, Retirements - Exception in stage1 save: {0}", ex.Message);
            }
            return false;
        }
        
        public PlanContributorType GetRetirementCurrentPlanType()
        {
            // Reads CurrentPlan without a null check, so a current retirement plan must already be
            // set, for example by AccessThisRetirementPlan.
            return PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType;
        }

        public PayrollBenefitType GetRetirementCurrentBenefitType()
        {
            // Needs a current plan in the same way as GetRetirementCurrentPlanType.
            return PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PayrollBenefitType;
        }
        
        /// <summary>
        /// Static, so it needs no controller instance. It returns the three localized contributor
        /// labels in a fixed order: employee, company, then employee and company.
        /// </summary>
        public static string[] GetPlanContributorList()
        {
            return new string[] { Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_RetirementPlan_Contributes_Employee,
                                  Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_RetirementPlan_Contributes_Company,
                                  Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_RetirementPlan_Contributes_EmployeeAndCompany };
        }

        public static PayrollBenefitType GetRetirementBenefitTypeForPlanName(string planName)
        {
            // Static lookup from a plan name to its benefit type; it does not touch the model or
            // the current plan.
            return Sage.Zenvato.Payroll.BusinessLogic.RetirementPlan.MapPlanNameToType.TypeForPlanName(planName);
        }

        public List<string> ListOfPlansBySequence()
        {
            // Returns the plan names in the order that the model's retirement list produces.
            return PayrollSetupWizardModel.RetirementPlanList.ListOfPlansBySequence();
        }

        public bool EnoughPayrollFieldsForRetirementBenefits(PayrollSetupWizardUtils.PayrollFieldsEntityType fieldType)
        {
            // The result is false only when the current plan needs a payroll field of the
            // requested kind and none are free. For example, with Employee requested,
            // EmployeePayrollFieldNeeded true and AvailableEmployeeFields 0, it returns false. If
            // the plan needs no such field it returns true whatever the count is, and any other
            // field type also returns true.
            switch (fieldType)
            {
                case PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee:
                    if (PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.EmployeePayrollFieldNeeded)
                    {
                        // Reads the free field counts from the PRDefaults.Instance singleton, so a
                        // count changed elsewhere shows up on the next call.
                        if (PRDefaults.Instance.AvailableEmployeeFields < 1) return false;
                    }
                    break;
                case PayrollSetupWizardUtils.PayrollFieldsEntityType.Company:
                    if (PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.CompanyPayrollFieldNeeded)
                    {
                        if (PRDefaults.Instance.AvailableCompanyFields < 1) return false;
                    }
                    break;
                default:
                    break;
            }

            return true;
        }

        public bool MergeToCurrentRetirementPlan()
        {
            // ShowTaxesOnly flags don't need to match between duplicate plan and the matching plan ...
            return (PayrollSetupWizardModel.RetirementPlanList.MergeDuplicatePlanToCurrentPlan() == Sage.Zenvato.Payroll.BusinessLogic.RetirementPlan.ValidationError.Ok ? true : false);
        }

        public PayrollBenefitType ModifyCurrentRetirementName(string planName)
        {
            // Returns the benefit type that the plan reports after its name is set, which lets the
            // caller see which type the new name corresponds to.
            return PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.JustSetPlanName(planName);
        }

        public void DeleteRetirementPlan(PayrollBenefitType benefitType)
        {
            // Removes the plan with this benefit type from the model's retirement list.
            PayrollSetupWizardModel.RetirementPlanList.DeletePlan(benefitType);
        }

        public void ListenForCurrentRetirementPlanDeletion(RetirementPlan.PlanDeletedHandler callback)
        {
            // Subscribes to whichever plan is current at the moment of the call; with no current
            // plan nothing is subscribed.
            RetirementPlan plan = PayrollSetupWizardModel.RetirementPlanList.CurrentPlan;
            if (plan != null)
            {
                plan.PlanDeleted += callback;
            }
        }

        public void StopListenForRetirementPlanDeletion(PayrollBenefitType benefitType, bool IsCompleted, RetirementPlan.PlanDeletedHandler callback)
        {

            // -1 means that no plan was found, and then no unsubscription takes place.
            int idx = -1;
            if (IsCompleted == false)   // need to find the draft version of this...
            {
                // For a plan that is not completed, the draft plan is looked up by index, and
                // benefitType is not used.
                idx = PayrollSetupWizardModel.RetirementPlanList.FindNewRetirementPlanIdx();
            }
            else                        // find the completed version of this
            {
                idx = PayrollSetupWizardModel.RetirementPlanList.FindCompletedRetirementPlanIdx(benefitType, 0);        // 0 for spare name var
            }

            if (idx != -1)
            {
                // The plan is found again by index rather than kept from the subscribe call, so it
                // has to be the same object that ListenForCurrentRetirementPlanDeletion subscribed
                // to, or the callback stays attached.
                RetirementPlan plan = PayrollSetupWizardModel.RetirementPlanList.GetRetirementPlanByIdx(idx);

                if (plan != null)
                {
                    plan.PlanDeleted -= callback;
                }
            }
        }

        public void ListenForCurrentRetirementPlanMergeSource(RetirementPlan.PlanMergedEndSourceHandler callback)
        {
            // Like the deletion listener, this subscribes to the plan that is current at the
            // moment of the call, and only when one exists.
            RetirementPlan plan = PayrollSetupWizardModel.RetirementPlanList.CurrentPlan;
            if (plan != null)
            {
                plan.MergedPlanEndSource += callback;
            }
        }
        #endregion

        #region InsurancePlanList listing methods

        public bool IsFSAPlanCompleted(string payrollFieldName)
        {
            // The FSA plan is identified by its payroll field name rather than by benefit type.
            return PayrollSetupWizardModel.IsFSAPlanCompleted(payrollFieldName);
        }

        public int GetNumOfCompletedPlan(PayrollBenefitType benefitType)
        {
            // Counts only the completed plans of the given benefit type.
            return PayrollSetupWizardModel.InsurancePlanList.GetNumOfCompletedPlan(benefitType);
        }
              
        public void MarkCurrentInsurancePlanAsCompleted()
        {
            // Marks the insurance plan the model currently holds as completed.
            PayrollSetupWizardModel.MarkCurrentInsuranceAsCompleted();
        }
        
        public void SetCurrentInsurancePlanTo(string InsurancePlanName)
        {
            // Makes the plan with this name current in the model; the completion and validation
            // methods below then work on that plan.
            PayrollSetupWizardModel.SetCurrentInsurancePlanTo(InsurancePlanName);
        }

        public bool CurrentInsurancePlanCompleted()
        {
            // Reports whether the insurance plan the model currently holds is completed.
            return PayrollSetupWizardModel.CurrentInsurancePlanCompleted();
        }
        public void ReallocateCurrentInsurancePlan()
        {
            // Reopens the current insurance plan by clearing its IsCompleted flag directly. There
            // must be a current plan, or the property access throws.
            PayrollSetupWizardModel.InsurancePlanList.CurrentInsurancePlan.IsCompleted = false;
        }

        public int NumberOfCompletedInsurancePlan
        {
            // Counts completed plans of every benefit type, unlike GetNumOfCompletedPlan, which
            // counts a single type.
            get { return PayrollSetupWizardModel.InsurancePlanList.CountOfCompletedPlans; }
        }

        public void RemoveIncompletedInsurancePlan(bool OnlyPlanWithEmptyName)
        {
            // When the flag is true, the model is asked to remove only incomplete plans that have
            // an empty name.
            PayrollSetupWizardModel.RemoveIncompletedInsurancePlan(OnlyPlanWithEmptyName);
        }

        public void ValidateCurrentInsurancePlan()
        {
            // Runs the list's validation on the current insurance plan; any outcome stays inside
            // the list, since the method returns nothing.
            PayrollSetupWizardModel.InsurancePlanList.ValidateCurrentInsurancePlan();
        }

        public object CurrentObject
        {
            get
            {
                // Reads Current through BindingAgentSource.CurrencyManager, whereas the binding
                // methods above use BindingAgentSource.Current.
                return PayrollSetupWizardModel.BindingAgentSource.CurrencyManager.Current;
            }
        }

        public void DeleteInsurancePlan(string planName)
        {
            // Deletes a plan by name from the model's insurance plan list.
            PayrollSetupWizardModel.InsurancePlanList.DeletePlan(planName);
        }

        public void ListenForCurrentInsurancePlanDeletion(string planName, InsurancePlan.PlanDeletedHandler callback)
        {
            // The plan is looked up by name; an unknown name gives null and nothing is subscribed.
            InsurancePlan plan = PayrollSetupWizardModel.InsurancePlanList.FindInsurancePlan(planName);
            if (plan != null)
            {
                plan.PlanDeleted += callback;
            }
        }
        public void StopListenForCurrentInsurancePlanDeletion(string planName, InsurancePlan.PlanDeletedHandler callback)
        {
            // The name is looked up again, so the same name has to find the same plan object that
            // was subscribed to, or the callback stays attached.
            InsurancePlan plan = PayrollSetupWizardModel.InsurancePlanList.FindInsurancePlan(planName);
            if (plan != null)
            {
                plan.PlanDeleted -= callback;
            }
        }
        #endregion
 
        #region BenefitSummaryPage

        /// <summary>
        /// Returns the benefits list.
        /// </summary>
        /// <returns>A BindingList containing all the benefits.</returns>
        public BindingList<PayrollBenefit> GetBenefitsSummaryList()
        {
            // Returns the model's own list rather than a copy, so changes made by a grid or by
            // RemoveBenefitFromList change the model's summary.
            return m_payrollSetupWizardModel.BenefitsSummaryList.List;
        }

        /// <summary>
        /// Fills all of the different kind of payroll benefit lists
        /// </summary>
        public void LoadAllPayrollBenefitLists()
        {
            // Asks the model to fill every kind of payroll benefit list.
            m_payrollSetupWizardModel.LoadAllPayrollBenefitLists();
        }

        /// <summary>
        /// Removes a benefit from the benefit list
        /// </summary>
        public void RemoveBenefitFromList(PayrollBenefit benefit)
        {
            // Removes the benefit from the same list that GetBenefitsSummaryList returns. A
            // benefit that is not in the list leaves it unchanged, since BindingList.Remove then
            // returns false.
            m_payrollSetupWizardModel.BenefitsSummaryList.List.Remove(benefit);
        }

        /// <summary>
        /// This method will delete an FSAPlan from the FSAPlan list.
        /// </summary>
        public void RemoveFSAPlanFromList(FSAPlan fsaPlan)
        {
            // The FSA plan is removed by the model rather than directly here.
            m_payrollSetupWizardModel.RemoveFSAPlanFromList(fsaPlan);
        }

        #endregion

        /// <summary>
        /// Handles the Back button navigation logic.
        /// </summary>
        public PayrollWizardPageIDs HandleBackButtonNavigation(BasePageControl<PayrollSetupWizardController> currentPage, PayrollWizardPageIDs currentPageID)
        {
            // The result depends only on currentPageID; any page with no case returns its own ID,
            // which means no move. Back runs PayTypes, EnterCompanyInformation,
            // ChooseOtherPayrollOptions, ChoosePayrollOptions, Home. Note that
            // FlexibleSpendingAccount1 goes back to Sick, while Next reaches it from
            // InsureancePlanDetail.
            PayrollWizardPageIDs goToPageID = currentPageID;
            switch (currentPageID)
            {
                case PayrollWizardPageIDs.SetupBenefits:
                    goToPageID = PayrollWizardPageIDs.PayTypes;
                    break;
                case PayrollWizardPageIDs.Vacation:
                    goToPageID = PayrollWizardPageIDs.SetupBenefits;
                    break;
                case PayrollWizardPageIDs.Sick:
                    goToPageID = PayrollWizardPageIDs.Vacation;
                    break;
                case PayrollWizardPageIDs.GLAcctCompany:
                    goToPageID = PayrollWizardPageIDs.GLAcctEmployee;
                    break;
                case PayrollWizardPageIDs.GLAcctEmployee:
                    // Back from the first GL page returns to the second FSA page, the mirror of
                    // the Next step from FlexibleSpendingAccount2 to GLAcctEmployee.
                    goToPageID = PayrollWizardPageIDs.FlexibleSpendingAccount2;
                    break;
                case PayrollWizardPageIDs.GLAcctSummary:
                    goToPageID = PayrollWizardPageIDs.GLAcctCompany;
                    break;
                case PayrollWizardPageIDs.ChoosePayrollOptions:
                    goToPageID = PayrollWizardPageIDs.Home;
                    break;

                case PayrollWizardPageIDs.ChooseOtherPayrollOptions:
                    goToPageID = PayrollWizardPageIDs.ChoosePayrollOptions;
                    break;

                case PayrollWizardPageIDs.EnterCompanyInformation:
                    goToPageID = PayrollWizardPageIDs.ChooseOtherPayrollOptions;
                    break;
                case PayrollWizardPageIDs.FlexibleSpendingAccount1:
                    goToPageID = PayrollWizardPageIDs.Sick;
                    break;
                case PayrollWizardPageIDs.FlexibleSpendingAccount2:
                    goToPageID = PayrollWizardPageIDs.FlexibleSpendingAccount1;
                    break;
                case PayrollWizardPageIDs.SetupTaxesSetupModePg1:
                    // Back from setup-mode tax page 1 goes to the GL summary, and Back from page 2
                    // goes to the GL summary.
                    goToPageID = PayrollWizardPageIDs.GLAcctSummary;
                    break;
                case PayrollWizardPageIDs.SetupTaxesSetupModePg2:
                    goToPageID = PayrollWizardPageIDs.GLAcctSummary;
                    break;
                case PayrollWizardPageIDs.RetirementPlansPg1:
                    // The retirement pages go back one page each, ending at the RetirementPlans
                    // page.
                    goToPageID = PayrollWizardPageIDs.RetirementPlans;
                    break;
                case PayrollWizardPageIDs.RetirementPlansPg2:
                    goToPageID = PayrollWizardPageIDs.RetirementPlansPg1;
                    break;
                case PayrollWizardPageIDs.InsureancePlanDetail:
                    // The insurance pages go back from detail to type to intro.
                    // InsurancePlansIntro has no case, so Back from it stays on that page.
                    goToPageID = PayrollWizardPageIDs.InsurancePlansType;
                    break;
                 case PayrollWizardPageIDs.InsurancePlansType:
                    goToPageID = PayrollWizardPageIDs.InsurancePlansIntro;
                    break;                 
                case PayrollWizardPageIDs.PayTypes:
                    goToPageID = PayrollWizardPageIDs.EnterCompanyInformation;
                    break;
                // These pages have no back target and return their own page ID.
                case PayrollWizardPageIDs.SetupTaxesEditMode:
                case PayrollWizardPageIDs.FieldOrder:
                case PayrollWizardPageIDs.NextSteps:
                default:
                    break;
            }
            return goToPageID;
        }

        /// <summary>
        /// Handles the Next button navigation logic.
        /// </summary>
        public PayrollWizardPageIDs HandleNextButtonNavigation(BasePageControl<PayrollSetupWizardController> currentPage, PayrollWizardPageIDs currentPageID, NavigationListView navigationPanel)
        {
            // Starts from the current page, so any page with no case, for example NextSteps or
            // SetupTaxesEditMode, returns unchanged and nothing is selected. The main forward
            // chain runs Home, the option pages, company information, PayTypes, benefits,
            // Vacation, Sick, the insurance pages, both FSA pages, the GL pages and NextSteps.
            PayrollWizardPageIDs goToPageID = currentPageID;
            switch (currentPageID)
            {
                // Every ordinary case both returns the target and selects it in the navigation
                // panel, passing the page ID's integer value as the node key, so the panel's
                // highlight follows the move.
                case PayrollWizardPageIDs.Home:
                    goToPageID = PayrollWizardPageIDs.ChoosePayrollOptions;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.SetupBenefits:
                    goToPageID = PayrollWizardPageIDs.Vacation;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.Vacation:
                    goToPageID = PayrollWizardPageIDs.Sick;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.Sick:
                    goToPageID = PayrollWizardPageIDs.InsurancePlansIntro;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.GLAcctEmployee:
                    goToPageID = PayrollWizardPageIDs.GLAcctCompany;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.GLAcctCompany:
                    goToPageID = PayrollWizardPageIDs.GLAcctSummary;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.GLAcctSummary:
                    goToPageID = PayrollWizardPageIDs.NextSteps;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.ChoosePayrollOptions:
                    goToPageID = PayrollWizardPageIDs.ChooseOtherPayrollOptions;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.ChooseOtherPayrollOptions:
                    goToPageID = PayrollWizardPageIDs.EnterCompanyInformation;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.EnterCompanyInformation:
                    goToPageID = PayrollWizardPageIDs.PayTypes;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.PayTypes:
                    goToPageID = PayrollWizardPageIDs.SetupBenefits;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.FlexibleSpendingAccount1:
                    goToPageID = PayrollWizardPageIDs.FlexibleSpendingAccount2;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.FlexibleSpendingAccount2:
                    goToPageID = PayrollWizardPageIDs.GLAcctEmployee;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.InsurancePlansIntro:
                    goToPageID = PayrollWizardPageIDs.InsurancePlansType;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.InsurancePlansType:
                    goToPageID = PayrollWizardPageIDs.InsureancePlanDetail;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.InsureancePlanDetail:
                    goToPageID = PayrollWizardPageIDs.FlexibleSpendingAccount1;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.SetupTaxesSetupModePg1:
                    goToPageID = PayrollWizardPageIDs.SetupTaxesSetupModePg2;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
                case PayrollWizardPageIDs.SetupTaxesSetupModePg2:
                    // The setup-mode tax pages continue to FieldOrder and then NextSteps, outside
                    // the main chain that ends at GLAcctSummary.
                    goToPageID = PayrollWizardPageIDs.FieldOrder;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;

                case PayrollWizardPageIDs.FieldOrder:
                    goToPageID = PayrollWizardPageIDs.NextSteps;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;

                case PayrollWizardPageIDs.RetirementPlans:
                    // Entering the retirement section moves to the first retirement page, selected
                    // like the other cases.
                    goToPageID = PayrollWizardPageIDs.RetirementPlansPg1;
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select                    
                    break;

                case PayrollWizardPageIDs.RetirementPlansPg1:
                    // If Contribute type = 0 - user did not check the create plan box, skip to page 3
                    if (PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType == PlanContributorType.NONE)
                    {
                        break;
                    }
                    // Here the view is told to navigate directly, with true passed, instead of a
                    // node being selected in the panel; the page ID is still returned to the
                    // caller.
                    goToPageID = PayrollWizardPageIDs.RetirementPlansPg2;
                    m_view.Navigate(goToPageID,true);
                    break;

                case PayrollWizardPageIDs.RetirementPlansPg2:
                    // Looks up the panel node whose key is one more than this page's value and
                    // compares its Value with 13. On a match it returns RetirementPlansPg1 at
                    // once, without selecting any node.
                    if (navigationPanel.FindNode((int)currentPageID + 1).Value == 13)
                    {
                        return PayrollWizardPageIDs.RetirementPlansPg1;
                    }
                    // Otherwise goToPageID is still RetirementPlansPg2, so the current page's own
                    // node is selected and the same page ID is returned.
                    navigationPanel.SelectNode((int)goToPageID); // fix navigator bug... we need to select
                    break;
            }
            return goToPageID;
        }

        public string GetStateAbbreviation()
        {
            // Reads the state abbreviation from the model's CompanyPolicy.
            return m_payrollSetupWizardModel.CompanyPolicy.StateAbbreviation;
        }

        
        protected void OnNextPageButton()
        {
            // The delegate is copied into a local before the null check, so the callback cannot be
            // removed between the check and the call.
            var handler = NextPageButton;
            if (handler != null)
            {
                // The returned page ID is ignored, so the handler only acts through its side
                // effects.
                handler();
            }
        }
       

        /// <summary>
        /// Set once in the constructor through CreateModel; the binding methods read
        /// BindingAgentSource and CurrencyManager from it.
        /// </summary>
        private PayrollSetupWizardModel m_payrollSetupWizardModel;
        /// <summary>
        /// Built over m_view in the constructor; it holds every control mapping that the binding
        /// methods add, swap or remove.
        /// </summary>
        private BindingAgent m_BindingAgent;

        /// <summary>
        /// The view associated with the controller
        /// </summary>
            
        private PayrollSetupWizardView m_view;
      
    }
}
