namespace Sage.Zenvato.UI.Users.UserControls
{
    partial class SageAccountLoginUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.m_SALTitleLabel = new System.Windows.Forms.Label();
            this.m_SALDescriptionLabel = new System.Windows.Forms.Label();
            this.m_SALOnLabel = new System.Windows.Forms.Label();
            this.m_SetUpSageAccountsOffButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_TurnOnSALButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton();
            this.m_SetUpSageAccountsOnButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton();
            this.m_TurnOffSALButton = new Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton();
            this.SuspendLayout();
            // 
            // m_SALTitleLabel
            // 
            this.m_SALTitleLabel.AutoSize = true;
            this.m_SALTitleLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SALTitleLabel.Location = new System.Drawing.Point(12, 18);
            this.m_SALTitleLabel.Name = "m_SALTitleLabel";
            this.m_SALTitleLabel.Size = new System.Drawing.Size(119, 17);
            this.m_SALTitleLabel.TabIndex = 0;
            this.m_SALTitleLabel.Text = "Sage account login";
            // 
            // m_SALDescriptionLabel
            // 
            this.m_SALDescriptionLabel.AutoSize = true;
            this.m_SALDescriptionLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SALDescriptionLabel.Location = new System.Drawing.Point(12, 64);
            this.m_SALDescriptionLabel.Name = "m_SALDescriptionLabel";
            this.m_SALDescriptionLabel.Size = new System.Drawing.Size(559, 13);
            this.m_SALDescriptionLabel.TabIndex = 1;
            this.m_SALDescriptionLabel.Text = "Provide users with a secure login experience that\'s consistent across Sage products and connected services.";
            // 
            // m_SALOnLabel
            // 
            this.m_SALOnLabel.AutoSize = true;
            this.m_SALOnLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(91)))), ((int)(((byte)(112)))));
            this.m_SALOnLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_SALOnLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_SALOnLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SALOnLabel.ForeColor = System.Drawing.Color.White;
            this.m_SALOnLabel.Location = new System.Drawing.Point(150, 18);
            this.m_SALOnLabel.Name = "m_SALOnLabel";
            this.m_SALOnLabel.Size = new System.Drawing.Size(28, 19);
            this.m_SALOnLabel.TabIndex = 0;
            this.m_SALOnLabel.Text = "On";
            this.m_SALOnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_SetUpSageAccountsOffButton
            // 
            this.m_SetUpSageAccountsOffButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_SetUpSageAccountsOffButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_SetUpSageAccountsOffButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_SetUpSageAccountsOffButton.FlatAppearance.BorderSize = 2;
            this.m_SetUpSageAccountsOffButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_SetUpSageAccountsOffButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SetUpSageAccountsOffButton.ForeColor = System.Drawing.Color.White;
            this.m_SetUpSageAccountsOffButton.Location = new System.Drawing.Point(744, 10);
            this.m_SetUpSageAccountsOffButton.Name = "m_SetUpSageAccountsOffButton";
            this.m_SetUpSageAccountsOffButton.Size = new System.Drawing.Size(165, 35);
            this.m_SetUpSageAccountsOffButton.TabIndex = 2;
            this.m_SetUpSageAccountsOffButton.Text = "Set Up Sage accounts";
            this.m_SetUpSageAccountsOffButton.UseVisualStyleBackColor = false;
            this.m_SetUpSageAccountsOffButton.Click += new System.EventHandler(this.m_SetUpSageAccountsOffButton_Click);
            // 
            // m_TurnOnSALButton
            // 
            this.m_TurnOnSALButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_TurnOnSALButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_TurnOnSALButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_TurnOnSALButton.FlatAppearance.BorderSize = 2;
            this.m_TurnOnSALButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_TurnOnSALButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_TurnOnSALButton.ForeColor = System.Drawing.Color.White;
            this.m_TurnOnSALButton.Location = new System.Drawing.Point(709, 53);
            this.m_TurnOnSALButton.Name = "m_TurnOnSALButton";
            this.m_TurnOnSALButton.Size = new System.Drawing.Size(200, 35);
            this.m_TurnOnSALButton.TabIndex = 3;
            this.m_TurnOnSALButton.Text = "Turn on Sage account login";
            this.m_TurnOnSALButton.UseVisualStyleBackColor = false;
            this.m_TurnOnSALButton.Click += new System.EventHandler(this.m_TurnOnSALButton_Click);
            // 
            // m_SetUpSageAccountsOnButton
            // 
            this.m_SetUpSageAccountsOnButton.BackColor = System.Drawing.Color.Transparent;
            this.m_SetUpSageAccountsOnButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_SetUpSageAccountsOnButton.FlatAppearance.BorderSize = 2;
            this.m_SetUpSageAccountsOnButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_SetUpSageAccountsOnButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SetUpSageAccountsOnButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_SetUpSageAccountsOnButton.Location = new System.Drawing.Point(744, 10);
            this.m_SetUpSageAccountsOnButton.Name = "m_SetUpSageAccountsOnButton";
            this.m_SetUpSageAccountsOnButton.Size = new System.Drawing.Size(165, 35);
            this.m_SetUpSageAccountsOnButton.TabIndex = 4;
            this.m_SetUpSageAccountsOnButton.Text = "Set Up Sage accounts";
            this.m_SetUpSageAccountsOnButton.UseVisualStyleBackColor = false;
            this.m_SetUpSageAccountsOnButton.Click += new System.EventHandler(this.m_SetUpSageAccountsOnButton_Click);
            // 
            // m_TurnOffSALButton
            // 
            this.m_TurnOffSALButton.BackColor = System.Drawing.Color.Transparent;
            this.m_TurnOffSALButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_TurnOffSALButton.FlatAppearance.BorderSize = 2;
            this.m_TurnOffSALButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_TurnOffSALButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_TurnOffSALButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_TurnOffSALButton.Location = new System.Drawing.Point(709, 53);
            this.m_TurnOffSALButton.Name = "m_TurnOffSALButton";
            this.m_TurnOffSALButton.Size = new System.Drawing.Size(200, 35);
            this.m_TurnOffSALButton.TabIndex = 5;
            this.m_TurnOffSALButton.Text = "Turn off Sage account login";
            this.m_TurnOffSALButton.UseVisualStyleBackColor = false;
            this.m_TurnOffSALButton.Click += new System.EventHandler(this.m_TurnOffSALButton_Click);
            // 
            // SageAccountLoginUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_TurnOffSALButton);
            this.Controls.Add(this.m_SetUpSageAccountsOnButton);
            this.Controls.Add(this.m_TurnOnSALButton);
            this.Controls.Add(this.m_SetUpSageAccountsOffButton);
            this.Controls.Add(this.m_SALOnLabel);
            this.Controls.Add(this.m_SALDescriptionLabel);
            this.Controls.Add(this.m_SALTitleLabel);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SageAccountLoginUserControl";
            this.Size = new System.Drawing.Size(1000, 98);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_SALTitleLabel;
        private System.Windows.Forms.Label m_SALDescriptionLabel;
        private System.Windows.Forms.Label m_SALOnLabel;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_SetUpSageAccountsOffButton;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.SolidCloudButton m_TurnOnSALButton;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton m_SetUpSageAccountsOnButton;
        private Sage.Zenvato.UI.Controls.CloudOnboarding.BorderedCloudButton m_TurnOffSALButton;
    }
}
