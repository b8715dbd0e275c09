using System;
using System.Threading;
using System.Windows.Forms;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// Runs an IProgressBarThread on a worker thread while showing its title, text and bar; closes
    /// when the work raises OnClosed (OK) or is cancelled (Cancel, only when AllowCancel and the work
    /// says it can terminate).
    /// </summary>
    public class ProgressDialog : ZenvatoDialog
    {
        private readonly Label m_lblText = new Label();
        private readonly ProgressBar m_progressBar = new ProgressBar();
        private readonly Button m_btnCancel = new Button();
        private Thread m_thread;
        private bool m_closedByWork;

        public IProgressBarThread ThreadMethod { get; set; }
        public IProgressBarThreadData ThreadData { get; set; }
        public bool AllowCancel { get; set; } = true;

        public ProgressDialog()
        {
            ClientSize = new System.Drawing.Size(380, 110);
            m_lblText.SetBounds(12, 12, 356, 20);
            m_progressBar.SetBounds(12, 40, 356, 20);
            m_btnCancel.SetBounds(293, 72, 75, 25);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Click += (s, e) => Close();
            ControlBox = false;
            Controls.AddRange(new Control[] { m_lblText, m_progressBar, m_btnCancel });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_btnCancel.Enabled = AllowCancel;
            if (ThreadMethod == null)
            {
                m_closedByWork = true;
                Close();
                return;
            }

            ThreadMethod.PreThreadProcessing();
            ThreadMethod.OnClosed += Work_Closed;
            ThreadMethod.OnProgressBarIncrement += Work_Increment;
            ThreadMethod.OnUpdateText += Work_Text;
            ThreadMethod.OnUpdateTitle += Work_Title;
            ThreadMethod.OnMaxChange += Work_Max;
            m_thread = new Thread(Run) { IsBackground = true };
            m_thread.Start(ThreadData);
        }

        private void Run(object data)
        {
            try
            {
                ThreadMethod.ThreadRun(data);
            }
            catch (Exception ex)
            {
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.Error(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.General, "ProgressDialog: " + ex);
                ThreadMethod.ThreadAborted();
                Work_Closed();
            }
        }

        private void OnUi(Action action)
        {
            if (IsDisposed || !IsHandleCreated) return;
            if (InvokeRequired) BeginInvoke(action); else action();
        }

        private void Work_Closed() => OnUi(() => { m_closedByWork = true; DialogResult = DialogResult.OK; Close(); });
        private void Work_Increment(int increment) => OnUi(() => m_progressBar.Value = Math.Min(m_progressBar.Maximum, Math.Max(m_progressBar.Minimum, m_progressBar.Value + increment)));
        private void Work_Text(string text) => OnUi(() => m_lblText.Text = text);
        private void Work_Title(string title) => OnUi(() => Text = title);
        private void Work_Max(int maximum) => OnUi(() => { m_progressBar.Maximum = maximum; m_progressBar.Value = Math.Min(m_progressBar.Value, maximum); });

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!m_closedByWork && m_thread != null && m_thread.IsAlive)
            {
                // Closed by the user while the work runs: only a cancellable work stops.
                if (!AllowCancel || !ThreadMethod.GetCanTerminateEvent()())
                {
                    e.Cancel = true;
                    return;
                }
                ThreadMethod.GetTerminateEvent()();
                DialogResult = DialogResult.Cancel;
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (ThreadMethod != null && m_thread != null)
            {
                ThreadMethod.OnClosed -= Work_Closed;
                ThreadMethod.OnProgressBarIncrement -= Work_Increment;
                ThreadMethod.OnUpdateText -= Work_Text;
                ThreadMethod.OnUpdateTitle -= Work_Title;
                ThreadMethod.OnMaxChange -= Work_Max;
                ThreadMethod.PostThreadProcessing();
            }
            base.OnFormClosed(e);
        }
    }
}
