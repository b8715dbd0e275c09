namespace Sage.Zenvato.BelviVan.UI
{
  partial class IntroductionPageControl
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
      Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
      m_lblAbout = new System.Windows.Forms.Label();
      m_lblInstructions = new System.Windows.Forms.LinkLabel();
      SuspendLayout();
      // 
      // m_toolTipCtrlrEmbeddedHelp
      // 
      m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider;
      m_toolTipCtrlrEmbeddedHelp.Parent = this;
      // 
      // m_lblAbout
      // 
      m_lblAbout.Anchor = System.Windows.Forms.AnchorStyles.Top;
      m_lblAbout.BackColor = System.Drawing.Color.Transparent;
      m_lblAbout.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_lblAbout.Location = new System.Drawing.Point(14, 14);
      m_lblAbout.Name = "m_lblAbout";
      m_lblAbout.Size = new System.Drawing.Size(568, 57);
      m_lblAbout.TabIndex = 24;
      m_lblAbout.Text = "Connect Sage 50 with Mobile Invoicing so you can harness the power of the cloud. Start by uploading your Sage 50 accounts to Sage Business Cloud Accounting.";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_lblAbout, null);
      // 
      // m_lblInstructions
      // 
      m_lblInstructions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      m_lblInstructions.LinkArea = new System.Windows.Forms.LinkArea(0, 55);
      m_lblInstructions.Location = new System.Drawing.Point(24, 64);
      m_lblInstructions.Name = "m_lblInstructions";
      m_lblInstructions.Size = new System.Drawing.Size(572, 63);
      m_lblInstructions.TabIndex = 25;
      m_lblInstructions.TabStop = true;
      m_lblInstructions.Text = "Learn how to set up your Sage Business Cloud Accounting company before you sync. If your company is already set up, you can start downloading transactions right away!\r\n\r\nClick Next to begin setup.";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(m_lblInstructions, null);
      m_lblInstructions.UseCompatibleTextRendering = true;
      m_lblInstructions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnLinkLabelBelviVanIntroductionHyperlinkClick);
      // 
      // IntroductionPageControl
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(m_lblInstructions);
      Controls.Add(m_lblAbout);
      Name = "IntroductionPageControl";
      m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
      Controls.SetChildIndex(m_lblAbout, 0);
      Controls.SetChildIndex(m_lblInstructions, 0);
      ResumeLayout(false);
    }

    private System.Windows.Forms.Label m_lblAbout;
    private System.Windows.Forms.LinkLabel m_lblInstructions;
  }
}
