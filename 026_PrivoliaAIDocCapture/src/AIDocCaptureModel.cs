/*
 * Backs a grid of captured documents: it defines the grid's columns, loads document orchestrations
 * for a date range, turns each one into an AIDocReviewLine with a display status, and sends row
 * actions (review, delete, post) to ProductFunctions.Instance. ReloadAIDocs drives loading. It
 * clears the list, runs GetGridData through a ProcessingTask, joins file ids with results,
 * statuses and cached upload metadata, filters by ShowPosted, sorts, and then calls
 * UpdateGridRelatedProperties to publish VisibleEmpty and EnablePost. The settable properties
 * share one pattern: an equality check, then PrePropertySet, the assignment, and PostPropertySet
 * in a finally block. The constructor seeds two sample lines and a default range that runs from 30
 * days ago to the end of today.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Privolia.UI.Controls;
using Privolia.UI.Controls.GridView;
using Privolia.AIDocCapture.Interfaces;
using System.Linq;
using Privolia.AIDocCapture.Model;
using System.Net.Http;
using System.Windows.Forms;

namespace Privolia.AIDocCapture
{
    public class AIDocCaptureModel : ModelWithGridView
    {
        #region constants

        /// <summary>
        /// Status words from the service, matched case-insensitively with the current culture in
        /// GetStatusFromStatusString; any other word maps to NONE unless the status has feedback.
        /// </summary>
        private const string PROCESSING_STATUS = "processing";
        private const string COMPLETED_STATUS = "completed";
        private const string ERROR_STATUS = "error";

        /// <summary>
        /// Image names for the status column; the order in which they are placed into the column's
        /// ImageList matters, and REVIEW_IMG is listed there twice.
        /// </summary>
        private const string PROCESSING_IMG = "processing.png";
        private const string REVIEW_IMG = "review.png";
        private const string READY_IMG = "ready.png";
        private const string POSTED_IMG = "posted.png";
        private const string ERROR_IMG = "error.png";

        // Doc labels in Json
        private const string DOC_TYPE_INVOICE = "invoice";
        /// <summary>
        /// Compared with the header's InvoiceType value, not DocumentType, to tell a credit note
        /// from a purchase invoice.
        /// </summary>
        private const string DOC_TYPE_CREDIT = "credit";
        /// <summary>
        /// A document with this type is shown with the localized non-accounting label and, when it
        /// would otherwise need review, its status becomes ERROR.
        /// </summary>
        private const string DOC_TYPE_NON_ACC_DOC = "non accounting document";
        /// <summary>
        /// Request origins that GetLocalizedSource turns into localized labels; any other origin is
        /// shown unchanged.
        /// </summary>
        private const string SOURCE_UPLOAD = "API";
        private const string SOURCE_EMAIL = "email";

        #endregion

        #region Construct

        /// <summary>
        /// Order matters here: the list must exist before AddSampleTestData adds to it, and the
        /// date range is set on fields that already exist, without raising property notifications.
        /// </summary>
        public AIDocCaptureModel() : base()
        {
            m_docreviewlines = new SortableBindingList<AIDocReviewLine>();
            AddSampleTestData();

            InitializeDefaultDateRange();
        }
        #endregion

        #region local variables

        /// <summary>
        /// property EmailForAIDoc need this variable to
        /// get the Sender email before uploading file
        /// </summary>
        public string EmailForAIDoc { get; set; }

        /// <summary>
        /// Built once on first read of GridInfo and reused after that.
        /// </summary>
        GridViewInfo m_gridInfo;

        /// <summary>
        /// The same list is the grid's DataSource, so adding, removing or clearing items here
        /// changes what the grid shows.
        /// </summary>
        SortableBindingList<AIDocReviewLine> m_docreviewlines;
        /// <summary>
        /// Filled by InitializeDefaultDateRange and replaced by the StartDate and EndDate setters;
        /// GetGridData reads both when it fetches orchestrations.
        /// </summary>
        SimplyBaseDate m_startDate = new SimplyBaseDate();
        SimplyBaseDate m_endDate = new SimplyBaseDate();
        /// <summary>
        /// ReloadAIDocs reads this flag; changing it only raises a notification and does not reload
        /// the list.
        /// </summary>
        bool m_showPosted = false;
        bool m_notificationVisible = false;

        // This property is to store the metadataForPA created by uploading api
        // Because there may be some orchestrations missed by the ListOrchestration api call
        // So we keep this part until the client refresh the grid (re-call the ListOrchestrations)
        // and get all the orchestration Ids supposed to be
        public Dictionary<Guid, AIDoc_FileMetadata> m_fileUploadResultData = new Dictionary<Guid, AIDoc_FileMetadata>();

        #endregion

        #region Public properties

        /// <summary>
        /// Lazy: the first read creates the column layout, and later reads return that same
        /// instance.
        /// </summary>
        public GridViewInfo GridInfo
        {
            get
            {
                if (m_gridInfo == null)
                {
                    m_gridInfo = new GridViewInfo();
                    FillGridViewInfo(m_gridInfo);
                }
                return m_gridInfo;
            }
        }

        public BindingList<AIDocReviewLine> AIDocReviewLines => m_docreviewlines;

        /// <summary>
        /// Static readonly, so both bounds are read from ProductFunctions once, when the type is
        /// first used, and serve as calendar limits for both dates.
        /// </summary>
        static readonly DateTime CALENDAR_START_DATE = ProductFunctions.Instance.GetCalendarStartDate();
        static readonly DateTime CALENDAR_END_DATE = ProductFunctions.Instance.GetCalendarEndDate();

        public SimplyBaseDate StartDate 
        { 
            get { return m_startDate; }
            set
            {
                // A null current value always takes the assignment path. Otherwise an equal value
                // is ignored and raises no notification.
                if (m_startDate == null || !m_startDate.Equals(value))
                {
                    PrePropertySet(
                        "StartDate",
                        currentValue: m_startDate,
                        value: value
                    );
                    try
                    {
                        // The cast uses "as", so a Clone result of any other type would store
                        // null.
                        m_startDate = value.Clone() as SimplyBaseDate;
                    }
                    finally
                    {
                        // Inside finally, so listeners get the post-set notification even if Clone
                        // throws.
                        PostPropertySet("StartDate", value);
                    }
                }
            }
        }

        public SimplyBaseDate EndDate
        {
            get { return m_endDate; }
            set
            {
                if (m_endDate == null || !m_endDate.Equals(value))
                {
                    // This moves the date to the last second of its day: a value at midnight
                    // becomes 23:59:59 of that same day, and a null Date stays null. The change is
                    // written into the passed-in object before it is cloned, and the equality
                    // check above ran on the value before this change.
                    value.Date =
                        value.Date?
                            .AddDays(1)
                            .AddSeconds(-1);

                    PrePropertySet(
                        "EndDate",
                        currentValue: m_endDate,
                        value: value
                    );
                    try
                    {
                        m_endDate = value.Clone() as SimplyBaseDate;
                    }
                    finally
                    {
                        PostPropertySet("EndDate", value);
                    }
                }
            }
        }

        public bool EnablePost
        {
            get
            {
                // True as soon as one line is checked for posting; an empty list gives false.
                return m_docreviewlines.Any(trans => trans.ToPost);
            }
        }

        public bool VisibleEmpty
        {
            get
            {
                // Tells the view to show its empty state. Listeners learn of a change only when
                // UpdateGridRelatedProperties publishes it.
                return m_docreviewlines.Count == 0;
            }
        }

        public bool NotificationVisible
        {
            get
            {
                // ReloadAIDocs resets this to false after each reload.
                return m_notificationVisible;
            }
            set
            {
                if (!m_notificationVisible.Equals(value))
                {
                    PrePropertySet(
                        "NotificationVisible",
                        currentValue: m_notificationVisible,
                        value: value
                    );
                    try
                    {
                        m_notificationVisible = value;
                    }
                    finally
                    {
                        PostPropertySet("NotificationVisible", value);
                    }
                }
            }
        }

        public bool ShowPosted
        {
            get
            {
                return m_showPosted;
            }
            set
            {
                // Same guard pattern as StartDate: the same value raises no notification.
                if (!m_showPosted.Equals(value))
                {
                    PrePropertySet(
                        "ShowPosted",
                        currentValue: m_showPosted,
                        value: value
                    );
                    try
                    {
                        m_showPosted = value;
                    }
                    finally
                    {
                        PostPropertySet("ShowPosted", value);
                    }
                }
            }
        }

        /// <summary>
        /// Set only through SetCreditInformation, which also raises its change notification.
        /// </summary>
        public string CreditInformation { get; set; }

        public List<string> PendingUploadOrchestrationIdStrings
        {
            get
            {
                // Only lines still in PROCESSING with a real orchestration id count. The HashSet
                // drops duplicate ids, so the list can be shorter than the number of matching
                // lines, and its order follows the set, not the grid.
                HashSet<Guid> pendingUploadOrchestrationIds =
                    new HashSet<Guid>(m_docreviewlines
                        .Where(line =>
                            line.StatusOfTrans == AIDocReviewLine.TransStatus.PROCESSING &&
                            line.OrchestrationId != Guid.Empty
                        )
                        .Select(line => line.OrchestrationId)
                    );

                return pendingUploadOrchestrationIds.Select(id => id.ToString()).ToList();
            }
        }

        #endregion

        #region Public methods

        public void SetCreditInformation()
        {
            // A value of -1 means no usage data. The method then returns early and leaves
            // CreditInformation as it was.
            var creditused = ProductFunctions.Instance.CreditsUsed;
            if (creditused == -1) return; //no creditused data
            var totalCredits = ProductFunctions.Instance.TotalCredits;
            // Clamped at zero, so a total of 100 with 120 used shows 0 credits left, not -20.
            int creditsLeft = totalCredits - creditused;
            if (creditsLeft < 0) creditsLeft = 0;

            // The localized template receives two arguments: credits left as {0} and total credits
            // as {1}.
            CreditInformation = String.Format(
                    ProductFunctions.Instance.GetString("NET_AIDocCapture", "CREDIT_INFO_TEXT"),
                    creditsLeft, totalCredits);

            PostPropertySet("CreditInformation", CreditInformation);
        }

        /// <summary>
        /// Forms and Model need some prepared work such as
        /// Set credits related properties for UI before reaching here
        /// so we define this method for get this done
        /// </summary>
        public void PrepareWork()
        {
            // The address is cached on ProductFunctions and fetched only while that cache is
            // empty. A failed fetch returns an empty string, so the next call tries again.
            if (string.IsNullOrEmpty(ProductFunctions.Instance.EmailForAIDocCapture))
                ProductFunctions.Instance.EmailForAIDocCapture = GetEmailForDocCapture();

            EmailForAIDoc = ProductFunctions.Instance.EmailForAIDocCapture;
            // Runs after the email is set, so the credit text and the email are both ready before
            // the form uses them.
            SetCreditInformation();
        }

        /// <summary>
        /// before posting the transactions, if any of its dialog related window is open, quit
        /// </summary>
        /// <param name="postList"></param>
        /// <returns></returns>
        public bool CheckIfJournalOpenBeforePosting(List<AIDocReviewLine> postList)
        {
            // Stops at the first line whose purchase journal window is open, shows an alert for
            // that line's type, and returns true. An empty list returns false.
            for (int n = 0; n < postList.Count; n++)
            {
                if (ProductFunctions.Instance.IsPurchaseJournalOpen(postList[n].OrchestrationId))
                {
                    ProductFunctions.Instance.StopAlert(ProductFunctions.Instance.GetClosePurchaseJournalMessage(postList[n].Type));
                    return true;
                }
            }

            return false;
        }

        public void BatchPosting(List<AIDocReviewLine> postList)
        {
            // The callback refreshes VisibleEmpty and EnablePost; when it runs is up to
            // PostAIDocTrans.
            ProductFunctions.Instance.PostAIDocTrans(postList, () =>
            {
                UpdateGridRelatedProperties();
            });
        }

        public bool DeleteTransaction(AIDocReviewLine line)
        {
            bool deleted = false;
            // A null line, or one still processing, is refused silently with false and no alert.
            if (line == null || line.StatusOfTrans == AIDocReviewLine.TransStatus.PROCESSING)
            {
                return deleted;
            }

            // If deleting a transaction related to a window open in Journal,
            // exit the process printing close transaction message
            if (ProductFunctions.Instance.IsPurchaseJournalOpen(line.OrchestrationId))
            {
                // The warning template gets the window type filled in for invoices and credit
                // memos. For any other type it is shown as loaded, without formatting.
                string noChangesAsClosingTransMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture", "CLOSE_JOURNAL_WARNING");

                if (line.Type.Equals(ProductFunctions.Instance.GetString("NET_AIDocCapture", "TYPE_INVOICE"), StringComparison.InvariantCultureIgnoreCase))
                {
                    noChangesAsClosingTransMessage = string.Format(noChangesAsClosingTransMessage, ProductFunctions.Instance.GetString("NET_AIDocCapture", "PURCHASE_INVOICE_WINDOW_TYPE"));
                }
                else if (line.Type.Equals(ProductFunctions.Instance.GetString("NET_AIDocCapture", "TYPE_CREDITMEMO"), StringComparison.InvariantCultureIgnoreCase))
                {
                    noChangesAsClosingTransMessage = string.Format(noChangesAsClosingTransMessage, ProductFunctions.Instance.GetString("NET_AIDocCapture", "CREDIT_MEMO_WINDOW_TYPE"));
                }

                ProductFunctions.Instance.StopAlert(noChangesAsClosingTransMessage);
                return deleted;
            }

            // The line leaves the grid only after this call reports success.
            deleted = ProductFunctions.Instance.DeleteTransaction(line);
            if (deleted)
            {
                // Removal happens only while the capture form is open and has a window handle.
                // Otherwise the line stays in the list until the next reload, even though the
                // method returns true.
                if (AIDocCaptureForm.IsWindowOpen())
                {
                    AIDocCaptureForm form = AIDocCaptureForm.Instance;
                    if (form != null && !form.IsDisposed && form.IsHandleCreated)
                    {
                        // BeginInvoke queues the removal on the form's UI thread and does not
                        // wait, so this method can return before the line is removed.
                        form.BeginInvoke((Action)(() =>
                        {
                            AIDocReviewLines.Remove(line);
                            UpdateGridRelatedProperties();

                            // The form can be disposed between queuing and running, so it is
                            // checked again before the grid is redrawn.
                            if (!form.IsDisposed)
                            {
                                form.UpdateGriView();
                            }
                        }));
                    }
                }
            }

            return deleted;
        }

        public bool HaveCreditRemained()
        {
            // Example: 50 total and 50 used gives 0, so an alert is shown and the result is false.
            // If CreditsUsed holds the -1 "no data" value, the difference is TotalCredits + 1, so
            // the check passes whenever TotalCredits is zero or more.
            var leftCredit = ProductFunctions.Instance.TotalCredits - ProductFunctions.Instance.CreditsUsed;
            if (leftCredit <= 0)
            {
                ProductFunctions.Instance.StopAlert(ProductFunctions.Instance.GetString("NET_AIDocCapture", "AIDOCCAPTURE_REACH_CREDIT_LIMIT_MSG"));
                return false;
            }
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Create the Grid Columns
        /// </summary>
        /// <param name="info"></param>
        void FillGridViewInfo(GridViewInfo info)
        {
            // The grid is bound straight to the live review-line list, not to a copy made here.
            info.DataSource = AIDocReviewLines;
            info.ID = ProductFunctions.Instance.GetAIDocGridViewID();
            info.StoreContainerSize = true;

            // Columns are added in this order, and SetDefaultDisplayOrder is called only after all
            // seven are in place.
            info.ColumnList.Add(CreateCheckColumn((int)GridColumnID.TOPOST, "ToPost"));
            info.ColumnList.Add(CreateDateColumnInfo());
            info.ColumnList.Add(CreateFileNameColumnInfo());
            // 13 and 14 are the TYPE and SOURCE values of GridColumnID, passed here as plain
            // numbers.
            info.ColumnList.Add(CreateTextColumn(13, 12.09f, 118, ProductFunctions.Instance.GetString("NET_AIDocCapture", "COLUMNHEADER_TYPE"), "Type"));
            info.ColumnList.Add(CreateTextColumn(14, 12.09f, 118, ProductFunctions.Instance.GetString("NET_AIDocCapture", "COLUMNHEADER_SOURCE"), "Source"));
            info.ColumnList.Add(CreateStatusColumnInfo());
            info.ColumnList.Add(CreateActionColumnInfo());

            info.SetDefaultDisplayOrder();
        }

        /// <summary>
        /// Column ids 10 to 16 identify each column to the grid; the check, date, file name, status
        /// and action columns cast these values, while the type and source columns pass the same
        /// numbers directly.
        /// </summary>
        public enum GridColumnID
        {
            TOPOST = 10,
            UPLOADDATE = 11,
            FILENAME = 12,
            TYPE = 13,
            SOURCE= 14,
            STATUS = 15,
            ACTIONS =16
        }

        CheckBoxColumnInfo CreateCheckColumn(int columnID, string propertyName)
        {
            // The posting checkbox: frozen, fixed at 32 pixels, not sortable, toggled by a single
            // click anywhere in the cell, with a header box that checks or clears all rows.
            CheckBoxColumnInfo cbColInfo = new CheckBoxColumnInfo();
            cbColInfo.ColumnID = columnID;
            cbColInfo.DataPropertyName = propertyName;
            cbColInfo.SortMode = GridColumnSortMode.NotSortable;
            cbColInfo.FillWeight = 3.27f;
            cbColInfo.Width = 32;
            cbColInfo.CanAutoSize = false;
            cbColInfo.Resizable = GridViewTriState.False;
            cbColInfo.DataAlign = GridColumnAlign.Right;
            cbColInfo.Frozen = true;
            cbColInfo.MinimumWidth = 25;                   // Added to prevent being hidden when the column size becomes too small.
            cbColInfo.UpdateOnClick = true;                // Checkbox can be changed with single-click in addition to double click
            cbColInfo.HeaderType = CheckBoxColumnInfo.CBHeaderType.Text;
            cbColInfo.DoRowSelection = true;               // Clicking anywhere in a cell will toggle the checkbox
            cbColInfo.CheckUncheckAll = true;              // Enable the header check box for all rows selection
            cbColInfo.AllowUnselectAll = true;             // Enable the header uncheck box for all rows unselection
            cbColInfo.DrawHeaderButton = true;
            
            // The edit handler decides whether a row's box may change, and the change handler
            // republishes EnablePost afterwards.
            cbColInfo.CellValueChanged += ToPostChanged;    // Invoke ClickerValueChanged after checkbox is toggled
            cbColInfo.CellEditable += ToPostEditable;

            return cbColInfo;
        }

        private void ToPostEditable(object sender, GridValidEventArgs e)
        {
            AIDocReviewLine trans = e.SelectedLine as AIDocReviewLine;
            // A row is editable only when its checkbox is not read-only and ProductFunctions
            // grants rights for that document type. SelectedLine is cast with "as" and used
            // without a null check.
            e.Valid = !trans.IsCheckToPostReadOnly && ProductFunctions.Instance.HasAccessRightsToInvoiceType(trans);
        }

        private void ToPostChanged(object sender, GridEventArgs e)
        {
            // Republishes EnablePost after each toggle, so the post command follows the checkboxes
            // without a reload.
            PostPropertySet("EnablePost", EnablePost);
        }

        /// <summary>
        /// Create a TextGridColumn that other date column can refer to
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="fillWeight"></param>
        /// <param name="width"></param>
        /// <param name="headerName"></param>
        /// <param name="propertyName"></param>
        TextGridColumnInfo CreateTextColumn(int columnID, float fillWeight, int width, string headerName, string propertyName)
        {
            // Builds a read-only, left-aligned, auto-sortable text column with a 40-pixel minimum
            // width; the type and source columns both use it.
            TextGridColumnInfo textColInfo = new TextGridColumnInfo();
            textColInfo.HeaderText = headerName;
            textColInfo.DataPropertyName = propertyName;
            textColInfo.SortMode = GridColumnSortMode.Automatic;
            textColInfo.CanAutoSize = true;
            textColInfo.ReadOnly = true;
            textColInfo.FillWeight = fillWeight;
            textColInfo.Width = width;
            textColInfo.MinimumWidth = 40;                   // Added to prevent being hidden when the column size becomes too small.
            textColInfo.Resizable = GridViewTriState.True;
            textColInfo.HeaderAlign = GridColumnAlign.Left;
            textColInfo.DataAlign = GridColumnAlign.Left;
            textColInfo.ColumnID = columnID;
            return textColInfo;
        }

        GridColumnInfo CreateDateColumnInfo()
        {
            // ShowTime makes the upload column show the time of day as well as the date.
            DateGridColumnInfo gridColInfoDate = new DateGridColumnInfo(null);
            gridColInfoDate.HeaderText = ProductFunctions.Instance.GetString("NET_AIdocCapture","COLUMNHEADER_UPLOADDATE");
            gridColInfoDate.DataPropertyName = "UploadDate";
            gridColInfoDate.SortMode = GridColumnSortMode.Automatic;
            gridColInfoDate.MinimumWidth = 30;  // Added to prevent being hidden when the column size becomes too small.
            gridColInfoDate.ReadOnly = true;
            gridColInfoDate.FillWeight = 13.83f;
            gridColInfoDate.Width = 135;
            gridColInfoDate.Resizable = GridViewTriState.True;
            gridColInfoDate.HeaderAlign = GridColumnAlign.Left;
            gridColInfoDate.DataAlign = GridColumnAlign.Left;
            gridColInfoDate.ColumnID = (int)GridColumnID.UPLOADDATE;
            gridColInfoDate.ShowTime = true;

            return gridColInfoDate;
        }

        GridColumnInfo CreateFileNameColumnInfo()
        {
            // The file name column is a link column whose click handler opens the document.
            SimplyLinkColumnInfo simplyLinkColInfo = new SimplyLinkColumnInfo();
            simplyLinkColInfo.HeaderText = ProductFunctions.Instance.GetString("NET_AIdocCapture", "COLUMNHEADER_FILENAME");
            simplyLinkColInfo.DataPropertyName = "FileName";
            simplyLinkColInfo.SortMode = GridColumnSortMode.Automatic;
            simplyLinkColInfo.ReadOnly = true;
            simplyLinkColInfo.FillWeight = 29.4f;
            simplyLinkColInfo.Width = 287;
            simplyLinkColInfo.MinimumWidth = 30;                   // Added to prevent being hidden when the column size becomes too small.
            simplyLinkColInfo.LinkBehaviour = SimplyLinkColumnInfo.LinkBehavior.NeverUnderline;
            simplyLinkColInfo.Resizable = GridViewTriState.True;
            simplyLinkColInfo.HeaderAlign = GridColumnAlign.Left;
            simplyLinkColInfo.DataAlign = GridColumnAlign.Left;
            simplyLinkColInfo.ColumnID = (int)GridColumnID.FILENAME;
            simplyLinkColInfo.CellClicked += FileName_Clicked;

            return simplyLinkColInfo;
        }

        void InitializeDefaultDateRange()
        {
            // The fields are written directly, not through the properties, so no change
            // notifications fire and the EndDate setter's end-of-day step does not run. That is
            // why the end value already has one day added and one second taken away.
            m_startDate.SetDateAndStringOnly(new SimplyBaseDate(DateTime.Now.Date.AddDays(-30)));
            m_endDate.SetDateAndStringOnly(new SimplyBaseDate(DateTime.Now.Date.AddDays(1).AddSeconds(-1)));

            // Both dates get the same calendar bounds read once from ProductFunctions.
            m_startDate.StartDate = CALENDAR_START_DATE;
            m_startDate.EndDate = CALENDAR_END_DATE;

            m_endDate.StartDate = CALENDAR_START_DATE;
            m_endDate.EndDate = CALENDAR_END_DATE;
        }

        /// <summary>
        /// This is Only for Demo or Testing
        /// </summary>
        void AddSampleTestData()
        {
            // Two sample lines with no service data. They stay in the grid until ReloadAIDocs
            // clears the list.
            m_docreviewlines.Add(new AIDocReviewLine
            {
                FileName = "1.pdf",
                Source = "Upload",
                Type = "Invoice",
                UploadDate = DateTime.Now,
                ToPost = false,
                StatusOfTrans = AIDocReviewLine.TransStatus.NEEDREVIEW
            });
            m_docreviewlines.Add(new AIDocReviewLine
            {
                FileName = "2.pdf",
                Source = "Upload",
                Type = "Receipt",
                UploadDate = DateTime.Now.AddMinutes(-20),
                ToPost = false,
                StatusOfTrans = AIDocReviewLine.TransStatus.READYTOPOST
            });
        }

        /// <summary>
        /// Click File Name link to download the ressource file
        /// then show the file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void FileName_Clicked(object sender, GridEventArgs args)
        {
            // Downloads by orchestration id and opens the file under its displayed name. The line
            // is cast with "as" and used without a null check.
            var trans = args.SelectedLine as AIDocReviewLine;
            AIDocCallbacks.DownloadAndShowFile(trans.OrchestrationId, trans.FileName);
        }

        GridColumnInfo CreateStatusColumnInfo()
        {
            // The status column shows an image picked from StatusOfTrans beside a text that
            // Status_Formatting replaces.
            ImageTextGridColumnInfo imgTxtColInfo = new ImageTextGridColumnInfo();
            imgTxtColInfo.HeaderText = ProductFunctions.Instance.GetString("NET_AIdocCapture", "COLUMNHEADER_STATUS");
            imgTxtColInfo.HeaderAlign = GridColumnAlign.Left;
            imgTxtColInfo.DefaultDisplayIndex = 0;
            imgTxtColInfo.DisplayIndex = 0;
            imgTxtColInfo.MinimumWidth = 30;                    // Added to prevent being hidden when the column size becomes too small.
            imgTxtColInfo.DataPropertyName = "StatusOfTrans";
            imgTxtColInfo.SortMode = GridColumnSortMode.Automatic;
            imgTxtColInfo.ReadOnly = true;
            imgTxtColInfo.Resizable = GridViewTriState.True;
            // The order of these entries matters: REVIEW_IMG appears twice, in the second and
            // fifth positions.
            imgTxtColInfo.ImageList = new List<object>
            { PROCESSING_IMG, REVIEW_IMG, READY_IMG, POSTED_IMG, REVIEW_IMG, ERROR_IMG };

            imgTxtColInfo.CellImageTransparent = true;
            imgTxtColInfo.AlignVCenter = true;
            imgTxtColInfo.FillWeight = 12.71f;
            imgTxtColInfo.Width = 124;
            imgTxtColInfo.StateDataPropertyName = "StatusOfTrans";
            imgTxtColInfo.ColumnID = (int)GridColumnID.STATUS;
            imgTxtColInfo.ImageAlignRight = false;
            imgTxtColInfo.CellFormatting += Status_Formatting;

            return imgTxtColInfo;
        }

        void Status_Formatting(object sender, GridEventArgs e)
        {
            AIDocReviewLine trans = e.SelectedLine as AIDocReviewLine;
            // Only the displayed text changes; the state used to choose the image still comes from
            // StatusOfTrans.
            e.CurrentItem = trans.StatusString;
        }

        GridColumnInfo CreateActionColumnInfo()
        {
            // The actions column cannot be hidden, because it is the only place from which a row
            // is reviewed, looked up or deleted.
            SimplyLinkColumnInfo simplyLinkColInfo = new SimplyLinkColumnInfo(true);
            simplyLinkColInfo.HeaderText = ProductFunctions.Instance.GetString("NET_AIdocCapture", "COLUMNHEADER_ACTIONS");
            simplyLinkColInfo.SortMode = GridColumnSortMode.NotSortable;
            simplyLinkColInfo.HeaderAlign = GridColumnAlign.Left;
            simplyLinkColInfo.DataAlign = GridColumnAlign.Left;
            simplyLinkColInfo.DataPropertyName = "Action";
            simplyLinkColInfo.HeaderTextCustomizable = true;
            simplyLinkColInfo.FillWeight = 16.61f;
            simplyLinkColInfo.Width = 162;
            simplyLinkColInfo.MinimumWidth = 30;                    // Added to prevent being hidden when the column size becomes too small.
            simplyLinkColInfo.ReadOnly = true;
            simplyLinkColInfo.CanHide = false;
            simplyLinkColInfo.ColumnID = (int)GridColumnID.ACTIONS;
            simplyLinkColInfo.CellClicked += Action_Clicked;

            return simplyLinkColInfo;
        }

        void Action_Clicked(object sender, GridEventArgs args)
        {
            var trans = args.SelectedLine as AIDocReviewLine;

            // The checks run in a fixed order: no action, then lookup, then review, then delete.
            // Only the first available action runs.
            if (trans.NoAction)
                return;

            if (trans.IsLookupActionAvailable)
            {
                // A lookup opens the transaction without the credit check that the review branch
                // performs.
                ProductFunctions.Instance.ReviewTransaction(trans);
            }
            else if (trans.IsReviewActionAvailable)
            {
                // Review is blocked with an alert when no credits remain.
                if (HaveCreditRemained())
                {
                    ProductFunctions.Instance.ReviewTransaction(trans);
                    // After a review the grid properties are refreshed and the form's grid is
                    // redrawn through AIDocCaptureForm.Instance, which is used here without a null
                    // check.
                    UpdateGridRelatedProperties();
                    AIDocCaptureForm.Instance.UpdateGriView();
                }
            }
            else if (trans.IsDeleteActionAvailable)
            {
                DeleteTransaction(trans);
            }
        }

        AIDocReviewLine CreateReviewLineFromExtraction(AIDoc_Result extraction, AIDocReviewLine.TransStatus status)
        {
            // The FileMetadata fields are read without null checks, so an extraction must carry
            // its metadata.
            AIDocReviewLine reviewLine = new AIDocReviewLine
            {
                AIDocTransaction = extraction,
                OrchestrationId = extraction.FileMetadata.OrchestrationId,
                FileName = extraction.FileMetadata.FileName,
                Source = GetLocalizedSource(extraction.FileMetadata.RequestOrigin)
            };
            // Passing a null header is allowed; GetLocalizedDocumentType then returns an empty
            // type.
            reviewLine.Type = GetLocalizedDocumentType(extraction?.Extraction?.Header);
            // The service's upload time is converted to local time for display.
            reviewLine.UploadDate = extraction.FileMetadata.FileUploadTime.ToLocalTime();
            reviewLine.ToPost = false;
            reviewLine.StatusOfTrans = status;
            reviewLine.ValidationMessage = new List<string>();

            AIDocReviewLine line = reviewLine;
            if (line.StatusOfTrans == AIDocReviewLine.TransStatus.NEEDREVIEW
                && extraction.Extraction?.Header?.DocumentType != null)
            {
                // Only an extraction that has a header and a document type is refined here. Other
                // lines keep their NEEDREVIEW status.
                if (DOC_TYPE_NON_ACC_DOC.Equals(extraction.Extraction.Header.DocumentType.Value, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Example: a NEEDREVIEW extraction whose document type is "non accounting
                    // document" becomes ERROR, while one with InvoiceType "credit" and no
                    // credit-note permission becomes NOACCESS.
                    line.StatusOfTrans = AIDocReviewLine.TransStatus.ERROR;
                }
                else if (DOC_TYPE_CREDIT.Equals(extraction.Extraction.Header.InvoiceType?.Value, StringComparison.InvariantCultureIgnoreCase)
                    && !ProductFunctions.Instance.CanPostCreditNote())
                {
                    line.StatusOfTrans = AIDocReviewLine.TransStatus.NOACCESS;
                }
                else if (!ProductFunctions.Instance.NeedReview(line))
                {
                    // Otherwise the line skips review only when ProductFunctions reports that it
                    // needs none.
                    line.StatusOfTrans = AIDocReviewLine.TransStatus.READYTOPOST;
                }
            }

            return line;
        }

        /// <summary>
        /// Maps the server's document type to a display label. Empty or missing gives an empty
        /// string; "invoice" becomes the localized invoice or credit memo label, depending on
        /// InvoiceType; "non accounting document" becomes its localized label; any other type keeps
        /// its text with the first letter in upper case, so "receipt" becomes "Receipt".
        /// </summary>
        string GetLocalizedDocumentType(AIDoc_Header header)
        {
            string documentType = header?.DocumentType?.Value;
            if (string.IsNullOrEmpty(documentType))
            {
                documentType = string.Empty;
            }
            else if (documentType.Equals(DOC_TYPE_INVOICE, StringComparison.InvariantCultureIgnoreCase))
            {
                // Differentiate purchase invoice from credit note
                if (DOC_TYPE_CREDIT.Equals(header.InvoiceType?.Value, StringComparison.InvariantCultureIgnoreCase))
                {
                    documentType = ProductFunctions.Instance.GetString("NET_AIDocCapture", "TYPE_CREDITMEMO");
                }
                else
                {
                    documentType = ProductFunctions.Instance.GetString("NET_AIDocCapture", "TYPE_INVOICE");
                }
            }
            else if (documentType.Equals(DOC_TYPE_NON_ACC_DOC, StringComparison.InvariantCultureIgnoreCase))
            {
                documentType = ProductFunctions.Instance.GetString("NET_AIDocCapture", "TYPE_NON_ACC_DOC");
            }
            else
            {
                // preserve other server side document types as is
                documentType = char.ToUpper(documentType[0]) + documentType.Substring(1);
            }

            // Only the first character's case changes for unknown types; the rest of the text is
            // kept as received.
            return documentType;
        }

        string GetLocalizedSource(string requestOrigin)
        {
            // The origin must not be null. Matching ignores case, so "Email" and "api" are
            // recognised; anything else, including the unknown-origin label set during reload, is
            // returned as it is.
            if (requestOrigin.Equals(SOURCE_EMAIL, StringComparison.InvariantCultureIgnoreCase))
            {
                return ProductFunctions.Instance.GetString("NET_AIDocCapture", "SOURCE_EMAIL");
            }
            else if (requestOrigin.Equals(SOURCE_UPLOAD, StringComparison.InvariantCultureIgnoreCase))
            {
                return ProductFunctions.Instance.GetString("NET_AIDocCapture", "SOURCE_UPLOAD");
            }
            return requestOrigin;
        }

        AIDocReviewLine.TransStatus GetStatusFromStatusString(AIDoc_Status status, bool doesCloudStatusDependOnLocal, bool isRegisteredTransaction)
        {
            AIDocReviewLine.TransStatus trStatus = AIDocReviewLine.TransStatus.NONE;
            // ERROR is tested first, so an "error" status stays ERROR even when it has feedback.
            if (status.Status.Equals(ERROR_STATUS, StringComparison.CurrentCultureIgnoreCase))
            {
                trStatus = AIDocReviewLine.TransStatus.ERROR;
            }
            else if (status.Status.Equals(PROCESSING_STATUS, StringComparison.CurrentCultureIgnoreCase))
            {
                trStatus = AIDocReviewLine.TransStatus.PROCESSING;
            }
            else if (status.Status.Equals(COMPLETED_STATUS, StringComparison.CurrentCultureIgnoreCase) || status.HasFeedback)
            {
                // Feedback alone is enough to reach this branch. Example: "completed" with
                // feedback, where the cloud status depends on local data and the file id is not
                // registered locally, gives NEEDREVIEW; the same case for a registered id, or
                // where the cloud status does not depend on local data, gives POSTED.
                trStatus = status.HasFeedback && (!doesCloudStatusDependOnLocal || isRegisteredTransaction)
                    ? AIDocReviewLine.TransStatus.POSTED
                    : AIDocReviewLine.TransStatus.NEEDREVIEW;
            }

            return trStatus;
        }

        string GetEmailForDocCapture()
        {
            // The email is fetched through a ProcessingTask, which supplies the progress and
            // failure messages and runs the async lookup with the customer id as its data.
            ProcessingTask email = new ProcessingTask();
            email.ProcessingMsg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "GETEMAIL_PROCESSING");
            email.FailingMsg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "GETEMAIL_FAILED");
            email.TaskData = ProductFunctions.Instance.AIDocCustomerUniqueID;
            email.DoActualTaskAsync += async (object taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();
                string customerId = taskData as string;
                if (customerId != null && !string.IsNullOrEmpty(customerId))
                {
                    return await paService.GetEmailAddress(customerId);
                }
                else
                {
                    // Without a customer id, the task fails with an unauthorized exception instead
                    // of calling the service.
                    throw paService.CreateUnauthorizedException();
                }
            };

            AIDocCallbacks.ProcessingATask(email);

            // ResultData is read right after ProcessingATask, so this returns the address only if
            // that call has finished the task; otherwise it returns an empty string.
            return email?.ResultData?.ToString() ?? String.Empty;
        }

        object GetGridData()
        {
            ProcessingTask gridData = new ProcessingTask();
            gridData.ProcessingMsg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "GETAIDOC_PROCESSING");
            gridData.FailingMsg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "GETAIDOC_FAILED");
            gridData.DoActualTaskAsync += async (object taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();

                // A missing date, or a start later than the end, makes the task fail before any
                // service call. The default exception is created with null.
                if (StartDate.Date == null || EndDate.Date == null ||
                    StartDate.Date.GetValueOrDefault() > EndDate.Date.GetValueOrDefault())
                    throw paService.CreateDefaultException(null);

                // Both casts are safe here, because the check above has already ruled out a null
                // Date.
                return await paService.GetAllOrchestrations((DateTime)StartDate.Date, (DateTime)EndDate.Date);
            };

            AIDocCallbacks.ProcessingATask(gridData);

            // ReloadAIDocs expects a tuple of file ids, results and statuses. Any other value, or
            // null, leaves the grid empty.
            return gridData.ResultData;
        }

        public void ReloadAIDocs()
        {
            // The list is cleared before fetching, so a failed fetch leaves an empty grid, not the
            // old rows.
            m_docreviewlines.Clear();
            object data = GetGridData();

            if (data != null && data is Tuple<List<Guid>, List<AIDoc_Result>, List<AIDoc_Status>>)
            {
                var responseData = data as Tuple<List<Guid>, List<AIDoc_Result>, List<AIDoc_Status>>;
                var fileIds = responseData.Item1;
                // Results and statuses are keyed by orchestration id; ToDictionary throws if
                // either list holds the same id twice.
                var orchestraions = responseData.Item2.ToDictionary(x => x.FileMetadata.OrchestrationId);
                var statuses = responseData.Item3.ToDictionary(x => x.OrchestrationId);
                var unregisteredPostedTrans = ProductFunctions.Instance.GetUnRegisteredPostedTrans();
                var doesCloudTransStatusDependOnLocal = ProductFunctions.Instance.DoesCloudTransStatusDependOnLocal();
                // Worked out once per reload and then looked up for each file id in the loop
                // below.
                var registeredTransactionsFileIds = ProductFunctions.Instance.FilterRegisteredOrchestrationIds(fileIds);

                // Lines are added in the order of the file ids; the sort at the end sets the final
                // order.
                foreach (var fID in fileIds)
                {
                    orchestraions.TryGetValue(fID, out AIDoc_Result orchestraion);
                    statuses.TryGetValue(fID, out AIDoc_Status status);

                    // Use OrchestrationId returned from POST /orchestrations?query=metadata may yield null orchestraion,
                    // So we must rely on the records get from a successful AIDocCapture/UploadFileAsync call to grab
                    // the server file metadata. m_fileUploadResultData can serve as that.
                    if (orchestraion == null)
                    {
                        AIDoc_FileMetadata metadataForPA;
                        // A file id with no result and no cached upload metadata is skipped.
                        if (!m_fileUploadResultData.TryGetValue(fID, out metadataForPA) || metadataForPA == null)
                        {
                            continue;
                        }

                        // This overwrites RequestOrigin on the cached metadata object itself,
                        // which stays in m_fileUploadResultData.
                        metadataForPA.RequestOrigin = ProductFunctions.Instance.GetString("NET_AIDocCapture", "UNKNOWN_REQUEST_ORIGIN");
                        orchestraion = new AIDoc_Result { FileMetadata = metadataForPA };
                    }

                    // If the statuses do not relate to this orchestration, continue
                    if (status == null)
                    {
                        // A missing status counts as processing, so the line shows as PROCESSING
                        // and its id appears in PendingUploadOrchestrationIdStrings.
                        status = new AIDoc_Status { Status = PROCESSING_STATUS };
                    }

                    // Don't show orchestrations without transaction data in the given OData schema.
                    if (orchestraion == null) continue;

                    AIDocReviewLine.TransStatus trStatus = GetStatusFromStatusString(
                        status, 
                        doesCloudTransStatusDependOnLocal,
                        registeredTransactionsFileIds.Contains(fID));

                    // Posted transactions with no local registry are hidden when posted lines are
                    // hidden, and are forced to POSTED when they are shown.
                    var isTransactionPostedNotRegistered = unregisteredPostedTrans.Contains(fID);

                    // When posted transactions are not shown, do not show:
                    // 1. Posted transactions.
                    // 2. Posted transaction that exists in PA's store but not have local Accounting registry.
                    if (!ShowPosted && (trStatus == AIDocReviewLine.TransStatus.POSTED || isTransactionPostedNotRegistered))
                    {
                        continue;
                    }

                    // Building the line can still refine NEEDREVIEW to ERROR, NOACCESS or
                    // READYTOPOST.
                    var reviewLine = CreateReviewLineFromExtraction(orchestraion, trStatus);
                    
                    // When showing posted, mark posted transactions without local registry as posted
                    if (ShowPosted && isTransactionPostedNotRegistered) reviewLine.StatusOfTrans = AIDocReviewLine.TransStatus.POSTED;

                    // Only lines that passed the filters are added.
                    m_docreviewlines.Add(reviewLine);
                }
            }

            // Re-applies the list's current sort after the rows have been rebuilt.
            m_docreviewlines.ApplySort();
            UpdateGridRelatedProperties();
            // A reload always hides the notification banner.
            NotificationVisible = false;
        }

        /// <summary>
        /// Update visible-empty after applying reload and filter
        /// Update Enable Post/Ready for Posting, this is for Local side transactions are ready for posting
        /// </summary>
        public void UpdateGridRelatedProperties()
        {
            // Raises both notifications whatever their values. AfterBatchPosting is also called on
            // every refresh, including after reloads, deletes and reviews, not only after posting.
            PostPropertySet("VisibleEmpty", VisibleEmpty);
            PostPropertySet("EnablePost", EnablePost);
            ProductFunctions.Instance.AfterBatchPosting();
        }

        #endregion
    }
}
