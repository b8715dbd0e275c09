/*
 * Manages the wizard page for retirement plans and the plan pages that appear as child nodes under
 * the retirement-plans node of the navigation panel. Binding fills the intro paragraphs for edit
 * or setup mode and subscribes to the benefits page's selection event. That event, the add button
 * and RestorePage create first-step plan pages together with their nodes, keyed by plan name.
 * RestorePage also registers controller callbacks, and CatchPlanDeleted and CatchPlanMerged use
 * them to remove pages and nodes. The lookup helpers scan the children of the retirement-plans
 * node, match Node.Text to a plan name, and filter on Available and NodeEnabled. The validation
 * helpers show message boxes and can send the user back to the benefits setup node.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using PlanContributorType = Sage.Zenvato.DataTypes.PlanContributorType;
using NodeDefinition = Sage.Zenvato.DataTypes.NavigationPanel.NodeDefinition;
using NavigationPanel = Sage.Zenvato.UI.Controls.NavigationPanel;

namespace Sage.Zenvato.Payroll.UI
{
	/// <summary>
	/// Retirement Plans Page
	/// </summary>
	[DesignTimeVisible(false)]
	public class RetirementPageControl : PayrollSetupWizardBasePageControl
	{

		#region m_vars

        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbl_pageTitle;
		private System.Windows.Forms.Label lbl_paragraph1;
		private System.Windows.Forms.Button btn_AddNewPlan;
		private System.Windows.Forms.Panel startPanel;
		/// <summary>
		/// Paragraphs 2 and 3 are ZenvatoLabel controls with one hotspot each, and edit mode moves
		/// both of them up.
		/// </summary>
		private Sage.Zenvato.UI.Controls.ZenvatoLabel lbl_paragraph3;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel lbl_paragraph2;

	    #endregion

        #region Construction / Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        public RetirementPageControl() 
			: base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Clears the designer placeholder text; OneTimeInitialize sets the real text once the
            // wizard context is known.
            lbl_paragraph1.Text = String.Empty;
            lbl_paragraph2.Text = String.Empty;
            lbl_paragraph3.Text = String.Empty;
		} // RetirementPageControl()

        /// <summary>
        /// Removes the handler that OneTimeInitialize subscribed, and Dispose calls it. A new
        /// delegate built for the same instance and method is equal to the subscribed one, so -=
        /// removes the earlier subscription.
        /// </summary>
        protected void MyDispose(bool disposing)
        {
            // Uses the same null check as the subscribe side, so nothing is removed when the
            // benefits page was never there.
            if(disposing && WizardView.SetupBenefitsPageControl != null)
            {
                WizardView.SetupBenefitsPageControl.BenefitsSelectedAlterNavBar -= new SetupBenefitsPageControl.BenefitsSelectedAlterNavBarHandler(SetupBenefitsPageControl_BenefitsSelectedAlterNavBar);
            }
        }

		public override void InitPage()
		{
			base.InitPage();	
			// Keeps the page itself out of the tab order; the controls inside it still take focus.
			TabStop = false;

			InitializePageTypeResources();
			
			// no need for required field on RetirementPageControl
			HasRequiredFields = false;
		}

		/// <summary>
		/// BindControlsInternal
		/// Called by the base page.
		/// </summary>
		/// <param name="controller"></param>
		protected override void BindControlsInternal(IWizardController controller)
		{
            // The base binding runs first, so Controller and WizardView are ready before the
            // one-time setup and the control binding use them.
            base.BindControlsInternal(controller);
            OneTimeInitialize();
            BindControls();
        } // BindControlsInternal() 

        /// <summary>
        /// Nothing here records whether it has already run. Each call subscribes the handler again
        /// and, in edit mode, moves paragraphs 2 and 3 up again.
        /// </summary>
        private void OneTimeInitialize()
        {
            if(WizardView.SetupBenefitsPageControl != null)
            {
                WizardView.SetupBenefitsPageControl.BenefitsSelectedAlterNavBar += new SetupBenefitsPageControl.BenefitsSelectedAlterNavBarHandler(SetupBenefitsPageControl_BenefitsSelectedAlterNavBar);
            }
            if(WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Edit)
            {
                lbl_paragraph1.Text = Properties.Resources.PayrollWizard_Retirement_Intro_Edit_Paragraph1;
                // Moves paragraph 2 up by half of paragraph 1's height, with integer division.
                // With the designer height of 26, that is 13 pixels, so Y goes from 49 to 36;
                // paragraph 3 below goes from 84 to 71.
                lbl_paragraph2.Location = new System.Drawing.Point(lbl_paragraph2.Location.X, lbl_paragraph2.Location.Y - lbl_paragraph1.Size.Height / 2);
                // In edit mode, paragraph 2 is set through MarkupText, while the setup branch sets
                // it through Text.
                lbl_paragraph2.MarkupText = Properties.Resources.PayrollWizard_Retirement_Intro_Edit_Paragraph2;
                lbl_paragraph3.Location = new System.Drawing.Point(lbl_paragraph3.Location.X, lbl_paragraph3.Location.Y - lbl_paragraph1.Size.Height / 2);
                lbl_paragraph3.Text = Properties.Resources.PayrollWizard_Retirement_Intro_Edit_Paragraph3;
            }
            else
            {
                lbl_paragraph1.Text = Properties.Resources.PayrollWizard_Retirement_Intro_Setup_Paragraph1;
                lbl_paragraph2.Text = Properties.Resources.PayrollWizard_Retirement_Intro_Setup_Paragraph2;
                lbl_paragraph3.Text = Properties.Resources.PayrollWizard_Retirement_Intro_Setup_Paragraph3;
            }
        } // OneTimeInitialize() 

        /// <summary>
        /// Rebuilds one plan page for each stored plan, in the controller's sequence order, with
        /// its node enabled.
        /// </summary>
        public override void RestorePage()
        {
            foreach(string planname in Controller.ListOfPlansBySequence())
            { 
                RetirementPageControlPg1 planPage = CreateNewRetirementPage1(planname, true) as RetirementPageControlPg1;
                // Makes this plan the controller's current plan, with its benefit type looked up
                // from the plan name. The two listener registrations that follow attach to the
                // current plan, so this call has to come first.
                Controller.AccessThisRetirementPlan(
                    PayrollSetupWizardController.GetRetirementBenefitTypeForPlanName(planname),
                    true);
                Controller.ListenForCurrentRetirementPlanDeletion(new RetirementPlan.PlanDeletedHandler(this.CatchPlanDeleted));
                Controller.ListenForCurrentRetirementPlanMergeSource(new RetirementPlan.PlanMergedEndSourceHandler(planPage.CatchPlanMergedSourceEnd));
                // Marks the rebuilt page as already complete and as having its callbacks attached.
                planPage.PlanCompleted = true; 
                planPage.AttachedCallback = true;
            }
        } // RestorePage()
        #endregion

		#region Page Navigation

		/// <summary>
        /// NextPage
        /// </summary>
        public override PayrollSetupWizardBasePageControl NextPage()
        {
            // The page names no fixed next or previous page. The add button and the validation
            // code move between pages by selecting nodes on the navigation panel.
            return null;
        } // NextPage()

        /// <summary>
        /// PreviousPage
        /// </summary>
		public override PayrollSetupWizardBasePageControl PreviousPage()	
		{
			return null;   			
		}

		#endregion

		#region Events


		#endregion

		#region Controller Methods (methods on This, but comes from controller)
        public void BindControls()
        {
        }



		#endregion

		#region Controller Properties

		#endregion

        #region Utilities

		#region init_utils

        /// <summary>
        /// InitializePageTypeResources
        /// </summary>
        private void InitializePageTypeResources()
        {
        }

        /// <summary>
        /// Determine if no visible plan exists yet.
        /// </summary>
        /// <returns></returns>
        public bool IsFirstPlan()
        {
            // Would be true if first exists but has been made invalid, so we use OneNodeVisible.
            if( this.WizardView.NavigationPanel.FindNode((int)PayrollWizardPageIDs.RetirementPlans).Children.First != null && OneNodeVisible())
            {
                // Returns false only when the retirement node has at least one child and one of
                // its children is both available and enabled. A single hidden or disabled child
                // still counts as a first plan.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stops at the first child that is both Available and NodeEnabled. It returns false when
        /// there are no children at all.
        /// </summary>
        public bool OneNodeVisible()
        {
            foreach (NavigationPanel.NodeView p in WizardView.NavigationPanel.FindNode((int)PayrollWizardPageIDs.RetirementPlans).Children)
            { 
                if(p.Available && p.NodeEnabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes visible the first child with a matching name that is not already visible. It sets
        /// NodeEnabled, Enabled and Available, then stops. A matching child that is already visible
        /// is passed over and the search goes on, so among nodes with the same name the first
        /// hidden one is shown. An unknown name changes nothing.
        /// </summary>
        public void MakeNodeVisible(string planName)
        {
            foreach(NavigationPanel.NodeView p in WizardView.NavigationPanel.FindNode((int)PayrollWizardPageIDs.RetirementPlans).Children )
            {
                if(p.Node.Text == planName)
                {
                    if(!p.Available || !p.NodeEnabled)
                    {
                        p.NodeEnabled = true;
                        p.Enabled = true;
                        p.Available = true;
                        return;
                    }
                }
            }
        }

        /// <param name="includeNonvisibleNodes">If not visible, we'll never return its PageID so we don't want to consider it as having priority for the name.</param>
        /// <returns></returns>
        public bool IsNodeExist(string planName, bool includeNonvisibleNodes)
        {
            // A name matches only when it is visible, unless includeNonvisibleNodes is set. For
            // example, a hidden node named "Plan A" gives false with the flag off and true with it
            // on.
            bool result = false;

            int parentID = (int)PayrollWizardPageIDs.RetirementPlans;
            foreach(NavigationPanel.NodeView p in WizardView.NavigationPanel.FindNode(parentID).Children )
            { 
                if(p.Node.Text == planName)
                {
                    if((p.Available && p.NodeEnabled) || includeNonvisibleNodes )
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the Value of the first visible child with this text, which callers use as its
        /// page ID, or -1 when no child matches.
        /// </summary>
        public int GetNodesPageID(string planName)
        {
            int parentID = (int)PayrollWizardPageIDs.RetirementPlans;
            foreach(NavigationPanel.NodeView p in WizardView.NavigationPanel.FindNode(parentID).Children )
            { 
                if((p.Node.Text == planName) && p.Available && p.NodeEnabled)
                {
                    return p.Value;
                }
            }
            return -1;
        }

        /// <param name="planName"></param>
        /// <param name="skipThisPageID">Skip this page, because we're caller in loop requesting subsequent pageIDs.</param>
        /// <param name="includeNonvisibleNodes">If not visible, we'll never return its PageID so we don't want to consider it as having priority for the name.</param>
        /// <returns></returns>
        public int GetNodesPageID(string planName, int skipThisPageID, bool includeNonvisibleNodes)
        {
            // Works like the two-argument overload, but it can include hidden nodes and it passes
            // over the node whose ID equals skipThisPageID. With two nodes named X and IDs 10 and
            // 12, skip -1 gives 10 and skip 10 gives 12, but skip 12 gives 10 again, so only one
            // ID is ever skipped.
            int parentID = (int)PayrollWizardPageIDs.RetirementPlans;
            foreach(NavigationPanel.NodeView p in WizardView.NavigationPanel.FindNode(parentID).Children )
            { 
                if((p.Node.Text == planName) )
                {
                    if( ((p.Available && p.NodeEnabled) || includeNonvisibleNodes) && (p.Value != skipThisPageID) )
                    {
                        return p.Value;
                    }
                }
            }
            return -1;
        }

        public bool IsNodeEnabled(int  pageID)
        {
            // Looks up any page ID in the panel, not only the children of the retirement node. A
            // missing node counts as not enabled.
            NavigationPanel.NodeView navItem = WizardView.NavigationPanel.FindNode(pageID);
            if (navItem != null && navItem.NodeEnabled && navItem.Available && navItem.NodeEnabled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Returns null without creating anything when a visible node with this name already
        /// exists; a hidden one does not block creation. Otherwise it creates the page, names it,
        /// adds its node under the retirement node, sets the node's enabled state and links the
        /// page back to this one.
        /// </summary>
        public PayrollSetupWizardBasePageControl CreateNewRetirementPage1(string planName, bool enableNavNode)
        {
            if(IsNodeExist(planName, false))
            {
                return null;
            }

            PayrollSetupWizardBasePageControl newPage = CreatePage(new RetirementPageControlPg1(planName), planName, "");
            RetirementPageControlPg1 retirementPlanPg1 = newPage as RetirementPageControlPg1;
            if(planName == "Add new plan")
            { // Because it could match an existing name.
                newPage.UniquePageName = "Ret-" + planName;
            }
            else
            { 
                newPage.UniquePageName = planName;
            }
            newPage.Tag = null;
            NodeDefinition navNode = CreateNextNode(planName, newPage.PageID);
            this.AddNavigationNode((int)PayrollWizardPageIDs.RetirementPlans, navNode, 2);
            NavigationPanel.NodeView nodeView = WizardView.NavigationPanel.FindNode(newPage.PageID);
            // Do not disable edit mode.
            if(WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Edit)
            { 
                enableNavNode = true;
            }
            // Callers pass true from RestorePage and the add button, and false from the benefits
            // selection event. In setup mode the placeholder created from that event starts
            // disabled, while edit mode has already forced the value to true.
            WizardView.NavigationPanel.EnableNode(newPage.PageID, enableNavNode);

            // Gives the new plan page a reference to this page.
            retirementPlanPg1.MainRetirementPage = this;

            return newPage;
        }

        /// <returns>The pageId of the remove node.</returns>
        public int RemoveRetirementPage1(string planName, int keepPageAlive)
        {
            // Looks for the plan by name, including hidden nodes, and passes over keepPageAlive.
            // It returns -1 when there is no match; CatchPlanDeleted passes -1 as keepPageAlive,
            // so nothing is skipped.
            int nodesPageID = this.GetNodesPageID(planName, keepPageAlive, true);
            if(nodesPageID == -1)
            {
                return nodesPageID;
            }
            return RemoveRetirementPage1(nodesPageID);
        }

        /// <returns>The pageId of the remove node.</returns>
        public int RemoveRetirementPage1(int delNodePgId)
        {
            if(delNodePgId == -1)
            {
                return delNodePgId;
            }
            // The order is: clean up the first-step page, remove its second-step page if there is
            // one, remove the first-step page, then delete the node. The same page ID is returned.
            RetirementPageControlPg1 p1 = WizardView.GetDynamicPageControlViaTag(delNodePgId) as RetirementPageControlPg1;
            p1.CleanupForDelete();
            if(p1.RetirementPlanPg2 != null)
            {
                PayrollSetupWizardBasePageControl p2 = p1.RetirementPlanPg2 as PayrollSetupWizardBasePageControl;
                WizardView.RemoveDynamicPageControl(p2.PageID);
            }
            WizardView.RemoveDynamicPageControl(delNodePgId);
            // Remove node also. (Will be added back in Restore if it wasn't cancel but we don't have a reference to the node)
            DeleteNavigationNode(delNodePgId);
            return delNodePgId;
        }

        #endregion

        #region Utils

		/// <summary>
		/// Only Bitmap images are changed; MakeTransparent makes every pixel of that colour
		/// transparent. Any other Image subtype is left as it is.
		/// </summary>
		public static void ApplyTransparencyToImage(Image image, Color transparentColor)
		{
			Bitmap bmp = image as Bitmap;
			if(bmp != null)
			{
				bmp.MakeTransparent(transparentColor);
			}
		} // ApplyTransparencyToImage()
		/// <summary>
		/// Do generic validation.
		/// </summary>
		/// <param name="Continue"></param>
		public void DoGenericValidation(out bool Continue)
		{					
			// True/False value returned from function.
			Continue = true;
			// The contributor-type check and the payroll-field check are independent, so up to two
			// message boxes can appear. For payroll fields, the company shortage is checked first,
			// and the employee check runs only when the company check passes.
			if(Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType ==  PlanContributorType.None)
			{
                string msg = Properties.Resources.PayrollSetupWizard_Invalid_Contributor;
                ZenvatoMessageBox.Show(this,0, msg, MessageBoxIcon.Exclamation, MessageBoxExButtons.Ok);
				Continue = false;
			}

			if (!Controller.EnoughPayrollFieldsForRetirementBenefits(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company))
			{ 
				ShowNotEnoughPayrollFieldsMsg(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company);
				Continue = false;
			}
			else if (!Controller.EnoughPayrollFieldsForRetirementBenefits(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee))
			{ 
				ShowNotEnoughPayrollFieldsMsg(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee);
				Continue = false;
			}
			// Any failure enables the benefits setup node and selects it, which takes the user
			// back there.
			if (!Continue)
			{
				WizardView.NavigationPanel.EnableNode((int)PayrollWizardPageIDs.SetupBenefits);
				WizardView.NavigationPanel.SelectNode((int)PayrollWizardPageIDs.SetupBenefits);
			}
		} // DoGenericValidation()

        /// <summary>
        /// Only the duplicate-plan case returns the user's answer, which is OK or Cancel. Every
        /// other case returns DialogResult.None, and an error code not listed here shows nothing.
        /// </summary>
        public DialogResult PlanExceptionHandler(RetirementPlan.ValidationErrorException ex)
        {
            DialogResult answer = DialogResult.None;
            RetirementPlan.ValidationError rc = ex.rc;
            switch(rc)
            {
                case RetirementPlan.ValidationError.DuplicatePlan:
                    // Passes PlanContributorType.Both, so the general duplicate message is shown
                    // rather than the employee-only one.
                    answer = ShowDuplicatePlansMsg(ex.planName, PlanContributorType.Both);
                    break;
                case RetirementPlan.ValidationError.PercentageIsNegative:
                    ZenvatoMessageBox.Show(this.WizardView,0, Properties.Resources.PayrollSetupWizard_NegativeAmount, MessageBoxIcon.Warning, MessageBoxExButtons.Ok);
                    break;
                case RetirementPlan.ValidationError.PercentageIsGreaterThanMaxAllowed:
                    ZenvatoMessageBox.Show(this.WizardView, 0, Properties.Resources.PayrollSetupWizard_PercentageRange, MessageBoxIcon.Warning, MessageBoxExButtons.Ok);
                    break;
                case RetirementPlan.ValidationError.DollarAmtIsNegative:
                    ZenvatoMessageBox.Show(this.WizardView, 0, Properties.Resources.PayrollSetupWizard_NegativeAmount, MessageBoxIcon.Warning, MessageBoxExButtons.Ok);
                    break;
                case RetirementPlan.ValidationError.NoFormulaForUserDefinedContribution:
                    ZenvatoMessageBox.Show(this.WizardView, 0, Properties.Resources.PayrollSetup_Select_Formula, MessageBoxIcon.Warning, MessageBoxExButtons.Ok);
                    break;
                case RetirementPlan.ValidationError.PayrollFieldExists:
                    // The plan name and the field name fill placeholders {0} and {1} of the
                    // resource format.
                    string format = String.Format(Properties.Resources.PayrollSetup_RetirementPlan_PayrollFieldExists, ex.planName, ex.fieldName);          
                    ZenvatoMessageBox.Show(this.WizardView, 0, format, MessageBoxIcon.Warning, MessageBoxExButtons.Ok);
                    break;
            }
            return answer;
        }

        public DialogResult ShowDuplicatePlansMsg(string planName, PlanContributorType planContributorType)
        {
            // Show error message.
            string duplicateMsg = String.Format(Properties.Resources.PayrollSetup_RetirementPlan_DuplicatePlanMsg, planName);
            // Only PlanContributorType.Employee gets the employee-only wording; every other type
            // keeps the general message.
            if (planContributorType == PlanContributorType.Employee)
            {
                duplicateMsg = String.Format(Properties.Resources.PayrollSetup_RetirementPlan_DuplicatePlanEmployeeOnlyMsg, planName);
            }
            return ZenvatoMessageBox.Show(this.WizardView, 0, duplicateMsg, MessageBoxIcon.Question, MessageBoxExButtons.OkCancel);

        }

        public void ShowNotEnoughPayrollFieldsMsg(PayrollSetupWizardUtils.PayrollFieldsEntityType fieldType)
        {
            string notEnoughFieldsErrorMessage = string.Empty;
            // Company gets the company message; any other value gets the employee message.
            if (fieldType == PayrollSetupWizardUtils.PayrollFieldsEntityType.Company)
            {
                notEnoughFieldsErrorMessage = Properties.Resources.PayrollSetupWizard_Max_Company_Contribution; 
            }
            else
            {
                notEnoughFieldsErrorMessage = Properties.Resources.PayrollSetupWizard_Max_Employee_Contribution; 
            }
            ZenvatoMessageBox.Show(this.WizardView, 0, notEnoughFieldsErrorMessage, MessageBoxIcon.Warning, MessageBoxExButtons.Ok);

        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handler for the AddNewPlan button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AddNewPlan_Click(object sender, System.EventArgs e)
        {
            // Runs the same field-capacity checks as DoGenericValidation, company first, but
            // returns without changing navigation. The designer creates this button hidden.
            if (!Controller.EnoughPayrollFieldsForRetirementBenefits(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company))
            {
                this.ShowNotEnoughPayrollFieldsMsg(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company);
                return;
            }
            else
            {
                if (!Controller.EnoughPayrollFieldsForRetirementBenefits(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee))
                {
                    this.ShowNotEnoughPayrollFieldsMsg(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee);
                    return;
                }
            }
            // Reuses an existing visible placeholder node, so repeated clicks select the same node
            // instead of adding new ones.
            int nodesPageID = GetNodesPageID(Properties.Resources.PayrollSetup_RetirementPlan_AddNewPlan);
            if(nodesPageID < 0)
            {
                PayrollSetupWizardBasePageControl newPlanPage = CreateNewRetirementPage1(Properties.Resources.PayrollSetup_RetirementPlan_AddNewPlan, true);
                if(newPlanPage != null)
                {
                    nodesPageID = newPlanPage.PageID;
                }
            }
            // A node is selected only when an existing page ID was found or a page was just
            // created.
            if(nodesPageID != -1)
            {
                WizardView.NavigationPanel.SelectNode(nodesPageID);
            } 
        } // btn_AddNewPlan_Click()
        /// <summary>
        /// Enable retirement.
        /// </summary>
        /// <param name="benefitSelections"></param>
        private void SetupBenefitsPageControl_BenefitsSelectedAlterNavBar(SetupBenefitsPageControl.BenefitSelectedFlags benefitSelections)
        { 
            // Tests the Retirement bit on its own, so other selected flags make no difference. The
            // placeholder is created disabled, and nothing is created when a visible placeholder
            // already exists.
            if((benefitSelections & SetupBenefitsPageControl.BenefitSelectedFlags.Retirement) == SetupBenefitsPageControl.BenefitSelectedFlags.Retirement)
            { 
                CreateNewRetirementPage1(Properties.Resources.PayrollSetup_RetirementPlan_AddNewPlan, false);
            }
        } // SetupBenefitsPageControl_BenefitsSelectedAlterNavBar()


		#endregion

        #endregion

        #region Check for Node Creation/Restore/Deletion calls
        /// <summary>
        /// Removes the pages of a deleted retirement plan, first handling a merge if there was one.
        /// </summary>
        public void CatchPlanDeleted(Sage.Zenvato.Payroll.BusinessLogic.RetirementPlan.PlanInfo planDeletionInfo)
        {
            // The merge is handled first, because it may remove the page left from the merge. The
            // page is then removed by name, hidden nodes included, with nothing skipped.
            if(planDeletionInfo.wasmerged)
            {
                CatchPlanMerged(planDeletionInfo);
            }
            this.RemoveRetirementPage1(planDeletionInfo.planName, -1);
        }

        /// <summary>
        /// When something is merged with something else, the thing that is merged is updated to match the end of the merge.  But
        /// any deletion notification will be for the original name.  So if a merged is merged with B, we need to delete B;
        /// not A as the deletion notifier would request.
        /// </summary>
        /// <param name="planDeletionInfo"></param>
        public void CatchPlanMerged(Sage.Zenvato.Payroll.BusinessLogic.RetirementPlan.PlanInfo planDeletionInfo)
        {
            // Find the page that corresponds to what was before the merge.
            int nodesPageID = this.GetNodesPageID(planDeletionInfo.planName, -1, false);
            // There is nothing to do when no visible node carries the name from before the merge.
            if(nodesPageID == -1)
            {
                return;
            }
            RetirementPageControlPg1 p1 = WizardView.GetDynamicPageControlViaTag(nodesPageID) as RetirementPageControlPg1;
            if(!p1.PageIsSourceOfMerge)
            { // If the plan was merged multiple times, we could have deleted it the first time, so we need to find the next page.
                // Looks for another node with the same name, hidden ones included, and passes over
                // the node just checked.
                nodesPageID = this.GetNodesPageID(planDeletionInfo.planName, nodesPageID, true);
                if(nodesPageID != -1)
                {
                    p1 = WizardView.GetDynamicPageControlViaTag(nodesPageID) as RetirementPageControlPg1;
                }
            }
            // A page is removed only when it is marked as a merge source; any other match stays.
            if(nodesPageID != -1 && p1.PageIsSourceOfMerge)
            {
                this.RemoveRetirementPage1(nodesPageID);
            }
        }

		#endregion
		#region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer components, then removes the benefits event handler through
        /// MyDispose, then disposes the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            MyDispose(disposing);
            base.Dispose(disposing);
        }

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lbl_pageTitle = new System.Windows.Forms.Label();
            this.lbl_paragraph1 = new System.Windows.Forms.Label();
            this.btn_AddNewPlan = new System.Windows.Forms.Button();
            this.startPanel = new System.Windows.Forms.Panel();
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider2 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.lbl_paragraph2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.lbl_paragraph3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.startPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider2;
            // 
            // lbl_pageTitle
            // 
            this.lbl_pageTitle.AutoSize = true;
            this.lbl_pageTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_pageTitle.Location = new System.Drawing.Point(22, 17);
            this.lbl_pageTitle.Name = "lbl_pageTitle";
            this.lbl_pageTitle.Size = new System.Drawing.Size(105, 13);
            this.lbl_pageTitle.TabIndex = 24;
            this.lbl_pageTitle.Text = "Retirement Plans";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_pageTitle, null);
            // 
            // lbl_paragraph1
            // 
            this.lbl_paragraph1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_paragraph1.Location = new System.Drawing.Point(0, 0);
            this.lbl_paragraph1.Name = "lbl_paragraph1";
            this.lbl_paragraph1.Size = new System.Drawing.Size(450, 26);
            this.lbl_paragraph1.TabIndex = 25;
            this.lbl_paragraph1.Text = "paragraph1";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_paragraph1, null);
            // 
            // btn_AddNewPlan
            // 
            this.btn_AddNewPlan.Location = new System.Drawing.Point(0, 140);
            this.btn_AddNewPlan.Name = "btn_AddNewPlan";
            this.btn_AddNewPlan.Size = new System.Drawing.Size(102, 23);
            this.btn_AddNewPlan.TabIndex = 1;
            this.btn_AddNewPlan.Text = "Add a new plan";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.btn_AddNewPlan, null);
            this.btn_AddNewPlan.UseVisualStyleBackColor = true;
            this.btn_AddNewPlan.Visible = false;
            this.btn_AddNewPlan.Click += new System.EventHandler(this.btn_AddNewPlan_Click);
            // 
            // startPanel
            // 
            this.startPanel.Controls.Add(this.lbl_paragraph2);
            this.startPanel.Controls.Add(this.lbl_paragraph3);
            this.startPanel.Controls.Add(this.lbl_paragraph1);
            this.startPanel.Controls.Add(this.btn_AddNewPlan);
            this.startPanel.Location = new System.Drawing.Point(22, 59);
            this.startPanel.Name = "startPanel";
            this.startPanel.Size = new System.Drawing.Size(450, 200);
            this.startPanel.TabIndex = 41;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.startPanel, null);
            // 
            // lbl_paragraph2
            // 
            this.lbl_paragraph2.BackColor = System.Drawing.Color.Transparent;
            this.lbl_paragraph2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HT_SourceKey;
            hotSpotInfo2.Value = "paragraph2";
            this.lbl_paragraph2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.lbl_paragraph2.Location = new System.Drawing.Point(0, 49);
            this.lbl_paragraph2.Name = "lbl_paragraph2";
            this.lbl_paragraph2.Size = new System.Drawing.Size(447, 13);
            this.lbl_paragraph2.StatusString = null;
            this.lbl_paragraph2.TabIndex = 28;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_paragraph2, null);
            // 
            // lbl_paragraph3
            // 
            this.lbl_paragraph3.BackColor = System.Drawing.Color.Transparent;
            this.lbl_paragraph3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HT_SourceKey;
            hotSpotInfo3.Value = "paragraph3";
            this.lbl_paragraph3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.lbl_paragraph3.Location = new System.Drawing.Point(0, 84);
            this.lbl_paragraph3.Name = "lbl_paragraph3";
            this.lbl_paragraph3.Size = new System.Drawing.Size(447, 13);
            this.lbl_paragraph3.StatusString = null;
            this.lbl_paragraph3.TabIndex = 27;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_paragraph3, null);
            // 
            // RetirementPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.startPanel);
            this.Controls.Add(this.lbl_pageTitle);
            this.Name = "RetirementPageControl";
            this.Size = new System.Drawing.Size(627, 402);
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lbl_pageTitle, 0);
            this.Controls.SetChildIndex(this.startPanel, 0);
            this.startPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

    }// RetirementPageControl
}// Sage.Zenvato.Payroll.UI
