/*
 * Shows a page where the user reviews and fills in Sage 50 account IDs in a grid with name, type,
 * QuickBooks number and ID columns, beneath instruction labels. Other code reaches the grid
 * through MissingAccountNumbersGrid. Two underlined label links each open a help topic through
 * PAWHelp.
 */
using System;
using Sage.DALRONO.RALNONO.Import;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Import;
using Sage.Zenvato.Import.QuickBooks;
using Sage.Zenvato.DataAccess;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls.RalnefenGridView;

using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
	using System.ComponentModel;

	[DesignTimeVisible(false)]
	public class MissingAccountNumbersPageControl	: BasePageControl
	{
		#region Constructors

		public MissingAccountNumbersPageControl()
		{
			InitializeComponent();
		}
		#endregion

		#region Members

		private System.ComponentModel.IContainer components;
		private Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid ptgvMissingAcctNos;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel lblAccountsAutoNo;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel lblAcctConverted;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel2;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel3;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAcctName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colType;
		private System.Windows.Forms.DataGridViewTextBoxColumn colQBNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPTAcctId;
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the designer-built grid so code outside this class can fill and read its rows,
		/// since this class adds no rows itself.
		/// </summary>
		public Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid MissingAccountNumbersGrid { get { return this.ptgvMissingAcctNos; } }
		#endregion

		private void lblAccountsAutoNo_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			// Passes this control's window handle and a numeric help topic ID; the handler below
			// differs only in that ID.
			PAWHelp.ShowOurHelp(Handle.ToInt32(), 17590);
		}

		private void lblAcctConverted_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
		{
			PAWHelp.ShowOurHelp(Handle.ToInt32(), 17591);
		}

		#region Display Code

		protected override void Dispose(bool disposing)
		{
			// Owned components are released only when disposing is true, but the base cleanup runs
			// in both cases.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The ID column limits typed input to 15 characters. Each SetChildIndex call to 0 moves
		/// its control to the front, so zenvatoLabel3, placed last, ends up first in the child
		/// order.
		/// </summary>
		private void InitializeComponent()
		{
			Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MissingAccountNumbersPageControl));
			this.ptgvMissingAcctNos = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
			this.colAcctName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colQBNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPTAcctId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.lblAccountsAutoNo = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.lblAcctConverted = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.zenvatoLabel3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			((System.ComponentModel.ISupportInitialize)(this.ptgvMissingAcctNos)).BeginInit();
			this.SuspendLayout();
			//
			// m_toolTipCtrlrEmbeddedHelp
			//
			this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
			this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
			//
			// ptgvMissingAcctNos
			//
			this.ptgvMissingAcctNos.AllowUserToAddRows = false;
			this.ptgvMissingAcctNos.AllowUserToDeleteRows = false;
			this.ptgvMissingAcctNos.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
			this.ptgvMissingAcctNos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.ptgvMissingAcctNos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.ptgvMissingAcctNos.AutofillColumns = true;
			this.ptgvMissingAcctNos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.ptgvMissingAcctNos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.ptgvMissingAcctNos.ColumnHeadersHeight = 21;
			this.ptgvMissingAcctNos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.ptgvMissingAcctNos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAcctName,
            this.colType,
            this.colQBNo,
            this.colPTAcctId});
			this.ptgvMissingAcctNos.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.ptgvMissingAcctNos.Location = new System.Drawing.Point(31, 143);
			this.ptgvMissingAcctNos.MultiSelect = false;
			this.ptgvMissingAcctNos.Name = "ptgvMissingAcctNos";
			this.ptgvMissingAcctNos.PaintOurBackgroundGridLines = true;
			this.ptgvMissingAcctNos.RowHeadersVisible = false;
			this.ptgvMissingAcctNos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.ptgvMissingAcctNos.RowTemplate.Height = 17;
			this.ptgvMissingAcctNos.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ptgvMissingAcctNos.Selectable = true;
			this.ptgvMissingAcctNos.Size = new System.Drawing.Size(564, 170);
			this.ptgvMissingAcctNos.TabIndex = 1;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.ptgvMissingAcctNos, null);
			//
			// colAcctName
			//
			this.colAcctName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.colAcctName.DefaultCellStyle = dataGridViewCellStyle3;
			this.colAcctName.FillWeight = 134.8734F;
			this.colAcctName.HeaderText = "Name";
			this.colAcctName.Name = "colAcctName";
			//
			// colType
			//
			this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colType.FillWeight = 74.92386F;
			this.colType.HeaderText = "Type";
			this.colType.Name = "colType";
			//
			// colQBNo
			//
			this.colQBNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colQBNo.FillWeight = 95.0963F;
			this.colQBNo.HeaderText = "QuickBooks Number";
			this.colQBNo.Name = "colQBNo";
			//
			// colPTAcctId
			//
			this.colPTAcctId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colPTAcctId.FillWeight = 105.1064F;
			this.colPTAcctId.HeaderText = "Sage 50 Account ID";
			this.colPTAcctId.MaxInputLength = 15;
			this.colPTAcctId.Name = "colPTAcctId";
			//
			// zenvatoLabel1
			//
			this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo1.Value = "Please review the proposed Sage 50 account IDs. Enter any missing account IDs, and make edits as necessary. Then, click";
			hotSpotInfo2.Bold = true;
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo2.Value = " Next";
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = null;
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo3.Value = " to continue.";
			this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2,
        hotSpotInfo3};
			this.zenvatoLabel1.Location = new System.Drawing.Point(13, 102);
			this.zenvatoLabel1.Name = "zenvatoLabel1";
			this.zenvatoLabel1.Size = new System.Drawing.Size(587, 31);
			this.zenvatoLabel1.StatusString = null;
			this.zenvatoLabel1.TabIndex = 33;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
			//
			// lblAccountsAutoNo
			//
			this.lblAccountsAutoNo.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo4.Color = null;
			hotSpotInfo4.HelpId = null;
			hotSpotInfo4.HoverColor = null;
			hotSpotInfo4.ID = null;
			hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
			hotSpotInfo4.Value = "How are accounts auto numbered?";
			this.lblAccountsAutoNo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
			this.lblAccountsAutoNo.Location = new System.Drawing.Point(13, 328);
			this.lblAccountsAutoNo.Name = "lblAccountsAutoNo";
			this.lblAccountsAutoNo.Size = new System.Drawing.Size(184, 15);
			this.lblAccountsAutoNo.StatusString = null;
			this.lblAccountsAutoNo.TabIndex = 35;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblAccountsAutoNo, null);
			this.lblAccountsAutoNo.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.lblAccountsAutoNo_HotSpotClicked);
			//
			// lblAcctConverted
			//
			this.lblAcctConverted.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo5.Color = null;
			hotSpotInfo5.HelpId = null;
			hotSpotInfo5.HoverColor = null;
			hotSpotInfo5.ID = null;
			hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
			hotSpotInfo5.Value = "How are accounts converted?";
			this.lblAcctConverted.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
			this.lblAcctConverted.Location = new System.Drawing.Point(13, 355);
			this.lblAcctConverted.Name = "lblAcctConverted";
			this.lblAcctConverted.Size = new System.Drawing.Size(167, 15);
			this.lblAcctConverted.StatusString = null;
			this.lblAcctConverted.TabIndex = 36;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblAcctConverted, null);
			this.lblAcctConverted.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.lblAcctConverted_HotSpotClicked);
			//
			// zenvatoLabel2
			//
			this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo6.Color = null;
			hotSpotInfo6.HelpId = "000031";
			hotSpotInfo6.HoverColor = null;
			hotSpotInfo6.ID = null;
			hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
			hotSpotInfo6.Value = "Account IDs";
			hotSpotInfo7.Color = null;
			hotSpotInfo7.HelpId = null;
			hotSpotInfo7.HoverColor = null;
			hotSpotInfo7.ID = null;
			hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo7.Value = " are required in Sage 50. Some or all of your accounts in QuickBooks do not have account numbers, so we have automatically created the following Sage 50 account IDs.";
			this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6,
        hotSpotInfo7};
			this.zenvatoLabel2.Location = new System.Drawing.Point(13, 13);
			this.zenvatoLabel2.Name = "zenvatoLabel2";
			this.zenvatoLabel2.Size = new System.Drawing.Size(587, 30);
			this.zenvatoLabel2.StatusString = null;
			this.zenvatoLabel2.TabIndex = 37;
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
			hotSpotInfo8.Value = "If we were unable to create an account ID, the field in the Sage 50 Account ID column will be blank. Make sure that all blank IDs are filled before continuing.";
			hotSpotInfo9.Bold = true;
			hotSpotInfo9.Color = null;
			hotSpotInfo9.HelpId = null;
			hotSpotInfo9.HoverColor = null;
			hotSpotInfo9.ID = null;
			hotSpotInfo9.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo9.Value = " You can add IDs or change an ID we created by typing directly into the Sage 50 Account ID column.";
			this.zenvatoLabel3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8,
        hotSpotInfo9};
			this.zenvatoLabel3.Location = new System.Drawing.Point(13, 49);
			this.zenvatoLabel3.Name = "zenvatoLabel3";
			this.zenvatoLabel3.Size = new System.Drawing.Size(587, 45);
			this.zenvatoLabel3.StatusString = null;
			this.zenvatoLabel3.TabIndex = 38;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel3, null);
			//
			// MissingAccountNumbersPageControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.zenvatoLabel3);
			this.Controls.Add(this.zenvatoLabel2);
			this.Controls.Add(this.lblAcctConverted);
			this.Controls.Add(this.lblAccountsAutoNo);
			this.Controls.Add(this.zenvatoLabel1);
			this.Controls.Add(this.ptgvMissingAcctNos);
			this.Name = "MissingAccountNumbersPageControl";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
			this.Controls.SetChildIndex(this.ptgvMissingAcctNos, 0);
			this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
			this.Controls.SetChildIndex(this.lblAccountsAutoNo, 0);
			this.Controls.SetChildIndex(this.lblAcctConverted, 0);
			this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
			this.Controls.SetChildIndex(this.zenvatoLabel3, 0);
			((System.ComponentModel.ISupportInitialize)(this.ptgvMissingAcctNos)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
