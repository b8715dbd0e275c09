/*
 * Placeholder panel for reports with no sort or summary choices: the constructor marks
 * ControlAvailableFlags as NotSet, and InitializeThisControl builds only one centred explanatory
 * label, without calling the base InitializeThisControl.
 */
namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The sort summ control_ none.
    /// </summary>
    [DesignTimeVisible(true)]
    public class SortSummControl_None : SortSummBaseReportControl
    {
        private Label m_summarySelectorLbl;

        /// <summary>
        /// Initializes a new instance of the <see cref="SortSummControl_None"/> class.
        /// </summary>
        public SortSummControl_None()
        {
            ControlAvailableFlags = SortSummControlTypes.ControlsAvailable.NotSet;
        }

        /// <summary>
        /// Initializes this control.
        /// </summary>
        public override void InitializeThisControl()
        {
            // Unlike the other panels, the base version is not called here, so no base setup
            // follows the label being built.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_summarySelectorLbl = new Label();
            SuspendLayout();
            m_summarySelectorLbl.Location = new Point(33, 18);
            m_summarySelectorLbl.Name = "m_summarySelectorLbl";
            m_summarySelectorLbl.Size = new Size(212, 26);
            m_summarySelectorLbl.TabIndex = 2;
            m_summarySelectorLbl.Text = "No sorting or summary options are available for this report.";
            m_summarySelectorLbl.TextAlign = ContentAlignment.MiddleCenter;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_summarySelectorLbl);
            Name = "SortSummControl_None";
            Size = new Size(280, 80);
            ResumeLayout(false);
        }
    }
}
