namespace Sage.Zenvato.BelviVan.UI
{
  partial class SetupAccountsPageControl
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
      m_lblMapProgress = new System.Windows.Forms.Label();
      m_imgProgess = new Sage.Zenvato.UI.Controls.AnimatedPictureBox();
      m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
      m_lblDetails = new System.Windows.Forms.Label();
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
      m_lblInstructions.BackColor = System.Drawing.Color.Transparent;
      m_lblInstructions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_lblInstructions.Location = new System.Drawing.Point(14, 14);
      m_lblInstructions.Name = "m_lblInstructions";
      m_lblInstructions.Size = new System.Drawing.Size(593, 30);
      m_lblInstructions.TabIndex = 25;
      m_lblInstructions.Text = "Match your Sage Business Cloud Accounting categories (accounts) to Sage 50 accounts. Use the search tool ";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_lblInstructions, null);
      // 
      // m_lblMapProgress
      // 
      m_lblMapProgress.BackColor = System.Drawing.Color.Transparent;
      m_lblMapProgress.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_lblMapProgress.Location = new System.Drawing.Point(48, 135);
      m_lblMapProgress.Name = "m_lblMapProgress";
      m_lblMapProgress.Size = new System.Drawing.Size(490, 19);
      m_lblMapProgress.TabIndex = 29;
      m_lblMapProgress.Text = "Map and Upload";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_lblMapProgress, null);
      // 
      // m_imgProgess
      // 
      m_imgProgess.Animate = false;
      m_imgProgess.AnimationSpeed = 500;
      m_imgProgess.Location = new System.Drawing.Point(26, 135);
      m_imgProgess.Name = "m_imgProgess";
      m_imgProgess.Size = new System.Drawing.Size(16, 16);
      m_imgProgess.TabIndex = 30;
      m_imgProgess.TabStop = false;
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_imgProgess, null);
      // 
      // m_backgroundWorker
      // 
      m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_backgroundWorker_DoWork);
      m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
      // 
      // m_lblDetails
      // 
      m_lblDetails.Anchor = System.Windows.Forms.AnchorStyles.Top;
      m_lblDetails.BackColor = System.Drawing.Color.Transparent;
      m_lblDetails.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_lblDetails.Location = new System.Drawing.Point(14, 44);
      m_lblDetails.Name = "m_lblDetails";
      m_lblDetails.Size = new System.Drawing.Size(593, 50);
      m_lblDetails.TabIndex = 31;
      m_lblDetails.Text = "Text Here";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_lblDetails, null);
      // 
      // m_btnRetry
      // 
      m_btnRetry.Location = new System.Drawing.Point(190, 160);
      m_btnRetry.Name = "m_btnRetry";
      m_btnRetry.OverridesAutomationID = null;
      m_btnRetry.OverridesAutomationName = null;
      m_btnRetry.Size = new System.Drawing.Size(92, 27);
      m_btnRetry.TabIndex = 32;
      m_btnRetry.Text = "Retry";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_btnRetry, null);
      m_btnRetry.UseVisualStyleBackColor = true;
      m_btnRetry.Visible = false;
      m_btnRetry.Click += new System.EventHandler(m_btnRetry_Click);
      // 
      // SetupAccountsPageControl
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(m_btnRetry);
      Controls.Add(m_lblDetails);
      Controls.Add(m_imgProgess);
      Controls.Add(m_lblMapProgress);
      Controls.Add(m_lblInstructions);
      Name = "SetupAccountsPageControl";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
      Controls.SetChildIndex(m_lblInstructions, 0);
      Controls.SetChildIndex(m_lblMapProgress, 0);
      Controls.SetChildIndex(m_imgProgess, 0);
      Controls.SetChildIndex(m_lblDetails, 0);
      Controls.SetChildIndex(m_btnRetry, 0);
      ((System.ComponentModel.ISupportInitialize)m_imgProgess).EndInit();
      ResumeLayout(false);
    }

    private System.Windows.Forms.Label m_lblInstructions;
    private System.Windows.Forms.Label m_lblMapProgress;
    private Sage.Zenvato.UI.Controls.AnimatedPictureBox m_imgProgess;
    private System.ComponentModel.BackgroundWorker m_backgroundWorker;
    private System.Windows.Forms.Label m_lblDetails;
    private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_btnRetry;
  }
}
