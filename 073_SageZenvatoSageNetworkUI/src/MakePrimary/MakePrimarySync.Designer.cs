#region Using Directives
using System;
using Sage.Zenvato.Network.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Advisor;
using Sage.Zenvato.UI.Controls;
#endregion

namespace Sage.Zenvato.SageNetwork.UI.MakePrimary
{
    public class MakePrimarySync : ZenvatoDialog
    {
        private const int CompanyHeight = 217;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
        private ZenvatoImageLabel m_messageIcon;
        private System.Windows.Forms.Label m_BeforeStepsLabel;
        private System.Windows.Forms.TableLayoutPanel m_StepsTableLayoutPanel;
        private System.Windows.Forms.Label m_Step1ItemLabel;
        private System.Windows.Forms.Label m_Step1TextLabel;
        private System.Windows.Forms.Label m_Step2ItemLabel;
        private System.Windows.Forms.Label m_Step2TextLabel;
        private System.Windows.Forms.Label m_SeparatorLabel;
        private System.Windows.Forms.LinkLabel m_LearnMoreLink;

        public MakePrimarySync(bool isMachine)
        {
            InitializeComponent();
            InitializeTextResources(isMachine);
            CustomizeControls(isMachine);
        }

        private void InitializeTextResources(bool isMachine)
        {
            string companyOrMachine = string.Empty;

            if (isMachine)
            {
                companyOrMachine = Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.Machine");
                m_LearnMoreLink.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.Link");
            }
            else
            {
                companyOrMachine = Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.Company");

                m_BeforeStepsLabel.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.BeforeSteps");
                m_Step1ItemLabel.Text = "1.";
                m_Step2ItemLabel.Text = "2.";
                m_Step1TextLabel.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.Step1");
                m_Step2TextLabel.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.Step2");
            }

            this.Text = string.Format(Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.Caption"), companyOrMachine);
            m_OKButton.Text = this.Text;

            if (isMachine)
            {
                m_BeforeStepsLabel.Text = string.Format(Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimaryMachine.Message"), this.Text);
            }

            m_CancelButton.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageDrive.RebaseUploadWarning.CancelButton");

            m_messageIcon.BackgroundImage = Sage.Zenvato.Common.ResourceManager.Instance.GetImage("WarningTriangle");
        }

        private void CustomizeControls(bool isMachine)
        {
            m_LearnMoreLink.Visible = isMachine;

            m_Step1ItemLabel.Visible = !isMachine;
            m_Step2ItemLabel.Visible = !isMachine;
            m_Step1TextLabel.Visible = !isMachine;
            m_Step2TextLabel.Visible = !isMachine;
            m_StepsTableLayoutPanel.Visible = !isMachine;

            // Display different heights, the learn more link goes off dialog in uci 25.3 for machine dialog
            if (!isMachine)
            {
                Size = new System.Drawing.Size(Width, CompanyHeight);
            }
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            BringToFront();
        }

        private void m_LearnMoreLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Sage.Zenvato.Common.WebUtility.LaunchURL(Sage.Zenvato.Common.ResourceManager.Instance.GetString("SageNetwork.MakePrimary.URL"));
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_messageIcon = new Sage.Zenvato.UI.Controls.ZenvatoImageLabel();
            this.m_BeforeStepsLabel = new System.Windows.Forms.Label();
            this.m_StepsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_Step1ItemLabel = new System.Windows.Forms.Label();
            this.m_Step1TextLabel = new System.Windows.Forms.Label();
            this.m_Step2ItemLabel = new System.Windows.Forms.Label();
            this.m_Step2TextLabel = new System.Windows.Forms.Label();
            this.m_SeparatorLabel = new System.Windows.Forms.Label();
            this.m_LearnMoreLink = new System.Windows.Forms.LinkLabel();
            this.m_StepsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(173, 31);
            // 
            // m_OKButton
            // 
            this.m_OKButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_OKButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OKButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_OKButton.Location = new System.Drawing.Point(96, 164);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(191, 23);
            this.m_OKButton.TabIndex = 0;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_CancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_CancelButton.Location = new System.Drawing.Point(293, 164);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 1;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_messageIcon
            // 
            this.m_messageIcon.BackColor = System.Drawing.Color.Transparent;
            this.m_messageIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;

            this.m_messageIcon.Location = new System.Drawing.Point(12, 17);
            this.m_messageIcon.Name = "m_messageIcon";
            this.m_messageIcon.Size = new System.Drawing.Size(45, 45);
            this.m_messageIcon.TabIndex = 0;
            this.m_messageIcon.TabStop = false;
            // 
            // m_BeforeStepsLabel
            // 
            this.m_BeforeStepsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BeforeStepsLabel.Location = new System.Drawing.Point(63, 22);
            this.m_BeforeStepsLabel.Name = "m_BeforeStepsLabel";
            this.m_BeforeStepsLabel.Size = new System.Drawing.Size(302, 103);
            this.m_BeforeStepsLabel.TabIndex = 0;
            this.m_BeforeStepsLabel.Text = "A copy of this company was previously connected to AR Automation. To sync this co" + "mpany with AR Automation";
            // 
            // m_StepsTableLayoutPanel
            // 
            this.m_StepsTableLayoutPanel.ColumnCount = 2;
            this.m_StepsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.m_StepsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 92F));
            this.m_StepsTableLayoutPanel.Controls.Add(this.m_Step1ItemLabel, 0, 0);
            this.m_StepsTableLayoutPanel.Controls.Add(this.m_Step1TextLabel, 1, 0);
            this.m_StepsTableLayoutPanel.Controls.Add(this.m_Step2ItemLabel, 0, 1);
            this.m_StepsTableLayoutPanel.Controls.Add(this.m_Step2TextLabel, 1, 1);
            this.m_StepsTableLayoutPanel.Location = new System.Drawing.Point(66, 66);
            this.m_StepsTableLayoutPanel.Name = "m_StepsTableLayoutPanel";
            this.m_StepsTableLayoutPanel.RowCount = 2;
            this.m_StepsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_StepsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_StepsTableLayoutPanel.Size = new System.Drawing.Size(302, 40);
            this.m_StepsTableLayoutPanel.TabIndex = 0;
            // 
            // m_Step1ItemLabel
            // 
            this.m_Step1ItemLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Step1ItemLabel.Location = new System.Drawing.Point(5, 0);
            this.m_Step1ItemLabel.Name = "m_Step1ItemLabel";
            this.m_Step1ItemLabel.Size = new System.Drawing.Size(16, 20);
            this.m_Step1ItemLabel.TabIndex = 0;
            this.m_Step1ItemLabel.Text = "1.";
            // 
            // m_Step1TextLabel
            // 
            this.m_Step1TextLabel.Location = new System.Drawing.Point(27, 0);
            this.m_Step1TextLabel.Name = "m_Step1TextLabel";
            this.m_Step1TextLabel.Size = new System.Drawing.Size(272, 20);
            this.m_Step1TextLabel.TabIndex = 0;
            this.m_Step1TextLabel.Text = "Disconnect the copy from AR Automation (if possible)";
            // 
            // m_Step2ItemLabel
            // 
            this.m_Step2ItemLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Step2ItemLabel.Location = new System.Drawing.Point(5, 20);
            this.m_Step2ItemLabel.Name = "m_Step2ItemLabel";
            this.m_Step2ItemLabel.Size = new System.Drawing.Size(16, 20);
            this.m_Step2ItemLabel.TabIndex = 0;
            this.m_Step2ItemLabel.Text = "2.";
            // 
            // m_Step2TextLabel
            // 
            this.m_Step2TextLabel.Location = new System.Drawing.Point(27, 20);
            this.m_Step2TextLabel.Name = "m_Step2TextLabel";
            this.m_Step2TextLabel.Size = new System.Drawing.Size(272, 20);
            this.m_Step2TextLabel.TabIndex = 0;
            this.m_Step2TextLabel.Text = "Make this company the primary company for sync";
            // 
            // m_SeparatorLabel
            // 
            this.m_SeparatorLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_SeparatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_SeparatorLabel.Location = new System.Drawing.Point(12, 150);
            this.m_SeparatorLabel.Name = "m_SeparatorLabel";
            this.m_SeparatorLabel.Size = new System.Drawing.Size(356, 2);
            this.m_SeparatorLabel.TabIndex = 0;
            // 
            // m_LearnMoreLink
            // 
            this.m_LearnMoreLink.AutoSize = true;
            this.m_LearnMoreLink.Location = new System.Drawing.Point(63, 125);
            this.m_LearnMoreLink.Name = "m_LearnMoreLink";
            this.m_LearnMoreLink.Size = new System.Drawing.Size(231, 13);
            this.m_LearnMoreLink.TabIndex = 2;
            this.m_LearnMoreLink.TabStop = true;
            this.m_LearnMoreLink.Text = "Learn more about updating the primary machine";
            this.m_LearnMoreLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_LearnMoreLink_LinkClicked);
            // 
            // MakePrimarySync
            // 
            this.AcceptButton = this.m_OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(397, 203);
            this.Controls.Add(this.m_LearnMoreLink);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_messageIcon);
            this.Controls.Add(this.m_SeparatorLabel);
            this.Controls.Add(this.m_StepsTableLayoutPanel);
            this.Controls.Add(this.m_BeforeStepsLabel);
            this.Name = "MakePrimarySync";
            this.ShowIcon = false;
            this.Text = "Make primary machine for sync";
            this.Controls.SetChildIndex(this.m_BeforeStepsLabel, 0);
            this.Controls.SetChildIndex(this.m_StepsTableLayoutPanel, 0);
            this.Controls.SetChildIndex(this.m_SeparatorLabel, 0);
            this.Controls.SetChildIndex(this.m_messageIcon, 0);
            this.Controls.SetChildIndex(this.m_CancelButton, 0);
            this.Controls.SetChildIndex(this.m_OKButton, 0);
            this.Controls.SetChildIndex(this.m_LearnMoreLink, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.m_StepsTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
