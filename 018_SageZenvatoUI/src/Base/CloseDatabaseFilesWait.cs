using System;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    public class ProgressCompletedEventArgs : EventArgs
    {
        /// <summary>Seconds waited so far.</summary>
        public int TotalElapsedDelay { get; internal set; }

        /// <summary>Seconds to add to the wait; 0 ends it.</summary>
        public int IncreaseDelaySeconds { get; set; }

        /// <summary>True (the default) ends the wait.</summary>
        public bool Cancel { get; set; } = true;
    }

    public class DatabaseFilesClosedEventArgs : EventArgs
    {
        public bool DatabaseFilesClosed { get; set; }
    }

    public delegate void ProgressCompletedEventHandler(object sender, ProgressCompletedEventArgs e);

    public delegate void TestDatabaseFilesClosedEventHandler(object sender, DatabaseFilesClosedEventArgs e);

    /// <summary>
    /// Waits, once a second asking TestDatabaseFilesClosed, for the company's database files to be
    /// released. The progress bar fills over DelaySeconds; when it is full, ProgressCompleted may add
    /// seconds to the wait (never past MaximumDelaySeconds). The dialog answers OK as soon as the
    /// files are closed, Cancel when the time runs out or the user cancels (only if Cancelable).
    /// </summary>
    public class CloseDatabaseFilesWait : ZenvatoDialog
    {
        private readonly ProgressBar m_progress = new ProgressBar();
        private readonly Label m_message = new Label();
        private readonly Button m_cancel = new Button();
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        private int m_elapsed;
        private int m_periodStart;

        public event ProgressCompletedEventHandler ProgressCompleted;

        public event TestDatabaseFilesClosedEventHandler TestDatabaseFilesClosed;

        public CloseDatabaseFilesWait()
        {
            Text = ZenvatoMessageBox.DefaultCaption;
            ClientSize = new System.Drawing.Size(360, 110);
            ControlBox = false;
            m_message.SetBounds(12, 12, 336, 32);
            m_message.Text = ResourceManager.Instance.GetString("CloseDatabaseFilesWait.Message");
            m_progress.SetBounds(12, 48, 336, 18);
            m_cancel.SetBounds(273, 76, 75, 23);
            m_cancel.Text = ResourceManager.Instance.GetString("CancelButton") ?? "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            Controls.Add(m_message);
            Controls.Add(m_progress);
            Controls.Add(m_cancel);
            CancelButton = m_cancel;
            m_timer.Interval = 1000;
            m_timer.Tick += (s, e) => Step();
        }

        public int DelaySeconds { get; set; }

        public int MaximumDelaySeconds { get; set; }

        public bool Cancelable { get; set; } = true;

        public int HighProgressValue
        {
            get { return m_progress.Maximum; }
            set { m_progress.Maximum = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_cancel.Visible = Cancelable;
            if (FilesClosed())
                DialogResult = DialogResult.OK;
            else
                m_timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_timer.Stop();
            base.OnFormClosed(e);
        }

        /// <summary>The same wait without a window; true when the files were closed in time.</summary>
        public bool PerformHiddenDelay()
        {
            if (FilesClosed())
                return true;
            while (true)
            {
                Thread.Sleep(1000);
                bool? done = Advance();
                if (done.HasValue)
                    return done.Value;
            }
        }

        private void Step()
        {
            bool? done = Advance();
            if (done.HasValue)
            {
                m_timer.Stop();
                DialogResult = done.Value ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        // One second of the wait: true when the files are closed, false when the wait is over, null
        // to go on.
        private bool? Advance()
        {
            m_elapsed++;
            if (FilesClosed())
                return true;
            int period = Math.Max(1, DelaySeconds - m_periodStart);
            m_progress.Value = Math.Min(m_progress.Maximum, (m_elapsed - m_periodStart) * m_progress.Maximum / period);
            if (m_elapsed < DelaySeconds)
                return null;

            var args = new ProgressCompletedEventArgs { TotalElapsedDelay = m_elapsed };
            ProgressCompleted?.Invoke(this, args);
            if (args.Cancel || args.IncreaseDelaySeconds <= 0 || m_elapsed >= MaximumDelaySeconds)
                return FilesClosed();
            m_periodStart = m_elapsed;
            DelaySeconds = Math.Min(MaximumDelaySeconds, m_elapsed + args.IncreaseDelaySeconds);
            m_progress.Value = 0;
            return null;
        }

        private bool FilesClosed()
        {
            var args = new DatabaseFilesClosedEventArgs();
            TestDatabaseFilesClosed?.Invoke(this, args);
            return args.DatabaseFilesClosed;
        }
    }

    public class IsProgressCompletedEventArgs : EventArgs
    {
        public bool Completed { get; set; }
    }

    public delegate void IsProgressCompletedEventHandler(object sender, IsProgressCompletedEventArgs e);

    /// <summary>
    /// A wait without an end known in advance: a moving bar, closed (OK) as soon as
    /// IsProgressCompleted answers Completed; it is asked four times a second.
    /// </summary>
    public class IndeterminateWaitForProcesses : ZenvatoDialog
    {
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

        public event IsProgressCompletedEventHandler IsProgressCompleted;

        public IndeterminateWaitForProcesses()
        {
            Text = ZenvatoMessageBox.DefaultCaption;
            ClientSize = new System.Drawing.Size(360, 80);
            ControlBox = false;
            var message = new Label { Text = ResourceManager.Instance.GetString("IndeterminateWaitForProcesses.Message") };
            message.SetBounds(12, 12, 336, 24);
            var bar = new ProgressBar { Style = ProgressBarStyle.Marquee };
            bar.SetBounds(12, 44, 336, 18);
            Controls.Add(message);
            Controls.Add(bar);
            m_timer.Interval = 250;
            m_timer.Tick += (s, e) =>
            {
                if (Completed())
                {
                    m_timer.Stop();
                    DialogResult = DialogResult.OK;
                }
            };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Completed())
                DialogResult = DialogResult.OK;
            else
                m_timer.Start();
        }

        private bool Completed()
        {
            var args = new IsProgressCompletedEventArgs();
            IsProgressCompleted?.Invoke(this, args);
            return args.Completed;
        }
    }
}
