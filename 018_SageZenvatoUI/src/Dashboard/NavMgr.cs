using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Dashboard.Forms;
using Sage.Zenvato.UI.Dashboard.UserControls;

namespace Sage.Zenvato.UI.Dashboard
{
    /// <summary>
    /// The dashboard that the native dashboard window hosts once a company is open: a navigation bar
    /// of pages (Business Status and the centres) on the left, the chosen page on the right, and a
    /// status line (Sage Drive sharing, the Smart Posting link) below. The pages are built from
    /// DashboardModuleFactory's templates for the open company's user when the dashboard first shows,
    /// and dropped again by UnloadPanels (the company closes). The host refreshes, prints, cancels and
    /// invalidates through it; the modules keep their data in Cache between loads.
    /// </summary>
    public partial class NavMgr : BaseHostedForm
    {
        public enum PanelIds
        {
            BusinessStatus,
            CustomersAndSales,
            VendorsAndPurchases,
            InventoryAndServices,
            EmployeesAndPayroll,
            Banking,
            Company,
            ServicesCenter,
            PaymentCenter,
            PayaPaymentCenter,
            FortisPaymentCenter,
        }

        private static NavMgr s_instance;
        private static Form s_openCompanyStatusWindow;

        private readonly Panel m_navBar;
        private readonly Panel m_contentHost;
        private readonly Label m_sageDriveLabel;
        private readonly LinkLabel m_smartPostingLink;
        private readonly List<NavContentPanel> m_panels = new List<NavContentPanel>();
        private readonly DataCache m_cache = new DataCache();
        private NavContentPanel m_currentPanel;
        private PanelIds m_selectedPanelId = PanelIds.BusinessStatus;

        public NavMgr()
        {
            s_instance = this;
            m_navBar = new Panel { Dock = DockStyle.Left, Width = 190, BackColor = Color.FromArgb(0, 48, 87), Name = "m_navBar" };
            m_contentHost = new Panel { Dock = DockStyle.Fill, BackColor = Color.White, Name = "m_contentHost" };
            var status = new Panel { Dock = DockStyle.Bottom, Height = 22, Name = "m_statusLine" };
            m_sageDriveLabel = new Label { Dock = DockStyle.Left, AutoSize = true, Name = "m_sageDriveLabel" };
            m_smartPostingLink = new LinkLabel { Dock = DockStyle.Right, AutoSize = true, Text = "Smart Posting", Name = "m_smartPostingLink" };
            status.Controls.Add(m_sageDriveLabel);
            status.Controls.Add(m_smartPostingLink);
            Controls.Add(m_contentHost);
            Controls.Add(m_navBar);
            Controls.Add(status);
        }

        /// <summary>The dashboard last made (one per program).</summary>
        public static NavMgr Instance
        {
            get { return s_instance; }
        }

        public DataCache Cache
        {
            get { return m_cache; }
        }

        /// <summary>Whether the pages refresh on their own (the user's dashboard setting).</summary>
        public bool AutoRefresh
        {
            get
            {
                using (var preferences = new MachineUserPreferences(PreferenceGroup.NavAids_Settings, RegistryOpenMode.Read))
                    return preferences.GetValue(Preference.NavAids_AutoRefresh_bool, true);
            }
        }

        /// <summary>Whether the shown page is loaded.</summary>
        public bool IsLoaded
        {
            get { return m_currentPanel != null && m_currentPanel.Loaded; }
        }

        /// <summary>The pages the user may see, in the bar's order.</summary>
        public IList<NavContentPanel> Panels
        {
            get { return m_panels.AsReadOnly(); }
        }

        public NavContentPanel CurrentPanel
        {
            get { return m_currentPanel; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !IsDisposed)
                LoadPanels();
        }

        /// <summary>Builds the pages (once per open company) and loads the chosen one.</summary>
        private void LoadPanels()
        {
            if (m_panels.Count == 0)
            {
                CreatePanels();
                AddNavButtons();
                RefreshSageDriveLabel();
                ShowSmartPostingLink(!Company.Instance.IsSageDriveInUse);
            }
            SelectPanel(m_selectedPanelId);
        }

        /// <summary>Adds the dashboard's pages (made from DashboardModuleFactory's templates, see NavMgr.Pages.cs).</summary>
        partial void CreatePanels();

