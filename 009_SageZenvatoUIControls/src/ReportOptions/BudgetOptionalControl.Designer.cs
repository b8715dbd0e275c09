namespace Sage.Zenvato.UI.Controls.ReportOptions
{
	partial class BudgetOptionalControl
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
			mBudget1Combo1 = new BudgetSDEControl();
			mBudget2Combo = new BudgetSDEControl();
			mBudget1Label = new System.Windows.Forms.Label();
			mBudget2Label = new System.Windows.Forms.Label();
			mVarianceCombo = new Zenvato.UI.Controls.ZenvatoComboBoxEx();
			mVarianceLabel = new System.Windows.Forms.Label();
			mZeroAmountsCheckBox = new System.Windows.Forms.CheckBox();
			SuspendLayout();
			// 
			// mBudget1Combo1
			// 
			mBudget1Combo1.DropBoxSize = new System.Drawing.Size(400, 172);
			mBudget1Combo1.EditEnabled = false;
			mBudget1Combo1.Location = new System.Drawing.Point(66, 3);
			mBudget1Combo1.MaxLength = 30;
			mBudget1Combo1.Name = "budgetSDEControl1";
			mBudget1Combo1.PromptColor = System.Drawing.SystemColors.GrayText;
			mBudget1Combo1.Size = new System.Drawing.Size(131, 20);
			mBudget1Combo1.TabIndex = 0;
			mBudget1Combo1.ValidateOnKeyPress = true;
			// 
			// mBudget2Combo
			// 
			mBudget2Combo.DropBoxSize = new System.Drawing.Size(400, 172);
			mBudget2Combo.EditEnabled = false;
			mBudget2Combo.Location = new System.Drawing.Point(66, 29);
			mBudget2Combo.MaxLength = 30;
			mBudget2Combo.Name = "budgetSDEControl2";
			mBudget2Combo.PromptColor = System.Drawing.SystemColors.GrayText;
			mBudget2Combo.Size = new System.Drawing.Size(131, 20);
			mBudget2Combo.TabIndex = 1;
			mBudget2Combo.ValidateOnKeyPress = true;
			// 
			// mBudget1Label
			// 
			mBudget1Label.BackColor = System.Drawing.Color.Transparent;
			mBudget1Label.Location = new System.Drawing.Point(3, 4);
			mBudget1Label.Name = "labelBudget1";
			mBudget1Label.Size = new System.Drawing.Size(57, 16);
			mBudget1Label.TabIndex = 2;
			mBudget1Label.Text = "Budget 1:";
			mBudget1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mBudget2Label
			// 
			mBudget2Label.BackColor = System.Drawing.Color.Transparent;
			mBudget2Label.Location = new System.Drawing.Point(3, 30);
			mBudget2Label.Name = "labelBudget2";
			mBudget2Label.Size = new System.Drawing.Size(57, 16);
			mBudget2Label.TabIndex = 3;
			mBudget2Label.Text = "Budget 2:";
			mBudget2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mVarianceCombo
			// 
			mVarianceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			mVarianceCombo.Items.AddRange(new object[] { "Actual - Budget", "Budget - Actual", "Favorable/Unfavorable" });
			mVarianceCombo.Location = new System.Drawing.Point(6, 76);
			mVarianceCombo.Name = "comboBoxVariance";
			mVarianceCombo.SelectedValue = null;
			mVarianceCombo.Size = new System.Drawing.Size(191, 22);
			mVarianceCombo.TabIndex = 4;
			// 
			// mVarianceLabel
			// 
			mVarianceLabel.BackColor = System.Drawing.Color.Transparent;
			mVarianceLabel.Location = new System.Drawing.Point(3, 57);
			mVarianceLabel.Name = "labelVariance";
			mVarianceLabel.Size = new System.Drawing.Size(120, 16);
			mVarianceLabel.TabIndex = 5;
			mVarianceLabel.Text = "Variance Calculation:";
			mVarianceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mZeroAmountsCheckBox
			// 
			mZeroAmountsCheckBox.AutoSize = true;
			mZeroAmountsCheckBox.Location = new System.Drawing.Point(6, 109);
			mZeroAmountsCheckBox.Name = "checkBoxZeroAmounts";
			mZeroAmountsCheckBox.Size = new System.Drawing.Size(196, 17);
			mZeroAmountsCheckBox.TabIndex = 6;
			mZeroAmountsCheckBox.Text = "Include accounts with &zero amounts";
			mZeroAmountsCheckBox.UseVisualStyleBackColor = true;
			// 
			// BudgetOptionalControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.Transparent;
			Controls.Add(mZeroAmountsCheckBox);
			Controls.Add(mVarianceLabel);
			Controls.Add(mVarianceCombo);
			Controls.Add(mBudget2Label);
			Controls.Add(mBudget1Label);
			Controls.Add(mBudget2Combo);
			Controls.Add(mBudget1Combo1);
			Name = "BudgetOptionalControl";
			Size = new System.Drawing.Size(200, 132);
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion

		private BudgetSDEControl mBudget1Combo1;
		private BudgetSDEControl mBudget2Combo;
		private System.Windows.Forms.Label mBudget1Label;
		private System.Windows.Forms.Label mBudget2Label;
		private ZenvatoComboBoxEx mVarianceCombo;
		private System.Windows.Forms.Label mVarianceLabel;
		private System.Windows.Forms.CheckBox mZeroAmountsCheckBox;
	}
}
