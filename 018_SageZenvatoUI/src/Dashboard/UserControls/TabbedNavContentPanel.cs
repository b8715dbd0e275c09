/*
 * Hosts a set of child navigation panels as pages of a tab control and makes the whole behave like
 * one panel, forwarding timestamp, data, toolbar, customization and printing calls to whichever
 * child sits on the selected tab. Children are registered in the available-panels list. Loading
 * builds one tab page for each child that passes its access check, subscribes to that child's
 * loading and refresh events, and then picks a default tab from saved settings. A change of tab
 * loads and refreshes the newly selected child and applies its saved show/hide state. Preloading
 * fans out to every accessible child and reports completion only after the last one signals, using
 * the pending fields to carry the original arguments.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Dashboard.Common;
using Sage.Zenvato.UI.Dashboard.CustomControls;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MelmeNex;
using System.Linq;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    [DesignTimeVisible(false)]
    public class TabbedNavContentPanel : NavContentPanel
    {
        private MetroTabControl m_tabControl;
        /// <summary>
        /// Every child panel this container can show, whether or not it currently has a tab.
        /// Callers fill it through AvailableContentPanels. This class owns the entries, since
        /// Dispose disposes each of them.
        /// </summary>
        private List<NavContentPanel> m_avalablePanels = new List<NavContentPanel>();

        /// <summary>
        /// Raised from the Deselecting handler only when the outgoing child's saved show/hide
        /// setting is false.
        /// </summary>
        public event System.EventHandler SelectedNavIndexChanged;

        /// <summary>
        /// Arguments of the most recent PreLoad call. The completion callback in PreloadChildPanels
        /// and a repeat call after completion pass them on to OnPreLoaded.
        /// </summary>
        private int m_pendingAccessPoint;
        private NavMgr.PanelIds m_pendingTargetPanel;
        private bool m_pendingHandleFocus;
        
        public TabbedNavContentPanel(NavMgr.PanelIds panelId, Guid panelGuid)
            : base(panelId, panelGuid, null, System.Drawing.Color.White, System.Drawing.Color.Black)
        {
            // The tab control must exist before InitPanel runs, because InitPanel reads and wires
            // m_tabControl.
            InitializeComponent();
            InitPanel();
        }
        public TabbedNavContentPanel(NavMgr.PanelIds panelId, Guid panelGuid, string strName, System.Drawing.Color clrSelBk, System.Drawing.Color clrSelText)
            : base(panelId, panelGuid, strName, clrSelBk, clrSelText)
        {
            InitializeComponent();
            InitPanel();
        }


        #region Life Cycle Management
        /// <summary>
        /// Unhooks the tab selection handler and disposes every child that is not already disposed,
        /// including children that never got a tab. It then empties the list so a second pass finds
        /// nothing to dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {                   
                m_tabControl.SelectedIndexChanged -= OnTabSelectedIndexChanged;

                foreach (NavContentPanel panel in m_avalablePanels)
                {
                    if (!panel.IsDisposed)
                    {
                        panel.Dispose();
                    }
                }
                m_avalablePanels.Clear();
                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }
        #endregion // Life Cycle Management
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tabControl = new Sage.Zenvato.UI.Controls.MetroTabControl();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height);
            this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.m_tabControl.TabPages.Clear();
            this.Font = MetroResources.DEFAULT_FONT;
            // 
            // TabbedNavContentPanel
            // 
            this.Controls.Add(this.m_tabControl);
            this.Name = "TabbedNavContentPanel";
            this.ResumeLayout(false);
            


        }
        #endregion // Component Designer generated code
        #region Support for TabbedNavPanel

        #region public accessor properties
        /// <summary>
        /// Returns the child hosted as the first control of the selected page. The result is null
        /// when no tab is selected, when the page is empty, or when its first control is not a
        /// navigation panel. Most forwarding members below treat null as "nothing to report"
        /// instead of failing.
        /// </summary>
        public NavContentPanel CurrentContentPanel
        {
            get
            {
                NavContentPanel retVal = null;
                if (this.m_tabControl.SelectedTab != null && this.m_tabControl.SelectedTab.Controls.Count > 0)
                {
                    retVal = this.m_tabControl.SelectedTab.Controls[0] as NavContentPanel;
                }
                return retVal;
            }
        }
        /// <summary>
        /// Returns the live list, not a copy, so adding to it registers a panel. A panel added
        /// after LoadPanel gets no tab until the container is unloaded and loaded again.
        /// </summary>
        public List<NavContentPanel> AvailableContentPanels
        {
            get
            {
                return this.m_avalablePanels;
            }
        }
        public Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTabControl TabControl
        {
            get
            {
                return this.m_tabControl;
            }
        }
        #endregion

        #region protected overridables with default implementations
        /// <summary>
        /// Reads DefaultMenu as a Guid, and a missing key or an unparseable value leaves it empty.
        /// With an empty Guid, the tab control keeps whatever selection adding pages gave it. With
        /// a Guid that matches no page, the first tab is selected. For example, a saved Guid
        /// belonging to a child without access has no page, so SelectPanelByGuid returns false and
        /// index 0 is chosen.
        /// </summary>
        protected virtual void SetDefaultPanel()
        {
            Hashtable configData = Config.LoadSettings();

            Guid defaultMenu = Guid.Empty;

            if (configData.ContainsKey("DefaultMenu"))
            {
                // Set the default selected tab from the config
                try
                {
                    // A malformed string throws FormatException, which is swallowed so a bad
                    // setting falls back to the default selection.
                    defaultMenu = new Guid(configData["DefaultMenu"].ToString());
                }
                catch (FormatException)
                {
                }
            }

            if (m_tabControl.TabPages.Count > 0)
            {
                if (defaultMenu != Guid.Empty)
                {
                    if (!SelectPanelByGuid(defaultMenu))
                    {
                        this.m_tabControl.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to false. Subclasses that support adding or deleting tabs override these
        /// add/delete pairs.
        /// </summary>
        public virtual bool CanAddTab
        {
            get
            {
                return false;
            }
        }

        public virtual void AddTab()
        {
        }

        public virtual bool CanDeleteTab
        {
            get
            {
                return false;
            }
        }

        public virtual void DeleteTab()
        {
        }
        #endregion
        #region NavContentPanel overrides
        /// <summary>
        /// With no selected child, a read returns DateTime.MinValue and a write is dropped.
        /// </summary>
        public override System.DateTime PanelTimeStamp 
        {
            get
            {
                return this.CurrentContentPanel == null ? DateTime.MinValue : this.CurrentContentPanel.PanelTimeStamp;
            }
            set
            {
                if (this.CurrentContentPanel != null)
                    this.CurrentContentPanel.PanelTimeStamp = value;
            }
        }

        public override ZenvatoThreadPool.ThreadPoolGroupIds ThreadPoolId
        {
            get
            {
                return this.CurrentContentPanel == null ? ZenvatoThreadPool.ThreadPoolGroupIds.None : this.CurrentContentPanel.ThreadPoolId;
            }
        }

        public override void InvalidateData()
        {
            if (this.CurrentContentPanel != null)
                this.CurrentContentPanel.InvalidateData();
        }

        /// <summary>
        /// False when no child is selected, so an empty container always reads as stale.
        /// </summary>
        public override bool IsDataUpToDate
        {
            get
            {
                return (this.CurrentContentPanel != null && this.CurrentContentPanel.IsDataUpToDate);
            }
        }

        /// <summary>
        /// Reports the selected child's Guid, not this container's own. Where the container's own
        /// identity is needed, as in MatchesPanelGuid, base.PanelGuid is used instead.
        /// </summary>
        public override Guid PanelGuid 
        {
            get
            {
                return this.CurrentContentPanel == null ? Guid.Empty : this.CurrentContentPanel.PanelGuid;
            }
        }
        #endregion // NavContentPanel overrides

        #endregion // Support for TabbedNavPanel

        #region NavPanel overrides

        /// <summary>
        /// True only when the selected child carries this Guid. A registered child sitting on
        /// another tab does not count.
        /// </summary>
        public override bool IsSelectedPanel(Guid panelGuid)
        {
            return (this.CurrentContentPanel != null && this.CurrentContentPanel.PanelGuid == panelGuid);
        }        

        /// <summary>
        /// Matches the container's own Guid or any registered child. This includes children without
        /// a tab, because GetPanelByGuid searches the full list rather than the pages.
        /// </summary>
        public override bool MatchesPanelGuid(Guid panelGuid)
        {
            return (base.PanelGuid == panelGuid || this.GetPanelByGuid(panelGuid) != null);
        }

        public override NavToolbar.NavToolbarButtons[] GetToolbarButtons()
        {
            return this.CurrentContentPanel != null ? this.CurrentContentPanel.GetToolbarButtons() : base.GetToolbarButtons();
        }

        /// <summary>
        /// Refreshes the container, then refreshes the selected child only if it is already loaded.
        /// Refresh therefore never causes a child's first load, which happens in
        /// SelectCurrentPanel.
        /// </summary>
        public override void RefreshPanel()
        {
            base.RefreshPanel();

            if (this.CurrentContentPanel != null && this.CurrentContentPanel.Loaded)
            {
                this.CurrentContentPanel.RefreshPanel();
            }
        }
        /// <summary>
        /// Returns false for an empty list. Every child's HasAccess is called even after a true
        /// result, because |= does not short-circuit.
        /// </summary>
        public override bool HasAccess()
        {
            bool hasAccess = false;

            foreach (NavContentPanel panel in m_avalablePanels)
            {
                // at least one panel has access 
                hasAccess |= panel.HasAccess();
            }
            return hasAccess;
        }        
        #endregion // NavPanel overrides

        #region Tabbed Panel specific overrides

        /// <summary>
        /// Acts only when loaded. It clears Loaded before unloading the children and detaches the
        /// handlers added in LoadPanelContents, so a later reload does not subscribe twice. It then
        /// removes all tab pages, while the children stay in the list for the next load.
        /// </summary>
        public override void UnloadPanel()
        {
            if (this.Loaded)
            {
                base.UnloadPanel();

                this.Loaded = false;

                foreach (NavContentPanel panel in m_avalablePanels)
                {
                    panel.PanelLoading -= this.OnPanelLoading;
                    panel.RefreshContentPanel -= this.OnRefreshContentPanel;
                    panel.UnloadPanel();
                }

                this.m_tabControl.TabPages.Clear();
            }
        }

        /// <summary>
        /// Sealed, so subclasses shape loading through LoadPanelConfig and LoadPanelContents
        /// instead. Loaded stays false while LoadPanelContents runs, which lets its tab-building
        /// branch execute; setting it any earlier would skip that branch. Layout is suspended for
        /// the whole sequence and resumed with a layout pass at the end.
        /// </summary>
        public sealed override void LoadPanel()
        {
            if (!this.Loaded)            
            {
                base.LoadPanel();

                SuspendLayout();                

                LoadPanelConfig();

                // Passes the container itself to the same OnPanelLoading handler that the
                // children's PanelLoading events are wired to below.
                OnPanelLoading(this, EventArgs.Empty);

                LoadPanelContents();
                this.Loaded = true;
                
                this.ResumeLayout(true);
            }
        }        


        protected virtual void LoadPanelConfig()
        {
        }

        /// <summary>
        /// Builds tabs only when not yet loaded. It clears the pages, adds one page per child whose
        /// HasAccess is true in list order, subscribes to each such child's events, and applies the
        /// default selection, all with tab layout suspended. The SelectCurrentPanel call at the end
        /// runs in every case.
        /// </summary>
        protected virtual void LoadPanelContents()
        {
            if (!this.Loaded)
            {
                this.m_tabControl.SuspendLayout();

                this.m_tabControl.TabPages.Clear();
                foreach (NavContentPanel panel in m_avalablePanels)
                {
                    if (panel.HasAccess())
                    {
                        panel.PanelLoading += this.OnPanelLoading;
                        panel.RefreshContentPanel += this.OnRefreshContentPanel;
                        this.TabControl.TabPages.Add(CreateTabPage(panel));
                    }
                }

                // Runs after all pages exist so that a saved Guid can be matched against any of
                // them.
                this.SetDefaultPanel();
                
                this.m_tabControl.ResumeLayout(true);
            }
 
            //SA-24662: Set the toolbar buttons when the nav panel is loaded initially. 
            //Else the toolbar buttons are not loaded if it is directly accessed at the start of the application.
            SelectCurrentPanel();
        }
        #endregion
        #region NavContentPanel Overrides for Data Caching
        private string CacheKey { get { return "Panel:" + this.PanelId.ToString(); } }
        
        private string CacheDataVersion { get { return "1.0.0"; } }
        #endregion

        #region NavContentPanel Overrides
        public override void Customize()
        {
            if (CurrentContentPanel != null)
            {
                CurrentContentPanel.Customize();
            }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Ignored until loading completes. The selection changes caused by adding pages and
        /// choosing the default tab therefore do not each load a child; LoadPanelContents makes one
        /// explicit SelectCurrentPanel call instead.
        /// </summary>
        protected virtual void OnTabSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Loaded)
            {
                SelectCurrentPanel();
            }
        }
        #endregion
        #region Internal Implementation

        /// <summary>
        /// Fires before the current tab loses selection, so CurrentContentPanel is still the
        /// outgoing child here. Subscribers receive the tab control as sender and the cancel
        /// arguments.
        /// </summary>
        private void m_tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (CurrentContentPanel != null)
            {
                if (!Config.LoadShowHideSettingForCurrentPanel(CurrentContentPanel.PanelGuid))
                {
                    if (SelectedNavIndexChanged != null)
                        SelectedNavIndexChanged(sender, e);
                }
            }            
        }

        /// <summary>
        /// Loads the selected child and repaints it. It then announces that toolbar buttons changed
        /// so they are re-read from the new child through GetToolbarButtons. Finally it shows or
        /// hides the tab according to that child's saved setting and reports the visibility change
        /// with the child as sender.
        /// </summary>
        private void SelectCurrentPanel()
        {
            if (this.CurrentContentPanel != null)
            {
                this.CurrentContentPanel.LoadPanel();
                this.CurrentContentPanel.Refresh();
                this.OnToolbarButtonsChanged(this, EventArgs.Empty);

                if (Config.LoadShowHideSettingForCurrentPanel(CurrentContentPanel.PanelGuid))
                    ShowCurrentTab();
                else
                    HideCurrentTab();

                OnToolbarHideShowChanged(CurrentContentPanel, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wraps a child in a white page titled with its PanelTitle, turning doubled ampersands
        /// back into single ones; for example, "Sales &amp;&amp; Returns" becomes "Sales &amp;
        /// Returns". The child is offset 5 by 10 pixels, sized to the page width minus 5, and
        /// anchored on all sides so it resizes with the page.
        /// </summary>
        protected TabPage CreateTabPage(NavContentPanel NavPanel)
        {

            TabPage NewTabPage = new TabPage(NavPanel.PanelTitle.Replace("&&", "&"));
            NewTabPage.BackColor = System.Drawing.Color.White;

            NavPanel.Location = new Point(5, 10);
            NavPanel.Size = new Size(NewTabPage.Size.Width - 5, NewTabPage.Size.Height);
            NavPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            NavPanel.Visible = true;
            NewTabPage.Controls.Add(NavPanel);
            return NewTabPage;
        }

        /// <summary>
        /// Sizes the tab control to the panel's current size and hooks selection and deselection.
        /// The selection handler is removed again in Dispose.
        /// </summary>
        private void InitPanel()
        {
            this.m_tabControl.Size = new Size(this.Size.Width, this.Size.Height);
            this.m_tabControl.SelectedIndexChanged += this.OnTabSelectedIndexChanged;
            this.m_tabControl.Deselecting += new TabControlCancelEventHandler(m_tabControl_Deselecting);
            this.m_tabControl.Name = this.GetType().Name;
        }

        /// <summary>
        /// Searches only existing pages, so a child without access, or any child before loading, is
        /// not found and the result is null. GetPanelByGuid, by contrast, searches the full list.
        /// </summary>
        internal NavContentPanel GetPanelByPanelID(NavMgr.PanelIds pID)
        {
            NavContentPanel panel = null;
            foreach (TabPage tp in this.m_tabControl.TabPages)
            {
                if (tp.Controls.Count > 0)
                {
                    if (tp.Controls[0] is NavContentPanel)
                    {
                        if (((NavContentPanel)(tp.Controls[0])).PanelId == pID)
                        {
                            panel = (NavContentPanel)(tp.Controls[0]);
                            break;
                        }
                    }
                }
            }
            return panel;
        }

        /// <summary>
        /// Setting SelectedTab raises SelectedIndexChanged when the selection actually changes,
        /// which leads to SelectCurrentPanel once loaded. An ID that matches no page leaves the
        /// selection untouched.
        /// </summary>
        internal void SelectPanelByID(NavMgr.PanelIds pID)
        {
            foreach (TabPage tp in this.m_tabControl.TabPages)
            {
                if (tp.Controls.Count > 0)
                {
                    if (tp.Controls[0] is NavContentPanel)
                    {
                        if (((NavContentPanel)(tp.Controls[0])).PanelId == pID)
                        {
                            this.m_tabControl.SelectedTab = tp;
                            break;
                        }
                    }
                }
            }
        }

        internal NavContentPanel GetPanelByGuid(Guid panelGuid)
        {
            NavContentPanel panel = null;
            foreach (NavContentPanel currPanel in this.m_avalablePanels)
            {
                if (currPanel.PanelGuid == panelGuid)
                {
                    panel = currPanel;
                    break;
                }
            }
            return panel;
        }
        
        /// <summary>
        /// Returns true only when a page holding a child with this Guid was found and made the
        /// selected tab. SetDefaultPanel relies on a false result to fall back to the first tab.
        /// </summary>
        internal bool SelectPanelByGuid(Guid panelGuid)
        {
            bool success = false;
            foreach (TabPage tp in this.m_tabControl.TabPages)
            {
                if (tp.Controls.Count > 0)
                {
                    if (tp.Controls[0] is NavContentPanel)
                    {
                        if (((NavContentPanel)(tp.Controls[0])).PanelGuid == panelGuid)
                        {
                            this.m_tabControl.SelectedTab = tp;
                            success = true;
                            break;
                        }
                    }
                }
            }
            return success;
        }
        #endregion // Internal Implementation

        #region Access Management

        /// <summary>
        /// Stores the arguments first, so whichever path finishes preloading uses the latest ones.
        /// If preloading has already completed, it reports completion at once. If preloading is in
        /// progress, it returns and lets the pending children finish, and they then report with the
        /// newly stored arguments. Otherwise it preloads the accessible children, or defers to the
        /// base implementation when there are none.
        /// </summary>
        public override void PreLoad(int accessPoint, NavMgr.PanelIds targetPanel, bool handleFocus)
        {
            m_pendingAccessPoint = accessPoint;
            m_pendingTargetPanel = targetPanel;
            m_pendingHandleFocus = handleFocus;

            if (PreLoaded == BasicActionStatus.Completed)
            {
                OnPreLoaded(accessPoint, targetPanel, handleFocus);
            }
            else if (PreLoaded != BasicActionStatus.InProgress)
            {
                List<NavContentPanel> childPanels = this.GetAccessiblePanels();
                if (childPanels.Count == 0)
                {
                    // Accessible panels are not available. Base class implementation 
                    // will wrap things up and raise PanelPreLoaded for us...
                    base.PreLoad(accessPoint, targetPanel, handleFocus);
                }
                else
                {
                    PreloadChildPanels(childPanels);
                }
            }
        }

        /// <summary>
        /// Marks preloading as in progress and tracks the children still outstanding in a set. All
        /// handlers are attached before any child starts, because a child that finishes
        /// synchronously inside PreLoad would otherwise signal before anyone listens. For example,
        /// with children A and B, A's signal leaves one child pending, and B's signal empties the
        /// set and completes.
        /// </summary>
        private void PreloadChildPanels(List<NavContentPanel> childPanels)
        {
            PreLoaded = BasicActionStatus.InProgress;

            HashSet<NavContentPanel> pendingPanels = new HashSet<NavContentPanel>(childPanels);

            // Declared before assignment so the anonymous delegate's body can name itself when
            // unsubscribing.
            EventHandler<NavContentPanel.PreLoadedEventArgs> panelPreLoaded = null;

            panelPreLoaded = delegate(object sender, NavContentPanel.PreLoadedEventArgs e)
            {
                NavContentPanel panel = sender as NavContentPanel;
                // Remove returns false for an unknown sender or for a second signal from the same
                // child. Such signals therefore cannot complete preloading early or twice.
                if (panel != null && pendingPanels.Remove(panel))
                {
                    // Getting rid of handler is necessary to eliminate leak.
                    panel.PanelPreLoaded -= panelPreLoaded;

                    if (pendingPanels.Count == 0)
                    {
                        this.PreLoaded = BasicActionStatus.Completed;
                        this.OnPreLoaded(m_pendingAccessPoint, m_pendingTargetPanel, m_pendingHandleFocus);
                    }
                }
            };

            childPanels.ForEach(delegate(NavContentPanel panel)
            {
                panel.PanelPreLoaded += panelPreLoaded;
            });

            childPanels.ForEach(delegate(NavContentPanel panel)
            {
                panel.PreLoad(m_pendingAccessPoint, m_pendingTargetPanel, m_pendingHandleFocus);
            });
        }

        // Hiding only the tab leaves its contents visible, so the contained controls are hidden too.
        public void HideCurrentTab()
        {
            if (this.m_tabControl.SelectedTab != null)
            {
                foreach (Control control in this.m_tabControl.SelectedTab.Controls)
                    control.Visible = false;

                this.m_tabControl.SelectedTab.Hide();
            }
        }

        /// <summary>
        /// Reverses HideCurrentTab, making the selected page's controls visible again and then the
        /// page itself.
        /// </summary>
        public void ShowCurrentTab()
        {
            if (this.m_tabControl.SelectedTab != null)
            {
                foreach (Control control in this.m_tabControl.SelectedTab.Controls)
                    control.Visible = true;

                this.m_tabControl.SelectedTab.Show();
            }
        }

        public override int LeftSidePaddingAdjustment()
        {
            return 0;
        }

        /// <summary>
        /// Returns a new list of the registered children whose HasAccess is true, in list order.
        /// PreLoad uses its count to decide whether any children need preloading.
        /// </summary>
        public List<NavContentPanel> GetAccessiblePanels()
        {
            return AvailableContentPanels.Where(panel => panel.HasAccess()).ToList();
        }
        #endregion // Access Management

        #region Printing

        /// <summary>
        /// Printing is delegated entirely to the selected child. With none selected, CanPrint is
        /// false and PrintPanel does nothing.
        /// </summary>
        public override bool CanPrint
        {
            get { return CurrentContentPanel != null && CurrentContentPanel.CanPrint; }
        }

        public override void PrintPanel(bool bPreview, bool b2PDF)
        {
            if (CurrentContentPanel != null)
            {
                CurrentContentPanel.PrintPanel(bPreview, b2PDF);
            }
        }
        #endregion //Printing
    }
}
