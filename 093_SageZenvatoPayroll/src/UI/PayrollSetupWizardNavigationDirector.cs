using System.Collections.Generic;
using Sage.Zenvato.UI.Controls.NavigationPanel;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// Moves the payroll setup wizard between its pages. Every move goes through the side navigation
    /// (selecting a node makes the view navigate to the node's page), so the tree and the page shown
    /// always agree. Next and Back ask the page for its own next/previous page and otherwise follow the
    /// tree's order; Next leaves only a page that validates. A page opened by CallPage (a benefit
    /// opened for edit from the summary) returns, on Next, to the page named when it was called.
    /// </summary>
    public class PayrollSetupWizardNavigationDirector
    {
        private readonly PayrollSetupWizardView m_view;
        private PayrollSetupWizardBasePageControl m_calledPage;
        private PayrollSetupWizardBasePageControl m_returnPage;

        public PayrollSetupWizardNavigationDirector(PayrollSetupWizardView view)
        {
            m_view = view;
        }

        public void NextPage(PayrollSetupWizardBasePageControl current)
        {
            if (!current.ValidatePage())
                return;
            current.Valdiated = true;

            PayrollSetupWizardBasePageControl target;
            if (m_returnPage != null && current == m_calledPage)
            {
                target = m_returnPage;
                ResetCallReturnState();
            }
            else
                target = current.NextPage();

            if (target != null)
                GoTo(target.PageID);
            else
                m_view.NavigationPanel.SelectNextNode();
        }

        public void PreviousPage(PayrollSetupWizardBasePageControl current)
        {
            PayrollSetupWizardBasePageControl target = current.PreviousPage();
            if (target != null)
                GoTo(target.PageID);
            else
                m_view.NavigationPanel.SelectPreviousNode();
        }

        /// <summary>Opens the page of the given unique name; Next on it comes back to returnTo.</summary>
        public void CallPage(string uniquePageName, PayrollSetupWizardBasePageControl returnTo)
        {
            PayrollSetupWizardBasePageControl called = FindUniqueName(uniquePageName);
            if (called == null)
                return;
            m_calledPage = called;
            m_returnPage = returnTo;
            GoTo(called.PageID);
        }

        public void ResetCallReturnState()
        {
            m_calledPage = null;
            m_returnPage = null;
        }

        /// <summary>The loaded page of that unique name with the lowest id, or null.</summary>
        public PayrollSetupWizardBasePageControl FindUniqueName(string uniquePageName)
        {
            PayrollSetupWizardBasePageControl found = null;
            foreach (KeyValuePair<Sage.Zenvato.Payroll.BusinessLogic.PayrollWizardPageIDs, PayrollSetupWizardBasePageControl> page in m_view.LoadedPages)
            {
                if (page.Value.UniquePageName == uniquePageName && (found == null || page.Value.PageID < found.PageID))
                    found = page.Value;
            }
            return found;
        }

        public bool RestoreFromUniqueName(string uniquePageName)
        {
            PayrollSetupWizardBasePageControl page = FindUniqueName(uniquePageName);
            return page != null ? RestoreFromPageID(page.PageID) : RestoreFromPageID(0);
        }

        /// <summary>Shows the page of that id if its node can be selected; false when it can't.</summary>
        public bool RestoreFromPageID(int pageID)
        {
            NodeView node = m_view.NavigationPanel.FindNode(pageID);
            if (node == null || !node.NodeEnabled || !node.Available)
                return false;
            GoTo(pageID);
            return m_view.PayrollSetupWizard.Index == pageID;
        }

        private void GoTo(int pageID)
        {
            NodeView node = m_view.NavigationPanel.FindNode(pageID);
            if (node != null)
            {
                node.NodeEnabled = true;
                m_view.NavigationPanel.SelectNode(node);
            }
            else
                m_view.Navigate((Sage.Zenvato.Payroll.BusinessLogic.PayrollWizardPageIDs)pageID, false);
        }
    }
}
