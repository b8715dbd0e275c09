/*
 * Shows a fixed dialog that reports a count of problems, a status icon and a list with one line
 * per problem, built either from per-file status results or from plain validation messages. Each
 * constructor stores its list, then InitializeErrorSummaryListPanel records the popup type and
 * count and sizes the virtual grid, and Initialize fills the title, summary text, icon and heading
 * from that state. The grid runs in virtual mode, so its text is pulled row by row through
 * CellValueNeeded. On Shown the grid is fitted to its rows and the form grows by that height
 * before being centred. Selection is cleared whenever it changes so rows do not stay highlighted.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Resources;

namespace Privolia.AIDocCapture
{
    public partial class StatusForm : NonMaximizableForm
    {
        #region Private Members
        /// <summary>
        /// Same 345-pixel cap as the grid's designer MaximumSize height; AdjustSummaryListPanelSize
        /// keeps the grid from growing taller than this and lets the rest scroll.
        /// </summary>
        private const int SUMMARY_LIST_PANEL_MAX_HEIGHT = 345;
        private const int ICON_COLUMN = 0;
        /// <summary>
        /// Applied only when an icon is supplied; otherwise the icon column keeps its designer
        /// width of 13.
        /// </summary>
        private const int ICON_COLUMN_WIDTH = 20;
        private const int SUMMARY_TEXT_COLUMN = 1;

        /// <summary>
        /// This is a width of the vertical scroll bar that opens up when the contents of the Summary list panel
        /// cannot be accomodated in the max height allowed
        /// </summary>
        private const int EXTRA_WIDTH_FOR_SCROLLBAR = 16;
        /// <summary>
        /// Number of rows in the virtual grid, taken from the count of the list passed to the
        /// constructor; it also picks single or plural wording in GetErrorSummaryMessage.
        /// </summary>
        private int m_errorCount = 0;
        private Image m_errorMessageIcon = null;
        private Image m_statusSummaryIcon = null;
        private FormType m_popupType;
        private bool m_usingFileStatusResults = false;   // if true, the results are file status results else validation message results
        private List<FileStatusResult> m_fileStatusResults = new List<FileStatusResult>();
        private List<string> m_errorMessages = new List<string>();
        #endregion

        #region constructors
        /// <summary>
        /// File-result mode: sets m_usingFileStatusResults so each text cell is built by
        /// GetFileStatusMessage, and loads the small warning icon that is shown in every row's icon
        /// column.
        /// </summary>
        public StatusForm(FormType popupType, List<FileStatusResult> fileStatusResults)
        {
            InitializeComponent();

            var m_errorMessageIcon = FormExtension.GetImageFromResource(this, "SMALL_WARNING_ICON", typeof(StatusForm));
            m_fileStatusResults = fileStatusResults;
            m_usingFileStatusResults = true;

            // Must run before Initialize, which reads the popup type and error count that this
            // call stores; the icon loaded above is kept in the field by this call.
            InitializeErrorSummaryListPanel(popupType, fileStatusResults.Count, m_errorMessageIcon);
            Initialize();
        }

        /// <summary>
        /// A simple constructor used for showing validation messages
        /// </summary>
        public StatusForm(FormType popupType, List<string> validationMessages)
        {
            InitializeComponent();

            m_errorMessages = validationMessages;

            // Validation mode passes no icon, so the icon column stays narrow and its cells paint
            // empty; m_usingFileStatusResults stays false, so text comes straight from the message
            // list.
            InitializeErrorSummaryListPanel(popupType, validationMessages.Count, null);
            Initialize();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for Cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_closeButton_Click(object sender, EventArgs e)
        {
            // A caller using ShowDialog sees Cancel as the result of this button.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// In virtual mode the grid stores no values and asks for each displayed cell here; row i
        /// maps to item i of whichever list the constructor filled, and requests outside 0 to
        /// m_errorCount - 1 are left unanswered.
        /// </summary>
        private void m_summaryListPanel_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // If this is the row (column) for which we want to retrieve the data
            if (e.RowIndex >= 0 && e.RowIndex < m_errorCount)
            {
                // Assign the data corresponding to the input column
                if (e.ColumnIndex == ICON_COLUMN)
                {
                    e.Value = m_errorMessageIcon;
                }
                else if (e.ColumnIndex == SUMMARY_TEXT_COLUMN)
                {
                    // For a file result whose path is C:\scans\inv.pdf the cell shows the failure
                    // line built for inv.pdf.
                    e.Value = m_usingFileStatusResults ? GetFileStatusMessage(m_fileStatusResults[e.RowIndex]) : m_errorMessages[e.RowIndex];
                }
            }
        }

        /// <summary>
        /// Handler to ensure that the dialog box upon display is centered on the user's screen. This is done here instead of setting
        /// the form properties to do an initial default auto-centering because we want the user to see the whole dialog,
        /// so we expand it by exactly the height of the summary list that is shown below the dialog buttons.
        /// The row heights are calculated dynamically and cannot be determined at design time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatusForm_Shown(object sender, EventArgs e)
        {
            // Sizing waits until the form is shown because rows auto-size only when displayed
            // (AutoSizeRowsMode is DisplayedCells), so their heights are not known earlier.
            AdjustSummaryListPanelSize();
            // The designer leaves the grid 1 pixel tall at the bottom of the client area, so
            // growing the form by the grid's height makes room for the list; three 22-pixel rows
            // grow the form by 66.
            this.Height += m_summaryListPanel.Height;
            // Centring after the resize keeps the taller form from sitting below the middle of the
            // screen.
            CenterToScreen();
        }

        private void m_summaryListPanel_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells (row -1) fall through to default painting; column headers are hidden in
            // the designer anyway.
            if (e.RowIndex >= 0)
            {
                // Paint the cell background first
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                // Add the border line for all rows except the last one
                if (e.RowIndex < m_summaryListPanel.Rows.Count - 1)
                {
                    // The designer turns the grid's own cell borders off, so this one-pixel light
                    // grey line is the only row separator; the last row is skipped so no line sits
                    // under the list.
                    using (Pen gridPen = new Pen(Color.LightGray, 1))
                    {
                        // Draw the bottom border line
                        int bottomY = e.CellBounds.Bottom - 1;
                        e.Graphics.DrawLine(gridPen, e.CellBounds.Left, bottomY, e.CellBounds.Right, bottomY);
                    }
                }

                // Marks the cell as fully painted so the grid's default painting does not run over
                // the separator line.
                e.Handled = true;
            }
        }

        private void m_summaryListPanel_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing on every selection or cell-state change keeps the read-only list from
            // showing a highlighted row or focus cell.
            ClearSummaryListPanelSelection();
        }

        private void m_summaryListPanel_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            ClearSummaryListPanelSelection();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Stores the popup type and count that GetErrorSummaryMessage, GetSummaryHeaderText and
        /// GetStatusSummaryIcon read, and sets RowCount so the virtual grid creates exactly that
        /// many rows; an empty list gives zero rows and a summed height of 0 later.
        /// </summary>
        private void InitializeErrorSummaryListPanel(FormType popupType, int errorCount, Image errorIcon = null)
        {
            m_popupType = popupType;
            m_errorCount = errorCount;
            m_errorMessageIcon = errorIcon;
            m_summaryListPanel.RowCount = m_errorCount;
            // With NullValue set to null, a cell whose value is null paints nothing instead of the
            // image column's default placeholder picture, which validation mode relies on because
            // it has no icon.
            m_summaryListPanel.Columns[ICON_COLUMN].DefaultCellStyle.NullValue = null;
            if (errorIcon != null)
            {
                m_summaryListPanel.Columns[ICON_COLUMN].Width = ICON_COLUMN_WIDTH;
            }
            ClearSummaryListPanelSelection();
        }

        /// <summary>
        /// Clear the current cell value and selection highlight
        /// </summary>
        private void ClearSummaryListPanelSelection()
        {
            m_summaryListPanel.ClearSelection();
            // Setting CurrentCell to null also drops the focus cell that ClearSelection alone
            // leaves in place.
            m_summaryListPanel.CurrentCell = null;
        }

        private void AdjustSummaryListPanelSize()
        {
            // Starting at full height lets as many rows as fit be displayed and auto-sized before
            // their heights are read.
            m_summaryListPanel.Height = SUMMARY_LIST_PANEL_MAX_HEIGHT;

            int totalRowsHeight = 0;
            // Row heights are summed until the cap is passed, since later rows would only scroll.
            // With 22-pixel rows, 20 rows stop after the 16th at 352 and the grid is capped at
            // 345; 3 rows give 66.
            for (int i = 0; i < m_summaryListPanel.Rows.Count; i++)
            {
                totalRowsHeight += m_summaryListPanel.Rows[i].Height;

                if (totalRowsHeight > SUMMARY_LIST_PANEL_MAX_HEIGHT)
                {
                    break;
                }
            }

            m_summaryListPanel.Height = Math.Min(totalRowsHeight, SUMMARY_LIST_PANEL_MAX_HEIGHT);

            // DisplayedRowCount(false) counts only fully visible rows, so any row cut off or
            // hidden below the cap means a vertical scroll bar is shown.
            var verticalScrollBarVisible = (m_summaryListPanel.RowCount > m_summaryListPanel.DisplayedRowCount(false));

            if (verticalScrollBarVisible)
            {
                // Both bounds grow by the 16-pixel scroll bar so it does not eat into the text
                // column; raising the minimum width from 547 to 563 widens the grid itself.
                m_summaryListPanel.MaximumSize = new Size(m_summaryListPanel.MaximumSize.Width + EXTRA_WIDTH_FOR_SCROLLBAR, m_summaryListPanel.MaximumSize.Height);
                m_summaryListPanel.MinimumSize = new Size(m_summaryListPanel.MinimumSize.Width + EXTRA_WIDTH_FOR_SCROLLBAR, m_summaryListPanel.MinimumSize.Height);
            }
        }

        /// <summary>
        /// Builds one list line: the file name without its folder as the first format argument and
        /// a localised reason chosen from the status as the second, both passed to the
        /// FAILURELINE_TEXT format.
        /// </summary>
        private string GetFileStatusMessage(FileStatusResult fileStatus)
        {
            string resultMessage = string.Empty;
            var fileName = Path.GetFileName(fileStatus.FilePath); // extract the file name alone

            switch (fileStatus.Status)
            {
                // NO_ERROR leaves the reason empty, so the line still names the file but with a
                // blank reason.
                case FileStatus.NO_ERROR:
                    break;

                case FileStatus.DUPLICATE_FILE_LOCATION:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","DUPLICATE_FILE_ERROR_MESSAGE");
                    break;

                case FileStatus.INVALID_FILE_EXTENSION:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","FILE_TYPE_ERROR_MESSAGE");
                    break;

                case FileStatus.FILE_SIZE_EXCEEDED:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","FILE_SIZE_LIMIT_ERROR_MESSAGE");
                    break;

                case FileStatus.MAX_FILE_SELCTION_LIMIT_EXCEEDED:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","MAX_FILE_SELECTION_LIMIT_ERROR_MESSAGE");
                    break;

                case FileStatus.UNKNOWN_ERROR:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","UNKNOWN_ERROR_MESSAGE");
                    break;
                case FileStatus.DUPLICATE_UPLOAD:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","DUPLICATE_FILE_UPLOAD_ERROR_MESSAGE");
                    break;
                case FileStatus.VIRUS_DETECTED:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","VIRUS_FILE_DETECTED_ERROR_MESSAGE");
                    break;
                case FileStatus.FILE_CONTENT_ERROR:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","FILE_CONTENT_ERROR_MESSAGE");
                    break;
                case FileStatus.FILE_UNREADABLE:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","UPLOAD_UNREADABLE_FILE_ERROR_MESSAGE");
                    break;
                case FileStatus.FILE_TOO_LARGE:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","UPLOAD_FILE_TOO_LARGE_ERROR_MESSAGE");
                    break;
                case FileStatus.FILE_UNAVAILABLE:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","UPLOAD_FILE_UNAVAILABLE_ERROR_MESSAGE");
                    break;

                case FileStatus.AUTHENTICATION_FAILURE:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","APICALL_AUTHENTICATION_FAILURE");
                    break;

                case FileStatus.SERVER_UNAVAILABLE:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","APICALL_SERVER_UNAVAILABLE");
                    break;
                case FileStatus.CONFLICT_ERROR:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","APICALL_SERVER_BUSY");
                    break;
                case FileStatus.RECORD_NOT_FOUND:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","APICALL_RECORD_NOTFOUND");
                    break;

                // Any status value not listed above shows the same unknown-error text as
                // UNKNOWN_ERROR.
                default:
                    resultMessage = ProductFunctions.Instance.GetString("NET_AIDocCapture","UNKNOWN_ERROR_MESSAGE");
                    break;
            }
            return String.Format(ProductFunctions.Instance.GetString("NET_AIDocCapture","FAILURELINE_TEXT"), fileName, resultMessage);
        }

        /// <summary>
        /// Both file popup types share the upload heading; an unlisted popup type leaves the
        /// heading empty.
        /// </summary>
        private string GetSummaryHeaderText()
        {
            string headerString = string.Empty;

            switch (m_popupType)
            {
                case FormType.TRANSACTION_POSTED_ERROR_STATUS:
                    headerString = ProductFunctions.Instance.GetString("NET_AIDocCapture","TRANSACTION_POSTED_ERROR_SUMMARY_LIST_HEADING");
                    break;

                case FormType.FILE_SELECTION_STATUS:
                case FormType.FILE_UPLOAD_STATUS:
                    headerString = ProductFunctions.Instance.GetString("NET_AIDocCapture","UPLOAD_SUMMARY_LIST_HEADING");
                    break;

                case FormType.TRANSACTION_VALIDATION_STATUS:
                    headerString = ProductFunctions.Instance.GetString("NET_AIDocCapture","TRANSACTION_VALIDATION_SUMMARY_LIST_HEADING");
                    break;

                default:
                    headerString = string.Empty;
                    break;
            }

            return headerString;
        }


        /// <summary>
        /// Picks the summary line beside the status icon and inserts m_errorCount. File popups use
        /// plural text only above one, so 0 and 1 get the single wording, while posted-transaction
        /// popups use single text only for exactly 1, so 0 gets the plural; an unlisted type
        /// returns an empty string.
        /// </summary>
        private string GetErrorSummaryMessage()
        {
            string message = string.Empty;
            string filesIdentifierStringName = string.Empty;

            switch (m_popupType)
            {
                case FormType.FILE_SELECTION_STATUS:
                    filesIdentifierStringName = (m_errorCount > 1 ? "MULTIPLE_FILES_SELECTION_ERROR_MESSAGE" : "SINGLE_FILE_SELECTION_ERROR_MESSAGE");
                    message = ProductFunctions.Instance.GetString("NET_AIDocCapture",filesIdentifierStringName);
                    message = string.Format(message, m_errorCount);
                    break;

                case FormType.FILE_UPLOAD_STATUS:
                    filesIdentifierStringName = (m_errorCount > 1 ? "MULTIPLE_FILES_UPLOAD_ERROR_MESSAGE" : "SINGLE_FILE_UPLOAD_ERROR_MESSAGE");
                    message = ProductFunctions.Instance.GetString("NET_AIDocCapture",filesIdentifierStringName);
                    message = string.Format(message, m_errorCount);
                    break;

                case FormType.TRANSACTION_POSTED_ERROR_STATUS:
                    message = m_errorCount == 1 ? ProductFunctions.Instance.GetSglTxnPostedError() : ProductFunctions.Instance.GetMultiTxnPostedError();
                    message = string.Format(message, m_errorCount);
                    break;

                case FormType.TRANSACTION_VALIDATION_STATUS:
                    message = ProductFunctions.Instance.GetString("NET_AIDocCapture","TRANSACTION_VALIDATION_MESSAGE");
                    message = string.Format(message, m_errorCount);
                    break;
            }
            return message;
        }

        /// <summary>
        /// Warning icon for the three error popup types and an info icon for validation; any other
        /// type gets no image.
        /// </summary>
        private Image GetStatusSummaryIcon()
        {
            Image image = null;

            switch (m_popupType)
            {
                case FormType.FILE_SELECTION_STATUS:
                case FormType.FILE_UPLOAD_STATUS:
                case FormType.TRANSACTION_POSTED_ERROR_STATUS:
                    image = FormExtension.GetImageFromResource(this, "MAIN_WARNING_ICON", typeof(StatusForm));
                    break;

                case FormType.TRANSACTION_VALIDATION_STATUS:
                    image = FormExtension.GetImageFromResource(this, "INFO_ICON", typeof(StatusForm));
                    break;
            }
            return image;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Called from each constructor after InitializeErrorSummaryListPanel, since the summary
        /// text, icon and heading depend on the popup type and count stored there. Turning
        /// ControlBox off removes the title-bar buttons, leaving the Close button as the visible
        /// way out.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.Text = ProductFunctions.Instance.GetDialogTitle();
            this.ControlBox = false;
            this.m_errorTextLabel.Text = GetErrorSummaryMessage();

            m_statusSummaryIcon = GetStatusSummaryIcon();
            this.m_statusSummaryIconPanel.Image = m_statusSummaryIcon;

            this.m_closeButton.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture","CLOSEBUTTON_TEXT");
            this.m_summaryListHeading.Text = GetSummaryHeaderText();
        }
        #endregion

        /// <summary>
        /// Releases the images loaded by this form and the two button-area controls created by
        /// their field initialisers, then runs the standard designer cleanup of components and the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose all created Image objects
            m_errorMessageIcon?.Dispose();
            m_statusSummaryIcon?.Dispose();
            m_statusSummaryIcon?.Dispose();
            m_btnToggleDetails?.Dispose();
            m_actionButtonsLayoutPanel?.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
