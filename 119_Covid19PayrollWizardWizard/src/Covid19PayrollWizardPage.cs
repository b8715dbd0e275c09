using System.Drawing;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>
    /// One page of the wizard (missing from the first commit; written from the form's and FFCRAPage's
    /// uses). A page puts itself on its wizard form, hidden, over the area above the buttons; the form
    /// shows one page at a time and asks it whether it is skipped, and whether Next/Back may leave it.
    /// </summary>
    public class Covid19PayrollWizardPage : UserControl
    {
        private readonly Covid19PayrollWizardForm m_frmParent;

        /// <param name="bAutoScroll">true for a page whose content may not fit the page area.</param>
        public Covid19PayrollWizardPage(Covid19PayrollWizardForm frmParent, bool bAutoScroll)
        {
            m_frmParent = frmParent;
            Visible = false;
            Location = new Point(0, 0);
            Size = new Size(frmParent.GetWizardPageClientWidth(), frmParent.GetWizardPageClientHeight());
            AutoScroll = bAutoScroll;
            frmParent.Controls.Add(this);
        }

        public Covid19PayrollWizardForm WizardForm
        {
            get { return m_frmParent; }
        }

        public IAppAdapter AppAdapter
        {
            get { return m_frmParent.AppAdapter; }
        }

        /// <summary>true when the page does not apply and Next/Back pass over it.</summary>
        public virtual bool SkipPage()
        {
            return false;
        }

        /// <summary>Called when the page is reached with Next.</summary>
        public virtual void OnShowNext()
        {
        }

        /// <summary>Called when the page is reached with Back.</summary>
        public virtual void OnShowPrevious()
        {
        }

        /// <summary>Called on Next: false keeps the wizard on this page.</summary>
        public virtual bool OnNext()
        {
            return true;
        }

        /// <summary>Called on Back: false keeps the wizard on this page.</summary>
        public virtual bool OnPrevious()
        {
            return true;
        }

        /// <summary>Selects the first control of the page that takes focus; false when there is none.</summary>
        public virtual bool SelectFirstControlOnPage()
        {
            return SelectNextControl(null, true, true, true, false);
        }
    }
}
