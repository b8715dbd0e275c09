/*
 * A modal notice dialog tells the user that updates are available and offers to view them now or
 * be reminded later. Close records the current time as OURLastCheckedDate, sets OUREnabled to true
 * and closes with Cancel. View Updates logs the choice, hides this dialog and starts an update
 * check through a new CheckForOnlineUpdates instance. The Help button and F1 both open the help
 * topic for HelpLevel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.Properties;

namespace Sage.Zenvato.OnlineUpdate.UI
{
    [Dialog(DialogID.PassiveOnlineUpdateReminder)]
    public class PassiveOnlineUpdateReminder : ZenvatoDialog
    {
		private IContainer components;
		private Label label1;
		private Label label2;
		private Button btnViewUpdates;
		private Button btnClose;
		private Button btnHelp;

		#region Constructor

		public PassiveOnlineUpdateReminder()
            : base(0, 0, 17130)
        {
            InitializeComponent();
			HelpRequested += new HelpEventHandler(ZenvatoFormHelpRequested);
			Icon = Sage.Zenvato.Common.ResourceManager.Instance.GetIcon("PEACH.ICO");
			btnViewUpdates.Enabled = true;
		}

		#endregion Constructor


		#region events
		#region events.help

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			CallShowOurHelp(Handle.ToInt32(), HelpLevel);
		}

		private void CallShowOurHelp(Int32 HWND, Int32 MapID)
		{
			ShowOurHelp(HWND, MapID);
		}

		/// <summary>
		/// Marking the event handled stops the F1 request from being passed on once this dialog's
		/// help topic is shown.
		/// </summary>
		protected void ZenvatoFormHelpRequested(object sender, HelpEventArgs helpEvent)
		{
			CallShowOurHelp(Handle.ToInt32(), HelpLevel);
			helpEvent.Handled = true;
		}

		#endregion events.help

		private void btnClose_Click(object sender, EventArgs e)
		{
            OnlineUpdateSettings.OURLastCheckedDate = System.DateTime.Now;
            OnlineUpdateSettings.OUREnabled = true;
            // The result is set explicitly before Close so the caller always sees Cancel from this
            // path.
            DialogResult = DialogResult.Cancel;
            Close();
		}

		private void btnViewUpdates_Click(object sender, EventArgs e)
		{
			LoggingOnlineUpdate.LogOutput(Resources.LogViewUpdatesFromPassiveCheckReminder);

			// The dialog is hidden, not closed, so it is off screen before the update check
			// starts.
			Hide();
			CheckForOnlineUpdates dlg = new CheckForOnlineUpdates(true);
			dlg.ExecuteCheckForUpdates(false);
		}

		#endregion events

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			label2 = new Label();
			btnViewUpdates = new Button();
			btnClose = new Button();
			btnHelp = new Button();
			SuspendLayout();
			//
			// label1
			//
			label1.Location = new Point(16, 16);
			label1.Name = "label1";
			label1.Size = new Size(329, 48);
			label1.TabIndex = 0;
			label1.Text = "Updates are available for Ledgerly Accounting.  We strongly recommend that you download these updates.  To see what updates are available, click “View Updates”.";
			//
			// label2
			//
			label2.Location = new Point(16, 64);
			label2.Name = "label2";
			label2.Size = new Size(345, 33);
			label2.TabIndex = 1;
			label2.Text = "If you don’t want to do this right now, click Close and you will be reminded to download these updates again in 15 days.";
			//
			// btnViewUpdates
			//
			btnViewUpdates.Location = new Point(376, 16);
			btnViewUpdates.Name = "btnViewUpdates";
			btnViewUpdates.Size = new Size(97, 25);
			btnViewUpdates.TabIndex = 2;
			btnViewUpdates.Text = "&View Updates";
			btnViewUpdates.UseVisualStyleBackColor = true;
			btnViewUpdates.Click += new EventHandler(btnViewUpdates_Click);
			//
			// btnClose
			//
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(376, 48);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(97, 25);
			btnClose.TabIndex = 3;
			btnClose.Text = "&Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);
			//
			// btnHelp
			//
			btnHelp.Location = new Point(376, 80);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new Size(97, 25);
			btnHelp.TabIndex = 4;
			btnHelp.Text = "&Help";
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += new EventHandler(btnHelp_Click);
			//
			// PassiveOnlineUpdateReminder
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(487, 124);
			Controls.Add(btnHelp);
			Controls.Add(btnClose);
			Controls.Add(btnViewUpdates);
			Controls.Add(label2);
			Controls.Add(label1);
			Location = new Point(0, 2);
			Name = "OnlineUpdateReminder";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Ledgerly Accounting Online Update";
			ResumeLayout(false);
		}
    }
}
