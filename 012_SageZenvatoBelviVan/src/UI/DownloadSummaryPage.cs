/*
 * Shows a dialog that starts either a transaction download or a customer/inventory record sync,
 * depending on the constructor flag, and lists its progress messages in a grid. The Download
 * button stores the user's choices on a DownloadSummaryModel and runs that model's
 * DownloadTransactions on a BackgroundWorker. Each status message arrives through the static
 * DownloadSummaryModel.PostDownloadStatusEvent and is moved to the UI thread before a row is
 * added. Error rows get a link cell that opens a mapping dialog or a help URL. The constructor
 * subscribes to the static event and FormClosed unsubscribes, so until the form closes the event
 * keeps a reference to the page.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.BelviVan.DataTypes;

namespace Sage.Zenvato.BelviVan.UI
{
	public class DownloadSummaryPage : Sage.Zenvato.UI.ZenvatoDialog
	{
		/// <summary>
		/// Backing list for DownloadSummaryList, created on first access so the property never
		/// returns null.
		/// </summary>
		private System.ComponentModel.BindingList<Sage.Zenvato.BelviVan.DataTypes.BelviVanDownloadStatusMessage> m_downloadSummaryList;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label m_lblInstructions;
		private System.Windows.Forms.Label m_lblInstructionDetails;
		private System.Windows.Forms.Label m_lblDate;
		private Sage.Zenvato.UI.Controls.ZenvatoButton btnDownload;
		private Sage.Zenvato.UI.Controls.ZenvatoButton btnPrint;
		private Sage.Zenvato.UI.Controls.ZenvatoPanel zenvatoPanel1;
		private System.Windows.Forms.Label m_lblNote;
		private Sage.Zenvato.UI.Controls.ZenvatoButton btnOK;
		private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker downloadFromDate;
		private Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid m_downloadGridView;
		private System.ComponentModel.BackgroundWorker m_backgroundWorker;
		private System.Windows.Forms.Label m_lblDownloadProgess;
		private Sage.Zenvato.UI.Controls.AnimatedPictureBox m_imgProgess;
		private Sage.Zenvato.UI.Controls.ZenvatoPanel zenvatoPanel2;
		private System.Windows.Forms.LinkLabel m_linkWizard;
		private System.Windows.Forms.Label m_lblUpdate;
		private Sage.Zenvato.UI.Controls.DataGridViewTextAndImageColumn messageColumn;
		private System.Windows.Forms.DataGridViewLinkColumn m_dataGridViewLinkColumn;
		private Sage.Zenvato.UI.Controls.ZenvatoPanel zenvatoPanel_Backup;
		private Sage.Zenvato.UI.Controls.ZenvatoButton btnBackup;
		private System.Windows.Forms.Label m_label_Backup;
		private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioLastSync;
		private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioCustomDate;
		private Sage.Zenvato.UI.Controls.AnimatedPictureBox m_helpImage;
		private System.Windows.Forms.LinkLabel m_helpLink;
		private System.Windows.Forms.ToolTip m_helpToolTip;
		private Sage.Zenvato.UI.Controls.ZenvatoToolTipController m_toolTipCtrlrEmbeddedHelp;
		private System.Windows.Forms.Label m_labelDate;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblAllTransactions;
		private System.Windows.Forms.Panel m_panelSyncStatus;
		private System.Windows.Forms.Panel m_panelSyncSelections;
		private System.Windows.Forms.CheckBox m_checkBoxInventory;
		private System.Windows.Forms.CheckBox m_checkBoxCustomers;
		private System.Windows.Forms.Label m_labelSyncHeading;
		private System.Windows.Forms.Panel m_panelDateGroup;

		/// <summary>
		/// Passed on to DownloadTransactions and to the account and tax mapping dialogs; the page
		/// never assigns it itself.
		/// </summary>
		public Sage.Zenvato.BelviVan.BusinessLogic.BelviVanOAuth OAuth { get; set; }

		/// <summary>
		/// Set to true only by the wizard link, which also closes the dialog with OK, so a caller
		/// can tell that case apart from a plain OK.
		/// </summary>
		public bool WizardSelected { get; set; }

		/// <summary>
		/// The same list instance is cleared and reused for every run, and each status message
		/// becomes one grid row through bindingSource1.
		/// </summary>
		public System.ComponentModel.BindingList<Sage.Zenvato.BelviVan.DataTypes.BelviVanDownloadStatusMessage> DownloadSummaryList
		{
			get
			{
				if (m_downloadSummaryList == null)
					m_downloadSummaryList = new System.ComponentModel.BindingList<Sage.Zenvato.BelviVan.DataTypes.BelviVanDownloadStatusMessage>();
				return m_downloadSummaryList;
			}
		}

		/// <summary>
		/// Holds the mode flag, the user's sync choices and custom date, and the last sync date
		/// that drives the date controls.
		/// </summary>
		public DownloadSummaryModel DownloadModel { get; protected set; }

		/// <summary>
		/// Written on the worker thread in backgroundWorker_DoWork and read on the UI thread in
		/// backgroundWorker_RunWorkerCompleted.
		/// </summary>
		private bool m_downloadSuccess;
		/// <summary>
		/// The grid binds to this source in OnLoad, and each Download click points it at
		/// DownloadSummaryList.
		/// </summary>
		private System.Windows.Forms.BindingSource bindingSource1 = new System.Windows.Forms.BindingSource();

		/// <summary>
		/// Constructor
		/// </summary>
		public DownloadSummaryPage(bool bExecForRecordSyncOnly = false)
		{
			// When bExecForRecordSyncOnly is true the page runs a customer/inventory sync;
			// otherwise it downloads transactions. The designer-mode guard skips the model and
			// resources so the form can open in the designer.
			InitializeComponent();

			if (!Sage.DALRONO.RALNONO.Framework.UI.BaseUserControl.IsDesignMode)
			{
				this.WizardSelected = false;
				m_imgProgess.Visible = m_lblDownloadProgess.Visible = false;
				// Print stays disabled until the first run finishes, when
				// EnableInteractiveControls(true) turns it back on.
				btnPrint.Enabled = false;

				m_helpImage.Image = Common.ResourceManager.Instance.GetImage("help.for.link");                
               
				// Initialize to today's date.
				downloadFromDate.Value = System.DateTime.Now;

				this.DownloadModel = new DownloadSummaryModel(bExecForRecordSyncOnly);
				// With no previous sync there is no "since last update" option, so the radios and
				// picker are hidden and the all-transactions label is shown instead.
				if (!this.DownloadModel.LastSyncDate.HasValue)
				{
					ShowDateSelection(false);
				}

				ShowDownloadSummaryPage();
				InitializeEmbeddedHelpToolTips();

                // We need to know, for cleanup, what is going on after we call the web services
				DownloadSummaryModel.PostDownloadStatusEvent += this.UpdateGridList;
			}
		}

		/// <summary>
		/// Setup the tool tip controller for embedded help.
		/// </summary>
		protected virtual void InitializeEmbeddedHelpToolTips()
		{
			// Virtual so a subclass can supply a different help text provider for the embedded
			// tooltips.
			this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
			this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new Zenvato.UI.Controls.EmbeddedHelpTextProvider();
		}


		/// <summary>
		/// Set up the page according to whether or not the user has imported records before.
		/// </summary>
		private void ShowDownloadSummaryPage()
		{
			// Transaction download mode hides the customer/inventory checkboxes and uses the
			// download resource strings. Sync mode shows the checkboxes, uses the sync strings and
			// hides the wizard panel.
			if (!this.DownloadModel.ExecForRecordSyncOnly)
			{
				this.m_panelSyncSelections.Visible = false;
				this.m_panelSyncSelections.Enabled = false;
				this.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Title");
				m_lblInstructions.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Instructions");
				m_lblInstructionDetails.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.InstructionDetails");
				m_lblDate.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.DateLabel");
				m_lblNote.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Note");
				m_lblUpdate.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.UpdateSettings");
				m_linkWizard.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.WizardLink");

				btnDownload.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.DownloadButton");
				// HelpLevel is the value the help link passes to ShowOurHelp, so each mode opens
				// its own help topic.
				this.HelpLevel = 18802;
			}
			else
			{
				this.m_panelSyncSelections.Visible = true;
				this.m_panelSyncSelections.Enabled = true;

				m_labelSyncHeading.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.TypeSelection.Title");
				m_checkBoxCustomers.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.TypeSelection.Customers");
				m_checkBoxInventory.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.TypeSelection.Inventory");


				this.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.Title");
				m_lblInstructions.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.Instructions");
				m_lblInstructionDetails.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.InstructionDetails");
				m_lblDate.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.DateLabel");
				
				m_lblNote.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Note");

				// The panel holding the connection wizard link is not offered in sync mode.
				zenvatoPanel2.Visible = false;

				btnDownload.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.SyncButton");
				this.HelpLevel = 18803;
			}
			// m_lblDate is AutoSize, so its width follows the localized text set above. The date
			// group is moved to start just right of it, with a gap of at least one pixel: a label
			// ending at 151 with zero left padding puts the group at 152.
			m_panelDateGroup.Left = m_lblDate.Right + Math.Max(1, Padding.Left);

			btnOK.Text = Common.ResourceManager.Instance.GetString("OKButton");
			btnPrint.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.PrintButton");

			//Grid View Headers
			messageColumn.HeaderText = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.GridHeader");
			m_dataGridViewLinkColumn.HeaderText = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.LinkColumnHeading");

			m_radioCustomDate.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.DateLabel.Custom");

			// Fills the last-sync label from the model; it stays empty when no sync has happened
			// yet.
			UpdateLastSyncLabel();

			m_label_Backup.Text = Common.ResourceManager.Instance.GetString("BelviVan.Backup.Request");
		}

		/// <summary>
		/// RowIndex -1 is the column header row, so header clicks on the link column are not
		/// treated as link clicks.
		/// </summary>
		private bool IsANonHeaderLinkCell(DataGridViewCellEventArgs cellEvent)
		{
			if (m_downloadGridView.Columns[cellEvent.ColumnIndex] is DataGridViewLinkColumn && cellEvent.RowIndex != -1)
				return true;

			return false;
		}

		/// <summary>
		/// Account mapping errors always get a "fix mapping" link. A sales tax error gets one only
		/// when CanFixTaxIssue finds something to map. Every other error type gets a help link
		/// instead.
		/// </summary>
		private bool IsResolveLink(DownloadStatusEventArgs status)
		{
			bool isResolveLink = false;
			switch (status.ErrorType)
			{
				case DataTypes.BelviVanDownloadErrorType.MapAccountError:
				case DataTypes.BelviVanDownloadErrorType.AccountUploadMatchingError:
					isResolveLink = true;
					break;
				case DataTypes.BelviVanDownloadErrorType.MapSalesTaxError:
					isResolveLink = CanFixTaxIssue(status.ExceptionArg);
					break;
			}
			return isResolveLink;
		}

		/// <summary>
		/// Sends a clicked error link to the matching fix dialog, or opens a help URL for types
		/// that cannot be fixed here. None, and any type not listed, does nothing.
		/// </summary>
		private void OnLinkClicked(BelviVanDownloadErrorType errorType, Exception ex)
		{
			bool showHelp = false;
			switch (errorType)
			{
				case BelviVanDownloadErrorType.MapAccountError:
					MapAccountError(ex);
					break;

				case BelviVanDownloadErrorType.AccountUploadMatchingError:
					AccountUploadMatchingError(ex);
					break;

				case BelviVanDownloadErrorType.MapSalesTaxError:
					// This repeats the check IsResolveLink made when the row was built, so a tax
					// row labeled as a help link opens help here.
					if (CanFixTaxIssue(ex))
						TaxMappingError(ex);
					else
						showHelp = true;
					break;

				case BelviVanDownloadErrorType.UnknownError:
				case BelviVanDownloadErrorType.MergeConflictError:
				case BelviVanDownloadErrorType.DuplicateMatchError:
				case BelviVanDownloadErrorType.CustomerNotFoundError:
				case BelviVanDownloadErrorType.CustomerMissingInfoError:
				case BelviVanDownloadErrorType.InventoryNotFoundError:
				case BelviVanDownloadErrorType.ValidationError:
				case BelviVanDownloadErrorType.WebExceptionError:
				case BelviVanDownloadErrorType.MissingARAccountError:
				case BelviVanDownloadErrorType.InvoiceCannotFindSingleTaxCodeError:
				case BelviVanDownloadErrorType.MissingExemptTaxError:
				case BelviVanDownloadErrorType.MissingDiscountAccountError:
				case BelviVanDownloadErrorType.InvoiceNotFoundError:
				case BelviVanDownloadErrorType.PrepayWithAppliedReceiptError:
				case BelviVanDownloadErrorType.MissingInventoryItemDescriptionError:
					showHelp = true;
					break;

				case BelviVanDownloadErrorType.None:
					break;
			}

			if (showHelp)
			{
				// The resource key is built from the enum member name, for example
				// "BelviVan.Error.URLs.ValidationError". Renaming an enum member changes which key
				// is looked up.
				string url = string.Format("BelviVan.Error.URLs.{0}", errorType.ToString());
				Common.WebUtility.LaunchURL(Common.ResourceManager.Instance.GetString(url));
			}
		}

		/// <summary>
		/// Opens the account mapping dialog for the account carried by the exception, and does
		/// nothing if that account is null. Any exception while reading it or showing the dialog is
		/// logged and reported with the generic error message box.
		/// </summary>
		private void MapAccountError(Exception ex)
		{
			try
			{
				var account = (ex as BusinessLogic.BelviVanAccountException).S1Account;
				if (account != null)
				{
					using (var form = new AccountMappingDialog(account))
					{
						form.ShowDialog();
					}
				}
			}
			catch (Exception error)
			{
				Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.BelviVan, string.Format("BelviVan.DownloadSummaryPage.MapError: \n{0}", error.ToString()));
				Zenvato.UI.ZenvatoMessageBox.Show(this, 0L, Common.ResourceManager.Instance.GetString("BelviVan.UnexpectedError"), System.Windows.Forms.MessageBoxIcon.Error, MessageBoxExButtons.OK);
			}
		}

		/// <summary>
		/// Same pattern as MapAccountError, but this dialog also gets OAuth. There is no null check
		/// on the account before the dialog is created.
		/// </summary>
		private void AccountUploadMatchingError(Exception ex)
		{
			try
			{
				var s1Account = (ex as BusinessLogic.BelviVanAccountUploadMatchingException).Account;
				using (var form = new S1AccountMappingDialog(s1Account, this.OAuth))
				{
					form.ShowDialog();
				}
			}
			catch (Exception error)
			{
				Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.BelviVan, string.Format("BelviVan.DownloadSummaryPage.MapError: \n{0}", error.ToString()));
				Zenvato.UI.ZenvatoMessageBox.Show(this, 0L, Common.ResourceManager.Instance.GetString("BelviVan.UnexpectedError"), System.Windows.Forms.MessageBoxIcon.Error, MessageBoxExButtons.OK);
			}
		}

		/// <summary>
		/// The all-transactions label is visible exactly when the date choices are hidden, so one
		/// of the two always occupies the date group.
		/// </summary>
		private void ShowDateSelection(bool show)
		{
			downloadFromDate.Visible = show;
			m_radioLastSync.Visible = show;
			m_radioCustomDate.Visible = show;

			m_lblAllTransactions.Visible = !show;
		}

        /// <summary>
        /// Turned off while the worker runs. This also stops a second Download click, which would
        /// make RunWorkerAsync throw while the worker is busy. The checkboxes are touched only in
        /// sync mode, because in download mode their panel stays hidden and disabled.
        /// </summary>
        private void EnableInteractiveControls(bool enable)
        {
            btnOK.Enabled = enable;
            btnDownload.Enabled = enable;
            btnPrint.Enabled = enable;
            btnBackup.Enabled = enable;
            downloadFromDate.Enabled = enable;            
            m_radioLastSync.Enabled = enable;
            m_radioCustomDate.Enabled = enable;
            m_linkWizard.Enabled = enable;
			if (DownloadModel.ExecForRecordSyncOnly)
			{
				m_checkBoxCustomers.Enabled = enable;
				m_checkBoxInventory.Enabled = enable;
			}
		}

        /// <summary>
        /// Shows the stored sync time converted to local time, as an abbreviated month, two-digit
        /// day, four-digit year and 12-hour time with AM/PM. The text is empty when there is no
        /// sync date.
        /// </summary>
        private void UpdateLastSyncLabel()
        {
            string lastSyncTime = string.Empty;
            if (DownloadModel.LastSyncDate.HasValue) 
            {
                lastSyncTime = DownloadModel.LastSyncDate.Value.ToLocalTime().ToString("MMM dd, yyyy hh:mm tt");
            }
            m_labelDate.Text = lastSyncTime;
        }

		/// <summary>
		/// True only for a sales tax exception that has an unmapped rate or a non-blank unmapped
		/// code ID; any other exception type, or null, gives false.
		/// </summary>
		private static bool CanFixTaxIssue(Exception ex)
		{
            var taxException = ex as BusinessLogic.BelviVanSalesTaxException;
            return (taxException != null) && ((taxException.UnmappedRate != null) || !string.IsNullOrWhiteSpace(taxException.UnmappedCodeID));
        }

        /// <summary>
        /// When both are present, the unmapped rate wins over the code ID. Failures are logged and
        /// shown in the same generic message box as the account handlers.
        /// </summary>
        private void TaxMappingError(Exception ex)
		{
            try
			{
                var taxException = ex as BusinessLogic.BelviVanSalesTaxException;
                if (taxException.UnmappedRate != null)
                {
					// Use the S1TO50 dialog, as the rate is created in S1, so S50 doesn't know about it 
                    using (var form = new S1ToS50TaxMappingDialog(taxException.UnmappedRate))
                    {
                        form.ShowDialog(this);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(taxException.UnmappedCodeID))
                {
					// Load the real tax code from S50
					var taxCode = new Zenvato.BusinessLogic.MiniSalesTaxCode();
					// Loads the tax code by the ID carried in the exception so the dialog receives
					// a full code object rather than a bare ID.
					taxCode.Load(taxException.UnmappedCodeID);

					// Now map it the other way around.
                    using (var form = new S50ToS1TaxMappingDialog(taxCode, OAuth))
                    {
                        form.ShowDialog(this);
                    }
                }
            }
			catch (Exception error)
			{
				Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.BelviVan, string.Format("BelviVan.DownloadSummaryPage.MapError: \n{0}", error.ToString()));
				Zenvato.UI.ZenvatoMessageBox.Show(this, 0L, Common.ResourceManager.Instance.GetString("BelviVan.UnexpectedError"), System.Windows.Forms.MessageBoxIcon.Error, MessageBoxExButtons.OK);
			}
		}

		/// <summary>
		/// Run custom operations before the form is displayed for the first time
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnLoad(EventArgs e)
		{
			// The binding is set here and not in InitializeComponent; its data source stays empty
			// until the first Download click.
			base.OnLoad(e);

			if (!Sage.DALRONO.RALNONO.Framework.UI.BaseUserControl.IsDesignMode)
				m_downloadGridView.DataSource = bindingSource1;
		}

		/// <summary>
		/// Removes this page from the static status event; without this the event would keep
		/// calling UpdateGridList on a closed form.
		/// </summary>
		private void DownloadSummaryPage_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			DownloadSummaryModel.PostDownloadStatusEvent -= this.UpdateGridList;
		}

		#region Event Handlers
		/// <summary>
		/// Download mode always clears both sync flags; sync mode copies them from the checkboxes.
		/// A custom date is stored, converted to UTC, only when the custom radio is checked and the
		/// picker holds a value.
		/// </summary>
		void btnDownload_Click(object sender, EventArgs e)
		{
			if (!this.DownloadModel.ExecForRecordSyncOnly)
			{
				Zenvato.UI.PEPDataCollector.Instance.TrackTask(Common.ResourceManager.Instance.GetString("BelviVan.Download.PepTracker"));
				this.DownloadModel.SyncCustomers = false;
				this.DownloadModel.SyncInventory = false;
			}
			else
			{
				this.DownloadModel.SyncCustomers = m_checkBoxCustomers.Checked;
				this.DownloadModel.SyncInventory = m_checkBoxInventory.Checked;
			}

			if (m_radioCustomDate.Checked)
			{
				if (downloadFromDate.NullableValue.HasValue)
					this.DownloadModel.CustomAsOfDate = downloadFromDate.Value.ToUniversalTime();
			}

			this.m_imgProgess.Visible = this.m_lblDownloadProgess.Visible = false;
			this.DownloadSummaryList.Clear();
			// Re-points the binding source at the freshly cleared list before the worker starts
			// adding rows.
			this.bindingSource1.DataSource = this.DownloadSummaryList;
			EnableInteractiveControls(false);

			m_backgroundWorker.RunWorkerAsync();
		}
		/// <summary>
		/// Prints the message column from the first row to the last; with 5 rows the range is row 0
		/// to row 4 of messageColumn.
		/// </summary>
		void btnPrint_Click(object sender, EventArgs e)
		{
			if (m_downloadGridView.Rows.Count > 0)
			{
				m_downloadGridView.PrintDialog(Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Title"),
					new Zenvato.UI.Controls.RalnefenGridView.RowColumn(0, this.messageColumn.Index),
					new Zenvato.UI.Controls.RalnefenGridView.RowColumn(m_downloadGridView.Rows.Count - 1, this.messageColumn.Index));
			}
		}

		/// <summary>
		/// Raised from the worker thread. Invoke is synchronous, so the download waits until the UI
		/// thread has added the row. The message becomes a new row and the grid scrolls to it.
		/// </summary>
		private void UpdateGridList(object sender, DownloadStatusEventArgs status)
		{
			//Marshall the update over to the main UI thread
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => UpdateGridList(sender, status)));
				return;
			}

			// Add to grid
			this.DownloadSummaryList.Add(status.Message);

			//Show the most recent message, regardless of whether it was DNA or an error.
			if (this.m_downloadGridView.RowCount > 0)
			{
				this.m_downloadGridView.FirstDisplayedScrollingRowIndex = this.m_downloadGridView.RowCount - 1;


				//Error events have a type param.  In this case we want to show the link.  
				//if the Error Type is Unknown, then there will be
				//no link (due to the fact that we don't know exactly what we are going to display)
				// If the type is something that we know to be an actual error then show the link.
				bool isResolveLink = false;
				// Only errors with a known type get a link and an icon. The link cell's Tag keeps
				// the whole event args so m_downloadGridView_CellContentClick can read the error
				// type and exception later.
				if (status.StatusType == BelviVanDownloadStatusType.Error && status.ErrorType != BelviVanDownloadErrorType.None)
				{
					isResolveLink = IsResolveLink(status);

					// The last row is reached through RowCount here and through
					// DownloadSummaryList.Count below; these match because the grid does not allow
					// a new-row placeholder, so its rows mirror the list one to one.
					var cell = m_downloadGridView.Rows[m_downloadGridView.RowCount - 1].Cells[m_dataGridViewLinkColumn.Name] as
						DataGridViewLinkCell;

					if (cell != null)
					{
						if (isResolveLink)
						{
							if (status.ExceptionArg is BusinessLogic.BelviVanSalesTaxException)
								cell.Value = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.LinkColumn.FixMapping.Tax");
							else
								cell.Value = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.LinkColumn.FixMapping.Account");
						}
						else
							cell.Value = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.LinkColumn.ViewHelp");

						// Stored for every error row, with a fix link or a help link alike; cells
						// without a Tag are ignored on click.
						cell.Tag = status;
					}

					// We store the error as an image with the row, so that we can display both the error icon and the link.
					var errorCell = m_downloadGridView.Rows[this.DownloadSummaryList.Count - 1].Cells[messageColumn.Name] as
						Zenvato.UI.Controls.DataGridViewTextAndImageCell;
					errorCell.Image = Properties.Images.icon_error;
				}
				else if (status.StatusType == BelviVanDownloadStatusType.Warning)
				{
					// Warnings get an info icon and no link.
					var cell = m_downloadGridView.Rows[this.DownloadSummaryList.Count - 1].Cells[messageColumn.Name] as
						Zenvato.UI.Controls.DataGridViewTextAndImageCell;

					cell.Image = Common.ResourceManager.Instance.GetImage("Info_Icon");
				}
			}
		}

		/// <summary>
		/// Runs on the worker thread and passes the worker itself as the sender to the model. An
		/// exception is logged, the result is marked failed and the exception is rethrown, so it
		/// reaches RunWorkerCompleted through e.Error.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			try
			{
				m_downloadSuccess = this.DownloadModel.DownloadTransactions(sender, this.OAuth);
			}
			catch (Exception error)
			{
				Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.BelviVan, string.Format("BelviVan.DownloadSummaryPage.UnexpectedError: \n{0}", error.ToString()));
				m_downloadSuccess = false;
				throw;
			}
		}

		/// <summary>
		/// Success needs three things: no error, no cancellation and a true result from
		/// DownloadTransactions. Otherwise the error icon and text are shown. Sync mode replaces
		/// the text with its own success or error string.
		/// </summary>
		private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			//Marshall the update over to the main UI thread
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => backgroundWorker_RunWorkerCompleted(sender, e)));
				return;
			}

			if (e.Error == null && !e.Cancelled && this.m_downloadSuccess)
			{
				m_imgProgess.Image = Properties.Images.icon_success;
				m_lblDownloadProgess.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.DownloadSuccess");
				if (this.DownloadModel.ExecForRecordSyncOnly)
					m_lblDownloadProgess.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.SyncSuccess");
			}
			else
			{
				m_imgProgess.Image = Properties.Images.icon_error;
				m_lblDownloadProgess.Text = Common.ResourceManager.Instance.GetString("BelviVan.DownloadSummary.DownloadError");
				if (this.DownloadModel.ExecForRecordSyncOnly)
					m_lblDownloadProgess.Text = Common.ResourceManager.Instance.GetString("BelviVan.Sync.SyncError");
			}

            this.EnableInteractiveControls(true);
            // After the first successful sync the model has a date. The date choices then appear
            // with "since last update" selected and the picker disabled, the same state
            // m_radio_CheckedChanged gives.
            if (this.DownloadModel.LastSyncDate.HasValue)
            {
                this.ShowDateSelection(true);
                m_radioLastSync.Checked = true;
                downloadFromDate.Enabled = false;
                this.UpdateLastSyncLabel();
            }
			
			// The status icon and text become visible only now, after being hidden at the start of
			// the run.
			m_imgProgess.Visible = m_lblDownloadProgess.Visible = true;
			this.Refresh();
		}

		#endregion

		/// <summary>
		/// Moving focus to the grid takes it off whichever button was clicked last.
		/// </summary>
		private void m_downloadGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// On a single "click", move the keyboard focus away from the button clicked
			m_downloadGridView.Focus();
		}

		private void m_linkWizard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			//Signal the calling form to invoke the Connection Wizard for the establish online regsitration
			this.WizardSelected = true;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Acts only on data-row link cells whose Tag holds status args, which are the error rows
		/// set up in UpdateGridList.
		/// </summary>
		private void m_downloadGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (IsANonHeaderLinkCell(e))
			{
				var cell = m_downloadGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewLinkCell;
				if (cell != null)
				{
					var message = cell.Tag as DownloadStatusEventArgs;
					if (message != null)
						this.OnLinkClicked(message.ErrorType, message.ExceptionArg);
				}
			}
		}

        /// <summary>
        /// Both radios share this handler; the picker is editable only while the custom date option
        /// is selected.
        /// </summary>
        private void m_radio_CheckedChanged(object sender, EventArgs e)
        {
            downloadFromDate.Enabled = m_radioCustomDate.Checked;
        }

        /// <summary>
        /// The form's handle is passed to the backup wizard; failures are logged and shown in the
        /// generic error box.
        /// </summary>
        void btnBackup_Click(object sender, EventArgs e)
        {
			try
			{
				InterOp.Managed.GeneralInterop.LaunchBackupWizard(Handle, false, false);
			}
			catch (Exception error)
			{
				Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.BelviVan, string.Format("BelviVan.Backup.Error: \n{0}", error.ToString()));
				Zenvato.UI.ZenvatoMessageBox.Show(this, 0L, Common.ResourceManager.Instance.GetString("BelviVan.UnexpectedError"), System.Windows.Forms.MessageBoxIcon.Error, MessageBoxExButtons.OK);
			}
        }
		
		/// <summary>
		/// Opens the help topic chosen by HelpLevel, which ShowDownloadSummaryPage set according to
		/// the mode.
		/// </summary>
		private void m_helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowOurHelp(this.Handle.ToInt32(), this.HelpLevel);
		}

		private void m_checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// In sync mode at least one record type must be checked before a sync can start;
			// clearing both disables the button.
			btnDownload.Enabled = m_checkBoxInventory.Checked || m_checkBoxCustomers.Checked;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes only the designer container, which owns the tooltip; the base class handles
			// the rest.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Panel panel1;
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			this.m_panelSyncStatus = new System.Windows.Forms.Panel();
			this.m_lblInstructions = new System.Windows.Forms.Label();
			this.m_lblInstructionDetails = new System.Windows.Forms.Label();
			this.m_lblDate = new System.Windows.Forms.Label();
			this.m_downloadGridView = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
			this.messageColumn = new Sage.Zenvato.UI.Controls.DataGridViewTextAndImageColumn();
			this.m_dataGridViewLinkColumn = new System.Windows.Forms.DataGridViewLinkColumn();
			this.zenvatoPanel2 = new Sage.Zenvato.UI.Controls.ZenvatoPanel();
			this.m_linkWizard = new System.Windows.Forms.LinkLabel();
			this.m_lblUpdate = new System.Windows.Forms.Label();
			this.m_panelDateGroup = new System.Windows.Forms.Panel();
			this.downloadFromDate = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
			this.m_lblAllTransactions = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.m_radioLastSync = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
			this.m_radioCustomDate = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
			this.m_labelDate = new System.Windows.Forms.Label();
			this.m_panelSyncSelections = new System.Windows.Forms.Panel();
			this.m_checkBoxInventory = new System.Windows.Forms.CheckBox();
			this.m_checkBoxCustomers = new System.Windows.Forms.CheckBox();
			this.m_labelSyncHeading = new System.Windows.Forms.Label();
			this.zenvatoPanel1 = new Sage.Zenvato.UI.Controls.ZenvatoPanel();
			this.m_helpLink = new System.Windows.Forms.LinkLabel();
			this.m_helpImage = new Sage.Zenvato.UI.Controls.AnimatedPictureBox();
			this.btnOK = new Sage.Zenvato.UI.Controls.ZenvatoButton();
			this.m_lblNote = new System.Windows.Forms.Label();
			this.btnPrint = new Sage.Zenvato.UI.Controls.ZenvatoButton();
			this.btnDownload = new Sage.Zenvato.UI.Controls.ZenvatoButton();
			this.m_backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.m_lblDownloadProgess = new System.Windows.Forms.Label();
			this.m_imgProgess = new Sage.Zenvato.UI.Controls.AnimatedPictureBox();
			this.zenvatoPanel_Backup = new Sage.Zenvato.UI.Controls.ZenvatoPanel();
			this.btnBackup = new Sage.Zenvato.UI.Controls.ZenvatoButton();
			this.m_label_Backup = new System.Windows.Forms.Label();
			this.m_helpToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_toolTipCtrlrEmbeddedHelp = new Sage.Zenvato.UI.Controls.ZenvatoToolTipController();
			panel1 = new System.Windows.Forms.Panel();
			panel1.SuspendLayout();
			this.m_panelSyncStatus.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_downloadGridView)).BeginInit();
			this.zenvatoPanel2.SuspendLayout();
			this.m_panelDateGroup.SuspendLayout();
			this.m_panelSyncSelections.SuspendLayout();
			this.zenvatoPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_helpImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imgProgess)).BeginInit();
			this.zenvatoPanel_Backup.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_advisorNotificationIcon
			// 
			this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_advisorNotificationIcon.Location = new System.Drawing.Point(585, 31);
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_advisorNotificationIcon, null);
			// 
			// panel1
			// 
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			panel1.Controls.Add(this.m_panelSyncStatus);
			panel1.Controls.Add(this.m_panelSyncSelections);
			panel1.Location = new System.Drawing.Point(4, 52);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(802, 417);
			panel1.TabIndex = 2;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(panel1, null);
			// 
			// m_panelSyncStatus
			// 
			this.m_panelSyncStatus.Controls.Add(this.m_lblInstructions);
			this.m_panelSyncStatus.Controls.Add(this.m_lblInstructionDetails);
			this.m_panelSyncStatus.Controls.Add(this.m_lblDate);
			this.m_panelSyncStatus.Controls.Add(this.m_downloadGridView);
			this.m_panelSyncStatus.Controls.Add(this.zenvatoPanel2);
			this.m_panelSyncStatus.Controls.Add(this.m_panelDateGroup);
			this.m_panelSyncStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelSyncStatus.Location = new System.Drawing.Point(0, 49);
			this.m_panelSyncStatus.Name = "m_panelSyncStatus";
			this.m_panelSyncStatus.Size = new System.Drawing.Size(802, 368);
			this.m_panelSyncStatus.TabIndex = 3;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelSyncStatus, null);
			// 
			// m_lblInstructions
			// 
			this.m_lblInstructions.AutoSize = true;
			this.m_lblInstructions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblInstructions.Location = new System.Drawing.Point(9, 4);
			this.m_lblInstructions.Name = "m_lblInstructions";
			this.m_lblInstructions.Size = new System.Drawing.Size(324, 16);
			this.m_lblInstructions.TabIndex = 0;
			this.m_lblInstructions.Text = "Select a date to start downloading transactions.";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblInstructions, null);
			// 
			// m_lblInstructionDetails
			// 
			this.m_lblInstructionDetails.AutoSize = true;
			this.m_lblInstructionDetails.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblInstructionDetails.Location = new System.Drawing.Point(9, 23);
			this.m_lblInstructionDetails.Name = "m_lblInstructionDetails";
			this.m_lblInstructionDetails.Size = new System.Drawing.Size(425, 16);
			this.m_lblInstructionDetails.TabIndex = 1;
			this.m_lblInstructionDetails.Text = "Transactions created on or after the selected date will be downloaded. *";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblInstructionDetails, null);
			// 
			// m_lblDate
			// 
			this.m_lblDate.AutoSize = true;
			this.m_lblDate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblDate.Location = new System.Drawing.Point(9, 58);
			this.m_lblDate.Name = "m_lblDate";
			this.m_lblDate.Size = new System.Drawing.Size(142, 16);
			this.m_lblDate.TabIndex = 2;
			this.m_lblDate.Text = "Download transactions:";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblDate, null);
			// 
			// m_downloadGridView
			// 
			this.m_downloadGridView.AllowUserToAddRows = false;
			this.m_downloadGridView.AllowUserToDeleteRows = false;
			this.m_downloadGridView.AllowUserToResizeColumns = false;
			this.m_downloadGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(243)))), ((int)(((byte)(251)))));
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(243)))), ((int)(((byte)(251)))));
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.m_downloadGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.m_downloadGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_downloadGridView.AutofillColumns = true;
			this.m_downloadGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.m_downloadGridView.BackgroundGridLinesNeverAppearDisabled = true;
			this.m_downloadGridView.ColumnHeadersHeight = 27;
			this.m_downloadGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.m_downloadGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.messageColumn,
            this.m_dataGridViewLinkColumn});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.m_downloadGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this.m_downloadGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.m_downloadGridView.Location = new System.Drawing.Point(8, 113);
			this.m_downloadGridView.Name = "m_downloadGridView";
			this.m_downloadGridView.PaintOurBackgroundGridLines = true;
			this.m_downloadGridView.RowHeadersVisible = false;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.m_downloadGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.m_downloadGridView.Selectable = false;
			this.m_downloadGridView.Size = new System.Drawing.Size(785, 252);
			this.m_downloadGridView.TabIndex = 4;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_downloadGridView, null);
			this.m_downloadGridView.UseGridNameForAutomationID = false;
			this.m_downloadGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_downloadGridView_CellContentClick);
			this.m_downloadGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_downloadGridView_CellMouseClick);
			// 
			// messageColumn
			// 
			this.messageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.messageColumn.DataPropertyName = "Message";
			dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.messageColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.messageColumn.FillWeight = 169.5432F;
			this.messageColumn.HeaderText = "Download Summary";
			this.messageColumn.Image = null;
			this.messageColumn.Name = "messageColumn";
			this.messageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// m_dataGridViewLinkColumn
			// 
			this.m_dataGridViewLinkColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.m_dataGridViewLinkColumn.FillWeight = 30.45686F;
			this.m_dataGridViewLinkColumn.HeaderText = "Actions";
			this.m_dataGridViewLinkColumn.Name = "m_dataGridViewLinkColumn";
			// 
			// zenvatoPanel2
			// 
			this.zenvatoPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zenvatoPanel2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.zenvatoPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.zenvatoPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.zenvatoPanel2.Controls.Add(this.m_linkWizard);
			this.zenvatoPanel2.Controls.Add(this.m_lblUpdate);
			this.zenvatoPanel2.Location = new System.Drawing.Point(621, 4);
			this.zenvatoPanel2.Name = "zenvatoPanel2";
			this.zenvatoPanel2.Size = new System.Drawing.Size(172, 80);
			this.zenvatoPanel2.TabIndex = 32;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoPanel2, null);
			// 
			// m_linkWizard
			// 
			this.m_linkWizard.AutoSize = true;
			this.m_linkWizard.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_linkWizard.Location = new System.Drawing.Point(10, 53);
			this.m_linkWizard.Name = "m_linkWizard";
			this.m_linkWizard.Size = new System.Drawing.Size(147, 16);
			this.m_linkWizard.TabIndex = 1;
			this.m_linkWizard.TabStop = true;
			this.m_linkWizard.Text = "Start Connection Wizard";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_linkWizard, null);
			this.m_linkWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkWizard_LinkClicked);
			// 
			// m_lblUpdate
			// 
			this.m_lblUpdate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblUpdate.Location = new System.Drawing.Point(10, 8);
			this.m_lblUpdate.Name = "m_lblUpdate";
			this.m_lblUpdate.Size = new System.Drawing.Size(144, 36);
			this.m_lblUpdate.TabIndex = 0;
			this.m_lblUpdate.Text = "Want to update connection settings?";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblUpdate, null);
			// 
			// m_panelDateGroup
			// 
			this.m_panelDateGroup.Controls.Add(this.downloadFromDate);
			this.m_panelDateGroup.Controls.Add(this.m_lblAllTransactions);
			this.m_panelDateGroup.Controls.Add(this.m_radioLastSync);
			this.m_panelDateGroup.Controls.Add(this.m_radioCustomDate);
			this.m_panelDateGroup.Controls.Add(this.m_labelDate);
			this.m_panelDateGroup.Location = new System.Drawing.Point(149, 53);
			this.m_panelDateGroup.Name = "m_panelDateGroup";
			this.m_panelDateGroup.Size = new System.Drawing.Size(477, 55);
			this.m_panelDateGroup.TabIndex = 38;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelDateGroup, null);
			// 
			// downloadFromDate
			// 
			this.downloadFromDate.BoldedDates = new System.DateTime[0];
			this.downloadFromDate.CalendarFont = new System.Drawing.Font("Segoe UI", 9F);
			this.downloadFromDate.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
			this.downloadFromDate.DropShadowEnabled = false;
			this.downloadFromDate.Enabled = false;
			this.downloadFromDate.Location = new System.Drawing.Point(64, 27);
			this.downloadFromDate.MonthlyBoldedDates = new System.DateTime[0];
			this.downloadFromDate.Name = "downloadFromDate";
			this.downloadFromDate.OverridesAutomationID = null;
			this.downloadFromDate.Size = new System.Drawing.Size(101, 19);
			this.downloadFromDate.TabIndex = 8;
			this.downloadFromDate.TabStop = false;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.downloadFromDate, null);
			// 
			// m_lblAllTransactions
			// 
			this.m_lblAllTransactions.AutoSize = true;
			this.m_lblAllTransactions.BackColor = System.Drawing.Color.Transparent;
			this.m_lblAllTransactions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = "201";
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Help;
			hotSpotInfo1.Value = "All Transactions";
			this.m_lblAllTransactions.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo1};
			this.m_lblAllTransactions.Location = new System.Drawing.Point(3, 5);
			this.m_lblAllTransactions.Name = "m_lblAllTransactions";
			this.m_lblAllTransactions.Size = new System.Drawing.Size(99, 16);
			this.m_lblAllTransactions.StatusString = null;
			this.m_lblAllTransactions.TabIndex = 37;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblAllTransactions, null);
			this.m_lblAllTransactions.Visible = false;
			// 
			// m_radioLastSync
			// 
			this.m_radioLastSync.AutoSize = true;
			this.m_radioLastSync.Checked = true;
			this.m_radioLastSync.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo2.Value = "since last ";
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = "200";
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Help;
			hotSpotInfo3.Value = "successful update";
			this.m_radioLastSync.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo2,
            hotSpotInfo3};
			this.m_radioLastSync.Location = new System.Drawing.Point(3, 3);
			this.m_radioLastSync.Name = "m_radioLastSync";
			this.m_radioLastSync.Size = new System.Drawing.Size(184, 20);
			this.m_radioLastSync.StatusString = null;
			this.m_radioLastSync.TabIndex = 34;
			this.m_radioLastSync.TabStop = true;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_radioLastSync, null);
			this.m_radioLastSync.UseVisualStyleBackColor = true;
			this.m_radioLastSync.CheckedChanged += new System.EventHandler(this.m_radio_CheckedChanged);
			// 
			// m_radioCustomDate
			// 
			this.m_radioCustomDate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo4.Color = null;
			hotSpotInfo4.HelpId = null;
			hotSpotInfo4.HoverColor = null;
			hotSpotInfo4.ID = null;
			hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo4.Value = "as of ";
			this.m_radioCustomDate.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo4};
			this.m_radioCustomDate.Location = new System.Drawing.Point(3, 26);
			this.m_radioCustomDate.Name = "m_radioCustomDate";
			this.m_radioCustomDate.Size = new System.Drawing.Size(65, 20);
			this.m_radioCustomDate.StatusString = null;
			this.m_radioCustomDate.TabIndex = 35;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_radioCustomDate, null);
			this.m_radioCustomDate.UseVisualStyleBackColor = true;
			this.m_radioCustomDate.CheckedChanged += new System.EventHandler(this.m_radio_CheckedChanged);
			// 
			// m_labelDate
			// 
			this.m_labelDate.AutoSize = true;
			this.m_labelDate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelDate.Location = new System.Drawing.Point(187, 5);
			this.m_labelDate.Name = "m_labelDate";
			this.m_labelDate.Size = new System.Drawing.Size(34, 16);
			this.m_labelDate.TabIndex = 36;
			this.m_labelDate.Text = "Date";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelDate, null);
			// 
			// m_panelSyncSelections
			// 
			this.m_panelSyncSelections.Controls.Add(this.m_checkBoxInventory);
			this.m_panelSyncSelections.Controls.Add(this.m_checkBoxCustomers);
			this.m_panelSyncSelections.Controls.Add(this.m_labelSyncHeading);
			this.m_panelSyncSelections.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelSyncSelections.Location = new System.Drawing.Point(0, 0);
			this.m_panelSyncSelections.Name = "m_panelSyncSelections";
			this.m_panelSyncSelections.Size = new System.Drawing.Size(802, 49);
			this.m_panelSyncSelections.TabIndex = 2;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelSyncSelections, null);
			// 
			// m_checkBoxInventory
			// 
			this.m_checkBoxInventory.AutoSize = true;
			this.m_checkBoxInventory.Checked = true;
			this.m_checkBoxInventory.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxInventory.Location = new System.Drawing.Point(135, 26);
			this.m_checkBoxInventory.Name = "m_checkBoxInventory";
			this.m_checkBoxInventory.Size = new System.Drawing.Size(70, 17);
			this.m_checkBoxInventory.TabIndex = 3;
			this.m_checkBoxInventory.Text = "Inventory";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_checkBoxInventory, null);
			this.m_checkBoxInventory.UseVisualStyleBackColor = true;
			this.m_checkBoxInventory.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
			// 
			// m_checkBoxCustomers
			// 
			this.m_checkBoxCustomers.AutoSize = true;
			this.m_checkBoxCustomers.Checked = true;
			this.m_checkBoxCustomers.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxCustomers.Location = new System.Drawing.Point(38, 26);
			this.m_checkBoxCustomers.Name = "m_checkBoxCustomers";
			this.m_checkBoxCustomers.Size = new System.Drawing.Size(75, 17);
			this.m_checkBoxCustomers.TabIndex = 2;
			this.m_checkBoxCustomers.Text = "Customers";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_checkBoxCustomers, null);
			this.m_checkBoxCustomers.UseVisualStyleBackColor = true;
			this.m_checkBoxCustomers.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
			// 
			// m_labelSyncHeading
			// 
			this.m_labelSyncHeading.AutoSize = true;
			this.m_labelSyncHeading.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelSyncHeading.Location = new System.Drawing.Point(9, 4);
			this.m_labelSyncHeading.Name = "m_labelSyncHeading";
			this.m_labelSyncHeading.Size = new System.Drawing.Size(338, 16);
			this.m_labelSyncHeading.TabIndex = 1;
			this.m_labelSyncHeading.Text = "Select the type of the data that you want to sync.";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelSyncHeading, null);
			// 
			// zenvatoPanel1
			// 
			this.zenvatoPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.zenvatoPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.zenvatoPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.zenvatoPanel1.Controls.Add(this.m_helpLink);
			this.zenvatoPanel1.Controls.Add(this.m_helpImage);
			this.zenvatoPanel1.Controls.Add(this.btnOK);
			this.zenvatoPanel1.Controls.Add(this.m_lblNote);
			this.zenvatoPanel1.Location = new System.Drawing.Point(-5, 526);
			this.zenvatoPanel1.Name = "zenvatoPanel1";
			this.zenvatoPanel1.Size = new System.Drawing.Size(819, 59);
			this.zenvatoPanel1.TabIndex = 7;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoPanel1, null);
			// 
			// m_helpLink
			// 
			this.m_helpLink.AutoSize = true;
			this.m_helpLink.Location = new System.Drawing.Point(38, 22);
			this.m_helpLink.Name = "m_helpLink";
			this.m_helpLink.Size = new System.Drawing.Size(29, 13);
			this.m_helpLink.TabIndex = 36;
			this.m_helpLink.TabStop = true;
			this.m_helpLink.Text = "Help";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_helpLink, null);
			this.m_helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_helpLink_LinkClicked);
			// 
			// m_helpImage
			// 
			this.m_helpImage.Animate = false;
			this.m_helpImage.AnimationSpeed = 500;
			this.m_helpImage.Location = new System.Drawing.Point(16, 19);
			this.m_helpImage.Name = "m_helpImage";
			this.m_helpImage.Size = new System.Drawing.Size(16, 16);
			this.m_helpImage.TabIndex = 30;
			this.m_helpImage.TabStop = false;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_helpImage, null);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(698, 12);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(102, 23);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "&OK";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.btnOK, null);
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// m_lblNote
			// 
			this.m_lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblNote.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.m_lblNote.Location = new System.Drawing.Point(73, 12);
			this.m_lblNote.Name = "m_lblNote";
			this.m_lblNote.Size = new System.Drawing.Size(619, 32);
			this.m_lblNote.TabIndex = 0;
			this.m_lblNote.Text = "*Note: Information from Sage Business Cloud Accounting will overwrite previously downloaded information in Sage 50, except for \r\ncustomer names, item IDs, and item descriptions.";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblNote, null);
			// 
			// btnPrint
			// 
			this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrint.Location = new System.Drawing.Point(694, 486);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(102, 23);
			this.btnPrint.TabIndex = 6;
			this.btnPrint.Text = "&Print Summary";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.btnPrint, null);
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnDownload
			// 
			this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDownload.Location = new System.Drawing.Point(525, 485);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new System.Drawing.Size(163, 25);
			this.btnDownload.TabIndex = 5;
			this.btnDownload.Text = "&Download Transactions";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.btnDownload, null);
			this.btnDownload.UseVisualStyleBackColor = true;
			this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// m_backgroundWorker
			// 
			this.m_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.m_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// m_lblDownloadProgess
			// 
			this.m_lblDownloadProgess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lblDownloadProgess.BackColor = System.Drawing.Color.Transparent;
			this.m_lblDownloadProgess.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblDownloadProgess.Location = new System.Drawing.Point(34, 470);
			this.m_lblDownloadProgess.Name = "m_lblDownloadProgess";
			this.m_lblDownloadProgess.Size = new System.Drawing.Size(448, 19);
			this.m_lblDownloadProgess.TabIndex = 30;
			this.m_lblDownloadProgess.Text = "Download Complete!";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblDownloadProgess, null);
			// 
			// m_imgProgess
			// 
			this.m_imgProgess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_imgProgess.Animate = false;
			this.m_imgProgess.AnimationSpeed = 500;
			this.m_imgProgess.Location = new System.Drawing.Point(12, 470);
			this.m_imgProgess.Name = "m_imgProgess";
			this.m_imgProgess.Size = new System.Drawing.Size(16, 16);
			this.m_imgProgess.TabIndex = 29;
			this.m_imgProgess.TabStop = false;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_imgProgess, null);
			// 
			// zenvatoPanel_Backup
			// 
			this.zenvatoPanel_Backup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.zenvatoPanel_Backup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.zenvatoPanel_Backup.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.zenvatoPanel_Backup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.zenvatoPanel_Backup.Controls.Add(this.btnBackup);
			this.zenvatoPanel_Backup.Controls.Add(this.m_label_Backup);
			this.zenvatoPanel_Backup.Location = new System.Drawing.Point(4, 9);
			this.zenvatoPanel_Backup.Name = "zenvatoPanel_Backup";
			this.zenvatoPanel_Backup.Size = new System.Drawing.Size(802, 41);
			this.zenvatoPanel_Backup.TabIndex = 1;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoPanel_Backup, null);
			// 
			// btnBackup
			// 
			this.btnBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBackup.BackColor = System.Drawing.SystemColors.Control;
			this.btnBackup.Location = new System.Drawing.Point(620, 7);
			this.btnBackup.Name = "btnBackup";
			this.btnBackup.Size = new System.Drawing.Size(172, 23);
			this.btnBackup.TabIndex = 7;
			this.btnBackup.Text = "Create Backup...";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.btnBackup, null);
			this.btnBackup.UseVisualStyleBackColor = true;
			this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
			// 
			// m_label_Backup
			// 
			this.m_label_Backup.AutoSize = true;
			this.m_label_Backup.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_label_Backup.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.m_label_Backup.Location = new System.Drawing.Point(8, 10);
			this.m_label_Backup.Name = "m_label_Backup";
			this.m_label_Backup.Size = new System.Drawing.Size(226, 16);
			this.m_label_Backup.TabIndex = 0;
			this.m_label_Backup.Text = "Before proceeding, back up your data.";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_label_Backup, null);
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
			// DownloadSummaryPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(809, 585);
			this.ControlBox = false;
			this.Controls.Add(this.zenvatoPanel_Backup);
			this.Controls.Add(this.m_lblDownloadProgess);
			this.Controls.Add(this.m_imgProgess);
			this.Controls.Add(this.zenvatoPanel1);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnDownload);
			this.Controls.Add(panel1);
			this.Name = "DownloadSummaryPage";
			this.ShowIcon = false;
			this.Text = "Mobile Invoicing - Download Transactions";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DownloadSummaryPage_FormClosed);
			this.Controls.SetChildIndex(panel1, 0);
			this.Controls.SetChildIndex(this.btnDownload, 0);
			this.Controls.SetChildIndex(this.btnPrint, 0);
			this.Controls.SetChildIndex(this.zenvatoPanel1, 0);
			this.Controls.SetChildIndex(this.m_imgProgess, 0);
			this.Controls.SetChildIndex(this.m_lblDownloadProgess, 0);
			this.Controls.SetChildIndex(this.zenvatoPanel_Backup, 0);
			this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
			panel1.ResumeLayout(false);
			this.m_panelSyncStatus.ResumeLayout(false);
			this.m_panelSyncStatus.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_downloadGridView)).EndInit();
			this.zenvatoPanel2.ResumeLayout(false);
			this.zenvatoPanel2.PerformLayout();
			this.m_panelDateGroup.ResumeLayout(false);
			this.m_panelDateGroup.PerformLayout();
			this.m_panelSyncSelections.ResumeLayout(false);
			this.m_panelSyncSelections.PerformLayout();
			this.zenvatoPanel1.ResumeLayout(false);
			this.zenvatoPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_helpImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imgProgess)).EndInit();
			this.zenvatoPanel_Backup.ResumeLayout(false);
			this.zenvatoPanel_Backup.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
