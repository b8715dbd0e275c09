using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.AIDocCapture.UI.SetupWizard
{
    partial class Welcome
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private const string AI_DOC_CAPTURE_LEARN_MORE_LINK = "m_AIDocCaptureLearnMoreLink"; // corresponding text get assigned when UI text initialized

        private Label m_WelcomePageTitleLabel;
        private RichTextBox m_DescriptionRichTextbox;
        private ZenvatoLabel m_LearnMoreLinkLabel;
        private SolidCloudButton m_CloseButton;
        private SolidCloudButton m_ConnectButton;
        private Label m_HorizontalDividerLabel;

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
            this.m_WelcomePageTitleLabel = new System.Windows.Forms.Label();
            this.m_ConnectButton = new SolidCloudButton();
            this.m_CloseButton = new SolidCloudButton();
            this.m_LearnMoreLinkLabel = new ZenvatoLabel();
            this.m_DescriptionRichTextbox = new System.Windows.Forms.RichTextBox();
            this.m_HorizontalDividerLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_WelcomePageTitleLabel
            // 
            this.m_WelcomePageTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_WelcomePageTitleLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_WelcomePageTitleLabel.Location = new System.Drawing.Point(46, 81);
            this.m_WelcomePageTitleLabel.Name = "m_WelcomePageTitleLabel";
            this.m_WelcomePageTitleLabel.Size = new System.Drawing.Size(694, 39);
            this.m_WelcomePageTitleLabel.TabIndex = 0;
            this.m_WelcomePageTitleLabel.Text = "<m_WelcomePageTitleLabel>";
            // 
            // m_ConnectButton
            // 
            this.m_ConnectButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.m_ConnectButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_ConnectButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_ConnectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ConnectButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ConnectButton.ForeColor = System.Drawing.Color.White;
            this.m_ConnectButton.Location = new System.Drawing.Point(478, 548);
            this.m_ConnectButton.Name = "m_ConnectButton";
            this.m_ConnectButton.Size = new System.Drawing.Size(130, 45);
            this.m_ConnectButton.TabIndex = 2;
            this.m_ConnectButton.Text = "<m_ConnectButton>";
            this.m_ConnectButton.UseVisualStyleBackColor = false;
            this.m_ConnectButton.Click += new System.EventHandler(this.m_ConnectButton_Click);
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.m_CloseButton.BackColor = System.Drawing.Color.Transparent;
            this.m_CloseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CloseButton.FlatAppearance.BorderSize = 2;
            this.m_CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_CloseButton.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_CloseButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_CloseButton.Location = new System.Drawing.Point(624, 548);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(116, 45);
            this.m_CloseButton.TabIndex = 3;
            this.m_CloseButton.Text = "<m_CloseButton>";
            this.m_CloseButton.UseVisualStyleBackColor = false;
            this.m_CloseButton.Click += new System.EventHandler(this.m_CloseButton_Click);
            // 
            // m_LearnMoreLinkLabel
            // 
            this.m_LearnMoreLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_LearnMoreLinkLabel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LearnMoreLinkLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
                Color = "SeaGreen",
                EnableTextClickEvents = true,
                HelpId = null,
                HoverColor = null,
                ID = AI_DOC_CAPTURE_LEARN_MORE_LINK,
                Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HOTSPOT_URL,
                Value = "<m_LearnMoreLinkLabel hotspot[0]>" }};
            this.m_LearnMoreLinkLabel.Location = new System.Drawing.Point(68, 371);
            this.m_LearnMoreLinkLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LearnMoreLinkLabel.Name = "m_LearnMoreLinkLabel";
            this.m_LearnMoreLinkLabel.Size = new System.Drawing.Size(276, 20);
            this.m_LearnMoreLinkLabel.StatusString = null;
            this.m_LearnMoreLinkLabel.TabIndex = 0;
            this.m_LearnMoreLinkLabel.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_LearnMoreLinkLabel_Click);
            // 
            // m_DescriptionRichTextbox
            // 
            this.m_DescriptionRichTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DescriptionRichTextbox.BackColor = System.Drawing.Color.White;
            this.m_DescriptionRichTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_DescriptionRichTextbox.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DescriptionRichTextbox.Location = new System.Drawing.Point(68, 161);
            this.m_DescriptionRichTextbox.Name = "m_DescriptionRichTextbox";
            this.m_DescriptionRichTextbox.ReadOnly = true;
            this.m_DescriptionRichTextbox.Size = new System.Drawing.Size(672, 207);
            this.m_DescriptionRichTextbox.TabIndex = 0;
            this.m_DescriptionRichTextbox.TabStop = false;
            this.m_DescriptionRichTextbox.Text = "<m_DescriptionRichTextbox>";
            // 
            // m_HorizontalDividerLabel
            // 
            this.m_HorizontalDividerLabel.BackColor = System.Drawing.Color.DarkGray;
            this.m_HorizontalDividerLabel.Font = new System.Drawing.Font("Segoe UI", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_HorizontalDividerLabel.Location = new System.Drawing.Point(46, 523);
            this.m_HorizontalDividerLabel.Name = "m_HorizontalDividerLabel";
            this.m_HorizontalDividerLabel.Size = new System.Drawing.Size(694, 2);
            this.m_HorizontalDividerLabel.TabIndex = 4;
            // 
            // Welcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_HorizontalDividerLabel);
            this.Controls.Add(this.m_ConnectButton);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_WelcomePageTitleLabel);
            this.Controls.Add(this.m_LearnMoreLinkLabel);
            this.Controls.Add(this.m_DescriptionRichTextbox);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Welcome";
            this.Size = new System.Drawing.Size(784, 639);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
