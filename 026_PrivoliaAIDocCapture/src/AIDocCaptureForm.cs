/*
 * Hosts a single-instance window that lists captured documents from AIDocCaptureModel in a grid.
 * From it the user can upload files, filter by date range and posted state, run row actions from a
 * context menu, and post selected lines against a monthly credit allowance. The static Instance
 * property builds the form once: only when the user is authorized and the credit lookup succeeds
 * does it prepare a model, call Initialize and report the window handle; otherwise the form is
 * made invisible and its Load and Shown handlers hide and close it. Initialize wires bindings and
 * handlers to the model, loads the grid and starts a timer that polls pending uploads and reloads
 * rows once extraction finishes. OnClosed stops the timer and clears the static state so the next
 * Instance call starts over.
 */
namespace Privolia.AIDocCapture
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.UI;
    using Sage.DALRONO.RALNONO.Framework.UI.Binding;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;
    using Privolia.AIDocCapture.Interfaces;
    using Privolia.UI.Controls;
    using Privolia.UI.Controls.GridView;
    using Privolia.UI.Controls.General;
    using Privolia.AIDocCapture.Model;

    public class AIDocCaptureForm : FormWithGridView
    {

        /// <summary>
        /// Returns the one live form, creating it when none exists. The form is always created and
        /// returned, even when it is blocked. When m_shouldOpenForm ends up false it has no model
        /// and no Initialize call, and it closes itself once shown.
        /// </summary>
        public static AIDocCaptureForm Instance
        {
            get
            {
                if (m_form == null)
                {
                    // The unauthorized flag is checked first, so no credit request is made for an
                    // unauthorized user.
                    m_shouldOpenForm = !AIDocCallbacks.IsUnauthorized;
                    if (m_shouldOpenForm)
                    {
                        // Refreshes ProductFunctions.Instance.CreditsUsed; the next line treats -1
                        // there as a failed lookup and blocks the form.
                        AIDocCallbacks.GetCreditUsedThisMonth();
                        m_shouldOpenForm = (ProductFunctions.Instance.CreditsUsed != -1);
                    }

                    m_form = ProductFunctions.Instance.CreateAIDocCaptureForm();

                    if (m_shouldOpenForm)
                    {
                        // The model must be assigned before Initialize, because every binding and
                        // setup step in Initialize reads AIDocModel.
                        AIDocCaptureModel workModel = new AIDocCaptureModel();
                        workModel.PrepareWork();

                        m_form.Model = workModel;
                        m_form.Initialize();

                        ProductFunctions.Instance.AIDocCaptureWindowOpened(m_form.Handle);
                    }
                    else
                    {
                        // A blocked form gets no taskbar entry, no border and zero opacity, so
                        // nothing flashes before Load hides it and Shown closes it.
                        m_form.ShowInTaskbar = false;
                        m_form.FormBorderStyle = FormBorderStyle.None;
                        m_form.Opacity = 0;
                    }
                }

                return m_form;
            }
        }

        #region constants
        /// <summary>
        /// Text and hover color of the view-failures link that SetNotificationPanelOptions appends
        /// to error and warning banners.
        /// </summary>
        public const string ViewFailuresColor = "ForestGreen";
        /// <summary>
        /// Width in pixels of the dropdown hot zone at the right edge of an Action cell;
        /// ReviewGrid_CellClick opens the menu only for clicks inside it.
        /// </summary>
        private const int DROPDOWN_WIDTH = 21;
        private const string PERIOD_TEXT = ".";
        /// <summary>
        /// Hot-spot ID given to the view-failures link; NotificationLabel_HotSpotClicked matches
        /// clicks against it, ignoring case.
        /// </summary>
        private const string VIEWFAILURE_ID = "VIEWFAILURES";
        /// <summary>
        /// Together with NUMBER_OF_TICKS this bounds polling: at most 50 polls, 2000 ms apart,
        /// about 100 seconds after the count was last reset.
        /// </summary>
        private const int AUTO_REFRESH_POLL_INTERVAL_MS = 2000;
        private const int NUMBER_OF_TICKS = 50;
        #endregion

        #region readonly fields
        /// <summary>
        /// Format string filled with each failed line's file name and posting error to build the
        /// entries of m_errorMessages.
        /// </summary>
        private readonly static string FAILURELINE_TEXT = ProductFunctions.Instance.GetString("NET_AIDocCapture", "FAILURELINE_TEXT");
        private readonly static string VIEWFAILURES_TEXT = ProductFunctions.Instance.GetString("NET_AIDocCapture", "VIEWFAILURES_TEXT");
        #endregion


        #region Private members
        private ContextMenuStrip m_menustrip;
        /// <summary>
        /// Failure lines from the most recent SetNotificationText call with a non-empty input;
        /// replaced as a whole each time, and shown by the view-failures link.
        /// </summary>
        private List<string> m_errorMessages = new List<string>();
        /// <summary>
        /// Last start and end dates seen by DatePicker_DateChanged, used as the baseline to decide
        /// whether a date change needs a reload.
        /// </summary>
        private SimplyBaseDate m_originalStartDate;
        private SimplyBaseDate m_originalEndDate;
        /// <summary>
        /// Starts at MinValue so the first click on the credit link always passes the double-click
        /// guard.
        /// </summary>
        private System.DateTime m_lastLinkClickedTime = System.DateTime.MinValue;
        /// <summary>
        /// Static, so at most one form exists at a time; OnClosed sets it back to null.
        /// </summary>
        private static AIDocCaptureForm m_form;
        /// <summary>
        /// Set by Instance and read by the Load and Shown handlers to hide and close a blocked
        /// form.
        /// </summary>
        private static bool m_shouldOpenForm = true;
        /// <summary>
        /// Set only at the end of Initialize; IsWindowOpen also requires m_form to be non-null.
        /// </summary>
        private static bool m_isWindowOpen = false;
        private readonly Timer m_autoRefreshTimer = new Timer();
        /// <summary>
        /// The tick handler is async, so a new tick can fire while a poll is still awaiting; this
        /// flag makes such ticks return at once.
        /// </summary>
        private bool m_autoRefreshPollInProgress = false;
        /// <summary>
        /// Number of polls since the timer was started or since the last successful upload reset
        /// it; polling stops at NUMBER_OF_TICKS.
        /// </summary>
        private int m_tickCount = 0;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_gridPanel;
        private Privolia.UI.Controls.GridView.SimplyGridView m_reviewGrid;
        protected Privolia.UI.Controls.General.GreenButton m_uploadButton;
        protected Privolia.UI.Controls.General.GreenButton m_refreshButton;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_aiDocCaptureLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_descriptionLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_fromDateLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_toDateLabel;
        protected System.Windows.Forms.FlowLayoutPanel m_filterPanel;
        protected Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox m_postedCheckBox;
        protected Privolia.UI.Controls.General.GreenButton m_postButton;
        private Privolia.UI.Controls.General.GreenButton m_closeButton;
        protected Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_legalInfoLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_refreshLabel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController m_aiDCToolTipController;
        private System.Windows.Forms.Label m_emptyRowLabel;
        private Privolia.UI.Controls.DatePickerText m_startDatePicker;
        private Privolia.UI.Controls.DatePickerText m_endDatePicker;
        protected System.Windows.Forms.FlowLayoutPanel m_creditInfoPanel;
        protected System.Windows.Forms.Label m_infoIconLabel;
        protected System.Windows.Forms.LinkLabel m_creditInfoLinkLabel;
        private System.Windows.Forms.Panel m_notificationPanel;
        private System.Windows.Forms.Panel m_notificationIconPanel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_notificationLabel;
        private System.Windows.Forms.Panel m_notificationInnerPanel;
        #endregion

        #region Constructors
        public AIDocCaptureForm()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Shared palette for the grid header, the two Post button states and the three
        /// notification banner types.
        /// </summary>
        private static class UIColors
        {
            public static readonly Color HeaderBackground = Color.FromArgb(51, 92, 109);
            public static readonly Color HeaderForeground = Color.White;
            public static readonly Color DisabledButtonBackground = Color.FromArgb(230, 235, 237);
            public static readonly Color DisabledButtonForeground = Color.Gray;
            public static readonly Color EnabledButtonBackground = Color.FromArgb(0, 129, 93);
            public static readonly Color EnabledButtonForeground = Color.White;
            public static readonly Color SuccessNotificationBackground = Color.FromArgb(0, 176, 0);
            public static readonly Color WarningNotificationBackground = Color.FromArgb(239, 103, 0);
            public static readonly Color ErrorNotificationBackground = Color.FromArgb(203, 55, 74);
        }

        /// <summary>
        /// NONE (-1) means there were neither posted nor failed lines; SetNotificationText then
        /// leaves the banner unchanged.
        /// </summary>
        private enum NotificationType
        {
            NONE = -1,
            Success,
            Warning,
            Error
        }

        #region Private Properties
        /// <summary>
        /// Get our model wrapped in a work model object
        /// </summary>
        private AIDocCaptureModel AIDocModel => Model as AIDocCaptureModel;
        #endregion

        // Inherited form
        public override void Initialize()
        {
            // Base initialization runs before any of this form's bindings or handlers are added.
            base.Initialize();

            // Grid setup comes first because the bindings and the first RefreshGrid below rely on
            // the grid's columns being loaded from GridInfo.
            SetReviewGridDefaults();
            SetStaticLabelTexts();
            SetDescriptionLabelText();
            SetDatePickerBindings();
            SetToolTipTexts();
            SetPostButtonDefaults();
            SetEmptyLabelVisibilityBinding();
            SetPostedCheckboxBinding();
            // One-way binding: the link shows the model's CreditInformation text, which
            // SetCreditInformation below fills.
            MyBindingAgent.AddControlMapping(m_creditInfoLinkLabel, "Text", AIDocModel, "CreditInformation", ValidateAndPushEvent.None);
            SetNotificationPanelBindings();

            // load credit information
            AIDocModel.SetCreditInformation();

            // The first data load happens after all bindings exist, so the grid, the empty-row
            // label and the Post button reflect the loaded state.
            RefreshGrid();
            // The timer starts right away; its first tick stops it again if the model has no
            // pending uploads.
            InitializeAutoRefresh();

            // Set last, so IsWindowOpen reports true only for a form whose setup finished.
            m_isWindowOpen = true;
        }

        /// <summary>
        /// False for a blocked form that was never initialized, even while that form object exists.
        /// </summary>
        public static bool IsWindowOpen()
        {
            return (m_form != null) && m_isWindowOpen;
        }

        #region Public Methods
        /// <summary>
        /// Repaints the grid without reloading data; Review_Click uses it after the model
        /// recomputes row properties.
        /// </summary>
        public void UpdateGriView()
        {
            m_reviewGrid.Refresh();
        }

        /// <summary>
        /// Reloads rows from the model and stamps the refresh label with the current time. The
        /// Refresh button, the posted checkbox, date changes, uploads and the polling timer all
        /// call it.
        /// </summary>
        public virtual void RefreshGrid()
        {
            // refresh the data.
            AIDocModel.ReloadAIDocs();
            UpdateRefreshLabelText();
        }

        /// <summary>
        /// Set Notification messages
        /// </summary>
        /// <param name="postLines">Lines that were sent for posting</param>
        public void SetNotificationText(List<AIDocReviewLine> postLines)
        {
            // A null or empty list leaves both the banner and m_errorMessages untouched.
            if (postLines != null && postLines.Any())
            {
                // A line counts as failed only when it is unposted and has a non-empty error.
                // Unposted lines without an error fall into neither list and do not affect the
                // banner.
                var postErrorLines = postLines.Where(trans => !trans.Posted && !string.IsNullOrEmpty(trans.PostingError)).ToList();
                var postSuccessLines = postLines.Where(trans => trans.Posted).ToList();
                m_errorMessages = postErrorLines.Select(trans =>
                    string.Format(FAILURELINE_TEXT, trans.FileName, trans.PostingError)).ToList();
                var notificationType = DetermineNotificationType(postSuccessLines.Count, postErrorLines.Count);
                var message = GetNotificationMessage(postSuccessLines, postErrorLines);
                if (notificationType != NotificationType.NONE)
                {
                    // The view-failures link is added only for Error and Warning. For example, 3
                    // posted and 1 failed gives Warning with the link, 0 posted and 2 failed gives
                    // Error with the link, and 3 posted and 0 failed gives Success without it.
                    SetNotificationPanelOptions(notificationType, message, notificationType == NotificationType.Error || notificationType == NotificationType.Warning);
                }
            }
        }
        #endregion

        protected override void OnClosed(EventArgs e)
        {
            // The timer is stopped and disposed before the base close, so no tick can reach a
            // closed form's model.
            StopAutoRefreshTimer();
            m_menustrip?.Dispose();
            base.OnClosed(e);
            // Clearing the static state lets the next Instance call build a fresh form; resetting
            // the unauthorized flag makes that call check authorization again.
            m_form = null;
            m_isWindowOpen = false;
            ProductFunctions.Instance.AIDocCaptureWindowClosed();
            AIDocCallbacks.IsUnauthorized = false;
        }

        private void SetReviewGridDefaults()
        {
            //apply consistent grid formatting
            m_reviewGrid.ApplyHWGridFormatsAndColors();
            m_reviewGrid.ColumnHeadersDefaultCellStyle.BackColor = UIColors.HeaderBackground;
            m_reviewGrid.ColumnHeadersDefaultCellStyle.ForeColor = UIColors.HeaderForeground;
            // The designer sets Fill; switching to None first keeps the widths that
            // AutoResizeGridColumns computes from GridInfo.
            m_reviewGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            GridViewUtility.AutoResizeGridColumns(m_reviewGrid.Width, AIDocModel.GridInfo, 0); //resizing the available columns
            GridViewUtility.LoadAndInitializeGridView(m_reviewGrid, AIDocModel.GridInfo, this, AIDocModel);
            // Set after loading the columns; PaintEmptyRows, UseActiveHeader and
            // ShowInnerVerticalGridLines override the designer's false values.
            m_reviewGrid.AllowUserToAddRows = false;
            m_reviewGrid.UseActiveHeader = true;
            m_reviewGrid.PaintEmptyRows = true;
            m_reviewGrid.ShowInnerVerticalGridLines = true;
            m_reviewGrid.AllowUserToDeleteRows = false;
            m_reviewGrid.ColumnWidthChanged += ReviewGrid_WidthChanged;
            m_reviewGrid.CellToolTipTextNeeded += ListGrid_CellToolTipTextNeeded;
            m_reviewGrid.CellPainting += ListGrid_CellPainting;
            m_reviewGrid.CellClick += ReviewGrid_CellClick;
            m_reviewGrid.CellFormatting += ReviewGrid_CellFormatting;
            m_reviewGrid.CellMouseEnter += ReviewGrid_CellMouseEnter;
            m_reviewGrid.CellMouseDown += ReviewGrid_CellMouseDown;
            // sort the rows by InvoiceDate in descending order
            DataGridViewColumn dGridViewColumn = m_reviewGrid.GetColumnByID((int)Columns.INVOICEDATE).DataGridViewColumn;
            // Initial order puts the newest invoice date first.
            m_reviewGrid.Sort(dGridViewColumn, System.ComponentModel.ListSortDirection.Descending);
        }

        private void ReviewGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right-clicking a header (row index -1) does nothing.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                // The clicked row is selected alone and its TRANSID cell becomes current before
                // the menu opens, because the Review, Lookup and Delete handlers act on
                // CurrentRow, not on the click position.
                m_reviewGrid.ClearSelection();
                m_reviewGrid.Rows[e.RowIndex].Selected = true;
                DataGridViewCell cell = m_reviewGrid.Rows[e.RowIndex].Cells[(int)Columns.TRANSID];
                // The cell's read-only flag is cleared before it is made current, and the whole
                // column is made read-only right afterwards.
                cell.ReadOnly = false;

                m_reviewGrid.CurrentCell = m_reviewGrid.Rows[e.RowIndex].Cells[(int)Columns.TRANSID];
                m_reviewGrid.Columns[(int)Columns.TRANSID].ReadOnly = true;
                var aiDocLine = m_reviewGrid.Rows[e.RowIndex].DataBoundItem as AIDocReviewLine;
                SetMenuStrip(aiDocLine);
                m_menustrip.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// For Action cells of NoAction lines, paints only the cell background and marks painting
        /// handled, so no link text appears. The row index is also checked against the model's line
        /// count.
        /// </summary>
        private void ListGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.ColumnIndex < m_reviewGrid.Columns.Count && e.RowIndex >= 0 && e.RowIndex < AIDocModel.AIDocReviewLines.Count)
            {
                var trans = m_reviewGrid.Rows[e.RowIndex].DataBoundItem as AIDocReviewLine;
                if (trans == null) return;
                if (((ISimplyGridColumn)m_reviewGrid.Columns[e.ColumnIndex]).ColumnID == (int)Columns.ACTION)
                {
                    if (trans.NoAction)
                    {
                        e.Graphics.FillRectangle(new SolidBrush(e.CellStyle.BackColor), e.CellBounds);
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Over an image-link Action cell of a NoAction line the cursor is reset to the default
        /// arrow, so the cell does not look clickable.
        /// </summary>
        private void ReviewGrid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            if (m_reviewGrid[e.ColumnIndex, e.RowIndex].OwningColumn is ImageLinkColumn)
            {
                var aiDocLine = m_reviewGrid.Rows[e.RowIndex].DataBoundItem as AIDocReviewLine;
                //gets ColumnID
                DataGridViewColumn gridViewColumn = m_reviewGrid[e.ColumnIndex, e.RowIndex].OwningColumn;
                if (aiDocLine.NoAction && ((ISimplyGridColumn)gridViewColumn).ColumnID == (int)Columns.ACTION)
                {
                    m_reviewGrid.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Greys out the Action link of NoAction lines and turns off underline and visited
        /// tracking; ReviewGrid_CellClick also ignores such rows.
        /// </summary>
        private void ReviewGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            DataGridViewColumn gridViewColumn = m_reviewGrid[e.ColumnIndex, e.RowIndex].OwningColumn;
            if (gridViewColumn is SimplyLinkColumn && ((ISimplyGridColumn)gridViewColumn).ColumnID == (int)Columns.ACTION)
            {
                DataGridViewLinkCell linkCell = (DataGridViewLinkCell)m_reviewGrid[e.ColumnIndex, e.RowIndex];
                var aiDocLine = m_reviewGrid.Rows[e.RowIndex].DataBoundItem as AIDocReviewLine;
                if (aiDocLine.NoAction)
                {
                    linkCell.LinkBehavior = LinkBehavior.NeverUnderline;
                    linkCell.ActiveLinkColor = Color.Gray;
                    linkCell.LinkColor = Color.Gray;
                    linkCell.TrackVisitedState = false;
                }
            }
        }

        private void SetNotificationPanelBindings()
        {
            // The banner's visibility follows the model's NotificationVisible, which
            // SetNotificationPanelOptions sets to true.
            MyBindingAgent.AddControlMapping(m_notificationPanel, "Visible", AIDocModel, "NotificationVisible", ValidateAndPushEvent.None);
            m_notificationLabel.HotSpotClicked += NotificationLabel_HotSpotClicked;
        }

        private void SetPostedCheckboxBinding()
        {
            // Two-way binding to ShowPosted, pushed on CheckedChanged; the extra handler reloads
            // the grid for the new filter.
            MyBindingAgent.AddControlMapping(m_postedCheckBox, "Checked", AIDocModel, nameof(AIDocModel.ShowPosted), ValidateAndPushEvent.CheckedChanged);
            m_postedCheckBox.CheckedChanged += m_postedCheckBox_CheckedChanged;
        }

        private void SetEmptyLabelVisibilityBinding()
        {
            // The empty-row label's visibility follows the model's VisibleEmpty flag.
            MyBindingAgent.AddControlMapping(m_emptyRowLabel, "Visible", AIDocModel, nameof(AIDocModel.VisibleEmpty), ValidateAndPushEvent.None);
        }

        private void SetStaticLabelTexts()
        {
            // Replaces the designer placeholder texts with localized strings and product-specific
            // texts.
            Text = ProductFunctions.Instance.GetDialogTitle();
            m_aiDocCaptureLabel.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "AIDOCCAPTURE");
            m_closeButton.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "CLOSEBUTTON_TEXT");
            m_uploadButton.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "UPLOADBUTTON_TEXT");
            m_refreshButton.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "REFRESHBUTTON_TEXT");
            m_fromDateLabel.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "FROM_DATE_LABEL");
            m_toDateLabel.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "TO_DATE_LABEL");
            m_postedCheckBox.Text = ProductFunctions.Instance.GetPostedCheckBoxString();
            m_legalInfoLabel.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "LEGAL_INFO_TEXT");
            m_emptyRowLabel.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "EMPTYROW_LABEL");
        }

        private void SetDescriptionLabelText()
        {
            // The description is built from three hot spots (product text, the model's email
            // address in bold, then a period) so that only the address is bold.
            HotSpotInfo value = new HotSpotInfo
            {
                Color = null,
                HelpId = null,
                HoverColor = null,
                ID = null,
                Type = Enum_HotSpotType.Text,
                Value = ProductFunctions.Instance.GetDescritionLabelText()
            };

            HotSpotInfo emailInfo = new HotSpotInfo
            {
                Bold = true,
                Color = null,
                HelpId = null,
                HoverColor = null,
                ID = null,
                Type = Enum_HotSpotType.Text,
                Value = AIDocModel.EmailForAIDoc
            };

            HotSpotInfo period = new HotSpotInfo
            {
                Color = null,
                HelpId = null,
                HoverColor = null,
                ID = null,
                Type = Enum_HotSpotType.Text,
                Value = PERIOD_TEXT
            };

            m_descriptionLabel.HotSpots = new HotSpotInfo[] { value, emailInfo, period };
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Updates the refresh label with the current date and time.
        /// </summary>
        private void UpdateRefreshLabelText()
        {
            m_refreshLabel.Text = GetFormattedRefreshLabelText();
        }

        /// <summary>
        /// Formats the current date and time into the refresh label text.
        /// </summary>
        /// <returns>A formatted string representing the last refresh date and time.</returns>
        private string GetFormattedRefreshLabelText()
        {
            // Local time, formatted with both date and time and inserted into the localized
            // REFRESHDATE_LABEL format.
            DateTime dateTime = DateTime.Now;
            string formattedDate = new DateFormat().FormatDateWithTime(dateTime);
            return string.Format(ProductFunctions.Instance.GetString("NET_AIDocCapture", "REFRESHDATE_LABEL"), formattedDate);
        }

        private void SetDatePickerBindings()
        {
            // Both pickers share one change handler and one validator.
            m_startDatePicker.DatePickerDateChanged += DatePicker_DateChanged;
            m_endDatePicker.DatePickerDateChanged += DatePicker_DateChanged;
            m_startDatePicker.SetValidateDate(ValidateDateFilter);
            m_endDatePicker.SetValidateDate(ValidateDateFilter);

            MyBindingAgent.AddControlMapping(AIDocModel, new DatePickerBinding(m_startDatePicker, AIDocModel.GetType(), nameof(AIDocModel.StartDate)));
            MyBindingAgent.AddControlMapping(AIDocModel, new DatePickerBinding(m_endDatePicker, AIDocModel.GetType(), nameof(AIDocModel.EndDate)));

            // The model's current dates are cloned as the baseline that DatePicker_DateChanged
            // compares against.
            m_originalStartDate = AIDocModel.StartDate.Clone() as SimplyBaseDate;
            m_originalEndDate = AIDocModel.EndDate.Clone() as SimplyBaseDate;
        }

        private bool ValidateDateFilter()
        {
            var isValid = true;
            // While the form is disposing or disposed, no check runs and the result is true.
            if (!(this.Disposing || this.IsDisposed))
            {

                string warnningMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture", "INVALIDDATE_WARNING");
                bool startCanConvert = true;
                bool endCanConvert = true;
                DateTime? start = DateFormat.IsValidDate(m_startDatePicker.DateControl.Text, ref startCanConvert);
                DateTime? end = DateFormat.IsValidDate(m_endDatePicker.DateControl.Text, ref endCanConvert);
                // Valid only when both texts parse, both picker dates are in their allowed range,
                // and the start is not after the end. A start later than the end fails and raises
                // the stop alert below.
                isValid = startCanConvert && endCanConvert
                    && m_startDatePicker.Date.IsValidDateInRange()
                    && m_endDatePicker.Date.IsValidDateInRange()
                    && start.HasValue && end.HasValue && (start.HasValue && start.GetValueOrDefault().CompareTo(end) <= 0);

                if (!isValid)
                {
                    ProductFunctions.Instance.StopAlert(warnningMessage);
                }
            }

            return isValid;
        }

        private void SetToolTipTexts()
        {
            m_aiDCToolTipController.IsBalloon = true;
            // Replaces the tooltip the designer loads from resources for the info icon with the
            // product's credit text.
            m_aiDCToolTipController.SetToolTip(m_infoIconLabel, ProductFunctions.Instance.GetCreditInfoToolTip());
        }

        private void SetPostButtonDefaults()
        {
            // Enabled follows the model's EnablePost. The colors are applied once here for the
            // designer's initial disabled state, then again by PostButton_EnabledChanged on every
            // change.
            MyBindingAgent.AddControlMapping(m_postButton, "Enabled", AIDocModel, "EnablePost", ValidateAndPushEvent.None);
            m_postButton.Text = ProductFunctions.Instance.GetPostButtonString();
            m_postButton.FlatAppearance.BorderSize = 0;
            UpdatePostButtonColor();
        }

        private void ListGrid_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Bounds are checked against both the column count and the model's line count before a
            // row's data is read.
            if (e.ColumnIndex < 0 || e.ColumnIndex >= m_reviewGrid.Columns.Count) return;
            if (e.RowIndex < 0 || e.RowIndex >= AIDocModel.AIDocReviewLines.Count) return;
            // Only STATUS cells get a tooltip, taken from the line's StatusToolTip.
            if (((ISimplyGridColumn)m_reviewGrid.Columns[e.ColumnIndex]).ColumnID == (int)Columns.STATUS)
            {
                var trans = m_reviewGrid.Rows[e.RowIndex].DataBoundItem as AIDocReviewLine;
                if (trans != null)
                    e.ToolTipText = trans.StatusToolTip;
            }
        }

        private void ReviewGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Handles only link cells in data rows; other clicks fall through.
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && m_reviewGrid[e.ColumnIndex, e.RowIndex] is DataGridViewLinkCell)
                {
                    if ((m_reviewGrid[e.ColumnIndex, e.RowIndex].OwningColumn as SimplyLinkColumn).ColumnID == (int)Columns.ACTION)
                    {
                        var trans = m_reviewGrid.Rows[e.RowIndex].DataBoundItem as AIDocReviewLine;
                        if (trans == null)
                            return;
                        if (trans.NoAction)
                            return;
                        Rectangle cellRect = m_reviewGrid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                        // Hot zone of the dropdown: it starts DROPDOWN_WIDTH pixels before the
                        // cell's right edge and is 20 pixels wide. For a cell spanning x 500 to
                        // 600, the zone covers x 579 to 598.
                        var buttonRect = new Rectangle(cellRect.Right - DROPDOWN_WIDTH, cellRect.Y, 20, cellRect.Height);
                        // The cursor is converted to grid client coordinates so it can be compared
                        // with the cell rectangle, which is in the same space.
                        Point clickLocation = m_reviewGrid.PointToClient(Cursor.Position);
                        if (buttonRect.Contains(clickLocation) && !trans.NoAction)
                        {
                            SetMenuStrip(trans);
                            // The menu opens under the cell's left edge rather than at the cursor.
                            m_menustrip.Show(m_reviewGrid, cellRect.X, cellRect.Y + cellRect.Height);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Creates the menu on first use, then shows or hides each item from the line's
        /// availability flags. Items are matched by the same localized texts
        /// CreateContextMenuStrips gave them, with a case-insensitive comparison.
        /// </summary>
        private void SetMenuStrip(AIDocReviewLine line)
        {
            if (m_menustrip == null)
            {
                CreateContextMenuStrips();
            }
            for (int i = 0; i < m_menustrip.Items.Count; i++)
            {
                if (m_menustrip.Items[i].Text.Equals(ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_REVIEW"),
                    StringComparison.CurrentCultureIgnoreCase))
                    m_menustrip.Items[i].Visible = line.IsReviewActionAvailable;
                else if (m_menustrip.Items[i].Text.Equals(ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_DELETE"),
                    StringComparison.CurrentCultureIgnoreCase))
                    m_menustrip.Items[i].Visible = line.IsDeleteActionAvailable;
                else if (m_menustrip.Items[i].Text.Equals(ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_LOOKUP"),
                    StringComparison.CurrentCultureIgnoreCase))
                    m_menustrip.Items[i].Visible = line.IsLookupActionAvailable;
            }
        }

        private void ReviewGrid_WidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            //refreshes empty label when grid columns are resized
            m_emptyRowLabel.Refresh();
        }

        /// <summary>
        /// Built once and reused for every row; each item's handler works on the grid's current
        /// row.
        /// </summary>
        private void CreateContextMenuStrips()
        {
            m_menustrip = new ContextMenuStrip();
            ToolStripItem reviewTsi = new ToolStripMenuItem(ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_REVIEW"));
            ToolStripItem lookupTsi = new ToolStripMenuItem(ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_LOOKUP"));
            ToolStripItem deleteTsi = new ToolStripMenuItem(ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_DELETE"));
            m_menustrip.Items.Add(reviewTsi);
            m_menustrip.Items.Add(lookupTsi);
            m_menustrip.Items.Add(deleteTsi);
            reviewTsi.Click += Review_Click;
            lookupTsi.Click += Lookup_Click;
            deleteTsi.Click += Delete_Click;
        }

        private void Review_Click(object sender, EventArgs e)
        {
            AIDocReviewLine aIDocLines;
            // Review needs remaining credit according to the model. Afterwards the row properties
            // are recomputed and the grid repainted without a reload.
            if (AIDocModel.HaveCreditRemained() && (aIDocLines = m_reviewGrid.CurrentRow.DataBoundItem as AIDocReviewLine) != null)
            {
                ProductFunctions.Instance.ReviewTransaction(aIDocLines);
                AIDocModel.UpdateGridRelatedProperties();
                UpdateGriView();
            }
        }

        private void Lookup_Click(object sender, EventArgs e)
        {
            // Opens the same review as Review_Click but without the credit check or any grid
            // update.
            AIDocReviewLine aIDocLines = m_reviewGrid.CurrentRow.DataBoundItem as AIDocReviewLine;
            if (aIDocLines != null)
            {
                ProductFunctions.Instance.ReviewTransaction(aIDocLines);
            }
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            AIDocReviewLine trans = m_reviewGrid.CurrentRow.DataBoundItem as AIDocReviewLine;
            if (trans != null)
            {
                // Deletion is left to the model; this handler does not reload the grid.
                AIDocModel.DeleteTransaction(trans);
            }
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        private void PostButton_Click(object sender, EventArgs e)
        {
            // Only lines that are both marked ToPost and READYTOPOST are sent for posting.
            var postLines = AIDocModel.AIDocReviewLines
                .Where(line => line.ToPost && line.StatusOfTrans == AIDocReviewLine.TransStatus.READYTOPOST)
                .ToList();
            // The open-journal check runs first; if it stops posting, no credit lookup is made.
            bool didJournalStop = AIDocModel.CheckIfJournalOpenBeforePosting(postLines);
            if (didJournalStop) return;

            // The credit check counts every line marked ToPost, whatever its status.
            int selectedCount = AIDocModel.AIDocReviewLines.Count(trans => trans.ToPost);
            AIDocCallbacks.GetCreditUsedThisMonth();
            // A failed credit lookup (-1) ends the click with no message.
            if (ProductFunctions.Instance.CreditsUsed == -1) return;
            int creditsRemained = ProductFunctions.Instance.TotalCredits - ProductFunctions.Instance.CreditsUsed;
            // Clamped so that CreditsUsed above TotalCredits reads as zero remaining.
            if (creditsRemained < 0) creditsRemained = 0;
            string messageText = string.Empty;
            // Example: with TotalCredits 50 and CreditsUsed 48, 2 credits remain. Selecting 3
            // lines gives the insufficient-credit message formatted with 3 and 2; selecting 2
            // lines asks for confirmation of 2.
            if (creditsRemained < selectedCount) // No of transaction selected is greater than credit remained
            {
                // A single selected line with no credit gets the no-credits message, with no
                // format values.
                if (selectedCount == 1) // when selected Transaction is 1
                {
                    // No credits message
                    messageText = ProductFunctions.Instance.GetNoCreditsMsg();
                }
                else if (selectedCount > 1) // when selected Transaction is greater than 1
                {
                    // When several lines are selected and exactly one credit remains, the
                    // single-remaining-credit wording is used instead.
                    if (creditsRemained == 1) // when credit remained is 1
                    {
                        // Insufficient credits message for a single remaining credit
                        messageText = ProductFunctions.Instance.GetInsufficientCreditMsgSL();
                    }
                    else
                    {
                        //No sufficient credit message
                        messageText = ProductFunctions.Instance.GetInsufficientCreditMsg();
                    }
                    messageText = string.Format(messageText, selectedCount, creditsRemained);
                }
                ProductFunctions.Instance.StopAlert(messageText);
            }
            else // No of transaction selected is not greater than the credit remained
            {
                messageText = ProductFunctions.Instance.GetPostTxnConfirmMsg();
                messageText = string.Format(messageText, selectedCount);
                // Posting runs only if the user confirms the alert.
                if (ProductFunctions.Instance.AskAlert(messageText))
                {
                    AIDocModel.BatchPosting(postLines);
                }
            }
        }

        private void PostButton_EnabledChanged(object sender, EventArgs e)
        {
            UpdatePostButtonColor();
        }

        private void UpdatePostButtonColor()
        {
            // Colors follow the Enabled state, which comes from the EnablePost binding.
            if (!m_postButton.Enabled)
            {
                m_postButton.BackColor = UIColors.DisabledButtonBackground;
                m_postButton.ForeColor = UIColors.DisabledButtonForeground;
            }
            else
            {
                m_postButton.BackColor = UIColors.EnabledButtonBackground;
                m_postButton.ForeColor = UIColors.EnabledButtonForeground;
            }
        }

        private void m_uploadButton_Click(object sender, EventArgs e)
        {
            // Modal upload dialog, disposed when this block ends.
            using (UploadFilesForm uploadFilesForm = ProductFunctions.Instance.CreateUploadFilesForm())
            {
                uploadFilesForm.ShowDialog();
                if (uploadFilesForm.AnyFileUploadedSuccessfully)
                {
                    if (uploadFilesForm.ResultData != null)
                    {
                        foreach (AIDoc_FileMetadata aIDoc_FileMetadata in uploadFilesForm.ResultData)
                        {
                            Guid orchestrationId = aIDoc_FileMetadata.OrchestrationId;
                            // Empty orchestration IDs are skipped, and an ID already in the
                            // model's upload map is not added twice.
                            if (Guid.Empty != orchestrationId && !AIDocModel.m_fileUploadResultData.ContainsKey(orchestrationId))
                            {
                                AIDocModel.m_fileUploadResultData.Add(orchestrationId, aIDoc_FileMetadata);
                            }
                        }
                    }

                    // After any successful upload the grid is reloaded and polling restarts with
                    // its count reset to 0, giving a fresh window of up to 50 polls.
                    RefreshGrid();
                    if (!m_autoRefreshTimer.Enabled)
                    {
                        m_autoRefreshTimer.Start();
                    }
                    m_tickCount = 0;
                }
            }
        }

        private void m_postedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// Compares short-date strings, so only a change of day counts and times are ignored. With
        /// the null-conditional operators, a null date against a set date counts as a change, while
        /// two nulls do not.
        /// </summary>
        private void DatePicker_DateChanged(object sender, EventArgs e)
        {
            bool startDateChanged = m_startDatePicker.Date?.Date?.ToShortDateString()
                != m_originalStartDate?.Date?.ToShortDateString();

            bool endDateChanged = m_endDatePicker.Date?.Date?.ToShortDateString()
                != m_originalEndDate?.Date?.ToShortDateString();

            if (startDateChanged || endDateChanged)
            {
                RefreshGrid();
            }

            // The baseline is updated after every event, whether or not a reload happened.
            m_originalEndDate = m_endDatePicker.Date?.Clone() as SimplyBaseDate;
            m_originalStartDate = m_startDatePicker.Date?.Clone() as SimplyBaseDate;
        }

        private void InitializeAutoRefresh()
        {
            // Polls every 2 seconds; the Tick handler is attached once here and removed in
            // StopAutoRefreshTimer.
            m_autoRefreshTimer.Interval = AUTO_REFRESH_POLL_INTERVAL_MS;
            m_autoRefreshTimer.Tick += AutoRefreshTimer_Tick;
            m_autoRefreshTimer.Start();
        }

        private async void AutoRefreshTimer_Tick(object sender, EventArgs e)
        {
            // Returns at once while an earlier poll is still awaiting or when there is no model.
            if (m_autoRefreshPollInProgress || AIDocModel == null)
            {
                return;
            }

            List<string> pendingIds = AIDocModel.PendingUploadOrchestrationIdStrings;
            // Polling stops and the count resets when nothing is pending or 50 polls have run; the
            // upload handler can start it again.
            if (pendingIds == null || pendingIds.Count == 0 || m_tickCount >= NUMBER_OF_TICKS)
            {
                m_autoRefreshTimer.Stop();
                m_tickCount = 0;
                return;
            }

            m_autoRefreshPollInProgress = true;
            m_tickCount++;
            try
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();
                var statuses = await paService.FetchExtractionStatus(pendingIds);
                // A reload happens only when a status list came back and every entry has a status
                // other than the localized processing text. For example, with 3 pending uploads of
                // which 1 is still processing, nothing reloads and the next tick polls again.
                bool allCompleted = statuses != null
                    && statuses.All(s => s != null && s.Status != null
                    && !s.Status.Equals(ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_PROCESSING"),
                    StringComparison.OrdinalIgnoreCase));
                // The timer keeps running after a reload; it stops on a later tick once the model
                // reports no pending IDs.
                if (allCompleted)
                {
                    RefreshGrid();
                }
            }
            catch
            {
                // Ignore transient polling errors; next tick retries.
            }
            finally
            {
                // Cleared in finally so that a failed poll does not block later ticks.
                m_autoRefreshPollInProgress = false;
            }
        }

        /// <summary>
        /// Called only from OnClosed; it detaches the handler before disposing the timer.
        /// </summary>
        private void StopAutoRefreshTimer()
        {
            m_autoRefreshTimer.Stop();
            m_autoRefreshTimer.Tick -= AutoRefreshTimer_Tick;
            m_autoRefreshTimer.Dispose();
        }

        private void AIDocCaptureForm_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking empty form space clears focus from whatever control held it.
            ActiveControl = null;
        }

        private void m_creditInfoLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // To fix an issue with multiple instances being created from executing the link code twice with one click
            if ((DateTime.Now - m_lastLinkClickedTime).TotalMilliseconds > SystemInformation.DoubleClickTime)
            {
                m_lastLinkClickedTime = DateTime.Now;
                ProductFunctions.Instance.RemainingCreditLink();
            }
        }

        /// <summary>
        /// Shows the banner through the model's NotificationVisible, then sets the banner color,
        /// icon and message for the given type. When showViewFailure is set, a space and an
        /// underlined link carrying VIEWFAILURE_ID follow the message.
        /// </summary>
        private void SetNotificationPanelOptions(NotificationType type, string message, bool showViewFailure = false)
        {
            AIDocModel.NotificationVisible = true;
            var collection = new List<HotSpotInfo>();
            switch (type)
            {
                case NotificationType.Success:
                    m_notificationPanel.BackColor = UIColors.SuccessNotificationBackground;
                    m_notificationIconPanel.BackColor = UIColors.SuccessNotificationBackground;
                    m_notificationIconPanel.BackgroundImage = this.GetImageFromResource("TICK_ICON", typeof(AIDocCaptureForm));
                    HotSpotInfo valueSuccess = new HotSpotInfo
                    {
                        Color = null,
                        HoverColor = null,
                        HelpId = null,
                        ID = null,
                        Type = Enum_HotSpotType.Text,
                        Value = message
                    };
                    collection.Add(valueSuccess);
                    break;
                case NotificationType.Error:
                    m_notificationPanel.BackColor = UIColors.ErrorNotificationBackground;
                    m_notificationIconPanel.BackColor = UIColors.ErrorNotificationBackground;
                    m_notificationIconPanel.BackgroundImage = this.GetImageFromResource("INFO_ICON", typeof(AIDocCaptureForm));
                    HotSpotInfo valueError = new HotSpotInfo
                    {
                        Color = null,
                        HoverColor = null,
                        HelpId = null,
                        ID = null,
                        Type = Enum_HotSpotType.Text,
                        Value = message
                    };
                    collection.Add(valueError);
                    break;
                case NotificationType.Warning:
                    m_notificationPanel.BackColor = UIColors.WarningNotificationBackground;
                    m_notificationIconPanel.BackColor = UIColors.WarningNotificationBackground;
                    m_notificationIconPanel.BackgroundImage = this.GetImageFromResource("WARNING_ICON", typeof(AIDocCaptureForm));
                    HotSpotInfo valueWarning = new HotSpotInfo
                    {
                        Color = null,
                        HoverColor = null,
                        HelpId = null,
                        ID = null,
                        Type = Enum_HotSpotType.Text,
                        Value = message
                    };
                    collection.Add(valueWarning);
                    break;
            }

            if (showViewFailure)
            {
                HotSpotInfo singleSpace = new HotSpotInfo
                {
                    Color = null,
                    HoverColor = null,
                    HelpId = null,
                    ID = null,
                    Type = Enum_HotSpotType.Text,
                    Value = " "

                };

                HotSpotInfo viewFailure = new HotSpotInfo
                {
                    Color = ViewFailuresColor,
                    HoverColor = ViewFailuresColor,
                    HelpId = null,
                    ID = VIEWFAILURE_ID,
                    Type = Enum_HotSpotType.SolidUnderline,
                    Value = VIEWFAILURES_TEXT
                };
                collection.Add(singleSpace);
                collection.Add(viewFailure);
            }

            // The hot spots replace the label's previous contents, and both label and panel
            // repaint at once.
            m_notificationLabel.HotSpots = collection.ToArray();
            m_notificationLabel.Refresh();
            m_notificationPanel.Refresh();
        }

        /// <summary>
        /// Mapping: errors with some successes give Warning, errors only give Error, successes only
        /// give Success, and neither gives NONE.
        /// </summary>
        private NotificationType DetermineNotificationType(int successCount, int errorCount)
        {
            if (errorCount > 0)
            {
                return successCount > 0 ? NotificationType.Warning : NotificationType.Error;
            }

            return successCount > 0 ? NotificationType.Success : NotificationType.NONE;
        }

        /// <summary>
        /// Picks one localized format by the counts: one versus many successes, one versus many
        /// failures, and the mixed cases. If both lists are empty, the result is an empty string.
        /// </summary>
        private string GetNotificationMessage(List<AIDocReviewLine> successLines, List<AIDocReviewLine> errorLines)
        {
            string transactionMessage = string.Empty;


            if ((successLines.Count > 0) && errorLines.Count == 0)
            {
                transactionMessage = successLines.Count == 1
                     ? ProductFunctions.Instance.GetSglTxnSuccessNotif()
                     : ProductFunctions.Instance.GetMultiTxnSuccessNotif();

                // One success is formatted with its file name; several are formatted with the
                // count.
                transactionMessage = successLines.Count == 1
                    ? string.Format(transactionMessage, successLines.First().FileName, successLines.Count)
                    : string.Format(transactionMessage, successLines.Count, successLines.Count);
            }

            if (successLines.Count > 0 && errorLines.Count > 0)
            {
                // Every mixed case formats its message with the success count in the first two
                // slots and the error count in the third.
                if (successLines.Count == 1 && errorLines.Count == 1)
                {
                    transactionMessage = string.Format(
                        ProductFunctions.Instance.GetSglTxnWarn(),
                        successLines.Count,
                        successLines.Count,
                        errorLines.Count
                    );
                }
                else if (successLines.Count == 1 && errorLines.Count > 1)
                {
                    transactionMessage = string.Format(ProductFunctions.Instance.GetSglSuccessMutiFailedWarn(),
                        successLines.Count,
                        successLines.Count,
                        errorLines.Count);
                }
                else if (successLines.Count > 1 && errorLines.Count == 1)
                {
                    transactionMessage = string.Format(ProductFunctions.Instance.GetMutiSuccessSglFailedWarn(),
                        successLines.Count,
                        successLines.Count,
                        errorLines.Count);
                }
                else
                {
                    transactionMessage = string.Format(ProductFunctions.Instance.GetMultiTxnWarn(),
                        successLines.Count,
                        successLines.Count,
                        errorLines.Count);
                }
            }

            if (errorLines.Count > 0 && successLines.Count == 0)
            {
                // One failure is named by its file name; several are reported by count.
                transactionMessage = errorLines.Count == 1
                    ? string.Format(ProductFunctions.Instance.GetSglTxnErrorNotif(), errorLines.First().FileName)
                    : string.Format(ProductFunctions.Instance.GetMultiTxnErrorNotif(), errorLines.Count);
            }
            return transactionMessage;
        }

        private void NotificationLabel_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Only the view-failures link opens the failure list, and only when at least one
            // message is stored.
            if (e.HotSpotId.Equals(VIEWFAILURE_ID, StringComparison.OrdinalIgnoreCase) && m_errorMessages?.Any() == true)
            {
                AIDocCallbacks.ShowFailureErrorMessages(m_errorMessages);
            }
        }

        private void AIDocCaptureForm_Shown(object sender, EventArgs e)
        {
            // A blocked form closes itself here; OnClosed then clears the static instance.
            if (!m_shouldOpenForm)
            {
                Close();
            }
            else
            {
                // Otherwise focus moves to the start date picker, provided it is enabled and
                // visible.
                if (m_startDatePicker != null && m_startDatePicker.Enabled && m_startDatePicker.Visible)
                {
                    ActiveControl = m_startDatePicker;
                }
            }
        }

        private void AIDocCaptureForm_Load(object sender, EventArgs e)
        {
            // Hides a blocked form as early as Load, before Shown closes it.
            if (!m_shouldOpenForm)
            {
                Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees designer components; the timer and the context menu are disposed in OnClosed
            // instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Its texts are placeholders that Initialize replaces with localized
        /// strings, bound values and the current refresh time. The upload, refresh, post, close,
        /// credit-link, Load, Shown and MouseClick handlers are attached here; grid, date-picker,
        /// checkbox and notification handlers are attached during Initialize.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AIDocCaptureForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_gridPanel = new System.Windows.Forms.Panel();
            this.m_emptyRowLabel = new System.Windows.Forms.Label();
            this.m_reviewGrid = new Privolia.UI.Controls.GridView.SimplyGridView();
            this.m_uploadButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_refreshButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_aiDocCaptureLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_descriptionLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_fromDateLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_toDateLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_filterPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_startDatePicker = new Privolia.UI.Controls.DatePickerText();
            this.m_endDatePicker = new Privolia.UI.Controls.DatePickerText();
            this.m_postedCheckBox = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.m_postButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_closeButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_legalInfoLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_refreshLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_aiDCToolTipController = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController();
            this.m_creditInfoPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_creditInfoLinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_infoIconLabel = new System.Windows.Forms.Label();
            this.m_notificationPanel = new System.Windows.Forms.Panel();
            this.m_notificationInnerPanel = new System.Windows.Forms.Panel();
            this.m_notificationLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_notificationIconPanel = new System.Windows.Forms.Panel();
            this.m_gridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_reviewGrid)).BeginInit();
            this.m_filterPanel.SuspendLayout();
            this.m_creditInfoPanel.SuspendLayout();
            this.m_notificationPanel.SuspendLayout();
            this.m_notificationInnerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_gridPanel
            // 
            this.m_gridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_gridPanel.Controls.Add(this.m_emptyRowLabel);
            this.m_gridPanel.Controls.Add(this.m_reviewGrid);
            this.m_gridPanel.Location = new System.Drawing.Point(14, 129);
            this.m_gridPanel.MinimumSize = new System.Drawing.Size(976, 327);
            this.m_gridPanel.Name = "m_gridPanel";
            this.m_gridPanel.Size = new System.Drawing.Size(976, 327);
            this.m_gridPanel.TabIndex = 6;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_gridPanel, null);
            // 
            // m_emptyRowLabel
            // 
            this.m_emptyRowLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_emptyRowLabel.BackColor = System.Drawing.SystemColors.Window;
            this.m_emptyRowLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_emptyRowLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_emptyRowLabel.Image")));
            this.m_emptyRowLabel.Location = new System.Drawing.Point(0, 34);
            this.m_emptyRowLabel.Name = "m_emptyRowLabel";
            this.m_emptyRowLabel.Padding = new System.Windows.Forms.Padding(0, 75, 0, 100);
            this.m_emptyRowLabel.Size = new System.Drawing.Size(974, 291);
            this.m_emptyRowLabel.TabIndex = 1;
            this.m_emptyRowLabel.Text = "Upload files to create transactions";
            this.m_emptyRowLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_emptyRowLabel, null);
            // 
            // m_reviewGrid
            // 
            this.m_reviewGrid.AddBtn = null;
            this.m_reviewGrid.AllowCopyPaste = false;
            this.m_reviewGrid.AllowNegative = true;
            this.m_reviewGrid.AllowUserToOrderColumns = true;
            this.m_reviewGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.m_reviewGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.m_reviewGrid.AutoScaleColumns = true;
            this.m_reviewGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_reviewGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_reviewGrid.CanTabOnReadOnly = false;
            this.m_reviewGrid.CellBorderColor = System.Drawing.Color.Black;
            this.m_reviewGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.m_reviewGrid.CellStatusString = null;
            this.m_reviewGrid.ColorSchema = null;
            this.m_reviewGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_reviewGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_reviewGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_reviewGrid.CustomAlternatingRows = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_reviewGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.m_reviewGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_reviewGrid.DoNotValidate = false;
            this.m_reviewGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.m_reviewGrid.EmptyLineShowBlanks = true;
            this.m_reviewGrid.EnableHeadersVisualStyles = false;
            this.m_reviewGrid.GreyOutWhenReadOnly = false;
            this.m_reviewGrid.GridColor = System.Drawing.SystemColors.Window;
            this.m_reviewGrid.IsZeroDecimalDash = false;
            this.m_reviewGrid.Location = new System.Drawing.Point(0, 0);
            this.m_reviewGrid.Name = "m_reviewGrid";
            this.m_reviewGrid.OrigSelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.m_reviewGrid.PaintEmptyRows = false;
            this.m_reviewGrid.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.m_reviewGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.m_reviewGrid.RowTemplate.Height = 18;
            this.m_reviewGrid.ShiftModifierKeyPressed = false;
            this.m_reviewGrid.ShowCellBorders = false;
            this.m_reviewGrid.ShowInnerVerticalGridLines = false;
            this.m_reviewGrid.SingleCellPaste = false;
            this.m_reviewGrid.Size = new System.Drawing.Size(974, 325);
            this.m_reviewGrid.SkipReadOnly = true;
            this.m_reviewGrid.StatusString = "";
            this.m_reviewGrid.TabIndex = 0;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_reviewGrid, null);
            this.m_reviewGrid.TotalLable = null;
            this.m_reviewGrid.TotalLableAlignLeft = true;
            this.m_reviewGrid.UseActiveHeader = false;
            this.m_reviewGrid.ValidateRowOnImageClick = true;
            this.m_reviewGrid.XCoord = 0;
            this.m_reviewGrid.YCoord = 0;
            this.m_reviewGrid.ZeroShowAsBlank = false;
            // 
            // m_uploadButton
            // 
            this.m_uploadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_uploadButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_uploadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_uploadButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_uploadButton.ForeColor = System.Drawing.Color.White;
            this.m_uploadButton.Image = ((System.Drawing.Image)(resources.GetObject("m_uploadButton.Image")));
            this.m_uploadButton.Location = new System.Drawing.Point(768, 92);
            this.m_uploadButton.Name = "m_uploadButton";
            this.m_uploadButton.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.m_uploadButton.Size = new System.Drawing.Size(117, 32);
            this.m_uploadButton.TabIndex = 4;
            this.m_uploadButton.Text = "Upload files";
            this.m_uploadButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_uploadButton, null);
            this.m_uploadButton.UseVisualStyleBackColor = false;
            this.m_uploadButton.Click += new System.EventHandler(this.m_uploadButton_Click);
            // 
            // m_refreshButton
            // 
            this.m_refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refreshButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_refreshButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_refreshButton.ForeColor = System.Drawing.Color.White;
            this.m_refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("m_refreshButton.Image")));
            this.m_refreshButton.Location = new System.Drawing.Point(894, 92);
            this.m_refreshButton.Name = "m_refreshButton";
            this.m_refreshButton.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.m_refreshButton.Size = new System.Drawing.Size(95, 32);
            this.m_refreshButton.TabIndex = 5;
            this.m_refreshButton.Text = "Refresh";
            this.m_refreshButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_refreshButton, null);
            this.m_refreshButton.UseVisualStyleBackColor = false;
            this.m_refreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // m_aiDocCaptureLabel
            // 
            this.m_aiDocCaptureLabel.AutoSize = true;
            this.m_aiDocCaptureLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "AI Document Capture";
            this.m_aiDocCaptureLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_aiDocCaptureLabel.Location = new System.Drawing.Point(13, 7);
            this.m_aiDocCaptureLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_aiDocCaptureLabel.Name = "m_aiDocCaptureLabel";
            this.m_aiDocCaptureLabel.Size = new System.Drawing.Size(196, 25);
            this.m_aiDocCaptureLabel.StatusString = null;
            this.m_aiDocCaptureLabel.TabIndex = 0;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_aiDocCaptureLabel, null);
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_descriptionLabel.AutoEllipsis = true;
            this.m_descriptionLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Create purchase invoices, credit notes, or receipts by uploading documents or images. You can upload files directly or email them to: <companyname>@ai.example.";
            this.m_descriptionLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_descriptionLabel.Location = new System.Drawing.Point(13, 42);
            this.m_descriptionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_descriptionLabel.MinimumSize = new System.Drawing.Size(976, 37);
            this.m_descriptionLabel.Name = "m_descriptionLabel";
            this.m_descriptionLabel.Size = new System.Drawing.Size(976, 37);
            this.m_descriptionLabel.StatusString = null;
            this.m_descriptionLabel.TabIndex = 1;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_descriptionLabel, null);
            // 
            // m_fromDateLabel
            // 
            this.m_fromDateLabel.AutoSize = true;
            this.m_fromDateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_fromDateLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "Showing uploaded files from";
            this.m_fromDateLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_fromDateLabel.Location = new System.Drawing.Point(2, 0);
            this.m_fromDateLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_fromDateLabel.Name = "m_fromDateLabel";
            this.m_fromDateLabel.Size = new System.Drawing.Size(176, 27);
            this.m_fromDateLabel.StatusString = null;
            this.m_fromDateLabel.TabIndex = 0;
            this.m_fromDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_fromDateLabel, null);
            // 
            // m_toDateLabel
            // 
            this.m_toDateLabel.AutoSize = true;
            this.m_toDateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_toDateLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo4.Value = " to";
            this.m_toDateLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
            this.m_toDateLabel.Location = new System.Drawing.Point(308, 0);
            this.m_toDateLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_toDateLabel.Name = "m_toDateLabel";
            this.m_toDateLabel.Size = new System.Drawing.Size(24, 27);
            this.m_toDateLabel.StatusString = null;
            this.m_toDateLabel.TabIndex = 2;
            this.m_toDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_toDateLabel, null);
            // 
            // m_filterPanel
            // 
            this.m_filterPanel.Controls.Add(this.m_fromDateLabel);
            this.m_filterPanel.Controls.Add(this.m_startDatePicker);
            this.m_filterPanel.Controls.Add(this.m_toDateLabel);
            this.m_filterPanel.Controls.Add(this.m_endDatePicker);
            this.m_filterPanel.Controls.Add(this.m_postedCheckBox);
            this.m_filterPanel.Location = new System.Drawing.Point(13, 92);
            this.m_filterPanel.Name = "m_filterPanel";
            this.m_filterPanel.Size = new System.Drawing.Size(643, 31);
            this.m_filterPanel.TabIndex = 3;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_filterPanel, null);
            // 
            // m_startDatePicker
            // 
            this.m_startDatePicker.CircledDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.m_startDatePicker.Date = null;
            this.m_startDatePicker.Location = new System.Drawing.Point(183, 3);
            this.m_startDatePicker.Name = "m_startDatePicker";
            this.m_startDatePicker.Size = new System.Drawing.Size(120, 20);
            this.m_startDatePicker.TabIndex = 1;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_startDatePicker, null);
            // 
            // m_endDatePicker
            // 
            this.m_endDatePicker.CircledDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.m_endDatePicker.Date = null;
            this.m_endDatePicker.Location = new System.Drawing.Point(337, 3);
            this.m_endDatePicker.Name = "m_endDatePicker";
            this.m_endDatePicker.Size = new System.Drawing.Size(120, 20);
            this.m_endDatePicker.TabIndex = 3;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_endDatePicker, null);
            // 
            // m_postedCheckBox
            // 
            this.m_postedCheckBox.AutoSize = true;
            this.m_postedCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_postedCheckBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "Show posted";
            this.m_postedCheckBox.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.m_postedCheckBox.Location = new System.Drawing.Point(470, 3);
            this.m_postedCheckBox.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.m_postedCheckBox.MinimumSize = new System.Drawing.Size(130, 0);
            this.m_postedCheckBox.Name = "m_postedCheckBox";
            this.m_postedCheckBox.Size = new System.Drawing.Size(130, 21);
            this.m_postedCheckBox.StatusString = null;
            this.m_postedCheckBox.TabIndex = 4;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_postedCheckBox, null);
            this.m_postedCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_postButton
            // 
            this.m_postButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_postButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_postButton.Enabled = false;
            this.m_postButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_postButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_postButton.ForeColor = System.Drawing.Color.White;
            this.m_postButton.Location = new System.Drawing.Point(14, 466);
            this.m_postButton.Name = "m_postButton";
            this.m_postButton.Size = new System.Drawing.Size(185, 32);
            this.m_postButton.TabIndex = 7;
            this.m_postButton.Text = "Post selected transactions";
            this.m_aiDCToolTipController.SetToolTipKey(this.m_postButton, null);
            this.m_postButton.UseVisualStyleBackColor = false;
            this.m_postButton.EnabledChanged += new System.EventHandler(this.PostButton_EnabledChanged);
            this.m_postButton.Click += new System.EventHandler(this.PostButton_Click);
            // 
            // m_closeButton
            // 
            this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_closeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(235)))), ((int)(((byte)(237)))));
            this.m_closeButton.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.m_closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_closeButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_closeButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_closeButton.Location = new System.Drawing.Point(917, 680);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(72, 30);
            this.m_closeButton.TabIndex = 10;
            this.m_closeButton.Text = "Close";
            this.m_aiDCToolTipController.SetToolTipKey(this.m_closeButton, null);
            this.m_closeButton.UseVisualStyleBackColor = false;
            this.m_closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // m_legalInfoLabel
            // 
            this.m_legalInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_legalInfoLabel.AutoEllipsis = true;
            this.m_legalInfoLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo6.Value = "AI Document Capture is a Northwind AI service";
            this.m_legalInfoLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.m_legalInfoLabel.Location = new System.Drawing.Point(561, 462);
            this.m_legalInfoLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_legalInfoLabel.Name = "m_legalInfoLabel";
            this.m_legalInfoLabel.Size = new System.Drawing.Size(426, 36);
            this.m_legalInfoLabel.StatusString = null;
            this.m_legalInfoLabel.TabIndex = 9;
            this.m_legalInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_legalInfoLabel, null);
            // 
            // m_refreshLabel
            // 
            this.m_refreshLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_refreshLabel.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo7.Value = "Last updated 9:05am 28 Feb 2025";
            this.m_refreshLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.m_refreshLabel.Location = new System.Drawing.Point(735, 72);
            this.m_refreshLabel.Name = "m_refreshLabel";
            this.m_refreshLabel.Size = new System.Drawing.Size(252, 17);
            this.m_refreshLabel.StatusString = null;
            this.m_refreshLabel.TabIndex = 2;
            this.m_refreshLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_refreshLabel, null);
            // 
            // m_aiDCToolTipController
            // 
            this.m_aiDCToolTipController.ContentProvider = null;
            this.m_aiDCToolTipController.IsBalloon = true;
            this.m_aiDCToolTipController.OwnerDraw = true;
            this.m_aiDCToolTipController.Parent = this;
            // 
            // m_creditInfoPanel
            // 
            this.m_creditInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_creditInfoPanel.AutoSize = true;
            this.m_creditInfoPanel.Controls.Add(this.m_creditInfoLinkLabel);
            this.m_creditInfoPanel.Controls.Add(this.m_infoIconLabel);
            this.m_creditInfoPanel.Location = new System.Drawing.Point(205, 466);
            this.m_creditInfoPanel.Name = "m_creditInfoPanel";
            this.m_creditInfoPanel.Size = new System.Drawing.Size(211, 36);
            this.m_creditInfoPanel.TabIndex = 8;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_creditInfoPanel, null);
            // 
            // m_infoIconLabel
            // 
            this.m_infoIconLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_infoIconLabel.Image")));
            this.m_infoIconLabel.Location = new System.Drawing.Point(166, 0);
            this.m_infoIconLabel.Name = "m_infoIconLabel";
            this.m_infoIconLabel.Size = new System.Drawing.Size(17, 32);
            this.m_infoIconLabel.TabIndex = 20;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_infoIconLabel, null);
            // 
            // m_creditInfoLinkLabel
            // 
            this.m_creditInfoLinkLabel.AutoSize = true;
            this.m_creditInfoLinkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_creditInfoLinkLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_creditInfoLinkLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_creditInfoLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_creditInfoLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_creditInfoLinkLabel.Location = new System.Drawing.Point(3, 0);
            this.m_creditInfoLinkLabel.Name = "m_creditInfoLinkLabel";
            this.m_creditInfoLinkLabel.Size = new System.Drawing.Size(157, 32);
            this.m_creditInfoLinkLabel.TabIndex = 0;
            this.m_creditInfoLinkLabel.TabStop = true;
            this.m_creditInfoLinkLabel.Text = "Remaining credits 50/50";
            this.m_creditInfoLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_creditInfoLinkLabel, null);
            this.m_creditInfoLinkLabel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_creditInfoLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_creditInfoLinkLabel_LinkClicked);
            this.m_infoIconLabel.Name = "m_infoIconLabel";
            this.m_aiDCToolTipController.SetToolTip(this.m_infoIconLabel, resources.GetString("m_infoIconLabel.ToolTip"));
            this.m_aiDCToolTipController.SetToolTipKey(this.m_infoIconLabel, null);
            // 
            // m_notificationPanel
            // 
            this.m_notificationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_notificationPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(176)))), ((int)(((byte)(0)))));
            this.m_notificationPanel.Controls.Add(this.m_notificationInnerPanel);
            this.m_notificationPanel.Controls.Add(this.m_notificationIconPanel);
            this.m_notificationPanel.Location = new System.Drawing.Point(16, 629);
            this.m_notificationPanel.Name = "m_notificationPanel";
            this.m_notificationPanel.Padding = new System.Windows.Forms.Padding(1);
            this.m_notificationPanel.Size = new System.Drawing.Size(974, 45);
            this.m_notificationPanel.TabIndex = 203;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_notificationPanel, null);
            // 
            // m_notificationInnerPanel
            // 
            this.m_notificationInnerPanel.BackColor = System.Drawing.Color.White;
            this.m_notificationInnerPanel.Controls.Add(this.m_notificationLabel);
            this.m_notificationInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_notificationInnerPanel.Location = new System.Drawing.Point(41, 1);
            this.m_notificationInnerPanel.Name = "m_notificationInnerPanel";
            this.m_notificationInnerPanel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.m_notificationInnerPanel.Size = new System.Drawing.Size(932, 43);
            this.m_notificationInnerPanel.TabIndex = 204;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_notificationInnerPanel, null);
            // 
            // m_notificationLabel
            // 
            this.m_notificationLabel.BackColor = System.Drawing.Color.White;
            this.m_notificationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_notificationLabel.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo7.Value = "2 transactions have been successfully posted. 2 credits have been deducted.";
            this.m_notificationLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.m_notificationLabel.Location = new System.Drawing.Point(10, 0);
            this.m_notificationLabel.Name = "m_notificationLabel";
            this.m_notificationLabel.Size = new System.Drawing.Size(912, 43);
            this.m_notificationLabel.StatusString = null;
            this.m_notificationLabel.TabIndex = 108;
            this.m_notificationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_notificationLabel, null);
            // 
            // m_notificationIconPanel
            // 
            this.m_notificationIconPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(176)))), ((int)(((byte)(0)))));
            this.m_notificationIconPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_notificationIconPanel.BackgroundImage")));
            this.m_notificationIconPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_notificationIconPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_notificationIconPanel.Location = new System.Drawing.Point(1, 1);
            this.m_notificationIconPanel.MaximumSize = new System.Drawing.Size(40, 0);
            this.m_notificationIconPanel.MinimumSize = new System.Drawing.Size(40, 0);
            this.m_notificationIconPanel.Name = "m_notificationIconPanel";
            this.m_notificationIconPanel.Size = new System.Drawing.Size(40, 43);
            this.m_notificationIconPanel.TabIndex = 405;
            this.m_aiDCToolTipController.SetToolTipKey(this.m_notificationIconPanel, null);
            // 
            // AIDocCaptureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.m_creditInfoPanel);
            this.Controls.Add(this.m_refreshLabel);
            this.Controls.Add(this.m_postButton);
            this.Controls.Add(this.m_legalInfoLabel);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_filterPanel);
            this.Controls.Add(this.m_uploadButton);
            this.Controls.Add(this.m_refreshButton);
            this.Controls.Add(this.m_descriptionLabel);
            this.Controls.Add(this.m_aiDocCaptureLabel);
            this.Controls.Add(this.m_gridPanel);
            this.Controls.Add(this.m_notificationPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "AIDocCaptureForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "AIDocCapture";
            this.m_aiDCToolTipController.SetToolTipKey(this, null);
            this.Load += new System.EventHandler(this.AIDocCaptureForm_Load);
            this.Shown += new System.EventHandler(this.AIDocCaptureForm_Shown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AIDocCaptureForm_MouseClick);
            this.m_gridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_reviewGrid)).EndInit();
            this.m_filterPanel.ResumeLayout(false);
            this.m_filterPanel.PerformLayout();
            this.m_creditInfoPanel.ResumeLayout(false);
            this.m_creditInfoPanel.PerformLayout();
            this.m_notificationPanel.ResumeLayout(false);
            this.m_notificationInnerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
