/*
 * Base control for payroll setup wizard pages: each page keeps its wizard view, page ID and unique
 * name, and passes navigation-tree changes (add, insert, enable, rename, delete, hide nodes)
 * straight to that view. CreatePage builds a WizardPage with a fixed layout, links it to a new
 * page control and registers it through AddWizardPage, which stores the ID the view returns. The
 * virtual members give defaults that subclasses can override: no next or previous page, always
 * valid, closing allowed, no button change. InitPage pulls bound data from the controller, clears
 * the validated flag and turns tab stops on; leaving the page turns them off again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.Payroll.BusinessLogic;
using System.Diagnostics;

namespace Sage.Zenvato.Payroll.UI
{
    [DesignTimeVisible(false)]
    public class PayrollSetupWizardBasePageControl : BasePageControl<PayrollSetupWizardController>
    {
        private int m_pageID;
        private PayrollSetupWizardView m_wizardView;
        private string m_uniquePageName;
        /// <summary>
        /// Cleared by InitPage on each visit to the page; other code sets it through the Valdiated
        /// property.
        /// </summary>
        private bool m_valdiated;
        private IContainer components;

        public PayrollSetupWizardBasePageControl()
            : base()
        {
            InitializeComponent();
            // Tab stops stay off until InitPage runs, and OnNavigationAwayFromPage turns them off
            // again.
            this.TabStop = false;
            m_uniquePageName = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the component setup runs before the
        /// view is stored.
        /// </summary>
        public PayrollSetupWizardBasePageControl(PayrollSetupWizardView wizardView)
            : this()
        {
            WizardView = wizardView;
        }

        /// <summary>
        /// Returns -1 by default; subclasses override it to give their own index.
        /// </summary>
        public virtual int RestorePageIndex
        {
            get { return -1; }
        }

        public PayrollSetupWizardView WizardView
        {
            get { return m_wizardView; }
            set { m_wizardView = value; }
        }

        /// <summary>
        /// The parameterless constructor leaves WizardView null, so reading this before a view is
        /// assigned throws a NullReferenceException.
        /// </summary>
        protected Wizard PayrollSetupWizard
        {
            get { return WizardView.PayrollSetupWizard; }
        }
        
        #region New Machinery
        // properties
        public bool Valdiated
        {
            [DebuggerStepThrough()]
            get { return m_valdiated; }
            [DebuggerStepThrough()]
            set { m_valdiated = value; }
        }

        public virtual int AddWizardPage(WizardPage wizPage)
        {
            // The view hands back the page ID, and this page keeps it for the navigation calls
            // that later use PageID.
            this.PageID = WizardView.AddWizardPage(wizPage, this);
            return this.PageID;
        }

        protected void InsertNavigationNode(int afterPageId, NodeDefinition nodeDef, int level)
        {
            WizardView.InsertNavigationNode(afterPageId, nodeDef, level);
        }

        protected void AddNavigationNode(int toPageId, NodeDefinition node, int level)
        {
            WizardView.AddNavigationNode(toPageId, node, level);
        }

        protected void EnableNavigationNode(int pageID, bool enabled)
        {
            WizardView.EnableNavigationNode(pageID, enabled);
        }

        protected void RenameNavigationNode(int pagedID, string newName)
        {
            WizardView.RenameNavigationNode(pagedID, newName);
        }

        protected void DeleteNavigationNode(int pagedID)
        {
            WizardView.DeleteNavigationNode(pagedID);
        }

        protected void HideNavigationNode(int pageID, bool hideNode)
        {
            WizardView.HideNavigationNode(pageID,hideNode);
        }

        protected bool FindVisibleNode(int pageID)
        {
            return WizardView.FindVisibleNode(pageID);
        }

        /// <summary>
        /// The new node is marked both available and enabled, and its Value carries the page ID.
        /// </summary>
        protected NodeDefinition CreateNextNode(string nodeName, int pageID)
        {
            NodeDefinition nextNode = new NodeDefinition
            {
                Text = nodeName,
                Value = pageID,
                Available = true,
                Enabled = true
            };

            return nextNode;

        }

        public void SetController(PayrollSetupWizardController controller)
        {
            this.Controller = controller;
        }

        #endregion

        public int PageID
        {
            get { return m_pageID; }
            set { m_pageID = value; }
        }

        public string UniquePageName
        {
            get
            {
                return m_uniquePageName;
            }
            set
            {
                m_uniquePageName = value;
            }
        }


        public virtual PayrollSetupWizardBasePageControl NextPage()
        {
            return null;
        }

        public virtual PayrollSetupWizardBasePageControl PreviousPage()
        {
            return null;
        }

        public virtual void OnNavigationAwayFromPage(int pageID, NodeClickedArguments args)
        {
            this.TabStop = false;
        }

        public virtual bool UpdateButtons(Wizard wiz)
        {
            return false;
        }

        public virtual string DuplicateBenefitMessage
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual bool ValidatePage()
        {
            return true;
        }

        public virtual void RestorePage()
        {

        }

        protected PayrollSetupWizardBasePageControl CreatePage(PayrollSetupWizardBasePageControl newPageCtl, string controlName, string controlTitle)
        {
            WizardPage wizPage = new WizardPage();

            wizPage.BackColor = System.Drawing.Color.Transparent;
            wizPage.Dock = System.Windows.Forms.DockStyle.Fill;
            wizPage.GradientBackgroundEnabled = false;
            wizPage.HelpID = 0;
            wizPage.Location = new System.Drawing.Point(206, 0);
            wizPage.Name = controlName;
            wizPage.PageIcon = null;
            wizPage.Size = new System.Drawing.Size(528, 413);
            wizPage.TabIndex = 1;
            // Links both ways: the wizard page's Tag holds the new control, and the new control's
            // Tag holds the page that created it.
            wizPage.Tag = newPageCtl;

            newPageCtl.Tag = this;
            // This must be set before AddWizardPage below, because that call goes through
            // WizardView to register the page.
            newPageCtl.WizardView = WizardView;

            // The new control gets the same parent container as the page that created it.
            newPageCtl.Parent = this.Parent;

            newPageCtl.AddWizardPage(wizPage);
            return newPageCtl;
        }

        public PayrollSetupWizardBasePageControl GetFixedPageControl(int pagedID)
        {
            // The integer is cast to PayrollWizardPageIDs before lookup, so only fixed page IDs
            // are meaningful here.
            return WizardView.GetPageControl((PayrollWizardPageIDs)pagedID);
        }

        /// <summary>
        /// Pulls data from the bound objects and marks the page as not yet validated.
        /// </summary>
        public override void InitPage()
        {
            // Bound data is loaded before base.InitPage runs, so the base setup sees the controls
            // already filled.
            PullDataFromBoundObjects(m_controller);
            Valdiated = false;  //first time visiting the page
            this.TabStop = true;
            base.InitPage();
        }

        public virtual void PushDataFromControlsNotBound()
        {
        }

        public virtual bool IsCloseValid()
        {
            return true;
        }

        protected void RemoveDynamicPages(string uniquePageName)
        {
            // A null or empty name leaves the pages unchanged.
            if (string.IsNullOrEmpty(uniquePageName))
                return;
            uniquePageName = uniquePageName.Trim();
            // The name is trimmed first, so a name with extra spaces at either end still matches.
            PayrollSetupWizardBasePageControl sp = WizardView.NavigationDirector.FindUniqueName(uniquePageName);
            // The lookup runs again after each removal. The loop ends when no page matches, or
            // when the match has an ID equal to or above this page's ID. For example, with this
            // page at ID 7, matches at 3 and then 5 are removed, and a match at 9 stops the loop.
            while (sp != null && sp.PageID < this.PageID)
            {
                WizardView.RemoveDynamicPageControl(sp.PageID);
                sp = WizardView.NavigationDirector.FindUniqueName(uniquePageName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Attaches an embedded help-text provider to the inherited tooltip controller and sets
        /// DPI-based scaling at 96 DPI.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // PayrollSetupWizardBasePageControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "PayrollSetupWizardBasePageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);

            this.ResumeLayout(false);

        }
    }
}
