using System;
using System.Linq;
using System.Windows.Forms;
using Sage.OverDrive.Engine;
using Sage.Zenvato.Common;

namespace Sage.OverDrive.CloudBackup
{
    /// <summary>
    /// The engine's log for one company (its backups and data syncs), newest first: the last month,
    /// read through OverDriveEventLog when the window loads. Log times are UTC and shown in local time.
    /// </summary>
    public class CloudBackupLog : Form
    {
        private const int MAX_ENTRIES = 50000;

        private readonly string CompanyGuid;
        private readonly string CompanyPath;
        private readonly ListView m_LogListView;

        public CloudBackupLog(string companyGuid, string companyPath)
        {
            CompanyGuid = companyGuid;
            CompanyPath = companyPath;

            m_LogListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, Name = "m_LogListView" };
            m_LogListView.Columns.Add("Date", 160);
            m_LogListView.Columns.Add("Operation", 110);
            m_LogListView.Columns.Add("Severity", 80);
            m_LogListView.Columns.Add("Message", 400);
            Controls.Add(m_LogListView);

            Text = "Log";
            ClientSize = new System.Drawing.Size(760, 420);
            StartPosition = FormStartPosition.CenterParent;
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Icon = ResourceManager.Instance.GetIcon("PEACH.ICO");

            string dataset = OverDriveEngine.GetDataSourceIdentifier(CompanyGuid, CompanyPath);
            var entries = await new OverDriveEventLog(CompanyGuid, CompanyPath)
                .GetLogEntries(MAX_ENTRIES, DateTime.Today.AddMonths(-1).ToUniversalTime(), DateTime.UtcNow.AddMinutes(1));
            foreach (OverDriveLog entry in entries
                .Where(x => string.Compare(x.Dataset, dataset, true) == 0)
                .OrderByDescending(x => x.Timestamp))
            {
                m_LogListView.Items.Add(new ListViewItem(new[]
                {
                    entry.Timestamp.ToLocalTime().ToString("g"), entry.Operation, entry.Severity, entry.Message
                }));
            }
        }
    }
}
