/*
 * Shows which cloud payment provider the company uses and lets the user disconnect it, switch to
 * the other provider, change the fees GL account or open the provider marketplace. Model supplies
 * the current provider. OnLoad runs SetupDefaults, which fills in the localized text and,
 * depending on that provider, decides which controls are visible and where the links sit. The
 * click handlers can set Model's provider to None, set the public SwitchServiceProviderComplete
 * flag and close the dialog. The fees account label is reread from PaymentSystemPreferences after
 * the GL account dialog returns.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Activation;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
	public partial class ManageCloudInvoicingDialog : ZenvatoDialog
	{
		/// <summary>
		/// Computed on every read from Model's current provider, so it follows any change made by
		/// the handlers below.
		/// </summary>
		public string CloudServiceType => EnumDescriptions.GetDescription(Model.GetPaymentProvider());
		/// <summary>
		/// The constructor sets this to a new PaymentModel. Because the setter is public, a
		/// replacement assigned before the dialog loads is the one SetupDefaults reads.
		/// </summary>
		public PaymentModel Model { get; set; }
		/// <summary>
		/// Set to true only when the user confirms a switch in m_switchServiceLink_LinkClicked.
		/// Every other way of closing leaves it false.
		/// </summary>
		public bool SwitchServiceProviderComplete { get; set; }

		public ManageCloudInvoicingDialog()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because the styling walks child controls that only
			// exist once they have been created.
			this.ApplyMetroStyleToChildren();
			Model = new PaymentModel();
			SwitchServiceProviderComplete = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			// The cursor is saved so that the finally block restores it even if base.OnLoad or
			// SetupDefaults throws.
			var orginalCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				base.OnLoad(e);
				// Runs under the wait cursor because it queries account status and reads payment
				// preferences.
				SetupDefaults();
			}
			finally
			{
				Cursor.Current = orginalCursor;
			}
		}

		private void SetupDefaults()
		{
			m_divider.BackColor = MetroResources.LIGHT_BORDER_COLOR;
			m_manageServiceButton.SetActionButtonPreferences();
			m_closeButton.BackColor = MetroResources.WHITE_BACK_COLOR;

			// Get Culture Strings
			m_infoLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.InfoLabel");
			m_serviceLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.ServiceLabel");
			m_statusLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.StatusLabel");
			m_viewDetailsLinkLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.ManualSyncLink");
			m_manageServiceButton.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.ManageServiceButton");
			m_disconnectLink.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.DisconnectLink");
			m_closeButton.Text = ResourceManager.Instance.GetString("BaseFormFileClose");
			Text = ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.Title");
			m_modifyAcctLink.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.ModifyAcctLink");
			this.Text = ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.PaymentCloud");

			//temporarily hide this
			m_viewDetailsLinkLabel.Hide();

			// Only TORDALOR has its own branch. Every other value, PaymentCloud and None included,
			// takes the default branch and shows the company service.
			switch (Model.GetPaymentProvider())
			{
				case PaymentProvider.TORDALOR:
					m_switchServiceLink.Text = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.SwitchLink"),
									ResourceManager.Instance.GetString("PaymentCloud.CompanyName"));
					m_serviceType.Text = ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR");
					// TORDALOR has no fees account to modify, so the switch link moves left into
					// that slot at x=15.
					m_modifyAcctLink.Hide();

					//Repostion controls
					m_switchServiceLink.Location = new System.Drawing.Point(15, 198);
					m_disconnectLink.Location = new System.Drawing.Point(395, 198);

					//manage link has no surface, always hide button
					if (Click2PayModel.HasValidTORDALORKeys())
					{
						m_statusType.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.StatusTORDALORActive");
					}
					else
					{
						m_statusType.Text = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.StatusTORDALORInactive");
					}
					m_manageServiceButton.Hide();
					m_glAccountLabel.Hide();
					m_glAccountName.Hide();

					// Switching to the company service is offered only when PaymentCloud is
					// reachable and not marked obsolete.
					if (!PaymentModel.PaymentCloudAccessible || PaymentModel.PaymentCloudObsolete)
						m_switchServiceLink.Hide();
					else
						m_switchServiceLink.Show();
					break;
				default:
					m_switchServiceLink.Text = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.SwitchLink"),
											ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR"));
					m_serviceType.Text = ResourceManager.Instance.GetString("PaymentCloud.CompanyName");
					m_modifyAcctLink.Show();

					//Repostion controls
					m_switchServiceLink.Location = new System.Drawing.Point(175, 198);
					m_disconnectLink.Location = new System.Drawing.Point(395, 198);

					//temporarily show this
					m_manageServiceButton.Show();

					var accountStatus = PaymentCloudManager.GetAccountStatus();
					m_statusType.Text = accountStatus;

					var paymentSystemPreferences = new PaymentSystemPreferences();
					m_glAccountLabel.Text = ResourceManager.Instance.GetString("PaymentCloud.GLAccountSelectionDialog.GLAcctLabel");
					// Shows the fees account when its record number is usable, otherwise the
					// default purchases account from APDefaults. m_modifyAcctLink_LinkClicked
					// repeats this choice, so keep the two in step.
					if (RecordNumberIDConverter.GetIDStatus(paymentSystemPreferences.FeesAccountRecordNumber) == IDStatus.Usable)
					{
						m_glAccountName.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(paymentSystemPreferences.FeesAccountRecordNumber);
					}
					else
					{
						m_glAccountName.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(APDefaults.Instance.DefPurcAcctRecNum);
					}
					m_glAccountLabel.Show();
					m_glAccountName.Show();

					// Switching to TORDALOR is offered only when ClickToPayAvailable is true.
					if (!PaymentModel.ClickToPayAvailable)
						m_switchServiceLink.Hide();
					else
						m_switchServiceLink.Show();

					break;
			}

			m_viewDetailsLinkLabel.Hide();
		}

		private void m_disconnectLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			PaymentProvider provider = Model.GetPaymentProvider();
			// Stays empty for None or any other provider, and that empty text is then formatted
			// into the message.
			string serviceType = string.Empty;

			if (provider == PaymentProvider.TORDALOR)
				serviceType = ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR");
			else if (provider == PaymentProvider.PaymentCloud)
				serviceType = ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.PaymentCloud");

			string message = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.DisconnectLinkClickedText"), serviceType);

			// Only Yes goes on. Answering No leaves the provider unchanged and the dialog open.
			if (ZenvatoMessageBox.Show(this, 0, message, MessageBoxIcon.Asterisk, MessageBoxExButtons.YesNo) == DialogResult.Yes)
			{
				if (provider == PaymentProvider.PaymentCloud)
				{
					// For PaymentCloud the marketplace opens first. The provider is cleared only
					// if the preferences then report no available account, but the dialog closes
					// in both cases.
					PaymentCloudManager.ShowPaymentProviderMarketplace();

					var paymentSystemPreferences = new PaymentSystemPreferences();
					if (!paymentSystemPreferences.HasAvailableAccount)
					{
						Model.UpdatePaymentProvider(PaymentProvider.None);
						PaymentCloudManager.ClearCloudServiceDetails(paymentSystemPreferences);
					}
				}
				else if (provider == PaymentProvider.TORDALOR)
				{
					// For TORDALOR the provider is cleared at once, and no cloud details are
					// cleared.
					Model.UpdatePaymentProvider(PaymentProvider.None);
				}

				Close();
			}
		}

		private void m_switchServiceLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// All four parts stay empty unless the provider is TORDALOR or PaymentCloud, in which
			// case each branch fills them with the other provider's wording and URL.
			string firstPart = string.Empty;
			string linkText = string.Empty;
			string urlLastPart = string.Empty;
			string url = string.Empty;
			PaymentProvider provider = Model.GetPaymentProvider();
			ZenvatoMessageBoxWithLink paymentCloudMessage = new ZenvatoMessageBoxWithLink();
			if (provider == PaymentProvider.TORDALOR)
			{
				linkText = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.SwitchLinkText");
				firstPart = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.SwitchLinkFirstPart"), ResourceManager.Instance.GetString("PaymentCloud.CompanyName"));
				urlLastPart = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.SwitchLinkLastPart"), ResourceManager.Instance.GetString("PaymentCloud.CompanyName"));
				url = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.CompleteSetupSwitchUrl");
			}
			else if (provider == PaymentProvider.PaymentCloud)
			{
				linkText = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.TORDALORSwitchLinkText"), ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR"));
				firstPart = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.TORDALORSwitchLinkFirstPart"), ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR"));
				urlLastPart = string.Format(ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.TORDALORSwitchLinkLastPart"), ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR"));
				url = ResourceManager.Instance.GetString("PaymentCloud.ManageCloudInvoicingDialog.LearnMoreSwitchUrl");
			}

			paymentCloudMessage.UseDefaultButton = true;
			if (paymentCloudMessage.Show(this, ResourceManager.Instance.GetString("PaymentCloud.CloudInvoicingDialog.Title"), firstPart, linkText, urlLastPart, url, MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// A confirmed switch only resets the provider to None and raises the flag. Nothing
				// in this handler selects the new provider.
				Model.UpdatePaymentProvider(PaymentProvider.None);
				SwitchServiceProviderComplete = true;
				Close();
			}

		}

		private void m_modifyAcctLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Without an internet connection a message is shown instead of the GL account dialog,
			// but the label below is still reread.
			if (!Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected())
				ActivationController.ShowNonInternetConnectionMessage();
			else
			{
				using (var glAccountSelectionDialog = new GLAccountSelectionDialog())
					glAccountSelectionDialog.ShowDialog();
			}

			// A new PaymentSystemPreferences instance is created here so that it reflects what the
			// GL account dialog saved.
			PaymentSystemPreferences paymentSystemPreferences = new PaymentSystemPreferences();

			if (RecordNumberIDConverter.GetIDStatus(paymentSystemPreferences.FeesAccountRecordNumber) == IDStatus.Usable)
			{
				m_glAccountName.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(paymentSystemPreferences.FeesAccountRecordNumber);
			}
			else
			{
				m_glAccountName.Text = RecordNumberIDConverter.RecordNumberToID<MiniAccount>(APDefaults.Instance.DefPurcAcctRecNum);
			}
			// Repaints the form so the updated account name appears at once.
			this.Refresh();
		}


		private void m_viewDetailsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
		}

		private void m_manageServiceButton_Click(object sender, EventArgs e)
		{
			// The status is queried again after the marketplace call returns, so the label
			// reflects the account's state at that point.
			PaymentCloudManager.ShowPaymentProviderMarketplace();

			var accountStatus = PaymentCloudManager.GetAccountStatus();
			m_statusType.Text = accountStatus;

			this.Refresh();
		}
	}
}
