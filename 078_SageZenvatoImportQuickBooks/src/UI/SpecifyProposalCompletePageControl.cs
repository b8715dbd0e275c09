/*
 * Wizard page that asks how many days after the proposal date proposals should be complete. It
 * exposes its text box so other code can read the entry.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [DesignTimeVisible(false)]
    public partial class SpecifyProposalCompletePageControl : BasePageControl
    {
        //*************************************************************
        //                      Constructor
        //*************************************************************
        public SpecifyProposalCompletePageControl() : base()
        {
            InitializeComponent();
        }

        //*************************************************************
        //                      Public Properties
        //*************************************************************                        
        public Sage.Zenvato.UI.Controls.ZenvatoTextBox ProposalDaysTextBox
        {
            // Returns the box built in the designer with MaxLength 3 and NumericOnly set. This
            // class does no parsing or validation of its text.
            get
            {
                return m_textProposalDays;
            }
        }             
    }
}
