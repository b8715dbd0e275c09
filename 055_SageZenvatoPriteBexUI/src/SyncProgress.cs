using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.PriteBex.Sync;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.PriteBex.UI
{
    /// <summary>
    /// The progress window of one employee's sync with the HR service (PriteBexController.ShowSyncEmployeeUI):
    /// it answers OK when the employee was synced and Cancel otherwise, telling the user when asked to
    /// show errors. The HR service and its sync engine are not part of this product, so no sync
    /// succeeds: the window answers Cancel.
    /// </summary>
    public class SyncProgress : Form
    {
        private readonly Employee m_employee;
        private readonly SyncAction m_action;
        private readonly bool m_showError;

        public SyncProgress(Employee employee, SyncAction action, bool showError)
        {
            m_employee = employee;
            m_action = action;
            m_showError = showError;
            Text = ResourceManager.Instance.GetString("MessageBoxDefaultCaption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ControlBox = false;
            ClientSize = new Size(360, 80);
            Controls.Add(new ProgressBar { Name = "m_progress", Style = ProgressBarStyle.Marquee, Location = new Point(12, 30), Size = new Size(336, 20) });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            BeginInvoke((Action)Sync);
        }

        private void Sync()
        {
            if (m_showError)
            {
                ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("PriteBex.ShowSageHRUI.ShowUIException"), MessageBoxIcon.Error);
            }
            DialogResult = DialogResult.Cancel;
        }
    }
}
