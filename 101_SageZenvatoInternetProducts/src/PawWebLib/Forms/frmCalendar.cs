/*
 * A small tool-window dialog holding one MonthCalendar limited to a single date. The caller sets
 * CurrentDate, shows the form, and reads CurrentDate back after it closes. A mouse selection or
 * the Return key closes it with OK, and Escape closes it with Cancel.
 */
namespace Sage.Zenvato.InternetProducts.PawWebLib.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Sage.Zenvato.InternetProducts;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal class frmCalendar : Form
    {
        private IContainer components;
        private MonthCalendar monthCalendar1;

        public frmCalendar()
        {
            InitializeComponent();
        }

        public DateTime CurrentDate
        {
            get { return monthCalendar1.SelectionStart; }
            // SetDate selects just that day, which matches MaxSelectionCount of 1, so the getter's
            // SelectionStart returns the same date.
            set { monthCalendar1.SetDate(value); }
        }

        private void monthCalendar1_DateSelected
            (object sender, DateRangeEventArgs e)
        {
            // A selection ends the dialog only while the form is showing.
            if( this.Visible)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
            // The base handler still runs after Return or Escape has closed the form.
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Size minus ClientSize is the frame and caption thickness; adding the calendar's size
            // makes the client area just fit the calendar. For example, a 16x30 frame and a
            // 227x162 calendar give a 243x192 form.
            Size diff = this.Size - this.ClientSize;
            this.Size = diff + this.monthCalendar1.Size;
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
            this.monthCalendar1 = new MonthCalendar();
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.Location = new Point(0, 2);
            this.monthCalendar1.Margin = new Padding(0);
            this.monthCalendar1.MaxSelectionCount = 1;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.ShowToday = false;
            this.monthCalendar1.TabIndex = 0;
            this.monthCalendar1.DateSelected += new DateRangeEventHandler(this.monthCalendar1_DateSelected);
            // 
            // frmCalendar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(230, 159);
            this.Controls.Add(this.monthCalendar1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCalendar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "frmCalendar";
            this.ResumeLayout(false);

        }
    }


}
