using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// One box of a dashboard page: a heading (the module title), a one-pixel divider and the
    /// content, which holds a top part (the module's grid or text) and a bottom part (its links).
    /// The layout manager of the page sizes it, never below MinModuleSize, and only across when the
    /// sizing mode says so.
    /// </summary>
    public class LayoutModule : UserControl
    {
        public enum SizingMode { Both, HorizontalOnly, VerticalOnly, None }

        protected Panel panelBackboard;
        protected Label panelHeading;
        protected Panel panelDiv;
        protected Panel panelContent;
        protected Panel panelTop;
        protected Panel panelBottom;
        protected Label m_labelBottomDivider;

        public LayoutModule()
        {
            panelBackboard = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            panelHeading = new Label { Dock = DockStyle.Top, Height = 36, Padding = new Padding(10, 0, 0, 0), TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Segoe UI", 12F), Name = "panelHeading" };
            panelDiv = new Panel { Dock = DockStyle.Top, Height = 1, BackColor = Color.Silver };
            panelContent = new Panel { Dock = DockStyle.Fill, Name = "panelContent" };
            panelTop = new Panel { Dock = DockStyle.Fill, Name = "panelTop" };
            panelBottom = new Panel { Dock = DockStyle.Bottom, Height = 51, Name = "panelBottom" };
            m_labelBottomDivider = new Label { Dock = DockStyle.Top, Height = 1, BackColor = Color.Silver };
            panelBottom.Controls.Add(m_labelBottomDivider);
            panelContent.Controls.Add(panelTop);
            panelContent.Controls.Add(panelBottom);
            panelBackboard.Controls.Add(panelContent);
            panelBackboard.Controls.Add(panelDiv);
            panelBackboard.Controls.Add(panelHeading);
            Controls.Add(panelBackboard);
            BackColor = Color.Silver;
            Padding = new Padding(1);
            Size = new Size(478, 380);
            MinModuleSize = new Size(300, 150);
        }

        /// <summary>The id the page gave the module (its type and the page's guid).</summary>
        public string ModuleID { get; set; }

        public string ModuleTitle
        {
            get { return panelHeading.Text; }
            set { panelHeading.Text = value; }
        }

        public Size MinModuleSize { get; set; }

        public SizingMode sizingMode { get; set; }

        /// <summary>Whether the module scrolls its page with the mouse wheel.</summary>
        public bool HandleMouseWheel { get; set; }

        public bool TitleBarVisible
        {
            get { return panelHeading.Visible; }
            set { panelHeading.Visible = panelDiv.Visible = value; }
        }

        public bool TopPanelVisible
        {
            get { return panelTop.Visible; }
            set { panelTop.Visible = value; }
        }

        public bool BottomPanelVisible
        {
            get { return panelBottom.Visible; }
            set { panelBottom.Visible = value; }
        }

        /// <summary>The module's minimum height changed: the page lays its modules out again.</summary>
        protected virtual void OnVerticalSizeLimitChange(EventArgs e)
        {
            Parent?.PerformLayout();
        }

        /// <summary>
        /// The smallest size that shows every control of the bottom part with the padding around
        /// them, below the heading when it shows.
        /// </summary>
        public Size CalculateBottomPanelMinRequiredSize(Padding padding)
        {
            int right = 0, bottom = 0;
            foreach (Control control in panelBottom.Controls)
            {
                if (control == m_labelBottomDivider)
                    continue;
                right = Math.Max(right, control.Right);
                bottom = Math.Max(bottom, control.Bottom);
            }
            int heading = TitleBarVisible ? panelHeading.Height + panelDiv.Height : 0;
            return new Size(Math.Max(right + padding.Horizontal, MinModuleSize.Width),
                            heading + bottom + padding.Vertical + Padding.Vertical);
        }
    }

    /// <summary>
    /// A module that shows company data: the page loads it when it shows, refreshes it on the
    /// dashboard's refresh and unloads it when it hides. DataTimeStamp is when its data was read.
    /// </summary>
    public class DashboardModule : LayoutModule
    {
        protected int m_moduleType;

        /// <summary>The kinds of data modules whose data the dashboard cache keeps.</summary>
        protected enum ModuleTypes { VendorsToPay }

        public DashboardModule()
        {
            TargetPoolId = ZenvatoThreadPool.ThreadPoolGroupIds.Dashboard;
        }

        /// <summary>A module's access check: every user of a company without users, else the right to read the module's permission.</summary>
        protected static bool CanRead(IPermissions permissionContext, PermissionType permission)
        {
            return (!Company.HasUsers && permissionContext is User) || permissionContext.CanRead(permission);
        }

        public bool IsDataModule { get; set; }

        public bool IsLoaded { get; private set; }

        public DateTime DataTimeStamp { get; set; }

        public ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId { get; set; }

        /// <summary>The key of the module's data in the dashboard cache.</summary>
        public string CacheKey
        {
            get { return "Module:" + GetType().Name + ":" + m_moduleType; }
        }

        public virtual bool HasAccess()
        {
            return true;
        }

        public void LoadModule()
        {
            if (IsLoaded)
                return;
            LoadModuleInternal();
            IsLoaded = true;
        }

        public void RefreshModule()
        {
            if (IsLoaded)
                RefreshModuleInternal();
        }

        public void UnloadModule()
        {
            if (!IsLoaded)
                return;
            UnloadModuleInternal();
            IsLoaded = false;
        }

        public virtual void CancelRefresh()
        {
        }

        public virtual void LoadModuleInternal()
        {
        }

        protected virtual void RefreshModuleInternal()
        {
        }

        public virtual void UnloadModuleInternal()
        {
        }

        /// <summary>Draws the title and the grid's rows, one column per print column, into rect; rect's top moves below.</summary>
        protected void Print(Graphics g, ref Rectangle rect, Sage.Zenvato.UI.Controls.ControlledGrid grid, string title, DashPrintData[] columns)
        {
            using (Font titleFont = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold))
            {
                g.DrawString(title, titleFont, Brushes.Black, rect.Left, rect.Top);
                rect.Y += (int)titleFont.GetHeight(g) + 4;
            }
            DataTable data = grid.DataSource;
            if (data == null)
                return;
            int line = (int)Math.Ceiling(Font.GetHeight(g));
            foreach (DataRow row in data.Rows)
            {
                float x = rect.Left;
                foreach (DashPrintData column in columns)
                {
                    float width = rect.Width * column.WidthPercent;
                    using (var format = new StringFormat { Alignment = column.Alignment })
                    {
                        if (column.Column < data.Columns.Count)
                            g.DrawString(Convert.ToString(row[column.Column]), Font, Brushes.Black, new RectangleF(x, rect.Top, width, line), format);
                    }
                    x += width;
                }
                rect.Y += line;
            }
        }
    }

    /// <summary>A module drawn with a frame around its heading and content.</summary>
    public class FramedModule : DashboardModule
    {
        public FramedModule()
        {
            Padding = new Padding(1);
            BackColor = Color.FromArgb(200, 200, 200);
        }
    }

    /// <summary>A module the dashboard can print.</summary>
    public interface IModuleCanPrint
    {
        void Print(Graphics g, ref Rectangle rect);

        int PrintHeight { get; }
    }

    /// <summary>One printed column: the data column, its share of the width, its alignment.</summary>
    public class DashPrintData
    {
        public DashPrintData(int column, float widthPercent, StringAlignment alignment)
        {
            Column = column;
            WidthPercent = widthPercent;
            Alignment = alignment;
        }

        public int Column { get; private set; }

        public float WidthPercent { get; private set; }

        public StringAlignment Alignment { get; private set; }
    }
}
