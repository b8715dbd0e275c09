using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Dashboard.CustomControls;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// One page of the dashboard (Business Status, Customers and Sales, ...): NavMgr shows one at a
    /// time and loads it when it shows, refreshes it, unloads it when it hides. PanelTimeStamp is when
    /// its data was last read; InvalidateData makes the next refresh read it again.
    /// </summary>
    public class NavContentPanel : UserControl
    {
        private readonly Guid m_panelGuid;
        private DateTime m_timeStamp = DateTime.MinValue;

        public event EventHandler PanelLoading;
        public event EventHandler RefreshContentPanel;
        public event EventHandler ToolbarButtonsChanged;
        public event EventHandler ToolbarHideShowChanged;

        public NavContentPanel(NavMgr.PanelIds panelId, Guid panelGuid, string strName, Color clrSelBk, Color clrSelText)
        {
            PanelId = panelId;
            m_panelGuid = panelGuid;
            PanelTitle = strName ?? panelId.ToString();
            SelectedBackColor = clrSelBk;
            SelectedTextColor = clrSelText;
            BackColor = Color.White;
        }

        public NavMgr.PanelIds PanelId { get; private set; }

        public string PanelTitle { get; set; }

        public Color SelectedBackColor { get; private set; }

        public Color SelectedTextColor { get; private set; }

        public bool Loaded { get; protected set; }

        public virtual Guid PanelGuid
        {
            get { return m_panelGuid; }
        }

        public virtual DateTime PanelTimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        public virtual ZenvatoThreadPool.ThreadPoolGroupIds ThreadPoolId
        {
            get { return ZenvatoThreadPool.ThreadPoolGroupIds.Dashboard; }
        }

        public virtual bool IsDataUpToDate
        {
            get { return PanelTimeStamp != DateTime.MinValue; }
        }

        public virtual void InvalidateData()
        {
            PanelTimeStamp = DateTime.MinValue;
        }

        public virtual bool HasAccess()
        {
            return true;
        }

        public virtual bool IsSelectedPanel(Guid panelGuid)
        {
            return PanelGuid == panelGuid;
        }

        public virtual bool MatchesPanelGuid(Guid panelGuid)
        {
            return PanelGuid == panelGuid;
        }

        public virtual void LoadPanel()
        {
            Loaded = true;
        }

        public virtual void UnloadPanel()
        {
            Loaded = false;
        }

        public virtual void RefreshPanel()
        {
            PanelTimeStamp = DateTime.Now;
            RefreshContentPanel?.Invoke(this, EventArgs.Empty);
        }

        public virtual void CancelRefresh()
        {
        }

        /// <summary>Opens the page's customize dialog; a page without one does nothing.</summary>
        public virtual void Customize()
        {
        }

        public virtual bool CanPrint
        {
            get { return false; }
        }

        /// <summary>Where the user came to the page from (for the payment pages a CreditCardAccessPoint).</summary>
        public virtual void SetLocation(int location)
        {
        }

        /// <summary>The toolbar buttons the page offers (a tabbed page: those of its shown tab); none here.</summary>
        public virtual NavToolbar.NavToolbarButtons[] GetToolbarButtons()
        {
            return new NavToolbar.NavToolbarButtons[0];
        }

        /// <summary>How far the page's content is moved in from the left edge.</summary>
        public virtual int LeftSidePaddingAdjustment()
        {
            return 0;
        }

        /// <summary>Prints the page's printable modules (NavMgr's printing): to the printer, its preview, or a PDF file.</summary>
        public virtual void PrintPanel(bool bPreview, bool b2PDF)
        {
            NavMgr.PrintPanel(this, bPreview, b2PDF);
        }

        /// <summary>The page is shown (isFirstTime: for the first time since it was loaded).</summary>
        public virtual void OnPanelSelected(bool isFirstTime)
        {
        }

        /// <summary>Another page is shown in its place.</summary>
        public virtual void OnPanelDeselected()
        {
        }

        /// <summary>
        /// Whether the page is ready to be gone to from an access point (PreLoad): a page with nothing to
        /// prepare is ready at once; a tabbed page is when its tabs are.
        /// </summary>
        public BasicActionStatus PreLoaded { get; protected set; }

        public event EventHandler<PreLoadedEventArgs> PanelPreLoaded;

        public virtual void PreLoad(int accessPoint, NavMgr.PanelIds targetPanel, bool handleFocus)
        {
            PreLoaded = BasicActionStatus.Completed;
            OnPreLoaded(accessPoint, targetPanel, handleFocus);
        }

        protected virtual void OnPreLoaded(int accessPoint, NavMgr.PanelIds targetPanel, bool handleFocus)
        {
            PanelPreLoaded?.Invoke(this, new PreLoadedEventArgs(accessPoint, targetPanel, handleFocus));
        }

        public class PreLoadedEventArgs : EventArgs
        {
            public PreLoadedEventArgs(int accessPoint, NavMgr.PanelIds targetPanel, bool handleFocus)
            {
                AccessPoint = accessPoint;
                TargetPanel = targetPanel;
                HandleFocus = handleFocus;
            }

            public int AccessPoint { get; private set; }
            public NavMgr.PanelIds TargetPanel { get; private set; }
            public bool HandleFocus { get; private set; }
        }

        private NavPanelConfig m_config;

        /// <summary>The page's settings: its default tab, and whether each of its tabs shows its content.</summary>
        protected NavPanelConfig Config
        {
            get { return m_config ?? (m_config = new NavPanelConfig(PanelId)); }
        }

        protected virtual void OnPanelLoading(object sender, EventArgs e)
        {
            PanelLoading?.Invoke(sender, e);
        }

        protected virtual void OnRefreshContentPanel(object sender, EventArgs e)
        {
            RefreshContentPanel?.Invoke(sender, e);
        }

        protected virtual void OnToolbarButtonsChanged(object sender, EventArgs e)
        {
            ToolbarButtonsChanged?.Invoke(sender, e);
        }

        protected virtual void OnToolbarHideShowChanged(object sender, EventArgs e)
        {
            ToolbarHideShowChanged?.Invoke(sender, e);
        }
    }

    /// <summary>
    /// A page of modules: the modules it may show are added by kind (AddAvailableModule); loading the
    /// page puts them in its layout manager (LoadPanelConfig) and loads each data module, a refresh
    /// refreshes them, unloading unloads them.
    /// </summary>
    public class SimpleNavContentPanel : NavContentPanel
    {
        private readonly SortedDictionary<int, LayoutModule> m_availableModules = new SortedDictionary<int, LayoutModule>();
        private readonly ZenvatoThreadPool.ThreadPoolGroupIds m_targetPoolId;
        protected BalancedLayoutManager moduleManager;

        public SimpleNavContentPanel(NavMgr.PanelIds panelId, Guid panelGuid, ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, string strName,
            Color clrSelBk, Color clrSelText, bool createLayoutManager)
            : base(panelId, panelGuid, strName, clrSelBk, clrSelText)
        {
            m_targetPoolId = TargetPoolId;
            if (createLayoutManager)
            {
                moduleManager = new BalancedLayoutManager { Dock = DockStyle.Fill, AllowScrolling = true, MaxColumnCount = 2, Name = "moduleManager" };
                Controls.Add(moduleManager);
            }
        }

        public override ZenvatoThreadPool.ThreadPoolGroupIds ThreadPoolId
        {
            get { return m_targetPoolId; }
        }

        /// <summary>The modules the page shows, in their order.</summary>
        public IEnumerable<LayoutModule> Modules
        {
            get { return moduleManager == null ? Enumerable.Empty<LayoutModule>() : moduleManager.Controls.OfType<LayoutModule>(); }
        }

        public override bool CanPrint
        {
            get { return Modules.Any(m => m is IModuleCanPrint); }
        }

        public void AddAvailableModule(int moduleType, LayoutModule module)
        {
            if (module is DashboardModule)
                ((DashboardModule)module).TargetPoolId = m_targetPoolId;
            m_availableModules[moduleType] = module;
        }

        public LayoutModule GetAvailableModule(int moduleType)
        {
            LayoutModule module;
            m_availableModules.TryGetValue(moduleType, out module);
            return module;
        }

        /// <summary>Removes every available module (a customized page is built again).</summary>
        protected void ClearAvailableModules()
        {
            foreach (LayoutModule module in m_availableModules.Values)
            {
                moduleManager?.Controls.Remove(module);
                module.Dispose();
            }
            m_availableModules.Clear();
        }

        /// <summary>Puts the available modules the user may see into the layout manager.</summary>
        protected virtual void LoadPanelConfig()
        {
            if (moduleManager == null)
                return;
            moduleManager.SuspendLayout();
            moduleManager.Controls.Clear();
            foreach (LayoutModule module in m_availableModules.Values)
            {
                DashboardModule data = module as DashboardModule;
                if (data == null || data.HasAccess())
                    moduleManager.Controls.Add(module);
            }
            moduleManager.ResumeLayout(true);
        }

        public override void LoadPanel()
        {
            if (Loaded)
                return;
            OnPanelLoading(this, EventArgs.Empty);
            LoadPanelConfig();
            foreach (DashboardModule module in Modules.OfType<DashboardModule>())
                module.LoadModule();
            PanelTimeStamp = DateTime.Now;
            base.LoadPanel();
        }

        public override void UnloadPanel()
        {
            if (!Loaded)
                return;
            foreach (DashboardModule module in Modules.OfType<DashboardModule>())
                module.UnloadModule();
            base.UnloadPanel();
        }

        public override void RefreshPanel()
        {
            foreach (DashboardModule module in Modules.OfType<DashboardModule>())
                module.RefreshModule();
            base.RefreshPanel();
        }

        public override void CancelRefresh()
        {
            foreach (DashboardModule module in Modules.OfType<DashboardModule>())
                module.CancelRefresh();
        }
    }

    /// <summary>
    /// Lays the modules of a page out in up to MaxColumnCount columns, each module going to the
    /// shortest column, every module as wide as its column (not narrower than its minimum) and as
    /// tall as its own height (not lower than its minimum); scrolls when they don't fit.
    /// </summary>
    public class BalancedLayoutManager : Panel
    {
        private const int Gap = 10;

        public BalancedLayoutManager()
        {
            MaxColumnCount = 2;
        }

        public int MaxColumnCount { get; set; }

        public bool AllowScrolling
        {
            get { return AutoScroll; }
            set { AutoScroll = value; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int columns = Math.Max(1, MaxColumnCount);
            int width = Math.Max(1, (ClientSize.Width - Gap * (columns + 1)) / columns);
            int[] heights = new int[columns];
            foreach (Control control in Controls)
            {
                LayoutModule module = control as LayoutModule;
                if (module == null || !module.Visible)
                    continue;
                int column = Array.IndexOf(heights, heights.Min());
                int moduleWidth = module.sizingMode == LayoutModule.SizingMode.None || module.sizingMode == LayoutModule.SizingMode.VerticalOnly
                    ? module.Width : Math.Max(width, module.MinModuleSize.Width);
                int moduleHeight = Math.Max(module.Height, module.MinModuleSize.Height);
                module.Bounds = new Rectangle(AutoScrollPosition.X + Gap + column * (width + Gap), AutoScrollPosition.Y + Gap + heights[column], moduleWidth, moduleHeight);
                heights[column] += moduleHeight + Gap;
            }
            AutoScrollMinSize = new Size(0, heights.Max() + Gap);
        }
    }
}
