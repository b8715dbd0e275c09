/*
 * Hosts the shared document-capture form inside a docked panel of a dialog window sized to that
 * form plus fixed padding. Closing works both ways: when the hosted form closes on its own, the
 * dialog closes too. When the dialog closes, it closes the hosted form unless that has already
 * happened. A flag records which side closed first so that neither close is repeated. Dispose
 * unhooks the handlers and releases the panel.
 */
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Privolia.AIDocCapture;

namespace Sage.Zenvato.AIDocCapture.UI.MainWindow
{
    /// <summary>
    /// A form that hosts the AIDocCapture dialog.
    /// </summary>
    [Dialog(DialogID.AIDOCCAPTUREWINDOW)]
    public class AIDocCaptureWindowAdapter : BaseZenvatoForm
    {
        // NB: Increase these numbers if the AIDocCapture dialog is ever updated to not completely fit within the dialog window
        private const int m_WidthAdjustment = 20;
        private const int m_HeightAdjustment = 45;

        // Non-resizable and layout-free container that displays exactly at the AIDocCapture dialog's size.
        public AIDocCaptureWindowAdapter()
        {
            Text = ResourceManager.Instance.GetString("NavAids.Vendor.Flow.AIDocCapture.Normal");
            ShowIcon = false;

            m_Host = new Panel() { Dock = DockStyle.Fill };
            Controls.Add(m_Host);

            m_AIDCForm = AIDocCaptureForm.Instance;
            // Example: a 600 by 400 hosted form gives a 620 by 445 window, leaving extra room so
            // the whole form fits inside the window frame.
            Width = m_AIDCForm.Width + m_WidthAdjustment;
            Height = m_AIDCForm.Height + m_HeightAdjustment;

            FormClosing += OnFormClosing;
            m_AIDCForm.FormClosed += OnHostedFormClosed;

            // A form must stop being top-level before it can be added as a child control; once
            // borderless and docked, it fills the panel.
            m_AIDCForm.TopLevel = false;
            m_AIDCForm.FormBorderStyle = FormBorderStyle.None;
            m_AIDCForm.Dock = DockStyle.Fill;
            m_Host.Controls.Add(m_AIDCForm);

            m_AIDCForm.Show();
        }

        private void OnHostedFormClosed(object sender, FormClosedEventArgs e)
        {
            // Set before Close so that OnFormClosing does not try to close the hosted form a
            // second time.
            m_AIDCFormAlreadyClosed = true;

            Close();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Unhooked first so that closing the hosted form here does not re-enter
            // OnHostedFormClosed and call Close on this dialog again.
            m_AIDCForm.FormClosed -= OnHostedFormClosed;
            if (!m_AIDCFormAlreadyClosed)
            {
                m_AIDCForm?.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FormClosing -= OnFormClosing;
                if (m_AIDCForm != null)
                {
                    m_AIDCForm.FormClosed -= OnHostedFormClosed;
                    if (!m_AIDCFormAlreadyClosed && !m_AIDCForm.IsDisposed)
                    {
                        m_AIDCForm.Close();
                    }
                }
                if (m_Host != null)
                {
                    // Clearing detaches the hosted form, so disposing the panel does not also
                    // dispose it as one of the panel's child controls.
                    m_Host.Controls.Clear();
                    m_Host.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private Form m_AIDCForm;
        private Panel m_Host;
        private bool m_AIDCFormAlreadyClosed;
    }
}
