using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// The dialog window of the payroll setup utilities: it shows one PayrollSetupDialogBaseControl above
    /// a row of OK, Cancel and Help buttons, passes the buttons, activation and closing on to it, and
    /// closes with the result the control sets.
    /// </summary>
    public class PayrollSetupDialogView : Form
    {
        private readonly PayrollSetupDialogBaseControl m_control;
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();
        private readonly Button m_help = new Button();

        public PayrollSetupDialogView(PayrollSetupDialogBaseControl control)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            m_control = control;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = control.DialogText;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            m_ok.Text = "OK";
            m_cancel.Text = "Cancel";
            m_help.Text = "Help";
            buttons.Controls.Add(m_help);
            buttons.Controls.Add(m_cancel);
            buttons.Controls.Add(m_ok);
            m_ok.Click += OnOk;
            m_cancel.Click += OnCancel;
            m_help.Click += delegate (object s, EventArgs e) { m_control.HelpButtonClickHandler(s, e); };

            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            Controls.Add(buttons);
            ClientSize = new Size(Math.Max(control.Width, 300), control.Height + buttons.Height);
        }

        /// <summary>Whether the dialog is shown modally (ShowDialog).</summary>
        public bool IsModal { get; set; }

        public Button OKButton
        {
            get { return m_ok; }
        }

        public Button CANCELButton
        {
            get { return m_cancel; }
        }

        /// <summary>The control the dialog shows.</summary>
        public PayrollSetupDialogBaseControl DialogControl
        {
            get { return m_control; }
        }

        private void OnOk(object sender, EventArgs e)
        {
            m_control.DialogResultValue = DialogResult.OK;
            m_control.OkButtonClickHandler(sender, e);
            CloseWith(m_control.DialogResultValue);
        }

        private void OnCancel(object sender, EventArgs e)
        {
            m_control.DialogResultValue = DialogResult.Cancel;
            m_control.CancelButtonClickHandler(sender, e);
            CloseWith(m_control.DialogResultValue);
        }

        private void CloseWith(DialogResult result)
        {
            if (result == DialogResult.None)
                return;
            if (IsModal)
                DialogResult = result;
            else
                Close();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            m_control.PageActivated(this, e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            m_control.WindowClosing(this, e);
            if (!e.Cancel && m_control.DialogResultValue != DialogResult.None)
                DialogResult = m_control.DialogResultValue;
        }
    }
}
