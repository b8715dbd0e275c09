namespace Sage.Zenvato.BelviVan.UI
{
  partial class SetupTaxesPageControl
  {
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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
      components = new System.ComponentModel.Container();
      Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
      m_lblInstructions = new System.Windows.Forms.Label();
      m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
      m_imgProgess = new Sage.Zenvato.UI.Controls.AnimatedPictureBox();
      m_lblMapProgress = new System.Windows.Forms.Label();
      m_labelDescription = new System.Windows.Forms.Label();
      m_btnRetry = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
      ((System.ComponentModel.ISupportInitialize)m_imgProgess).BeginInit();
      SuspendLayout();
      // 
      // m_toolTipCtrlrEmbeddedHelp
      // 
      m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider;
      m_toolTipCtrlrEmbeddedHelp.Parent = this;
      // 
      // m_lblInstructions
      // 
      m_lblInstructions.Anchor = System.Windows.Forms.AnchorStyles.Top;
      m_lblInstructions.AutoSize = true;
      m_lblInstructions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_lblInstructions.Location = new System.Drawing.Point(14, 14);
      m_lblInstructions.Name = "m_lblInstructions";
      m_lblInstructions.Size = new System.Drawing.Size(333, 16);
      m_lblInstructions.TabIndex = 25;
      m_lblInstructions.Text = "Match Sage 50 sales tax with Sage Business Cloud Accounting sales tax. ";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_lblInstructions, null);
      // 
      // m_backgroundWorker
      // 
      m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_backgroundWorker_DoWork);
      m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);
      // 
      // m_imgProgess
      // 
      m_imgProgess.Animate = false;
      m_imgProgess.AnimationSpeed = 500;
      m_imgProgess.Location = new System.Drawing.Point(26, 135);
      m_imgProgess.Name = "m_imgProgess";
      m_imgProgess.Size = new System.Drawing.Size(16, 16);
      m_imgProgess.TabIndex = 34;
      m_imgProgess.TabStop = false;
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_imgProgess, null);
      // 
      // m_lblMapProgress
      // 
      m_lblMapProgress.BackColor = System.Drawing.Color.Transparent;
      m_lblMapProgress.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_lblMapProgress.Location = new System.Drawing.Point(48, 135);
      m_lblMapProgress.Name = "m_lblMapProgress";
      m_lblMapProgress.Size = new System.Drawing.Size(559, 19);
      m_lblMapProgress.TabIndex = 33;
      m_lblMapProgress.Text = "Please wait while we map and upload your taxes.";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_lblMapProgress, null);
      // 
      // m_labelDescription
      // 
      m_labelDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_labelDescription.BackColor = System.Drawing.Color.Transparent;
      m_labelDescription.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_labelDescription.Location = new System.Drawing.Point(14, 44);
      m_labelDescription.Name = "m_labelDescription";
      m_labelDescription.Size = new System.Drawing.Size(593, 39);
      m_labelDescription.TabIndex = 36;
      m_labelDescription.Text = "Sales taxes will be mapped automatically. Any Sage 50 taxs that's missing from BelviVan will be uploaded.";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_labelDescription, null);
      // 
      // m_btnRetry
      // 
      m_btnRetry.Location = new System.Drawing.Point(141, 168);
      m_btnRetry.Name = "m_btnRetry";
      m_btnRetry.OverridesAutomationID = null;
      m_btnRetry.OverridesAutomationName = null;
      m_btnRetry.Size = new System.Drawing.Size(92, 27);
      m_btnRetry.TabIndex = 37;
      m_btnRetry.Text = "Retry";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_btnRetry, null);
      m_btnRetry.UseVisualStyleBackColor = true;
      m_btnRetry.Visible = false;
      m_btnRetry.Click += new System.EventHandler(m_btnRetry_Click);
      // 
      // SetupTaxesPageControl
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(m_btnRetry);
      Controls.Add(m_labelDescription);
      Controls.Add(m_imgProgess);
      Controls.Add(m_lblMapProgress);
      Controls.Add(m_lblInstructions);
      Name = "SetupTaxesPageControl";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
      Controls.SetChildIndex(m_lblInstructions, 0);
      Controls.SetChildIndex(m_lblMapProgress, 0);
      Controls.SetChildIndex(m_imgProgess, 0);
      Controls.SetChildIndex(m_labelDescription, 0);
      Controls.SetChildIndex(m_btnRetry, 0);
      ((System.ComponentModel.ISupportInitialize)m_imgProgess).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    private System.Windows.Forms.Label m_lblInstructions;
    private System.ComponentModel.BackgroundWorker m_backgroundWorker;
    private Sage.Zenvato.UI.Controls.AnimatedPictureBox m_imgProgess;
    private System.Windows.Forms.Label m_lblMapProgress;
    private System.Windows.Forms.Label m_labelDescription;
    private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_btnRetry;
  }
}
