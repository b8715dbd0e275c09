using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Sage.Zenvato.DataTypes;

using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.RalnefenGridView;


using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
  [DesignTimeVisible(false)]
  partial class ReviewListsPageControl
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
      Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider zenvatoContentProvider1;
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
      this.m_gridReviewLists = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
      this.colName = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGridTextboxColumn();
      this.colCustomerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colHashListKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.lblContent105 = new System.Windows.Forms.Label();
      this.m_comboReviewList = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
      this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
      zenvatoContentProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
      ((System.ComponentModel.ISupportInitialize)(this.m_gridReviewLists)).BeginInit();
      this.SuspendLayout();
      // 
      // m_toolTipCtrlrEmbeddedHelp
      // 
      this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = zenvatoContentProvider1;
      this.m_toolTipCtrlrEmbeddedHelp.Parent = this;

      // 
      // m_gridReviewLists
      // 
      this.m_gridReviewLists.AllowUserToAddRows = false;
      this.m_gridReviewLists.AllowUserToDeleteRows = false;
      this.m_gridReviewLists.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
      this.m_gridReviewLists.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.m_gridReviewLists.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.m_gridReviewLists.AutofillColumns = true;
      this.m_gridReviewLists.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
      this.m_gridReviewLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.m_gridReviewLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colCustomerId,
            this.colHashListKey});
      this.m_gridReviewLists.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.m_gridReviewLists.Location = new System.Drawing.Point(66, 94);
      this.m_gridReviewLists.MultiSelect = false;
      this.m_gridReviewLists.Name = "m_gridReviewLists";
      this.m_gridReviewLists.PaintOurBackgroundGridLines = true;
      this.m_gridReviewLists.RowHeadersVisible = false;
      this.m_gridReviewLists.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.m_gridReviewLists.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.m_gridReviewLists.Selectable = true;
      this.m_gridReviewLists.ShowCellErrors = false;
      this.m_gridReviewLists.Size = new System.Drawing.Size(494, 248);
      this.m_gridReviewLists.TabIndex = 1;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_gridReviewLists, null);

      // 
      // colName
      // 
      this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colName.EditControlSize = new System.Drawing.Size(100, 20);
      this.colName.FillWeight = 131.9797F;
      this.colName.HeaderText = "Name";
      this.colName.Name = "colName";
      this.colName.PromptColor = System.Drawing.SystemColors.GrayText;
      this.colName.ReadOnly = true;
      this.colName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      // 
      // colHashListKey
      // 
      this.colHashListKey.HeaderText = "";
      this.colHashListKey.Name = "colHashListKey";
      this.colHashListKey.Visible = false;
      // 
      // colCustomerId
      // 
      this.colCustomerId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colCustomerId.FillWeight = 68.02031F;
      this.colCustomerId.HeaderText = "Customer ID";
      this.colCustomerId.MaxInputLength = 20;
      this.colCustomerId.Name = "colCustomerId";
      // 
      // lblContent105
      // 
      this.lblContent105.AutoSize = true;
      this.lblContent105.Location = new System.Drawing.Point(64, 70);
      this.lblContent105.Name = "lblContent105";
      this.lblContent105.Size = new System.Drawing.Size(65, 13);
      this.lblContent105.TabIndex = 25;
      this.lblContent105.Text = "Select a list:";
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent105, null);
      // 
      // m_comboReviewList
      // 
      this.m_comboReviewList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboReviewList.Items.AddRange(new object[] {
            "--Select--",
            "Customers",
            "Vendors",
            "Employees/Sales Reps",
            "Inventory Items",
            "Jobs"});
      this.m_comboReviewList.Location = new System.Drawing.Point(133, 66);
      this.m_comboReviewList.Name = "m_comboReviewList";
      this.m_comboReviewList.SelectedValue = null;
      this.m_comboReviewList.Size = new System.Drawing.Size(169, 21);
      this.m_comboReviewList.TabIndex = 0;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboReviewList, null);
      // 
      // zenvatoLabel1
      // 
      this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
      hotSpotInfo1.Color = null;
      hotSpotInfo1.HelpId = null;
      hotSpotInfo1.HoverColor = null;
      hotSpotInfo1.ID = null;
      hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
      hotSpotInfo1.Value = "Select a list to review. From the list, you can edit IDs before they are converted " +
    "to Sage 50. When you have finished reviewing one more lists, click ";
      hotSpotInfo2.Bold = true;
      hotSpotInfo2.Color = null;
      hotSpotInfo2.HelpId = null;
      hotSpotInfo2.HoverColor = null;
      hotSpotInfo2.ID = null;
      hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
      hotSpotInfo2.Value = "Next ";
      hotSpotInfo3.Color = null;
      hotSpotInfo3.HelpId = null;
      hotSpotInfo3.HoverColor = null;
      hotSpotInfo3.ID = null;
      hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
      hotSpotInfo3.Value = "to start the conversion.";
      this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2,
        hotSpotInfo3};
      this.zenvatoLabel1.Location = new System.Drawing.Point(13, 14);
      this.zenvatoLabel1.Name = "zenvatoLabel1";
      this.zenvatoLabel1.Size = new System.Drawing.Size(579, 37);
      this.zenvatoLabel1.StatusString = null;
      this.zenvatoLabel1.TabIndex = 24;
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
      // 
      // ReviewListsPageControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.Controls.Add(this.zenvatoLabel1);
      this.Controls.Add(this.m_comboReviewList);
      this.Controls.Add(this.m_gridReviewLists);
      this.Controls.Add(this.lblContent105);
      this.Name = "ReviewListsPageControl";
      this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
      this.Controls.SetChildIndex(this.lblContent105, 0);
      this.Controls.SetChildIndex(this.m_gridReviewLists, 0);
      this.Controls.SetChildIndex(this.m_comboReviewList, 0);
      this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
      ((System.ComponentModel.ISupportInitialize)(this.m_gridReviewLists)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid m_gridReviewLists;
    private System.Windows.Forms.Label lblContent105;
    private Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx m_comboReviewList;
    private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
    private Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGridTextboxColumn colName;
    private System.Windows.Forms.DataGridViewTextBoxColumn colCustomerId;
    private System.Windows.Forms.DataGridViewTextBoxColumn colHashListKey;
  }
}
