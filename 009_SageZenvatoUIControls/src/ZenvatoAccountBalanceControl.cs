/*
 * User control that shows a balance-as-of caption beside a clickable, currency-formatted balance,
 * laid out in a two-column table split 60 and 40 percent. Setting AsOfDate rewrites the caption
 * from a resource string plus the date. Setting Balance rewrites the first hot spot of the link
 * label. A click on that hot spot is passed on as the BalanceClicked event with an empty
 * EventArgs. The constructor runs InitializeComponent first, because both setters use the labels
 * it creates, and then applies today's date and zero to replace the designer's placeholder texts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// 
	/// An AccountBalanceControl speed entry display.
	/// 
	/// </summary>
	[
	System.ComponentModel.DesignTimeVisible(true),
	]
	public class ZenvatoAccountBalanceControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Delegate type for BalanceClicked. It carries only a plain EventArgs, with no balance or
		/// date.
		/// </summary>
		public delegate void AccountBalanceEventHandler(object sender, System.EventArgs e);
		#region Control overrides
        /// <summary>
        /// 
        /// Release resources held by this control.
        /// 
        /// </summary>
        /// <param name="disposing">Indicator that resources are being forcibly released.</param>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose ( ) ;
			}

			base.Dispose ( disposing ) ;
		}
		#endregion Control overrides

		/// <summary>
		/// Occurs when the user clicks the account balance link.
		/// </summary>
		[
        Category("Action"),
        Description("Occurs when the user clicks the 'account balance' link.")
		]
		public event AccountBalanceEventHandler BalanceClicked;

		/// <summary>
		/// The date of balance
		/// </summary>
		private DateTime m_dateTime = new DateTime();
		/// <summary>
		/// The balance of the account.
		/// </summary>
		private decimal m_balance = (decimal)0.0;
        
        /// <summary>
		/// 
		/// Required designer variable.
		/// 
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        private ZenvatoLabel m_labelBalance;
        private TableLayoutPanel tableLayoutPanel1;
        private ZenvatoLabel m_linkBalance;

        /// <summary>
        /// public default construtor
        /// </summary>
        public ZenvatoAccountBalanceControl()
        {
            // Must run before the two assignments below, since their setters dereference the
            // labels created here.
            InitializeComponent();
            AsOfDate = DateTime.Today;
            Balance = 0.0m;

        }

        /// <summary>
        /// Gets the Account Label field
        /// </summary>
        [Browsable(false)]
        public Control AccountBalanceLabel
        {
            get
            {
                return m_labelBalance;
            }
        }

        /// <summary>
        /// Gets the Account Balane field
        /// </summary>
        [Browsable(false)]
        public Control AccountBalance
        {
            get
            {
                return m_linkBalance;
            }
        }

		/// <summary>
		/// Gets/Sets the account balance property.
		/// </summary>
		[Browsable(false)]
		public decimal Balance
		{
			get
			{
				return m_balance;
			}
            // Updates hot spot 0 of the link label, not its Text, so the HotSpots array set in
            // InitializeComponent must keep at least one entry. The C format follows the current
            // culture; for example, 1234.5 becomes $1,234.50 under en-US.
            set
            {
                //get the label to display the account balance value 
                (AccountBalance as ZenvatoLabel).HotSpots[0].Value = string.Format("{0:C}", value);

                //call the refresh on the label control
                (AccountBalance as ZenvatoLabel).Refresh();

                m_balance = value;
            }
		}
		
		/// <summary>
		/// Gets/Sets the balance date property.
		/// </summary>
		public System.DateTime AsOfDate
		{
			get
			{
				return m_dateTime;
			}
            set
            {
                // The fixed pattern pads the day to two digits and uses the abbreviated month
                // name. The caption ends with a colon and two spaces. Only Text changes here, not
                // the label's hot spot value.
                AccountBalanceLabel.Text = ResourceManager.Instance.GetString("ZenvatoAccountBalanceControl.BalanceAsOf", false) + value.ToString("MMM dd, yyyy") + ":  ";
                m_dateTime = value;
            }
		}

        /// <summary>
		/// Called when the balance hot spot is clicked.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
        /// <param name="e">An instance of the HotSpotMouseEventArgs class.</param>
        private void OnBalanceClicked(object sender, HotSpotMouseEventArgs e)
		{
			// Copies the event to a local variable before the null test, so a handler removed
			// between the check and the call cannot cause a null invocation.
			AccountBalanceEventHandler handler = this.BalanceClicked;
			if (handler != null)
			{
				EventArgs eventArgs = new EventArgs();
				handler(this, eventArgs);
			}
		}

        /// <summary>
        /// 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_labelBalance = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_linkBalance = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.Controls.Add(this.m_labelBalance, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_linkBalance, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(290, 21);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // m_labelBalance
            // 
            this.m_labelBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelBalance.AutoSize = true;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo1.Value = "Balance as of mmm dd, yyyy:";
            this.m_labelBalance.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_labelBalance.Location = new System.Drawing.Point(3, 0);
            this.m_labelBalance.Name = "m_labelBalance";
            this.m_labelBalance.Size = new System.Drawing.Size(168, 21);
            this.m_labelBalance.StatusString = null;
            this.m_labelBalance.TabIndex = 0;
            this.m_labelBalance.Text = "Bala&nce as of mmm dd, yyyy:";
            this.m_labelBalance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_linkBalance
            // 
            this.m_linkBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_linkBalance.AutoSize = true;
            hotSpotInfo2.Color = "";
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = "";
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo2.Value = "$888,888,888.00";
            this.m_linkBalance.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_linkBalance.Location = new System.Drawing.Point(177, 0);
            this.m_linkBalance.Name = "m_linkBalance";
            this.m_linkBalance.Size = new System.Drawing.Size(110, 21);
            this.m_linkBalance.StatusString = null;
            this.m_linkBalance.TabIndex = 1;
            this.m_linkBalance.TabStop = true;
            this.m_linkBalance.Text = "$888,888,888.00";
            this.m_linkBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_linkBalance.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.OnBalanceClicked);
            // 
            // ZenvatoAccountBalanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZenvatoAccountBalanceControl";
            this.Size = new System.Drawing.Size(290, 21);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