        /// <summary>One button in the navigation bar per page, in the pages' order.</summary>
        private void AddNavButtons()
        {
            int top = 0;
            foreach (NavContentPanel panel in m_panels)
            {
                NavContentPanel target = panel;
                var button = new Button
                {
                    Text = panel.PanelTitle,
                    Bounds = new Rectangle(0, top, m_navBar.Width, 36),
                    FlatStyle = FlatStyle.Flat,
                    ForeColor = Color.White,
                    Name = "m_nav" + panel.PanelId,
                };
                button.Click += (s, e) => SelectPanel(target.PanelId);
                m_navBar.Controls.Add(button);
                top += 36;
            }
        }

        private void AddPanel(NavContentPanel panel)
        {
            panel.Dock = DockStyle.Fill;
            panel.Visible = false;
            m_panels.Add(panel);
            m_contentHost.Controls.Add(panel);
        }

        private static bool HasRight(PermissionType right)
        {
            IPermissions user = CompanyContext.Instance.CurrentUser;
            return (!Company.HasUsers && user is User) || user.CanRead(right);
        }

        /// <summary>Shows the page (the first page when the user may not see it) and loads it.</summary>
        public void SelectPanel(PanelIds id)
        {
            NavContentPanel panel = m_panels.FirstOrDefault(p => p.PanelId == id) ?? m_panels.FirstOrDefault();
            if (panel == null)
                return;
            m_selectedPanelId = panel.PanelId;
            if (m_currentPanel != null && m_currentPanel != panel)
            {
                m_currentPanel.Visible = false;
                m_currentPanel.OnPanelDeselected();
            }
            bool firstTime = !panel.Loaded;
            m_currentPanel = panel;
            panel.Visible = true;
            panel.LoadPanel();
            panel.OnPanelSelected(firstTime);
        }

        /// <summary>Unloads and drops every page (the company closes); the next show builds them again.</summary>
        public void UnloadPanels()
        {
            foreach (NavContentPanel panel in m_panels)
            {
                panel.UnloadPanel();
                m_contentHost.Controls.Remove(panel);
                panel.Dispose();
            }
            m_panels.Clear();
            m_navBar.Controls.Clear();
            m_currentPanel = null;
        }

        /// <summary>Refreshes the shown page: always when forced, else when its data is out of date.</summary>
        public void RefreshData(bool forceRefresh)
        {
            if (m_currentPanel == null)
                return;
            if (!m_currentPanel.Loaded)
                m_currentPanel.LoadPanel();
            else if (forceRefresh || !m_currentPanel.IsDataUpToDate)
                m_currentPanel.RefreshPanel();
        }

        public void CancelRefreshData()
        {
            m_currentPanel?.CancelRefresh();
        }

        /// <summary>Marks every page's data out of date.</summary>
        public void InvalidateData()
        {
            foreach (NavContentPanel panel in m_panels)
                panel.InvalidateData();
        }

        /// <summary>An online update is waiting: the company page (its system check) reads its data again.</summary>
        public void SetNotificationForOnlineUpdates()
        {
            NavContentPanel company = m_panels.FirstOrDefault(p => p.PanelId == PanelIds.Company);
            if (company == null)
                return;
            company.InvalidateData();
            if (company == m_currentPanel && company.Loaded)
                company.RefreshPanel();
        }

        /// <summary>Whether the user's dashboard has the Business Status page.</summary>
        public bool IsBusinessStatusTurnedOn()
        {
            return HasRight(PermissionType.DashboardBusinessNavAid);
        }

        public bool CanCurrentPanelPrint()
        {
            return m_currentPanel != null && m_currentPanel.CanPrint;
        }

        public void PrintCurrentPanel(bool preview)
        {
            m_currentPanel?.PrintPanel(preview, false);
        }

        /// <summary>Prints the shown page to a PDF file the user names.</summary>
        public void PrintCurrentPanel2PDF()
        {
            m_currentPanel?.PrintPanel(false, true);
        }

