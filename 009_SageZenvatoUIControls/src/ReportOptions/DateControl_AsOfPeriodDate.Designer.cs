namespace Sage.Zenvato.UI.Controls.ReportOptions
{
	partial class DateControl_AsOfPeriodDate
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_rangeSelector = new System.Windows.Forms.ComboBox();
			this.m_rangeSelectorLbl = new System.Windows.Forms.Label();
			this.m_fromPeriod = new System.Windows.Forms.ComboBox();
			this.m_fromDateLbl = new System.Windows.Forms.Label();
			this.m_fromDate = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
			this.SuspendLayout();
			// 
			// m_rangeSelector
			// 
			this.m_rangeSelector.FormattingEnabled = true;
			this.m_rangeSelector.Location = new System.Drawing.Point(39, 8);
			this.m_rangeSelector.Name = "m_rangeSelector";
			this.m_rangeSelector.Size = new System.Drawing.Size(280, 21);
			this.m_rangeSelector.TabIndex = 1;
			// 
			// m_fromPeriod
			// 
			this.m_fromPeriod.FormattingEnabled = true;
			this.m_fromPeriod.Location = new System.Drawing.Point(39, 36);
			this.m_fromPeriod.Name = "m_fromPeriod";
			this.m_fromPeriod.Size = new System.Drawing.Size(121, 21);
			this.m_fromPeriod.TabIndex = 3;
			// 
			// m_fromDate
			// 
			this.m_fromDate.BoldedDates = new System.DateTime[0];
			this.m_fromDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.m_fromDate.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_fromDate.Location = new System.Drawing.Point(39, 36);
			this.m_fromDate.MonthlyBoldedDates = new System.DateTime[0];
			this.m_fromDate.Name = "m_fromDate";
			this.m_fromDate.Size = new System.Drawing.Size(121, 21);
			this.m_fromDate.TabIndex = 3;
			// 
			// m_rangeSelectorLbl
			// 
			this.m_rangeSelectorLbl.AutoSize = true;
			this.m_rangeSelectorLbl.Location = new System.Drawing.Point(4, 11);
			this.m_rangeSelectorLbl.Name = "m_rangeSelectorLbl";
			this.m_rangeSelectorLbl.Size = new System.Drawing.Size(33, 13);
			this.m_rangeSelectorLbl.TabIndex = 0;
			this.m_rangeSelectorLbl.Text = "D&ate:";
			// 
			// m_fromDateLbl
			// 
			this.m_fromDateLbl.AutoSize = true;
			this.m_fromDateLbl.Location = new System.Drawing.Point(4, 38);
			this.m_fromDateLbl.Name = "m_fromDateLbl";
			this.m_fromDateLbl.Size = new System.Drawing.Size(34, 13);
			this.m_fromDateLbl.TabIndex = 2;
			this.m_fromDateLbl.Text = "&As of:";
			// 
			// DateControl_AsOfPeriodDate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_rangeSelector);
			this.Controls.Add(this.m_rangeSelectorLbl);
			this.Controls.Add(this.m_fromDateLbl);
			this.Controls.Add(this.m_fromPeriod);
			this.Controls.Add(this.m_fromDate);
			this.Name = "DateControl_AsOfPeriodDate";
			this.Size = new System.Drawing.Size(329, 80);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_fromDate;
		private System.Windows.Forms.ComboBox m_rangeSelector;
		private System.Windows.Forms.Label m_rangeSelectorLbl;
		private System.Windows.Forms.Label m_fromDateLbl;
		private System.Windows.Forms.ComboBox m_fromPeriod;
	}
}
