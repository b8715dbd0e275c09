using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Summary description for EnterEmployeeSalaryHistoryPageControl.
    /// </summary>
    [DesignTimeVisible(false)]
    public class EnterEmployeeSalaryHistoryPageControl : BasePageControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pboEmpSalHistory;
        private System.Windows.Forms.Label lblContent89;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel2;
        private Sage.Zenvato.UI.Controls.ZenvatoButton btnEmployeeBegBalances;

        public EnterEmployeeSalaryHistoryPageControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        private void btnEmployeeBegBalances_Click(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterEmployeeSalaryHistoryPageControl));
            this.pboEmpSalHistory = new System.Windows.Forms.PictureBox();
            this.lblContent89 = new System.Windows.Forms.Label();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.btnEmployeeBegBalances = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            ((System.ComponentModel.ISupportInitialize)(this.pboEmpSalHistory)).BeginInit();
            this.SuspendLayout();
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).Parent = this;
            // 
            // pboEmpSalHistory
            // 
            this.pboEmpSalHistory.BackColor = System.Drawing.Color.Transparent;
            this.pboEmpSalHistory.Image = ((System.Drawing.Image)(resources.GetObject("pboEmpSalHistory.Image")));
            this.pboEmpSalHistory.Location = new System.Drawing.Point(28, 101);
            this.pboEmpSalHistory.Name = "pboEmpSalHistory";
            this.pboEmpSalHistory.Size = new System.Drawing.Size(567, 232);
            this.pboEmpSalHistory.TabIndex = 30;
            this.pboEmpSalHistory.TabStop = false;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.pboEmpSalHistory, null);
            // 
            // lblContent89
            // 
            this.lblContent89.AutoSize = true;
            this.lblContent89.Location = new System.Drawing.Point(7, 51);
            this.lblContent89.Name = "lblContent89";
            this.lblContent89.Size = new System.Drawing.Size(597, 39);
            this.lblContent89.TabIndex = 25;
            this.lblContent89.Text = resources.GetString("lblContent89.Text");
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.lblContent89, null);
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "When you are done, click " },
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Bold = true, Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "Next" },
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = " to continue." }};
            this.zenvatoLabel1.Location = new System.Drawing.Point(404, 348);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(239, 23);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 36;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.zenvatoLabel1, null);
            // 
            // zenvatoLabel2
            // 
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "The salary history information you need to enter may be found on the " },
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = "16271", HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline, Value = "Payroll Liability Balance" },
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = " report in QuickBooks. To enter salary history, click the " },
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Bold = true, Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "Enter Employee Beginning Balances" },
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = " button below." }};
            this.zenvatoLabel2.Location = new System.Drawing.Point(7, 16);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(600, 35);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 37;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.zenvatoLabel2, null);
            // 
            // btnEmployeeBegBalances
            // 
            this.btnEmployeeBegBalances.Location = new System.Drawing.Point(8, 348);
            this.btnEmployeeBegBalances.Name = "btnEmployeeBegBalances";
            this.btnEmployeeBegBalances.Size = new System.Drawing.Size(194, 23);
            this.btnEmployeeBegBalances.TabIndex = 38;
            this.btnEmployeeBegBalances.Text = "Enter Employee Beginning Balances";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this.btnEmployeeBegBalances, null);
            this.btnEmployeeBegBalances.UseVisualStyleBackColor = true;
            this.btnEmployeeBegBalances.Click += new System.EventHandler(this.btnEmployeeBegBalances_Click_1);
            // 
            // EnterEmployeeSalaryHistoryPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.btnEmployeeBegBalances);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.pboEmpSalHistory);
            this.Controls.Add(this.lblContent89);
            this.Name = "EnterEmployeeSalaryHistoryPageControl";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)(this.m_toolTipCtrlrEmbeddedHelp)).SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lblContent89, 0);
            this.Controls.SetChildIndex(this.pboEmpSalHistory, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            this.Controls.SetChildIndex(this.btnEmployeeBegBalances, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pboEmpSalHistory)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btnEmployeeBegBalances_Click_1(object sender, EventArgs e)
        {
            LaunchUnmanagedWindow.LaunchEmployeeBeginningBalances(new string[0]);
        }
    }
}
