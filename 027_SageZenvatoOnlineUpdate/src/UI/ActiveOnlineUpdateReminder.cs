/*
 * A modal reminder dialog shows a caller-supplied message and lets the user choose whether to be
 * reminded to check for updates, and how many days apart. The constructor builds the controls and
 * wires F1 help. It then calls SetValues, which loads the stored ShowReminder and ReminderDays
 * settings into the check box and the day box. The Close button writes both values back to
 * OnlineUpdateSettings, while Check Now only logs and closes with OK. The day box stays between 1
 * and 90 and is enabled only while the reminder box is checked.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using Sage.Zenvato.UI;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.Properties;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.OnlineUpdate.UI
{
    [Dialog(DialogID.ActiveOnlineUpdateReminder)]
	public class ActiveOnlineUpdateReminder : ZenvatoDialog
    {
		private IContainer components;
		private Label lblMessage;
		private CheckBox chkRemindMe;
		private Label lblDays;
		private Button btnCheckNow;
		private Button btnClose;
		private Button btnHelp;
		public ZenvatoUInt16Edit txtDays;

		#region Constructor
		public ActiveOnlineUpdateReminder(string strMsg)
            : base(0, 0, 15006)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            HelpRequested += new HelpEventHandler(ZenvatoFormHelpRequested);
            
            // SetValues must run after InitializeComponent, because it writes into the controls
            // created there.
            SetValues(strMsg);
        }

		#endregion Constructor

        #region Event Handler

        /// <summary>
        /// Also called directly from SetValues, because assigning Checked its current value raises
        /// no CheckedChanged event, so the day box would not be updated.
        /// </summary>
        private void chkRemindMe_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRemindMe.Checked == true)
            {
                txtDays.Enabled = true;
            }
            else
            {
                txtDays.Enabled = false;
            }
        }

		private void SetValues(string message)
		{
			Icon = Sage.Zenvato.Common.ResourceManager.Instance.GetIcon("PEACH.ICO");
			btnCheckNow.Enabled = true;
			// Assigning Text fires txtDays_TextChanged, so an out-of-range stored value is clamped
			// at once, e.g. 120 becomes "90".
			txtDays.Text = OnlineUpdateSettings.ReminderDays.ToString();
			chkRemindMe.Checked = OnlineUpdateSettings.ShowReminder;
			chkRemindMe_CheckedChanged(this, new EventArgs());
			lblMessage.Text = message;
		}

		#region events.help

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			CallShowOurHelp(Handle.ToInt32(), HelpLevel);
		}

		#endregion events.help

        /// <summary>
        /// The settings are saved only here; Check Now and the title-bar close leave them
        /// unchanged.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
			OnlineUpdateSettings.ShowReminder = chkRemindMe.Checked;
			OnlineUpdateSettings.ReminderDays = int.Parse(txtDays.Text);
        }

		private void CallShowOurHelp(Int32 HWND, Int32 MapID)
		{
			ShowOurHelp(HWND, MapID);
		}

		protected void ZenvatoFormHelpRequested(object sender, HelpEventArgs helpEvent)
		{
			CallShowOurHelp(Handle.ToInt32(), HelpLevel);
			helpEvent.Handled = true;
		}

		/// <summary>
		/// Clamps typed values into 1 to 90 and turns empty text into "1", e.g. "0" becomes "1" and
		/// "95" becomes "90"; the reassignment raises this event again, which then finds the value
		/// in range.
		/// </summary>
		private void txtDays_TextChanged(object sender, System.EventArgs e)
		{
			if(txtDays.Text != "" )
			{
				if(int.Parse(txtDays.Text) < 1)
				{
					txtDays.Text = "1";
				}
				else if (int.Parse(txtDays.Text) > 90)
				{
					txtDays.Text = "90";
				}
			}
			else
			{
				txtDays.Text = "1";
			}
		}

		/// <summary>
		/// Replaces '.' and ',' with '\0' so decimal separators cannot be typed; any other key
		/// passes on upper-cased.
		/// </summary>
		private void txtDays_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			char c = char.ToUpper(e.KeyChar);

			if (c == '.' || c == ',')
			{
                // Deleting the key
				c = '\0';
			}
			e.KeyChar = c;
		}

		/// <summary>
		/// Only logs; the dialog then closes with DialogResult.OK, which comes from the button's
		/// setting.
		/// </summary>
		private void btnCheckNow_Click(object sender, EventArgs e)
        {
			LoggingOnlineUpdate.LogOutput(Resources.LogManualCheck);
		}

        #endregion Event Handler

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Check Now is the AcceptButton, so Enter returns OK, and Close is the CancelButton; the
		/// day box accepts at most two characters.
		/// </summary>
		private void InitializeComponent()
		{
			lblMessage = new Label();
			chkRemindMe = new CheckBox();
			txtDays = new ZenvatoUInt16Edit();
			lblDays = new Label();
			btnCheckNow = new Button();
			btnClose = new Button();
			btnHelp = new Button();
			SuspendLayout();
			//
			// lblMessage
			//
			lblMessage.Location = new Point(8, 8);
			lblMessage.Name = "lblMessage";
			lblMessage.Size = new Size(401, 41);
			lblMessage.TabIndex = 0;
			//
			// chkRemindMe
			//
			chkRemindMe.Location = new Point(56, 64);
			chkRemindMe.Name = "chkRemindMe";
			chkRemindMe.Size = new Size(217, 18);
			chkRemindMe.TabIndex = 1;
			chkRemindMe.Text = "&Remind me to check for updates every ";
			chkRemindMe.UseVisualStyleBackColor = true;
			chkRemindMe.CheckedChanged += new EventHandler(chkRemindMe_CheckedChanged);
			//
			// txtDays
			//
			txtDays.IsHostModal = false;
			txtDays.Location = new Point(270, 64);
			txtDays.MaxLength = 2;
			txtDays.MaxValue = (ushort)90;
			txtDays.MinValue = (ushort)1;
			txtDays.Name = "txtDays";
			txtDays.OverridesAutomationID = null;
			txtDays.OverridesAutomationName = null;
			txtDays.PromptColor = SystemColors.GrayText;
			txtDays.Size = new Size(21, 20);
			txtDays.TabIndex = 2;
			txtDays.TextAlign = HorizontalAlignment.Right;
			txtDays.KeyPress += new KeyPressEventHandler(txtDays_KeyPress);
			txtDays.TextChanged += new EventHandler(txtDays_TextChanged);
			//
			// lblDays
			//
			lblDays.Location = new Point(294, 65);
			lblDays.Name = "lblDays";
			lblDays.Size = new Size(49, 17);
			lblDays.TabIndex = 3;
			lblDays.Text = "day(s)";
			//
			// btnCheckNow
			//
			btnCheckNow.DialogResult = DialogResult.OK;
			btnCheckNow.Location = new Point(74, 96);
			btnCheckNow.Name = "btnCheckNow";
			btnCheckNow.Size = new Size(80, 25);
			btnCheckNow.TabIndex = 4;
			btnCheckNow.Text = "Check &Now...";
			btnCheckNow.UseVisualStyleBackColor = true;
			btnCheckNow.Click += new EventHandler(btnCheckNow_Click);
			//
			// btnClose
			//
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(170, 96);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(80, 25);
			btnClose.TabIndex = 5;
			btnClose.Text = "&Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);
			//
			// btnHelp
			//
			btnHelp.Location = new Point(266, 96);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new Size(80, 25);
			btnHelp.TabIndex = 6;
			btnHelp.Text = "&Help";
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += new EventHandler(btnHelp_Click);
			//
			// ActiveOnlineUpdateReminder
			//
			AcceptButton = btnCheckNow;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnClose;
			ClientSize = new Size(410, 134);
			Controls.Add(btnHelp);
			Controls.Add(btnClose);
			Controls.Add(btnCheckNow);
			Controls.Add(lblDays);
			Controls.Add(txtDays);
			Controls.Add(chkRemindMe);
			Controls.Add(lblMessage);
			IsModal = true;
			Name = "ActiveOnlineUpdateReminder";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Ledgerly Accounting Online Update";
			ResumeLayout(false);
			PerformLayout();
		}
    }
}
