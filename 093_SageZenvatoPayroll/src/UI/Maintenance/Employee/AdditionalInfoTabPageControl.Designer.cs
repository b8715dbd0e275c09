using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Payroll.UI.Maintenance.Employee
{
	partial class AdditionalInfoTabPageControl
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
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			this.m_groupEmergencyContact = new System.Windows.Forms.GroupBox();
			this.m_textBoxEmergencyContactPhone2 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_textBoxEmergencyContactPhone1 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_textBoxEmergencyContactRelationship = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_textBoxEmergencyContactName = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_labelPhone2 = new ZenvatoLabel();
			this.m_labelPhone1 = new ZenvatoLabel();
			this.m_labelRelationship = new ZenvatoLabel();
			this.m_labelName = new ZenvatoLabel();
			this.m_customFieldsCtrl = new Sage.Zenvato.UI.Controls.ZenvatoFlattenedCustomizableFieldsControl();
			this.m_sageToolTipController = new Sage.Zenvato.UI.Controls.ZenvatoToolTipController();
			this.m_groupEmergencyContact.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupEmergencyContact
			// 
			this.m_groupEmergencyContact.Controls.Add(this.m_textBoxEmergencyContactPhone2);
			this.m_groupEmergencyContact.Controls.Add(this.m_textBoxEmergencyContactPhone1);
			this.m_groupEmergencyContact.Controls.Add(this.m_textBoxEmergencyContactRelationship);
			this.m_groupEmergencyContact.Controls.Add(this.m_textBoxEmergencyContactName);
			this.m_groupEmergencyContact.Controls.Add(this.m_labelPhone2);
			this.m_groupEmergencyContact.Controls.Add(this.m_labelPhone1);
			this.m_groupEmergencyContact.Controls.Add(this.m_labelRelationship);
			this.m_groupEmergencyContact.Controls.Add(this.m_labelName);
			this.m_groupEmergencyContact.ForeColor = System.Drawing.Color.Black;
			this.m_groupEmergencyContact.Location = new System.Drawing.Point(17, 16);
			this.m_groupEmergencyContact.Name = "m_groupEmergencyContact";
			this.m_groupEmergencyContact.Size = new System.Drawing.Size(322, 126);
			this.m_groupEmergencyContact.TabIndex = 0;
			this.m_groupEmergencyContact.TabStop = false;
			this.m_groupEmergencyContact.Text = "Emergency Contact";
			this.m_sageToolTipController.SetToolTipKey(this.m_groupEmergencyContact, null);
			// 
			// m_textBoxEmergencyContactPhone2
			// 
			this.m_textBoxEmergencyContactPhone2.IsHostModal = false;
			this.m_textBoxEmergencyContactPhone2.Location = new System.Drawing.Point(102, 89);
			this.m_textBoxEmergencyContactPhone2.MaxLength = 19;
			this.m_textBoxEmergencyContactPhone2.Name = "m_textBoxEmergencyContactPhone2";
			this.m_textBoxEmergencyContactPhone2.OverridesAutomationID = "m_textBoxEmergencyContactPhone2";
			this.m_textBoxEmergencyContactPhone2.OverridesAutomationName = null;
			this.m_textBoxEmergencyContactPhone2.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBoxEmergencyContactPhone2.Size = new System.Drawing.Size(161, 20);
			this.m_textBoxEmergencyContactPhone2.TabIndex = 3;
			this.m_sageToolTipController.SetToolTipKey(this.m_textBoxEmergencyContactPhone2, null);
			// 
			// m_textBoxEmergencyContactPhone1
			// 
			this.m_textBoxEmergencyContactPhone1.IsHostModal = false;
			this.m_textBoxEmergencyContactPhone1.Location = new System.Drawing.Point(102, 66);
			this.m_textBoxEmergencyContactPhone1.MaxLength = 19;
			this.m_textBoxEmergencyContactPhone1.Name = "m_textBoxEmergencyContactPhone1";
			this.m_textBoxEmergencyContactPhone1.OverridesAutomationID = "m_textBoxEmergencyContactPhone1";
			this.m_textBoxEmergencyContactPhone1.OverridesAutomationName = null;
			this.m_textBoxEmergencyContactPhone1.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBoxEmergencyContactPhone1.Size = new System.Drawing.Size(161, 20);
			this.m_textBoxEmergencyContactPhone1.TabIndex = 2;
			this.m_sageToolTipController.SetToolTipKey(this.m_textBoxEmergencyContactPhone1, null);
			// 
			// m_textBoxEmergencyContactRelationship
			// 
			this.m_textBoxEmergencyContactRelationship.IsHostModal = false;
			this.m_textBoxEmergencyContactRelationship.Location = new System.Drawing.Point(102, 43);
			this.m_textBoxEmergencyContactRelationship.MaxLength = 15;
			this.m_textBoxEmergencyContactRelationship.Name = "m_textBoxEmergencyContactRelationship";
			this.m_textBoxEmergencyContactRelationship.OverridesAutomationID = "m_textBoxEmergencyContactRelationship";
			this.m_textBoxEmergencyContactRelationship.OverridesAutomationName = null;
			this.m_textBoxEmergencyContactRelationship.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBoxEmergencyContactRelationship.Size = new System.Drawing.Size(161, 20);
			this.m_textBoxEmergencyContactRelationship.TabIndex = 1;
			this.m_sageToolTipController.SetToolTipKey(this.m_textBoxEmergencyContactRelationship, null);
			// 
			// m_textBoxEmergencyContactName
			// 
			this.m_textBoxEmergencyContactName.IsHostModal = false;
			this.m_textBoxEmergencyContactName.Location = new System.Drawing.Point(102, 20);
			this.m_textBoxEmergencyContactName.MaxLength = 15;
			this.m_textBoxEmergencyContactName.Name = "m_textBoxEmergencyContactName";
			this.m_textBoxEmergencyContactName.OverridesAutomationID = "m_textBoxEmergencyContactName";
			this.m_textBoxEmergencyContactName.OverridesAutomationName = null;
			this.m_textBoxEmergencyContactName.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBoxEmergencyContactName.Size = new System.Drawing.Size(161, 20);
			this.m_textBoxEmergencyContactName.TabIndex = 0;
			this.m_sageToolTipController.SetToolTipKey(this.m_textBoxEmergencyContactName, null);
			// 
			// m_labelPhone2
			// 
			this.m_labelPhone2.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Tooltip;
			hotSpotInfo1.Value = "Phone &2:";
			this.m_labelPhone2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo1};
			this.m_labelPhone2.Location = new System.Drawing.Point(5, 91);
			this.m_labelPhone2.Name = "m_labelPhone2";
			this.m_labelPhone2.Size = new System.Drawing.Size(91, 16);
			this.m_labelPhone2.StatusString = null;
			this.m_labelPhone2.TabIndex = 16;
			this.m_labelPhone2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_sageToolTipController.SetToolTipKey(this.m_labelPhone2, null);
			// 
			// m_labelPhone1
			// 
			this.m_labelPhone1.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Tooltip;
			hotSpotInfo2.Value = "Phone &1:";
			this.m_labelPhone1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo2};
			this.m_labelPhone1.Location = new System.Drawing.Point(2, 68);
			this.m_labelPhone1.Name = "m_labelPhone1";
			this.m_labelPhone1.Size = new System.Drawing.Size(94, 16);
			this.m_labelPhone1.StatusString = null;
			this.m_labelPhone1.TabIndex = 14;
			this.m_labelPhone1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_sageToolTipController.SetToolTipKey(this.m_labelPhone1, null);
			// 
			// m_labelRelationship
			// 
			this.m_labelRelationship.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = null;
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Tooltip;
			hotSpotInfo3.Value = "&Relationship:";
			this.m_labelRelationship.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo3};
			this.m_labelRelationship.Location = new System.Drawing.Point(-1, 45);
			this.m_labelRelationship.Name = "m_labelRelationship";
			this.m_labelRelationship.Size = new System.Drawing.Size(97, 16);
			this.m_labelRelationship.StatusString = null;
			this.m_labelRelationship.TabIndex = 12;
			this.m_labelRelationship.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_sageToolTipController.SetToolTipKey(this.m_labelRelationship, null);
			// 
			// m_labelName
			// 
			this.m_labelName.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo4.Color = null;
			hotSpotInfo4.HelpId = null;
			hotSpotInfo4.HoverColor = null;
			hotSpotInfo4.ID = null;
			hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Tooltip;
			hotSpotInfo4.Value = "&Name:";
			this.m_labelName.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
		hotSpotInfo4};
			this.m_labelName.Location = new System.Drawing.Point(10, 22);
			this.m_labelName.Name = "m_labelName";
			this.m_labelName.Size = new System.Drawing.Size(86, 16);
			this.m_labelName.StatusString = null;
			this.m_labelName.TabIndex = 10;
			this.m_labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_sageToolTipController.SetToolTipKey(this.m_labelName, null);
			// 
			// m_customFieldsCtrl
			// 
			this.m_customFieldsCtrl.CenterGutter = 30F;
			this.m_customFieldsCtrl.ControlWidth = 186;
			this.m_customFieldsCtrl.LeftControlOffset = 20F;
			this.m_customFieldsCtrl.Location = new System.Drawing.Point(19, 150);
			this.m_customFieldsCtrl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.m_customFieldsCtrl.Name = "m_customFieldsCtrl";
			this.m_customFieldsCtrl.RightControlOffset = 20F;
			this.m_customFieldsCtrl.Size = new System.Drawing.Size(809, 92);
			this.m_customFieldsCtrl.TabIndex = 4;
			this.m_customFieldsCtrl.Title = "Customizable Fields";
			this.m_sageToolTipController.SetToolTipKey(this.m_customFieldsCtrl, null);
			this.m_customFieldsCtrl.CustomizeClicked += new Sage.Zenvato.UI.Controls.ZenvatoFlattenedCustomizableFieldsControl.CustomizeFieldsEventHandler(this.m_customFieldsCtrl_CustomizeClicked);
			// 
			// m_sageToolTipController
			// 
			this.m_sageToolTipController.AutomaticDelay = 5000;
			this.m_sageToolTipController.AutoPopDelay = 5000;
			this.m_sageToolTipController.ContentProvider = null;
			this.m_sageToolTipController.InitialDelay = 500;
			this.m_sageToolTipController.Parent = null;
			this.m_sageToolTipController.ReshowDelay = 100;
			// 
			// AdditionalInfoTabPageControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.m_customFieldsCtrl);
			this.Controls.Add(this.m_groupEmergencyContact);
			this.Name = "AdditionalInfoTabPageControl";
			this.Size = new System.Drawing.Size(854, 265);
			this.m_sageToolTipController.SetToolTipKey(this, null);
			this.m_groupEmergencyContact.ResumeLayout(false);
			this.m_groupEmergencyContact.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox m_groupEmergencyContact;
		private ZenvatoLabel m_labelName;
		private ZenvatoLabel m_labelPhone2;
		private ZenvatoLabel m_labelPhone1;
		private ZenvatoLabel m_labelRelationship;
		private ZenvatoTextBox m_textBoxEmergencyContactPhone2;
		private ZenvatoTextBox m_textBoxEmergencyContactPhone1;
		private ZenvatoTextBox m_textBoxEmergencyContactRelationship;
		private ZenvatoTextBox m_textBoxEmergencyContactName;
		ZenvatoToolTipController m_sageToolTipController;
		ZenvatoFlattenedCustomizableFieldsControl m_customFieldsCtrl;
	}
}
