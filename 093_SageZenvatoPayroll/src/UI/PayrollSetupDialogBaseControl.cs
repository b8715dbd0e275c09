using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// The body of a payroll setup dialog: PayrollSetupDialogView hosts it and hands it the clicks of its
    /// OK, Cancel and Help buttons, its activation and its closing. The result the dialog closes with is
    /// DialogResultValue (None keeps it open).
    /// </summary>
    [DesignTimeVisible(false)]
    public class PayrollSetupDialogBaseControl : UserControl
    {
        /// <summary>The result the hosting dialog closes with once a button's handler has run.</summary>
        public DialogResult DialogResultValue { get; set; }

        /// <summary>The hosting dialog's title.</summary>
        public virtual string DialogText
        {
            get { return Text; }
            set { Text = value; }
        }

        public virtual int HelpTopicId
        {
            get { return 0; }
        }

        public virtual void WindowClosing(object sender, FormClosingEventArgs e)
        {
        }

        public virtual void OkButtonClickHandler(object sender, EventArgs e)
        {
        }

        public virtual void CancelButtonClickHandler(object sender, EventArgs e)
        {
        }

        public virtual void HelpButtonClickHandler(object sender, EventArgs e)
        {
        }

        public virtual void PageActivated(object sender, EventArgs e)
        {
        }
    }
}
