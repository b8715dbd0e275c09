/*
 * Shows a dialog that pairs one local tax code, given to the constructor, with a tax rate fetched
 * over the passed OAuth object. OnLoad fills the text and loads the rates into the combo box
 * behind a wait cursor. The map button rejects a rate whose Id is already mapped and otherwise
 * stores the rate-to-code pair and closes. A rejection or any exception switches the dialog to its
 * error state through OnMapFailed and leaves it open for another choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.Properties;
using Sage.Zenvato.BelviVan.Sync;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BelviVan.UI
{
	public class S50ToS1TaxMappingDialog : ZenvatoDialog
	{
		private IContainer components = null;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBox m_InformationTextBox;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_comboBoxLabel;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_SeparatorLine;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_MapButton;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton m_cancelButton;
		private LinkLabel m_HelpLink;
		private PictureBox m_mapImage;
		private ComboBox m_comboTaxRates;

		/// <summary>
		/// OnLoad reads its ID and the map click reads its Guid, so it must be set before the
		/// dialog loads.
		/// </summary>
		public Sage.Zenvato.BusinessLogic.MiniSalesTaxCode TaxCode { get; set; }

		public Sage.Zenvato.BelviVan.BusinessLogic.BelviVanOAuth OAuth { get; set; }

		public S50ToS1TaxMappingDialog(Sage.Zenvato.BusinessLogic.MiniSalesTaxCode taxCode, Sage.Zenvato.BelviVan.BusinessLogic.BelviVanOAuth oauth)
		{
            this.InitializeComponent();
            TaxCode = taxCode;
			OAuth = oauth;
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            base.Text = ResourceManager.Instance.GetString("BelviVan.TaxMappingUI.Title");

            this.m_InformationTextBox.Text = string.Format(ResourceManager.Instance.GetString("BelviVan.S1TaxMappingUI.Information"), this.TaxCode.ID);
			this.m_comboBoxLabel.Text = ResourceManager.Instance.GetString("BelviVan.S1TaxMappingUI.ComboBoxLabel");
			// The icon stays hidden until OnMapFailed shows it.
			this.m_mapImage.Hide();

			Cursor savedCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			SyncSalesTax taxRate = new SyncSalesTax(OAuth);
			// DisplayMember is set before DataSource so items show their Name from the first bind.
			this.m_comboTaxRates.DisplayMember = "Name";
			this.m_comboTaxRates.DataSource = taxRate.GetTaxRates();

			Cursor.Current = savedCursor;
		}

		private void m_HelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			WebUtility.LaunchURL(ResourceManager.Instance.GetString("BelviVan.Error.URLs.MapSalesTaxError"));
		}

		private void m_MapButton_Click(object sender, EventArgs e)
		{
			Cursor savedCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// The as-cast gives null when nothing is selected; the exception from taxRate.Id
				// then lands in the catch below.
				BelviVanTaxRate taxRate = this.m_comboTaxRates.SelectedItem as BelviVanTaxRate;

				if (BelviVanTaxIDMap.DoesBelviVanTaxIDMapExist(taxRate.Id, true))
				{
					string message = string.Format(ResourceManager.Instance.GetString("BelviVan.S1TaxMappingDialog.AlreadyMatchedMessage"), taxRate.Name);
					ZenvatoMessageBox.Show(this, 0L, message, MessageBoxIcon.Hand);
					this.OnMapFailed();
				}
				else
				{
					BelviVanTaxIDMap.UpdateTaxRateMap(taxRate.Id, this.TaxCode.Guid);
					// The dialog closes only on success; both failure paths keep it open.
					this.Close();
				}
			}
			catch (Exception error)
			{
				// The full exception goes to the log, while the user sees only the generic error
				// text.
				ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Debug, string.Format("BelviVan.SalesTaxMappingUI.MapError: \n{0}", error.ToString()));
				this.OnMapFailed();
			}
			finally
			{
				Cursor.Current = savedCursor;
			}
		}
		
		private void OnMapFailed()
		{
			this.m_mapImage.Show();
            this.m_mapImage.Image = Images.icon_error;
            this.m_InformationTextBox.Text = ResourceManager.Instance.GetString("BelviVan.S1SalesTaxMappingUI.Error");
            // Refresh repaints at once, while the click handler is still running.
            base.Refresh();
		}

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The Cancel button's DialogResult closes the dialog without mapping; the map button has
		/// none, so it closes only through Close in its handler.
		/// </summary>
		private void InitializeComponent()
		{
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			this.m_InformationTextBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBox();
			this.m_comboBoxLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_SeparatorLine = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
			this.m_MapButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
			this.m_cancelButton = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
			this.m_HelpLink = new System.Windows.Forms.LinkLabel();
			this.m_mapImage = new System.Windows.Forms.PictureBox();
			this.m_comboTaxRates = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize) (this.m_mapImage)).BeginInit();
			this.SuspendLayout();
			// 
			// m_advisorNotificationIcon
			// 
			this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.m_advisorNotificationIcon.Location = new System.Drawing.Point(349, 31);
			this.m_advisorNotificationIcon.Size = new System.Drawing.Size(16, 15);
			// 
			// m_InformationTextBox
			// 
			this.m_InformationTextBox.BackColor = System.Drawing.SystemColors.Menu;
			this.m_InformationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_InformationTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.m_InformationTextBox.IsHostModal = false;
			this.m_InformationTextBox.Location = new System.Drawing.Point(36, 13);
			this.m_InformationTextBox.Multiline = true;
			this.m_InformationTextBox.Name = "m_InformationTextBox";
			this.m_InformationTextBox.OverridesAutomationID = "m_InformationTextBox";
			this.m_InformationTextBox.OverridesAutomationName = null;
			this.m_InformationTextBox.PromptColor = System.Drawing.SystemColors.ControlText;
			this.m_InformationTextBox.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.FocusedOrHovered;
			this.m_InformationTextBox.Size = new System.Drawing.Size(378, 54);
			this.m_InformationTextBox.TabIndex = 0;
			this.m_InformationTextBox.TabStop = false;
			this.m_InformationTextBox.Text = "<Display Sage 50 tax code ID and error messages xxxxxxxxxxxxxxxx xxxxxxxxxxxxxxx" +
    "xxxxxxxxxxxxxxxx, and ask users to pick a Sage Business Cloud Accounting tax rat" +
    "e from the dropdown below>";
			// 
			// m_comboBoxLabel
			// 
			this.m_comboBoxLabel.AutoSize = true;
			this.m_comboBoxLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_comboBoxLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Info;
			hotSpotInfo1.Value = "Sage Business Cloud Accounting tax rate:";
			this.m_comboBoxLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
			this.m_comboBoxLabel.Location = new System.Drawing.Point(36, 87);
			this.m_comboBoxLabel.Name = "m_comboBoxLabel";
			this.m_comboBoxLabel.Size = new System.Drawing.Size(245, 16);
			this.m_comboBoxLabel.StatusString = null;
			this.m_comboBoxLabel.TabIndex = 1;
			// 
			// m_SeparatorLine
			// 
			this.m_SeparatorLine.BackColor = System.Drawing.Color.Black;
			this.m_SeparatorLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Info;
			hotSpotInfo2.Value = "";
			this.m_SeparatorLine.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
			this.m_SeparatorLine.Location = new System.Drawing.Point(0, 141);
			this.m_SeparatorLine.Name = "m_SeparatorLine";
			this.m_SeparatorLine.Size = new System.Drawing.Size(638, 1);
			this.m_SeparatorLine.StatusString = null;
			this.m_SeparatorLine.TabIndex = 3;
			// 
			// m_MapButton
			// 
			this.m_MapButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.m_MapButton.Location = new System.Drawing.Point(315, 154);
			this.m_MapButton.Name = "m_MapButton";
			this.m_MapButton.OverridesAutomationID = null;
			this.m_MapButton.OverridesAutomationName = null;
			this.m_MapButton.Size = new System.Drawing.Size(111, 30);
			this.m_MapButton.TabIndex = 5;
			this.m_MapButton.Text = "OK";
			this.m_MapButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.m_MapButton.UseVisualStyleBackColor = true;
			this.m_MapButton.Click += new System.EventHandler(this.m_MapButton_Click);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.m_cancelButton.Location = new System.Drawing.Point(435, 154);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.OverridesAutomationID = null;
			this.m_cancelButton.OverridesAutomationName = null;
			this.m_cancelButton.Size = new System.Drawing.Size(107, 30);
			this.m_cancelButton.TabIndex = 6;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = true;
			// 
			// m_HelpLink
			// 
			this.m_HelpLink.AutoSize = true;
			this.m_HelpLink.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.m_HelpLink.Location = new System.Drawing.Point(24, 161);
			this.m_HelpLink.Name = "m_HelpLink";
			this.m_HelpLink.Size = new System.Drawing.Size(33, 16);
			this.m_HelpLink.TabIndex = 7;
			this.m_HelpLink.TabStop = true;
			this.m_HelpLink.Text = "Help";
			this.m_HelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_HelpLink_LinkClicked);
			// 
			// m_mapImage
			// 
			this.m_mapImage.Location = new System.Drawing.Point(12, 13);
			this.m_mapImage.Name = "m_mapImage";
			this.m_mapImage.Size = new System.Drawing.Size(18, 21);
			this.m_mapImage.TabIndex = 9;
			this.m_mapImage.TabStop = false;
			// 
			// m_comboTaxRates
			// 
			this.m_comboTaxRates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboTaxRates.FormattingEnabled = true;
			this.m_comboTaxRates.Location = new System.Drawing.Point(278, 85);
			this.m_comboTaxRates.Name = "m_comboTaxRates";
			this.m_comboTaxRates.Size = new System.Drawing.Size(258, 23);
			this.m_comboTaxRates.TabIndex = 10;
			// 
			// TaxCodeMappingDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(577, 201);
			this.Controls.Add(this.m_comboTaxRates);
			this.Controls.Add(this.m_mapImage);
			this.Controls.Add(this.m_HelpLink);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_MapButton);
			this.Controls.Add(this.m_SeparatorLine);
			this.Controls.Add(this.m_comboBoxLabel);
			this.Controls.Add(this.m_InformationTextBox);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Name = "TaxCodeMappingDialog";
			this.ShowIcon = false;
			this.Text = "Mobile Invoicing - Tax Rate Matching";
			this.Controls.SetChildIndex(this.m_InformationTextBox, 0);
			this.Controls.SetChildIndex(this.m_comboBoxLabel, 0);
			this.Controls.SetChildIndex(this.m_SeparatorLine, 0);
			this.Controls.SetChildIndex(this.m_MapButton, 0);
			this.Controls.SetChildIndex(this.m_cancelButton, 0);
			this.Controls.SetChildIndex(this.m_HelpLink, 0);
			this.Controls.SetChildIndex(this.m_mapImage, 0);
			this.Controls.SetChildIndex(this.m_comboTaxRates, 0);
			this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
			((System.ComponentModel.ISupportInitialize) (this.m_mapImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
