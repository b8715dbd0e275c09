namespace Sage.Zenvato
{
    partial class BasePageControl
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
            this.lblRequiredFields = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_toolTipCtrlrEmbeddedHelp = new Sage.Zenvato.UI.Controls.ZenvatoToolTipController();
            this.SuspendLayout();
            // 
            // lblRequiredFields
            // 
            this.lblRequiredFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRequiredFields.BackColor = System.Drawing.Color.Transparent;
            this.lblRequiredFields.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequiredFields.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "*" },
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() { Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = " = required field" }};
            this.lblRequiredFields.Location = new System.Drawing.Point(476, 340);
            this.lblRequiredFields.Name = "lblRequiredFields";
            this.lblRequiredFields.Size = new System.Drawing.Size(131, 21);
            this.lblRequiredFields.StatusString = null;
            this.lblRequiredFields.TabIndex = 23;
            this.lblRequiredFields.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblRequiredFields, null);
            this.lblRequiredFields.Visible = false;
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.AutomaticDelay = 5000;
            this.m_toolTipCtrlrEmbeddedHelp.AutoPopDelay = 5000;
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = null;
            this.m_toolTipCtrlrEmbeddedHelp.InitialDelay = 500;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = null;
            this.m_toolTipCtrlrEmbeddedHelp.ReshowDelay = 100;
            // 
            // BasePageControl
            // 
            this.Controls.Add(this.lblRequiredFields);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BasePageControl";
            this.Size = new System.Drawing.Size(627, 374);
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.ResumeLayout(false);

        }

        #endregion

        private Sage.Zenvato.UI.Controls.ZenvatoLabel lblRequiredFields;
        protected Sage.Zenvato.UI.Controls.ZenvatoToolTipController m_toolTipCtrlrEmbeddedHelp;
    }
}
