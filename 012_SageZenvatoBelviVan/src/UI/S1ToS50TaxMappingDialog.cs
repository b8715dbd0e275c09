/*
 * Dialog that asks the user to pick a local sales tax code for a given tax rate and records that
 * pairing. The constructor stores the rate, and OnLoad fills in localized texts and hides the
 * status icon. The Map handler loads the chosen code and refuses it if its Guid is already in a
 * map. Otherwise it writes the map and closes the dialog. Every failure goes through OnMapFailed,
 * which shows the error icon and message and leaves the dialog open for another choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.BelviVan.Properties;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

using SHARED = Sage.Zenvato.Common;

namespace Sage.Zenvato.BelviVan.UI
{
    /// <summary>
    /// The dialog that allows the user to map the tax rate provided by the online service to a local tax rate.
    /// </summary>
    public class S1ToS50TaxMappingDialog : ZenvatoDialog
    {
        #region Construction And Post-Construction Control Initialization

        /// <summary>
        /// The tax rate that does not exist in the user's local tax code list, that needs to be mapped.
        /// </summary>
        public BelviVanTaxRate TaxRate
        { get; set; }

        /// <summary>
        /// Creates and sets up the sales tax mapping dialog.
        /// </summary>
        public S1ToS50TaxMappingDialog( BelviVanTaxRate taxrate )
        {
            InitializeComponent();
            // TaxRate must be non-null before the dialog loads, because OnLoad reads TaxRate.Name
            // and the Map handler reads TaxRate.Id.
            TaxRate = taxrate;
        }

        /// <summary>
        /// User-initialization code.
        /// Invoked after controls are constructed.
        /// </summary>
        protected override void OnLoad( System.EventArgs e )
        {
            base.OnLoad( e );

            this.Text = ResourceManager.Instance.GetString( "BelviVan.TaxMappingUI.Title" );
            // The {0} placeholder in the localized information text is filled with the name of the
            // rate being mapped.
            m_InformationTextBox.Text = string.Format( ResourceManager.Instance.GetString( "BelviVan.TaxMappingUI.Information" ), this.TaxRate.Name );
            m_comboBoxLabel.Text = ResourceManager.Instance.GetString( "BelviVan.TaxMappingUI.ComboBoxLabel" );

            // Normally we'd have a small icon near the parameters to state the cause of the problem
            // However, in this case, the text box is too squished to support this.
            m_mapImage.Hide();
        }

        private void m_HelpLink_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            WebUtility.LaunchURL( ResourceManager.Instance.GetString( "BelviVan.Error.URLs.MapSalesTaxError" ) );
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Fires when the user clicks the Map button.
        /// </summary>
        private void m_MapButton_Click( object sender, System.EventArgs e )
        {
            // Store the current cursor first before change
            Cursor currCursor = Cursor.Current;
            // The wait cursor covers the load and map calls; the finally block restores the saved
            // cursor on success, rejection and exception alike.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                BelviVanTaxIDMap taxIDMap = null;
                MiniSalesTaxCode s50TaxRate = new MiniSalesTaxCode();
                // The local code is looked up from whatever text the selection control holds; if
                // the load throws, the catch block reports the failure.
                s50TaxRate.Load( this.m_taxCodeSDEControl.Text );

                // A local code whose Guid already appears in a map is rejected, so one local code
                // is never mapped to a second rate from this dialog.
                bool wasFound = BelviVanTaxIDMap.TryLoadByTaxCodeGuid( s50TaxRate.Guid, out taxIDMap );

                if( wasFound )
                {
                    ZenvatoMessageBox.Show( this,
                                              0,
                                              string.Format( SHARED.ResourceManager.Instance.GetString( "BelviVan.TaxMappingDialog.AlreadyMatchedMessage" ), s50TaxRate.ID, s50TaxRate.Description ),
                                              MessageBoxIcon.Error );
                    OnMapFailed();
                    return;
                }

                // Close is reached only after the map is written, so any rejection or exception
                // leaves the dialog open.
                BelviVanTaxIDMap.UpdateTaxRateMap( TaxRate.Id, s50TaxRate.Guid );
                this.Close();

            }
            catch( Exception ex )
            {
                // The full exception text goes only to the log; the user sees just the generic
                // error message set by OnMapFailed.
                ZenvatoLogFile.Instance.ErrorFormat( LogFile.LogCategory.Update, "BelviVan.SalesTaxMappingUI.MapError: \n{0}", ex.ToString() );
                OnMapFailed();
                return;
            }
            finally
            {
                // Restore back the cursor
                Cursor.Current = currCursor;
            }
        }

        private void OnMapFailed()
        {
            m_mapImage.Show();
            m_mapImage.Image = Images.icon_error;
            // The error text replaces the original prompt that named the tax rate.
            m_InformationTextBox.Text = ResourceManager.Instance.GetString( "BelviVan.TaxMappingUI.Error" );

            // Refresh repaints at once, while the handler is still running on the UI thread.
            this.Refresh();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor.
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
            this.m_taxCodeSDEControl = new Sage.Zenvato.UI.Controls.SalesTaxCodeSDEControl();
            this.m_mapImage = new System.Windows.Forms.PictureBox();
            ( (System.ComponentModel.ISupportInitialize)( this.m_mapImage ) ).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Right ) ));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point( 225, 31 );
            this.m_advisorNotificationIcon.Size = new System.Drawing.Size( 16, 15 );
            // 
            // m_InformationTextBox
            // 
            this.m_InformationTextBox.BackColor = System.Drawing.SystemColors.Menu;
            this.m_InformationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_InformationTextBox.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.m_InformationTextBox.IsHostModal = false;
            this.m_InformationTextBox.Location = new System.Drawing.Point( 36, 13 );
            this.m_InformationTextBox.Multiline = true;
            this.m_InformationTextBox.Name = "m_InformationTextBox";
            this.m_InformationTextBox.OverridesAutomationID = "m_InformationTextBox";
            this.m_InformationTextBox.OverridesAutomationName = null;
            this.m_InformationTextBox.PromptColor = System.Drawing.SystemColors.ControlText;
            this.m_InformationTextBox.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.UntilMaxLimit;
            this.m_InformationTextBox.Size = new System.Drawing.Size( 378, 54 );
            this.m_InformationTextBox.TabIndex = 0;
            this.m_InformationTextBox.TabStop = false;
            this.m_InformationTextBox.Text = "<Display Skyledger tax rate ID and error messages xxxxxxxxxxxxxxxx xxxxxxxxxxxxxxxxxxxxxxxx, and ask users to pick a Deskledger tax code from the dropdown below>";
            // 
            // m_comboBoxLabel
            // 
            this.m_comboBoxLabel.AutoSize = true;
            this.m_comboBoxLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxLabel.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = default( Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType );
            hotSpotInfo1.Value = "Deskledger tax code:";
            this.m_comboBoxLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_comboBoxLabel.Location = new System.Drawing.Point( 42, 87 );
            this.m_comboBoxLabel.Name = "m_comboBoxLabel";
            this.m_comboBoxLabel.Size = new System.Drawing.Size( 108, 16 );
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
            hotSpotInfo2.Type = default( Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType );
            hotSpotInfo2.Value = "";
            this.m_SeparatorLine.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_SeparatorLine.Location = new System.Drawing.Point( 0, 141 );
            this.m_SeparatorLine.Name = "m_SeparatorLine";
            this.m_SeparatorLine.Size = new System.Drawing.Size( 514, 1 );
            this.m_SeparatorLine.StatusString = null;
            this.m_SeparatorLine.TabIndex = 3;
            // 
            // m_MapButton
            // 
            this.m_MapButton.Font = new System.Drawing.Font( "Tahoma", 9.75F );
            this.m_MapButton.Location = new System.Drawing.Point( 187, 154 );
            this.m_MapButton.Name = "m_MapButton";
            this.m_MapButton.OverridesAutomationID = null;
            this.m_MapButton.OverridesAutomationName = null;
            this.m_MapButton.Size = new System.Drawing.Size( 111, 30 );
            this.m_MapButton.TabIndex = 5;
            this.m_MapButton.Text = "OK";
            this.m_MapButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_MapButton.UseVisualStyleBackColor = true;
            this.m_MapButton.Click += new System.EventHandler( this.m_MapButton_Click );
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Font = new System.Drawing.Font( "Tahoma", 9.75F );
            this.m_cancelButton.Location = new System.Drawing.Point( 307, 154 );
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.OverridesAutomationID = null;
            this.m_cancelButton.OverridesAutomationName = null;
            this.m_cancelButton.Size = new System.Drawing.Size( 107, 30 );
            this.m_cancelButton.TabIndex = 6;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_HelpLink
            // 
            this.m_HelpLink.AutoSize = true;
            this.m_HelpLink.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.m_HelpLink.Location = new System.Drawing.Point( 24, 161 );
            this.m_HelpLink.Name = "m_HelpLink";
            this.m_HelpLink.Size = new System.Drawing.Size( 33, 16 );
            this.m_HelpLink.TabIndex = 7;
            this.m_HelpLink.TabStop = true;
            this.m_HelpLink.Text = "Help";
            this.m_HelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_HelpLink_LinkClicked );
            // 
            // m_taxCodeSDEControl
            // 
            this.m_taxCodeSDEControl.DropBoxSize = new System.Drawing.Size( 492, 177 );
            this.m_taxCodeSDEControl.EditEnabled = false;
            this.m_taxCodeSDEControl.IsHostModal = false;
            this.m_taxCodeSDEControl.ListSelectionRequired = false;
            this.m_taxCodeSDEControl.Location = new System.Drawing.Point( 156, 85 );
            this.m_taxCodeSDEControl.MaxLength = 15;
            this.m_taxCodeSDEControl.Name = "m_taxCodeSDEControl";
            this.m_taxCodeSDEControl.OverridesAutomationID = "taxCodeSDEControl1";
            this.m_taxCodeSDEControl.OverridesAutomationName = null;
            this.m_taxCodeSDEControl.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_taxCodeSDEControl.ReloadOnLeave = true;
            this.m_taxCodeSDEControl.Size = new System.Drawing.Size( 258, 22 );
            this.m_taxCodeSDEControl.SortEnabled = false;
            this.m_taxCodeSDEControl.TabIndex = 8;
            this.m_taxCodeSDEControl.ValidateOnKeyPress = true;
            // 
            // m_mapImage
            // 
            this.m_mapImage.Location = new System.Drawing.Point( 12, 13 );
            this.m_mapImage.Name = "m_mapImage";
            this.m_mapImage.Size = new System.Drawing.Size( 18, 21 );
            this.m_mapImage.TabIndex = 9;
            this.m_mapImage.TabStop = false;
            // 
            // TaxRateMappingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 14F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size( 449, 201 );
            this.Controls.Add( this.m_mapImage );
            this.Controls.Add( this.m_taxCodeSDEControl );
            this.Controls.Add( this.m_HelpLink );
            this.Controls.Add( this.m_cancelButton );
            this.Controls.Add( this.m_MapButton );
            this.Controls.Add( this.m_SeparatorLine );
            this.Controls.Add( this.m_comboBoxLabel );
            this.Controls.Add( this.m_InformationTextBox );
            this.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.Name = "TaxRateMappingDialog";
            this.ShowIcon = false;
            this.Text = "Mobile Invoicing - Tax Matching";
            this.Controls.SetChildIndex( this.m_InformationTextBox, 0 );
            this.Controls.SetChildIndex( this.m_comboBoxLabel, 0 );
            this.Controls.SetChildIndex( this.m_SeparatorLine, 0 );
            this.Controls.SetChildIndex( this.m_MapButton, 0 );
            this.Controls.SetChildIndex( this.m_cancelButton, 0 );
            this.Controls.SetChildIndex( this.m_HelpLink, 0 );
            this.Controls.SetChildIndex( this.m_taxCodeSDEControl, 0 );
            this.Controls.SetChildIndex( this.m_mapImage, 0 );
            this.Controls.SetChildIndex( this.m_advisorNotificationIcon, 0 );
            ( (System.ComponentModel.ISupportInitialize)( this.m_mapImage ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it can stay null; Dispose checks
        /// for that.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // Child controls
        private SageTextBox m_InformationTextBox;
        private SageLabel m_comboBoxLabel;
        private SageLabel m_SeparatorLine;
        private SageButton m_MapButton;
        private SageButton m_cancelButton;
        private LinkLabel m_HelpLink;
        /// <summary>
        /// Its Text is the only user input the Map handler reads.
        /// </summary>
        private SalesTaxCodeSDEControl m_taxCodeSDEControl;
        /// <summary>
        /// Hidden in OnLoad and shown only by OnMapFailed.
        /// </summary>
        private PictureBox m_mapImage;

        #endregion
    }
}
