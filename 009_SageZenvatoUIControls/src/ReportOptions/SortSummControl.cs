/*
 * Report option panel offering a sort-field drop-down, a summarize check box and a sort-direction
 * check box, built on SortSummBaseReportControl. The constructor creates nothing; the child
 * controls and the tool-tip controller exist only after InitializeThisControl runs
 * InitializeComponent, and it then calls the base version. The overridden SortSelector,
 * SortDirectionCheck and SummaryCheck properties expose the children, and the three
 * Set...NotAvailable overrides show or hide them.
 */
namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Sage.DALRONO.RALNONO.Framework.UI;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The zenvato sort summ control.
    /// </summary>
    [DesignTimeVisible(true)]
    public class SortSummControl : SortSummBaseReportControl
    {
        /// <summary>
        /// Set only by InitializeComponent, so it stays null until InitializeThisControl has run.
        /// </summary>
        private ComboBox  m_sortSelector;
        private ZenvatoCheckBox m_sortDirectionCheck;
        private ZenvatoCheckBox m_summaryCheck;
        private ZenvatoLabel m_sortSelectorLbl;
        private ZenvatoToolTipController m_toolTipController;

        /// <summary>
        /// Initializes a new instance of the <see cref="SortSummControl"/> class.
        /// </summary>
        public SortSummControl()
            : base()
        {
        }

        /// <summary>
        /// InitializeComponent creates the tool-tip controller without adding it to components, so
        /// it is disposed explicitly before the container, which is disposed only if one exists.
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
        public override ComboBox SortSelector
        {
            get { return m_sortSelector; }
        }

        protected Label SortSelectorLbl
        {
            get { return m_sortSelectorLbl; }
        }

        /// <summary>
        /// Gets the zenvato check box. This is the zenvato ascending/descending control.
        /// </summary>
        /// <value>The zenvato check box.</value>
        public override ZenvatoCheckBox SortDirectionCheck
        {
            get { return m_sortDirectionCheck; }
        }

        /// <summary>
        /// Gets the zenvato check box. This is the zenvato summarize check box.
        /// </summary>
        /// <value>The zenvato check box.</value>
        public override ZenvatoCheckBox SummaryCheck
        {
            get { return m_summaryCheck; }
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
        /// A true argument shows both the 'Sort by' label and the drop-down, and false hides both,
        /// so the pair always changes together.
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
        /// Only the sort-direction check box is toggled: true shows it, false hides it.
        /// </summary>
        protected override void SetSortDirectionNotAvailable(bool avail)
        {
            if (avail)
            {
                this.SortDirectionCheck.Show();
            }
            else
            {
                this.SortDirectionCheck.Hide();
            }
        }

        /// <summary>
        /// Same pattern for the summarize check box alone.
        /// </summary>
        protected override void SetSummaryNotAvailable(bool avail)
        {
            if (avail)
            {
                this.SummaryCheck.Show();
            }
            else
            {
                this.SummaryCheck.Hide();
            }
        }

        /// <summary>
        /// InitializeComponent leaves the controller's Parent and ContentProvider null, so embedded
        /// help tips stay inactive until this attaches the controller to this panel and supplies an
        /// EmbeddedHelpTextProvider.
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
            HotSpotInfo hotSpotInfo4 = new HotSpotInfo();
            this.m_sortSelector = new System.Windows.Forms.ComboBox();
            this.m_summaryCheck = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_sortDirectionCheck = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_sortSelectorLbl = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_toolTipController = new Sage.Zenvato.UI.Controls.ZenvatoToolTipController();
            this.SuspendLayout();
            // 
            // m_sortSelector
            // 
            this.m_sortSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sortSelector.FormattingEnabled = true;
            this.m_sortSelector.Location = new System.Drawing.Point(46, 8);
            this.m_sortSelector.Name = "m_sortSelector";
            this.m_sortSelector.Size = new System.Drawing.Size(223, 21);
            this.m_sortSelector.TabIndex = 1;
            this.m_toolTipController.SetToolTipKey(this.m_sortSelector, null);
            // 
            // m_summaryCheck
            // 
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "&Summarize report";
            this.m_summaryCheck.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_summaryCheck.Location = new System.Drawing.Point(46, 38);
            this.m_summaryCheck.Name = "m_summaryCheck";
            this.m_summaryCheck.Size = new System.Drawing.Size(120, 21);
            this.m_summaryCheck.StatusString = null;
            this.m_summaryCheck.TabIndex = 2;
            this.m_toolTipController.SetToolTipKey(this.m_summaryCheck, null);
            // 
            // m_sortDirectionCheck
            // 
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Sort Ascending";
            this.m_sortDirectionCheck.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_sortDirectionCheck.Location = new System.Drawing.Point(167, 38);
            this.m_sortDirectionCheck.Name = "m_sortDirectionCheck";
            this.m_sortDirectionCheck.Size = new System.Drawing.Size(105, 21);
            this.m_sortDirectionCheck.StatusString = null;
            this.m_sortDirectionCheck.TabIndex = 3;
            this.m_toolTipController.SetToolTipKey(this.m_sortDirectionCheck, null);
            // 
            // m_sortSelectorLbl
            // 
            this.m_sortSelectorLbl.AutoSize = true;
            this.m_sortSelectorLbl.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = "000032";
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Enum_HotSpotType.DashedUnderline;
            hotSpotInfo3.Value = "So&rt by";
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Enum_HotSpotType.Text;
            hotSpotInfo4.Value = ":";
            this.m_sortSelectorLbl.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3,
        hotSpotInfo4};
            this.m_sortSelectorLbl.Location = new System.Drawing.Point(4, 11);
            this.m_sortSelectorLbl.Name = "m_sortSelectorLbl";
            this.m_sortSelectorLbl.Size = new System.Drawing.Size(43, 13);
            this.m_sortSelectorLbl.StatusString = null;
            this.m_sortSelectorLbl.TabIndex = 0;
            this.m_toolTipController.SetToolTipKey(this.m_sortSelectorLbl, null);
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
            // SortSummControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_sortSelector);
            this.Controls.Add(this.m_summaryCheck);
            this.Controls.Add(this.m_sortSelectorLbl);
            this.Controls.Add(this.m_sortDirectionCheck);
            this.Name = "SortSummControl";
            this.Size = new System.Drawing.Size(280, 80);
            this.m_toolTipController.SetToolTipKey(this, null);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
