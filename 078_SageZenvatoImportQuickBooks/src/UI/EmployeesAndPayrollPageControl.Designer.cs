using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
	/// <summary>
	/// Summary description for EmployeesAndPayrollPageControl.
	/// </summary>
	[DesignTimeVisible(false)]
	public class EmployeesAndPayrollPageControl : BasePageControl
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.RadioButton rdoSetupPayroll;
        private System.Windows.Forms.RadioButton rdoSkipPayroll;
        private System.Windows.Forms.Label lblContent3;

		public EmployeesAndPayrollPageControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public System.Windows.Forms.RadioButton SkipPayrollRadioButton
		{
			get { return rdoSkipPayroll; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{   
            this.rdoSetupPayroll = new System.Windows.Forms.RadioButton();
            this.rdoSkipPayroll = new System.Windows.Forms.RadioButton();
            this.lblContent3 = new System.Windows.Forms.Label();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.SuspendLayout();
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).Parent = this;
            // 
            // rdoSetupPayroll
            // 
            this.rdoSetupPayroll.AutoSize = true;
            this.rdoSetupPayroll.Location = new System.Drawing.Point(28, 140);
            this.rdoSetupPayroll.Name = "rdoSetupPayroll";
            this.rdoSetupPayroll.Size = new System.Drawing.Size(114, 17);
            this.rdoSetupPayroll.TabIndex = 33;
            this.rdoSetupPayroll.Text = "Set up payroll now";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.rdoSetupPayroll, null);
            this.rdoSetupPayroll.UseVisualStyleBackColor = true;
            // 
            // rdoSkipPayroll
            // 
            this.rdoSkipPayroll.AutoSize = true;
            this.rdoSkipPayroll.Checked = true;
            this.rdoSkipPayroll.Location = new System.Drawing.Point(28, 119);
            this.rdoSkipPayroll.Name = "rdoSkipPayroll";
            this.rdoSkipPayroll.Size = new System.Drawing.Size(215, 17);
            this.rdoSkipPayroll.TabIndex = 32;
            this.rdoSkipPayroll.TabStop = true;
            this.rdoSkipPayroll.Text = "Skip this step and start using Sage 50";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.rdoSkipPayroll, null);
            this.rdoSkipPayroll.UseVisualStyleBackColor = true;
            // 
            // lblContent3
            // 
            this.lblContent3.AutoSize = true;
            this.lblContent3.Location = new System.Drawing.Point(13, 97);
            this.lblContent3.Name = "lblContent3";
            this.lblContent3.Size = new System.Drawing.Size(136, 13);
            this.lblContent3.TabIndex = 31;
            this.lblContent3.Text = "What would you like to do?";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.lblContent3, null);
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "Since you have employees, you have the option to set up payroll and enter employee" +
                " salary history before you start using Sage 50." }};
            this.zenvatoLabel1.Location = new System.Drawing.Point(13, 22);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(564, 34);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 34;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.zenvatoLabel1, null);
            // 
            // zenvatoLabel2
            // 
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "If you will not be using Sage 50 for payroll or if you want to enter this informat" +
                "ion later, you can skip this step." }};
            this.zenvatoLabel2.Location = new System.Drawing.Point(13, 66);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(564, 23);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 35;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.zenvatoLabel2, null);
            // 
            // EmployeesAndPayrollPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.rdoSetupPayroll);
            this.Controls.Add(this.rdoSkipPayroll);
            this.Controls.Add(this.lblContent3);
            this.Name = "EmployeesAndPayrollPageControl";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lblContent3, 0);
            this.Controls.SetChildIndex(this.rdoSkipPayroll, 0);
            this.Controls.SetChildIndex(this.rdoSetupPayroll, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel2;
	}
}
