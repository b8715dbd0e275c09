using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    public class FFCRAPage : Covid19PayrollWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        private HTMLLabel HTMLLabel1;
        private System.Windows.Forms.RadioButton YesRadioButton;
        private System.Windows.Forms.RadioButton NoRadioButton;

        public FFCRAPage(Covid19PayrollWizardForm frmParent) : base(frmParent, false)
        {
            InitializeComponent();
            
            HTMLLabel1.Text = "Identify whether the company has paid for the qualified leaves" +
                              "<div style =\"margin: 20px 40px\">Were any <b>employees paid</b> any <b>qualified Sick Leave and/or Family Leave</b>, as part of the special pay defined in the<br>First Families/COVID-19 Response Act (FFCRA)?</div>";

            if (AppAdapter.IsEmbeddedInProduct())
            {
                NoRadioButton.Checked = true;
            }
        }

        public override bool OnNext()
        {
            if (YesRadioButton.Checked)
            {
                AppAdapter.SetFFCRAPageSpecialPay(true);
            }
            else
            {
                AppAdapter.SetFFCRAPageSpecialPay(false);
            }
            return true;
        }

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
            this.HTMLLabel1 = new HTMLLabel();
            this.YesRadioButton = new System.Windows.Forms.RadioButton();
            this.NoRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // HTMLLabel1
            // 
            this.HTMLLabel1.Location = new System.Drawing.Point(0, 0);
            this.HTMLLabel1.Name = "HTMLLabel1";
            this.HTMLLabel1.Size = new System.Drawing.Size(1063, 95);
            this.HTMLLabel1.TabIndex = 0;
            this.HTMLLabel1.Text = "HTMLLabel1";
            // 
            // YesRadioButton
            // 
            this.YesRadioButton.AutoSize = true;
            this.YesRadioButton.Checked = true;
            this.YesRadioButton.Location = new System.Drawing.Point(45, 100);
            this.YesRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.YesRadioButton.Name = "YesRadioButton";
            this.YesRadioButton.Size = new System.Drawing.Size(51, 25);
            this.YesRadioButton.TabIndex = 1;
            this.YesRadioButton.TabStop = true;
            this.YesRadioButton.Text = "Yes";
            this.YesRadioButton.UseVisualStyleBackColor = true;
            // 
            // NoRadioButton
            // 
            this.NoRadioButton.AutoSize = true;
            this.NoRadioButton.Location = new System.Drawing.Point(139, 100);
            this.NoRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.NoRadioButton.Name = "NoRadioButton";
            this.NoRadioButton.Size = new System.Drawing.Size(49, 25);
            this.NoRadioButton.TabIndex = 2;
            this.NoRadioButton.Text = "No";
            this.NoRadioButton.UseVisualStyleBackColor = true;
            // 
            // FFCRAPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NoRadioButton);
            this.Controls.Add(this.YesRadioButton);
            this.Controls.Add(this.HTMLLabel1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FFCRAPage";
            this.Size = new System.Drawing.Size(1063, 496);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
