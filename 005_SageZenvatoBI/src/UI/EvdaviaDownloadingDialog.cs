/*
 * A progress dialog for a download-and-install step, driven from outside through
 * ShowDialogProgressMessage, which may be called from any thread and moves itself onto the UI
 * thread. Each ProgressMessage state sets the message text from the resource manager, which
 * buttons are shown, and whether Cancel closes the form. Cancel subscribers are held in a
 * SafeDelegate and run before any close. OK and Retry close the form directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.BI.UI
{
	/// <summary>
	/// Evdavia Downloading Dialog
	/// </summary>
	public class EvdaviaDownloadingDialog : ZenvatoDialog
	{
		/// <summary>
		/// Cancel subscribers, updated by the CancelButtonPressed accessors and read by
		/// OnCancelClicked; null while none are attached.
		/// </summary>
		private SafeDelegate m_CancelEvent = null;
		private IContainer components;
		private ProgressBar progressBar;
		private Label label;
		private Button m_OkButton;
		private Timer timer;
		private Button m_RetryButton;
		private Button m_CancelButton;
		private SageLabel m_ChatLinkMessage;
		private Label m_ProgressMessage;

		/// <summary>
		/// Progress states shown by the dialog.
		/// </summary>
		public enum ProgressMessage
		{
			InstallInProgress = 0,
			InstallSuccess = 1,
			InstallFail = 2,
			DownloadFail = 3,
			DownloadInProgress = 4
		}

		private delegate void ProgressMessageDelegate(ProgressMessage message);

		/// <summary>
		/// Evdavia Downloading Dialog.
		/// </summary>
		public EvdaviaDownloadingDialog()
		{
			InitializeComponent();
			// While a download or install runs, Cancel only raises CancelButtonPressed; closing is
			// allowed only after a failure state is shown.
			this.CloseOnCancel = false;
			// The chat link starts hidden, and no code in this class shows it.
			m_ChatLinkMessage.Hide();
		}

		/// <summary>
		/// Read/Write Progress Bar for the dialog.
		/// </summary>
		public ProgressBar Bar
		{
			get { return this.progressBar; }
			set { this.progressBar = value; }
		}

		/// <summary>
		/// True only while DownloadFail or InstallFail is shown; OnCancelClicked closes the form
		/// only then.
		/// </summary>
		private bool CloseOnCancel { get; set; }

		#region Old
		/// <summary>
		/// The event is invoked to allow actions to be taken when 
		/// the dialog is first shown
		/// </summary>
		/// <param name="e">An Event of type System.EventArgs.</param>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Reset on each showing, so a failure flag left from an earlier showing does not make
			// the first Cancel close the form.
			this.CloseOnCancel = false;
		}

		/// <summary>
		/// Shows the dialog progress message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void ShowDialogProgressMessage(ProgressMessage message)
		{
			if (this.InvokeRequired)
			{
				// Invoke blocks until the UI thread has run this same method with the message,
				// which then takes the else branch.
				this.Invoke(new ProgressMessageDelegate(ShowDialogProgressMessage), message);
			}
			else
			{
				m_ProgressMessage.Text = this.GetProgressDialogText(message);

				// For example, InstallSuccess shows and enables OK and hides Cancel and Retry,
				// while InstallFail shows Cancel and Retry and hides OK.
				this.m_OkButton.Enabled = message == ProgressMessage.InstallSuccess;
				this.m_OkButton.Visible = message == ProgressMessage.InstallSuccess;

				this.m_CancelButton.Visible = message == ProgressMessage.DownloadFail ||
					message == ProgressMessage.InstallFail;

				this.m_RetryButton.Visible = message == ProgressMessage.DownloadFail ||
					message == ProgressMessage.InstallFail;

				this.CloseOnCancel = message == ProgressMessage.DownloadFail ||
					message == ProgressMessage.InstallFail;

				//Update the progress bar to 100% once the operation has finished.
				switch (message)
				{
					// The in-progress states leave the bar in its Marquee style; the end states
					// switch it to Continuous so that Value 100 draws as a full bar.
					case ProgressMessage.InstallSuccess:
					case ProgressMessage.DownloadFail:
					case ProgressMessage.InstallFail:
						this.progressBar.Style = ProgressBarStyle.Continuous;
						this.progressBar.Value = 100;
						break;
				}

				this.BringToFront();
			}
		}

		private string GetProgressDialogText(ProgressMessage message)
		{
			// An enum value not listed below yields an empty message.
			string progressMessageText = string.Empty;

			switch (message)
			{
				case ProgressMessage.InstallInProgress:
					progressMessageText = ResourceManager.Instance.GetString("InstallInProgress");
					break;
				case ProgressMessage.InstallSuccess:
					progressMessageText = ResourceManager.Instance.GetString("InstallSuccess");
					break;
				case ProgressMessage.InstallFail:
					progressMessageText = ResourceManager.Instance.GetString("InstallFail");
					break;
				case ProgressMessage.DownloadFail:
					// DownloadFail reads the "DownloadFailed" key, while every other state reads a
					// key equal to its enum name.
					progressMessageText = ResourceManager.Instance.GetString("DownloadFailed");
					break;
				case ProgressMessage.DownloadInProgress:
					progressMessageText = ResourceManager.Instance.GetString("DownloadInProgress");
					break;
			}
			return progressMessageText;
		}

		/// <summary>
		/// Adds or removes delegates to the the cancel button event.
		/// </summary>
		public event EventHandler CancelButtonPressed
		{
			add { m_CancelEvent = SafeDelegate.CombineUnique(m_CancelEvent, value); }
			remove { m_CancelEvent = SafeDelegate.Remove(m_CancelEvent, value); }
		}

		/// <summary>
		/// Closes when OK or Cancel is pressed
		/// </summary>
		/// <param name="sender">Event object</param>
		/// <param name="e">Event args</param>
		void CloseOnClickEventHandler(object sender, EventArgs e)
		{
			this.Close();
		}

		void OnCancelClicked(object sender, EventArgs e)
		{
			// Reading the field once means a handler that unsubscribes during the call does not
			// change the delegate being invoked.
			SafeDelegate dEvent = m_CancelEvent;
			if (dEvent != null)
			{
				dEvent.InvokeSafe(this, EventArgs.Empty);
			}
			// Subscribers always run first; the form then closes only in a failure state.
			if (this.CloseOnCancel)
			{
				this.Close();
			}
		}
		#endregion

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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			HotSpotInfo leadingHotSpot = new HotSpotInfo();
			HotSpotInfo chatHotSpot = new HotSpotInfo();
			HotSpotInfo trailingHotSpot = new HotSpotInfo();
			this.progressBar = new ProgressBar();
			this.label = new Label();
			this.m_OkButton = new Button();
			this.timer = new Timer(this.components);
			this.m_RetryButton = new Button();
			this.m_CancelButton = new Button();
			this.m_ChatLinkMessage = new SageLabel();
			this.m_ProgressMessage = new Label();
			this.SuspendLayout();
			// 
			// m_advisorNotificationIcon
			// 
			this.m_advisorNotificationIcon.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_advisorNotificationIcon.Location = new Point(196, 31);
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.progressBar.Location = new Point(9, 21);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(406, 16);
			this.progressBar.Style = ProgressBarStyle.Marquee;
			this.progressBar.TabIndex = 0;
			// 
			// label
			// 
			this.label.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.label.AutoSize = true;
			this.label.Location = new Point(12, 55);
			this.label.MaximumSize = new Size(248, 55);
			this.label.Name = "label";
			this.label.Size = new Size(0, 13);
			this.label.TabIndex = 1;
			// 
			// m_OkButton
			// 
			this.m_OkButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.m_OkButton.DialogResult = DialogResult.OK;
			this.m_OkButton.Enabled = false;
			this.m_OkButton.Location = new Point(178, 140);
			this.m_OkButton.Name = "m_OkButton";
			this.m_OkButton.Size = new Size(75, 23);
			this.m_OkButton.TabIndex = 2;
			this.m_OkButton.Text = "OK";
			this.m_OkButton.UseVisualStyleBackColor = true;
			this.m_OkButton.Visible = false;
			this.m_OkButton.Click += new EventHandler(this.CloseOnClickEventHandler);
			// 
			// timer
			// 
			this.timer.Enabled = true;
			// 
			// m_RetryButton
			// 
			this.m_RetryButton.DialogResult = DialogResult.Retry;
			this.m_RetryButton.Location = new Point(259, 140);
			this.m_RetryButton.Name = "m_RetryButton";
			this.m_RetryButton.Size = new Size(75, 23);
			this.m_RetryButton.TabIndex = 4;
			this.m_RetryButton.Text = "Retry";
			this.m_RetryButton.UseVisualStyleBackColor = true;
			this.m_RetryButton.Visible = false;
			this.m_RetryButton.Click += new EventHandler(this.CloseOnClickEventHandler);
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.DialogResult = DialogResult.Cancel;
			this.m_CancelButton.Location = new Point(340, 140);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new Size(75, 23);
			this.m_CancelButton.TabIndex = 5;
			this.m_CancelButton.Text = "Cancel";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			this.m_CancelButton.Click += new EventHandler(this.OnCancelClicked);
			// 
			// m_ChatLinkMessage
			// 
			this.m_ChatLinkMessage.AutoSize = true;
			this.m_ChatLinkMessage.BackColor = Color.Transparent;
			leadingHotSpot.Color = null;
			leadingHotSpot.HelpId = null;
			leadingHotSpot.HoverColor = null;
			leadingHotSpot.ID = null;
			leadingHotSpot.Type = Enum_HotSpotType.Text;
			leadingHotSpot.Value = "If you continue to have problems, you can ";
			chatHotSpot.Color = null;
			chatHotSpot.HelpId = null;
			chatHotSpot.HoverColor = null;
			chatHotSpot.ID = "chatLink";
			chatHotSpot.Type = Enum_HotSpotType.Link;
			chatHotSpot.Value = "chat with us";
			trailingHotSpot.Color = null;
			trailingHotSpot.HelpId = null;
			trailingHotSpot.HoverColor = null;
			trailingHotSpot.ID = null;
			trailingHotSpot.Type = Enum_HotSpotType.Text;
			trailingHotSpot.Value = ".";
			this.m_ChatLinkMessage.HotSpots = new HotSpotInfo[] {
				leadingHotSpot,
				chatHotSpot,
				trailingHotSpot};
			this.m_ChatLinkMessage.Location = new Point(12, 98);
			this.m_ChatLinkMessage.Name = "m_ChatLinkMessage";
			this.m_ChatLinkMessage.Size = new Size(268, 13);
			this.m_ChatLinkMessage.StatusString = null;
			this.m_ChatLinkMessage.TabIndex = 7;
			this.m_ChatLinkMessage.Visible = false;
			// 
			// m_ProgressMessage
			// 
			this.m_ProgressMessage.Location = new Point(6, 55);
			this.m_ProgressMessage.Name = "m_ProgressMessage";
			this.m_ProgressMessage.Size = new Size(409, 38);
			this.m_ProgressMessage.TabIndex = 8;
			this.m_ProgressMessage.Text = "Sage 50 Intelligence Reporting is downloading. This may take several minutes. Please wait.";
			// 
			// EvdaviaDownloadingDialog
			// 
			this.AcceptButton = this.m_OkButton;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new Size(430, 186);
			this.ControlBox = false;
			this.Controls.Add(this.m_ProgressMessage);
			this.Controls.Add(this.m_ChatLinkMessage);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_RetryButton);
			this.Controls.Add(this.m_OkButton);
			this.Controls.Add(this.label);
			this.Controls.Add(this.progressBar);
			this.Name = "EvdaviaDownloadingDialog";
			this.ShowInTaskbar = true;
			this.Text = "Sage 50 Intelligence Reporting";
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.label, 0);
			this.Controls.SetChildIndex(this.m_OkButton, 0);
			this.Controls.SetChildIndex(this.m_RetryButton, 0);
			this.Controls.SetChildIndex(this.m_CancelButton, 0);
			this.Controls.SetChildIndex(this.m_ChatLinkMessage, 0);
			this.Controls.SetChildIndex(this.m_ProgressMessage, 0);
			this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
