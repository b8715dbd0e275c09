/*
 * A text box holding a web address beside a button that opens it through the shell, falling back
 * to a fixed address when the box is empty. On creation it builds automation IDs for both child
 * controls from the name of the control that sits directly on an enclosing TabPage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Peach = Sage.Zenvato;
using SageUI = Sage.DALRONO.RALNONO.Framework.UI;
namespace Sage.Zenvato.UI.Controls
{
    [DesignTimeVisible(true)]
    public class ZenvatoURLControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
        private SageUI.Controls.SageButton m_buttonURL;
        private SageUI.Controls.SageTextBox m_textBoxURL;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		public ZenvatoURLControl()
		{
			InitializeComponent();
		    // Runs after InitializeComponent, because the button exists only from then on.
		    m_buttonURL.Image = Peach.Common.ResourceManager.Instance.GetImage("ZenvatoURLControl.URLButtonNoText");
		}

        private void m_buttonUrl_Click(object sender, EventArgs e)
        {
            // Only an exactly empty string uses the fallback; whitespace-only text is passed to
            // Process.Start as it is.
            if (URLAddress == "")
            {
                System.Diagnostics.Process.Start("https://www.vendor.example");
            }
            else
            {
            System.Diagnostics.Process.Start(URLAddress);
            }
        }

        public string URLAddress
        {
            get
            {
                return m_textBoxURL.Text;
            }
            set
            {
                m_textBoxURL.Text = value;
            }
        }
        protected override void OnCreateControl()
        {
            Control pCrumb = this;
            string tabTitle = "";
            // Walks up the parent chain and takes the Name of the control whose parent is a
            // TabPage, not the page's own name. Example: this control named "urlCtl" inside panel
            // "pnl" on a TabPage gives "pnl_urlCtl_m_textBoxURL"; with no TabPage above it, the ID
            // starts with "_".
            while (pCrumb.Parent != null)
            {
                if (pCrumb.Parent.GetType().UnderlyingSystemType.Name == "TabPage")
                {
                    tabTitle = pCrumb.Name;
                    break;
                }
                pCrumb = pCrumb.Parent;
            }

            m_textBoxURL.OverridesAutomationID = tabTitle + "_" + this.Name + "_" + m_textBoxURL.Name;
            m_textBoxURL.OverridesAutomationName = "";

            m_buttonURL.OverridesAutomationID = tabTitle + "_" + this.Name + "_" + m_textBoxURL.Name;
            m_buttonURL.OverridesAutomationName = "";
            
            base.OnCreateControl();
        }
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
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
            this.m_buttonURL = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.m_textBoxURL = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonURL
            // 
            this.m_buttonURL.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonURL.Location = new System.Drawing.Point(270, 0);
            this.m_buttonURL.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonURL.Name = "m_buttonURL";
            this.m_buttonURL.Size = new System.Drawing.Size(21, 21);
            this.m_buttonURL.TabIndex = 3;
            this.m_buttonURL.TabStop = false;
            this.m_buttonURL.UseVisualStyleBackColor = false;
            this.m_buttonURL.Click += new System.EventHandler(this.m_buttonUrl_Click);
            // 
            // m_textBoxURL
            // 
            this.m_textBoxURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxURL.Location = new System.Drawing.Point(0, 0);
            this.m_textBoxURL.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBoxURL.MaxLength = 255;
            this.m_textBoxURL.Name = "m_textBoxURL";
            this.m_textBoxURL.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBoxURL.Size = new System.Drawing.Size(267, 20);
            this.m_textBoxURL.StatusString = null;
            this.m_textBoxURL.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.Controls.Add(this.m_buttonURL, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_textBoxURL, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 21);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(291, 21);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // ZenvatoURLControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(0, 21);
            this.Name = "ZenvatoURLControl";
            this.Size = new System.Drawing.Size(291, 21);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
