using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    /// <summary>
    /// The popup in which a status note is added or edited. OK closes it with DialogResult.OK,
    /// Cancel with DialogResult.Abort (the panel then restores OriginalNote, the text the editor
    /// held when the popup opened).
    /// </summary>
    public class ProcessFlowNoteDialog : Form
    {
        private readonly ProcessFlowControllerBase m_controller;
        private readonly TextBox m_textBoxNotes = new TextBox();
        private readonly Button m_buttonOK = new Button();
        private readonly Button m_buttonCancel = new Button();

        public ProcessFlowNoteDialog(ProcessFlowControllerBase controller)
        {
            m_controller = controller;
            OriginalNote = string.Empty;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 180);

            m_textBoxNotes.Multiline = true;
            m_textBoxNotes.ScrollBars = ScrollBars.Vertical;
            m_textBoxNotes.Location = new Point(10, 10);
            m_textBoxNotes.Size = new Size(340, 125);

            m_buttonOK.Text = "OK";
            m_buttonOK.Location = new Point(194, 145);
            m_buttonOK.DialogResult = DialogResult.OK;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.Location = new Point(275, 145);
            m_buttonCancel.DialogResult = DialogResult.Abort;

            Controls.Add(m_textBoxNotes);
            Controls.Add(m_buttonOK);
            Controls.Add(m_buttonCancel);
            AcceptButton = m_buttonOK;
            CancelButton = m_buttonCancel;
        }

        public TextBox TextBoxNotes
        {
            get { return m_textBoxNotes; }
        }

        /// <summary>The note text when the popup was last opened.</summary>
        public string OriginalNote { get; set; }

        protected override void OnShown(EventArgs e)
        {
            OriginalNote = m_textBoxNotes.Text;
            m_textBoxNotes.Focus();
            base.OnShown(e);
        }
    }
}
