using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MelmeNex.Services
{
    /// <summary>
    /// The message history window: the messages the current user was shown in the current
    /// context, newest first, with when they were last shown and whether they are bookmarked.
    /// One window at a time; Display brings the open one forward.
    /// </summary>
    public class AdvisorHistoryView : Form
    {
        private static AdvisorHistoryView s_open;

        private readonly ListView m_list = new ListView();

        private AdvisorHistoryView(BubbleActionService service)
        {
            Text = "Message History";
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 320);
            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.Columns.Add("Message", 260);
            m_list.Columns.Add("Last shown", 140);
            m_list.Columns.Add("Bookmarked", 70);
            Controls.Add(m_list);

            var records = service.MessageHistoryHandler != null && service.MessageHistoryHandler.PersistenceAdapter != null
                ? service.MessageHistoryHandler.GetAdvisorMessageHistoryForCurrentUser()
                : new System.Collections.Generic.List<MessageHistoryRecord>();
            foreach (MessageHistoryRecord record in records.OrderByDescending(r => r.Timestamp))
            {
                var item = new ListViewItem(new[] { record.MessageTitle ?? string.Empty, record.Timestamp.ToString("g"), record.IsBookmarked ? "Yes" : string.Empty });
                item.Tag = record;
                m_list.Items.Add(item);
            }
        }

        /// <summary>
        /// The messages listed, for the host and for checks.
        /// </summary>
        public int MessageCount { get { return m_list.Items.Count; } }

        public static void Display(BubbleActionService service)
        {
            Display(service, Screen.PrimaryScreen.WorkingArea.Left + 100, Screen.PrimaryScreen.WorkingArea.Top + 100);
        }

        public static void Display(BubbleActionService service, int x, int y)
        {
            if (s_open == null || s_open.IsDisposed)
            {
                s_open = new AdvisorHistoryView(service);
                s_open.FormClosed += (sender, e) => s_open = null;
            }
            s_open.Location = new Point(x, y);
            s_open.Show();
            s_open.BringToFront();
        }

        public static bool IsOpen()
        {
            return s_open != null && !s_open.IsDisposed && s_open.Visible;
        }

        public static void CloseHistory()
        {
            if (s_open != null && !s_open.IsDisposed)
                s_open.Close();
            s_open = null;
        }
    }
}