        /// <summary>Prints a page's printable modules: to the printer (its dialog first), its preview, or a PDF file the user names.</summary>
        internal static void PrintPanel(NavContentPanel panel, bool preview, bool toPdf)
        {
            if (toPdf)
            {
                using (var save = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = panel.PanelTitle + ".pdf" })
                {
                    if (save.ShowDialog(ApplicationSession.MainWindow) != DialogResult.OK)
                        return;
                    using (PrintDocument document = CreatePrintDocument(panel))
                    {
                        document.PrinterSettings.PrinterName = "Microsoft Print to PDF";
                        document.PrinterSettings.PrintToFile = true;
                        document.PrinterSettings.PrintFileName = save.FileName;
                        document.Print();
                    }
                }
                return;
            }
            using (PrintDocument document = CreatePrintDocument(panel))
            {
                if (preview)
                {
                    using (var dialog = new PrintPreviewDialog { Document = document })
                        dialog.ShowDialog(ApplicationSession.MainWindow);
                }
                else
                {
                    using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
                        if (dialog.ShowDialog(ApplicationSession.MainWindow) == DialogResult.OK)
                            document.Print();
                }
            }
        }

        /// <summary>The printable modules of the page, one below the other.</summary>
        private static PrintDocument CreatePrintDocument(NavContentPanel panel)
        {
            var document = new PrintDocument { DocumentName = panel.PanelTitle };
            SimpleNavContentPanel page = panel as SimpleNavContentPanel;
            IModuleCanPrint[] modules = page == null ? new IModuleCanPrint[0] : page.Modules.OfType<IModuleCanPrint>().ToArray();
            int next = 0;
            document.PrintPage += (s, e) =>
            {
                Rectangle rect = e.MarginBounds;
                while (next < modules.Length && (rect.Height >= modules[next].PrintHeight || rect.Top == e.MarginBounds.Top))
                {
                    int top = rect.Top;
                    modules[next++].Print(e.Graphics, ref rect);
                    rect.Height -= rect.Top - top;
                }
                e.HasMorePages = next < modules.Length;
            };
            return document;
        }

        /// <summary>Shows whether the company is shared on Sage Drive.</summary>
        public void RefreshSageDriveLabel()
        {
            m_sageDriveLabel.Text = CompanyContext.Instance.CompanyIsOpen && Company.Instance.IsSageDriveInUse
                ? "Sage Drive: this company is shared" : string.Empty;
        }

        public void ShowSmartPostingLink(bool show)
        {
            m_smartPostingLink.Visible = show;
        }

        /// <summary>Shows the "opening company" window until CloseOpenCompanyStatusWindow.</summary>
        public static void LaunchOpenCompanyStatusWindow()
        {
            CloseOpenCompanyStatusWindow();
            s_openCompanyStatusWindow = new Form
            {
                Text = FlavorManager.GetProductName(),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                ControlBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen,
                Size = new Size(320, 110),
                TopMost = true,
            };
            s_openCompanyStatusWindow.Controls.Add(new Label { Text = "Opening company...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            s_openCompanyStatusWindow.Show();
            s_openCompanyStatusWindow.Refresh();
        }

        public static void CloseOpenCompanyStatusWindow()
        {
            if (s_openCompanyStatusWindow == null)
                return;
            s_openCompanyStatusWindow.Close();
            s_openCompanyStatusWindow.Dispose();
            s_openCompanyStatusWindow = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnloadPanels();
                if (s_instance == this)
                    s_instance = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>The dashboard modules' data kept between loads, by module and data version.</summary>
        public class DataCache
        {
            private readonly Dictionary<string, Tuple<string, DateTime, object>> m_entries = new Dictionary<string, Tuple<string, DateTime, object>>();

            public DateTime GetDataTimeStamp(string key, string version)
            {
                Tuple<string, DateTime, object> entry;
                return m_entries.TryGetValue(key, out entry) && entry.Item1 == version ? entry.Item2 : DateTime.MinValue;
            }

            public object GetData(string key, string version)
            {
                Tuple<string, DateTime, object> entry;
                return m_entries.TryGetValue(key, out entry) && entry.Item1 == version ? entry.Item3 : null;
            }

            public void SetData(string key, string version, DateTime timeStamp, object data)
            {
                m_entries[key] = Tuple.Create(version, timeStamp, data);
            }
        }
    }

    /// <summary>
    /// The start page the native dashboard window hosts instead of the dashboard when no company is
    /// open: the product's name and the ways to open or create a company.
    /// </summary>
    public class Startmenu : BaseHostedForm
    {
        public Startmenu()
        {
            BackColor = Color.White;
            Controls.Add(new Label
            {
                Text = FlavorManager.GetProductName() + Environment.NewLine + Environment.NewLine
                     + "Open an existing company, create a new company or explore a sample company from the File menu.",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Name = "m_startText",
            });
        }
    }
}
