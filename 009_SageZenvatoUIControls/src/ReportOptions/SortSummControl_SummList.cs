/*
 * Report option panel offering two drop-downs, one for sort and one for summary, each with its
 * label, built on SortSummBaseReportControl. Nothing is built in the constructor;
 * InitializeThisControl runs InitializeComponent and only then the base version. It has no
 * sort-direction control and does not override SetSortDirectionNotAvailable; the other two
 * Set...NotAvailable overrides show or hide each label and drop-down as a pair.
 */
namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The zenvato sort summ control_ summ list.
    /// </summary>
    [DesignTimeVisible(true)]
    public class SortSummControl_SummList : SortSummBaseReportControl
    {
        /// <summary>
        /// Both combo boxes use the DropDownList style, so users can only pick listed items and
        /// cannot type text.
        /// </summary>
        private System.Windows.Forms.ComboBox m_sortSelector;
        private System.Windows.Forms.ComboBox m_summarySelector;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_sortSelectorLbl;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_summarySelectorLbl;
        private ZenvatoToolTipController m_toolTipController;

        /// <summary>
        /// Initializes a new instance of the <see cref="SortSummControl_SummList"/> class.
        /// </summary>
        public SortSummControl_SummList()
            : base()
        {
        }

        /// <summary>
        /// The tool-tip controller is created outside the designer components container, so it is
        /// disposed explicitly before the container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_toolTipController.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the sort selector combo box.
        /// </summary>
        /// <value>The sort selector.</value>
        public override System.Windows.Forms.ComboBox SortSelector
        {
            get { return m_sortSelector; }
        }

        protected System.Windows.Forms.Label SortSelectorLbl
        {
            get { return m_sortSelectorLbl; }
        }

        /// <summary>
        /// Gets the summary selector combo box.
        /// </summary>
        /// <value>The summary selector.</value>
        public System.Windows.Forms.ComboBox SummarySelector
        {
            // Public but not an override, unlike SortSelector; it returns null until
            // InitializeThisControl has run.
            get { return m_summarySelector; }
        }

        protected System.Windows.Forms.Label SummarySelectorLbl
        {
            get { return m_summarySelectorLbl; }
        }

        /// <summary>
        /// Initializes this control.
        /// </summary>
        public override void InitializeThisControl()
        {
            this.InitializeComponent();

            // Call the base class version after the components are initialized.
            base.InitializeThisControl();
        }

        /// <summary>
        /// True shows the 'Sort by' label and drop-down, and false hides both.
        /// </summary>
        protected override void SetSortNotAvailable(bool avail)
        {
            if (avail)
            {
                this.SortSelectorLbl.Show();
                this.SortSelector.Show();
            }
            else
            {
                this.SortSelectorLbl.Hide();
                this.SortSelector.Hide();
            }
        }

        /// <summary>
        /// True shows the 'Summarize by:' label and drop-down, and false hides both.
        /// </summary>
        protected override void SetSummaryNotAvailable(bool avail)
        {
            if (avail)
            {
                this.SummarySelectorLbl.Show();
                this.SummarySelector.Show();
            }
            else
            {
                this.SummarySelectorLbl.Hide();
                this.SummarySelector.Hide();
            }
        }
        
        /// <summary>
        /// InitializeComponent leaves Parent and ContentProvider null; this call attaches the
        /// controller to this panel and gives it an EmbeddedHelpTextProvider.
        /// </summary>
        protected override void InitializeEmbeddedHelpToolTips()
        {
            m_toolTipController.Parent = this;
            m_toolTipController.ContentProvider = new EmbeddedHelpTextProvider();
        }


        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo3 = new HotSpotInfo();
            this.m_sortSelector = new System.Windows.Forms.ComboBox();
            this.m_summarySelector = new System.Windows.Forms.ComboBox();
            this.m_sortSelectorLbl = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_summarySelectorLbl = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_toolTipController = new Sage.Zenvato.UI.Controls.ZenvatoToolTipController();
            this.SuspendLayout();
            // 
            // m_sortSelector
            // 
            this.m_sortSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sortSelector.FormattingEnabled = true;
            this.m_sortSelector.Location = new System.Drawing.Point(76, 8);
            this.m_sortSelector.Name = "m_sortSelector";
            this.m_sortSelector.Size = new System.Drawing.Size(192, 21);
            this.m_sortSelector.TabIndex = 1;
            this.m_toolTipController.SetToolTipKey(this.m_sortSelector, null);
            // 
            // m_summarySelector
            // 
            this.m_summarySelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_summarySelector.FormattingEnabled = true;
            this.m_summarySelector.Location = new System.Drawing.Point(76, 36);
            this.m_summarySelector.Name = "m_summarySelector";
            this.m_summarySelector.Size = new System.Drawing.Size(192, 21);
            this.m_summarySelector.TabIndex = 3;
            this.m_toolTipController.SetToolTipKey(this.m_summarySelector, null);
            // 
            // m_sortSelectorLbl
            // 
            this.m_sortSelectorLbl.AutoSize = true;
            this.m_sortSelectorLbl.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = "000032";
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Enum_HotSpotType.DashedUnderline;
            hotSpotInfo1.Value = "So&rt by";
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Enum_HotSpotType.Text;
            hotSpotInfo2.Value = ":";
            this.m_sortSelectorLbl.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2};
            this.m_sortSelectorLbl.Location = new System.Drawing.Point(34, 11);
            this.m_sortSelectorLbl.Name = "m_sortSelectorLbl";
            this.m_sortSelectorLbl.Size = new System.Drawing.Size(43, 13);
            this.m_sortSelectorLbl.StatusString = null;
            this.m_sortSelectorLbl.TabIndex = 0;
            this.m_toolTipController.SetToolTipKey(this.m_sortSelectorLbl, null);
            // 
            // m_summarySelectorLbl
            // 
            this.m_summarySelectorLbl.AutoSize = true;
            this.m_summarySelectorLbl.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "&Summarize by:";
            this.m_summarySelectorLbl.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_summarySelectorLbl.Location = new System.Drawing.Point(3, 38);
            this.m_summarySelectorLbl.Name = "m_summarySelectorLbl";
            this.m_summarySelectorLbl.Size = new System.Drawing.Size(75, 13);
            this.m_summarySelectorLbl.StatusString = null;
            this.m_summarySelectorLbl.TabIndex = 2;
            this.m_toolTipController.SetToolTipKey(this.m_summarySelectorLbl, null);
            // 
            // m_toolTipController
            // 
            this.m_toolTipController.AutomaticDelay = 5000;
            this.m_toolTipController.AutoPopDelay = 5000;
            this.m_toolTipController.ContentProvider = null;
            this.m_toolTipController.InitialDelay = 500;
            this.m_toolTipController.Parent = null;
            this.m_toolTipController.ReshowDelay = 100;
            // 
            // SortSummControl_SummList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_sortSelector);
            this.Controls.Add(this.m_summarySelector);
            this.Controls.Add(this.m_sortSelectorLbl);
            this.Controls.Add(this.m_summarySelectorLbl);
            this.Name = "SortSummControl_SummList";
            this.Size = new System.Drawing.Size(280, 80);
            this.m_toolTipController.SetToolTipKey(this, null);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
