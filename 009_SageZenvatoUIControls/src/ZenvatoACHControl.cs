/*
 * User control that shows a bank account number with an update link and a Delete button, and turns
 * their clicks into its own events. The link's HotSpotClicked handler and the button's Click
 * handler each copy the matching public event to a local and raise it with this control as sender.
 * Subscribers therefore see this control rather than the inner child. AccountNumber writes through
 * to the number label and turns the Delete button on only when there is a number.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// The <see cref="ZenvatoACHControl"/> control shows a bank account number
    /// with actions to update or delete the bank account details.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoACHControl : System.Windows.Forms.UserControl
    {
        public delegate void ChangeBankAccountNoDateEventHandler(object sender, EventArgs e);
        public delegate void DeleteBankAccountEventHandler(object sender, EventArgs e);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_btnDeleteACHRecord;
        private ZenvatoLabel lblBankAccountNoLabel;
        private ZenvatoLabel lnkUpdateBankAccount;
        private ZenvatoLabel lblBankAccountNo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZenvatoACHControl"/> class.
        /// </summary>
        public ZenvatoACHControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets AccountNumber.
        /// </summary>
        public string AccountNumber
        {
            get { return lblBankAccountNo.Text; }

            set
            {
                lblBankAccountNo.Text = value;
                // A null or empty number both disables the Delete button and drops it from the tab
                // order.
                m_btnDeleteACHRecord.Enabled = !string.IsNullOrEmpty(value);
                m_btnDeleteACHRecord.TabStop = !string.IsNullOrEmpty(value);
            }
        }

        [System.ComponentModel.Category("Action")]
        [System.ComponentModel.Description("Occurs when the user clicks the link to update bank account details.")]
        public event ChangeBankAccountNoDateEventHandler UpdateBankAccountDetailsLinkClicked;

        [System.ComponentModel.Category("Action")]
        [System.ComponentModel.Description("Occurs when the user clicks the delete ACH account button.")]
        public event DeleteBankAccountEventHandler DeleteBankAccountClicked;

        private void OnUpdateLinkClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Copying the event to a local before the null check avoids a null call if the last
            // handler is removed between check and invoke.
            ChangeBankAccountNoDateEventHandler handler = this.UpdateBankAccountDetailsLinkClicked;

            if (handler != null)
            {
                // Subscribers get plain EventArgs; the hot-spot details in e are not passed on.
                handler(this, new EventArgs());
            }
        }

        private void m_btnDeleteBankAccount_Click(object sender, EventArgs e)
        {
            // Same copy-then-check pattern as the link handler, raising DeleteBankAccountClicked
            // with this control as sender.
            DeleteBankAccountEventHandler handler = this.DeleteBankAccountClicked;

            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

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

        /// <summary>
        /// Designer layout: each ZenvatoLabel gets one HotSpotInfo, and only lnkUpdateBankAccount
        /// uses the SolidUnderline type and has a HotSpotClicked handler.
        /// </summary>
        private void InitializeComponent()
        {
            HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo3 = new HotSpotInfo();
            this.m_btnDeleteACHRecord = new System.Windows.Forms.Button();
            this.lblBankAccountNo = new ZenvatoLabel();
            this.lnkUpdateBankAccount = new ZenvatoLabel();
            this.lblBankAccountNoLabel = new ZenvatoLabel();
            this.SuspendLayout();
            // 
            // m_btnDeleteACHRecord
            // 
            this.m_btnDeleteACHRecord.Location = new System.Drawing.Point(242, 10);
            this.m_btnDeleteACHRecord.Name = "m_btnDeleteACHRecord";
            this.m_btnDeleteACHRecord.Size = new System.Drawing.Size(75, 23);
            this.m_btnDeleteACHRecord.TabIndex = 13;
            this.m_btnDeleteACHRecord.Text = "Delete";
            this.m_btnDeleteACHRecord.UseVisualStyleBackColor = true;
            this.m_btnDeleteACHRecord.Click += new System.EventHandler(this.m_btnDeleteBankAccount_Click);
            // 
            // lblBankAccountNo
            // 
            this.lblBankAccountNo.AutoSize = true;
            this.lblBankAccountNo.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "xxxxxxxxxxxxxxxxx";
            this.lblBankAccountNo.HotSpots = new HotSpotInfo[] { hotSpotInfo1 };
            this.lblBankAccountNo.Location = new System.Drawing.Point(112, 15);
            this.lblBankAccountNo.Name = "lblBankAccountNo";
            this.lblBankAccountNo.Size = new System.Drawing.Size(92, 13);
            this.lblBankAccountNo.StatusString = null;
            this.lblBankAccountNo.TabIndex = 16;
            // 
            // lnkUpdateBankAccount
            // 
            this.lnkUpdateBankAccount.AutoSize = true;
            this.lnkUpdateBankAccount.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Enum_HotSpotType.SolidUnderline;
            hotSpotInfo2.Value = "View/edit bank account details";
            this.lnkUpdateBankAccount.HotSpots = new HotSpotInfo[] { hotSpotInfo2 };
            this.lnkUpdateBankAccount.Location = new System.Drawing.Point(112, 43);
            this.lnkUpdateBankAccount.Name = "lnkUpdateBankAccount";
            this.lnkUpdateBankAccount.Size = new System.Drawing.Size(154, 13);
            this.lnkUpdateBankAccount.StatusString = null;
            this.lnkUpdateBankAccount.TabIndex = 15;
            this.lnkUpdateBankAccount.TabStop = true;
            this.lnkUpdateBankAccount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkUpdateBankAccount.HotSpotClicked += new HotSpotEventHandler(this.OnUpdateLinkClicked);
            // 
            // lblBankAccountNoLabel
            // 
            this.lblBankAccountNoLabel.AutoSize = true;
            this.lblBankAccountNoLabel.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "Bank Account No.:";
            this.lblBankAccountNoLabel.HotSpots = new HotSpotInfo[] { hotSpotInfo3 };
            this.lblBankAccountNoLabel.Location = new System.Drawing.Point(11, 15);
            this.lblBankAccountNoLabel.Name = "lblBankAccountNoLabel";
            this.lblBankAccountNoLabel.Size = new System.Drawing.Size(95, 13);
            this.lblBankAccountNoLabel.StatusString = null;
            this.lblBankAccountNoLabel.TabIndex = 14;
            // 
            // ZenvatoACHControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblBankAccountNo);
            this.Controls.Add(this.lnkUpdateBankAccount);
            this.Controls.Add(this.lblBankAccountNoLabel);
            this.Controls.Add(this.m_btnDeleteACHRecord);
            this.Name = "ZenvatoACHControl";
            this.Size = new System.Drawing.Size(320, 68);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
