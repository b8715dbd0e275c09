/*
 * A placeholder report-options panel that shows only a centred message saying the report has no
 * date options. It implements no date view interface, so it offers no date inputs to read.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    [DesignTimeVisible(true)]
    public class DateControl_NoDate : ReportUserControlBase
    {
        private Label m_theLbl;

        public DateControl_NoDate()
        {
        }

        public override void InitializeThisControl()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_theLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_theLbl
            // 
            this.m_theLbl.Location = new System.Drawing.Point(4, 28);
            this.m_theLbl.Name = "m_theLbl";
            this.m_theLbl.Size = new System.Drawing.Size(321, 13);
            this.m_theLbl.TabIndex = 0;
            this.m_theLbl.Text = "No date options are available for this report";
            this.m_theLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DateControl_NoDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_theLbl);
            this.Name = "DateControl_NoDate";
            this.Size = new System.Drawing.Size(329, 80);
            this.ResumeLayout(false);
        }
    }
}
