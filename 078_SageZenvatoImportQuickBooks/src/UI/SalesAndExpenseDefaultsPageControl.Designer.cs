using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
  [DesignTimeVisible(false)]
  partial class SalesAndExpenseDefaultsPageControl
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
      Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider zenvatoContentProvider5;
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalesAndExpenseDefaultsPageControl));
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      this.lblContent21 = new System.Windows.Forms.Label();
      this.m_sdeSalesAccount = new Sage.Zenvato.UI.Controls.VirtualSDE();
      this.m_sdeExpenseAccount = new Sage.Zenvato.UI.Controls.VirtualSDE();
      this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
      this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
      this.zenvatoLabel3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
      zenvatoContentProvider5 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
      this.SuspendLayout();
      // 
      // m_toolTipCtrlrEmbeddedHelp
      // 
      this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = zenvatoContentProvider5;
      this.m_toolTipCtrlrEmbeddedHelp.Parent = this;

      // 
      // lblContent21
      // 
      this.lblContent21.AutoSize = true;
      this.lblContent21.Location = new System.Drawing.Point(7, 15);
      this.lblContent21.Name = "lblContent21";
      this.lblContent21.Size = new System.Drawing.Size(360, 13);
      this.lblContent21.TabIndex = 24;
      this.lblContent21.Text = "Select the default sales and expense accounts for use with this company.";
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent21, null);
      // 
      // m_sdeSalesAccount
      // 
      this.m_sdeSalesAccount.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.None;
      this.m_sdeSalesAccount.DropBoxSize = new System.Drawing.Size(335, 172);
      this.m_sdeSalesAccount.EditEnabled = false;
      this.m_sdeSalesAccount.Location = new System.Drawing.Point(262, 108);
      this.m_sdeSalesAccount.Name = "m_sdeSalesAccount";
      this.m_sdeSalesAccount.PromptColor = System.Drawing.SystemColors.GrayText;
      this.m_sdeSalesAccount.Size = new System.Drawing.Size(182, 21);
      this.m_sdeSalesAccount.SortEnabled = false;
      this.m_sdeSalesAccount.TabIndex = 32;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_sdeSalesAccount, null);
      this.m_sdeSalesAccount.ValidateOnKeyPress = true;
      // 
      // m_sdeExpenseAccount
      // 
      this.m_sdeExpenseAccount.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.None;
      this.m_sdeExpenseAccount.DropBoxSize = new System.Drawing.Size(335, 172);
      this.m_sdeExpenseAccount.EditEnabled = false;
      this.m_sdeExpenseAccount.Location = new System.Drawing.Point(262, 138);
      this.m_sdeExpenseAccount.Name = "m_sdeExpenseAccount";
      this.m_sdeExpenseAccount.PromptColor = System.Drawing.SystemColors.GrayText;
      this.m_sdeExpenseAccount.Size = new System.Drawing.Size(182, 21);
      this.m_sdeExpenseAccount.SortEnabled = false;
      this.m_sdeExpenseAccount.TabIndex = 33;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_sdeExpenseAccount, null);
      this.m_sdeExpenseAccount.ValidateOnKeyPress = true;
      // 
      // zenvatoLabel1
      // 
      this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
      hotSpotInfo5.Color = null;
      hotSpotInfo5.HelpId = null;
      hotSpotInfo5.HoverColor = null;
      hotSpotInfo5.ID = null;
      hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
      hotSpotInfo5.Value = resources.GetString("hotSpotInfo5.Value");
      this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
      this.zenvatoLabel1.Location = new System.Drawing.Point(7, 50);
      this.zenvatoLabel1.Name = "zenvatoLabel1";
      this.zenvatoLabel1.Size = new System.Drawing.Size(609, 41);
      this.zenvatoLabel1.StatusString = null;
      this.zenvatoLabel1.TabIndex = 34;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
      // 
      // zenvatoLabel2
      // 
      this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
      hotSpotInfo6.Color = null;
      hotSpotInfo6.HelpId = null;
      hotSpotInfo6.HoverColor = null;
      hotSpotInfo6.ID = null;
      hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
      hotSpotInfo6.Value = "Default ";
      hotSpotInfo7.Color = null;
      hotSpotInfo7.HelpId = "000025";
      hotSpotInfo7.HoverColor = null;
      hotSpotInfo7.ID = null;
      hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
      hotSpotInfo7.Value = "sales account:";
      this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6,
        hotSpotInfo7};
      this.zenvatoLabel2.Location = new System.Drawing.Point(144, 111);
      this.zenvatoLabel2.Name = "zenvatoLabel2";
      this.zenvatoLabel2.Size = new System.Drawing.Size(117, 23);
      this.zenvatoLabel2.StatusString = null;
      this.zenvatoLabel2.TabIndex = 35;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel2, null);
      // 
      // zenvatoLabel3
      // 
      this.zenvatoLabel3.BackColor = System.Drawing.Color.Transparent;
      hotSpotInfo8.Color = null;
      hotSpotInfo8.HelpId = null;
      hotSpotInfo8.HoverColor = null;
      hotSpotInfo8.ID = null;
      hotSpotInfo8.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
      hotSpotInfo8.Value = "Default ";
      hotSpotInfo9.Color = null;
      hotSpotInfo9.HelpId = "000026";
      hotSpotInfo9.HoverColor = null;
      hotSpotInfo9.ID = null;
      hotSpotInfo9.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
      hotSpotInfo9.Value = "expense account:";
      this.zenvatoLabel3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8,
        hotSpotInfo9};
      this.zenvatoLabel3.Location = new System.Drawing.Point(127, 139);
      this.zenvatoLabel3.Name = "zenvatoLabel3";
      this.zenvatoLabel3.Size = new System.Drawing.Size(135, 23);
      this.zenvatoLabel3.StatusString = null;
      this.zenvatoLabel3.TabIndex = 36;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel3, null);
      // 
      // SalesAndExpenseDefaultsPageControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.Controls.Add(this.zenvatoLabel3);
      this.Controls.Add(this.zenvatoLabel2);
      this.Controls.Add(this.zenvatoLabel1);
      this.Controls.Add(this.m_sdeExpenseAccount);
      this.Controls.Add(this.m_sdeSalesAccount);
      this.Controls.Add(this.lblContent21);
      this.Name = "SalesAndExpenseDefaultsPageControl";
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
      this.Controls.SetChildIndex(this.lblContent21, 0);
      this.Controls.SetChildIndex(this.m_sdeSalesAccount, 0);
      this.Controls.SetChildIndex(this.m_sdeExpenseAccount, 0);
      this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
      this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
      this.Controls.SetChildIndex(this.zenvatoLabel3, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblContent21;
    private VirtualSDE m_sdeExpenseAccount;
    private VirtualSDE m_sdeSalesAccount;
    private ZenvatoLabel zenvatoLabel2;
    private ZenvatoLabel zenvatoLabel1;
    private ZenvatoLabel zenvatoLabel3;



  }
}
