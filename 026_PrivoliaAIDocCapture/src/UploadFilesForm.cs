using Newtonsoft.Json.Linq;
using Sage.Extraction.Client;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Model;
using Privolia.UI.Controls;
using Privolia.UI.Controls.General;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Privolia.AIDocCapture
{
    /// <summary>
    /// Represents the form used for uploading files.
    /// </summary>
    public partial class UploadFilesForm : NonMaximizableForm
    {
        /// <summary>
        /// Beyond this many rows, the selected file list stops growing and scrolls instead.
        /// </summary>
        private const int MAX_ROWS_WITHOUT_SCROLL = 7;
        // Height of each selected file row in the file selection list
        private const int ROW_HEIGHT = 32;
        // Height of non-selection list part of form
        private const int FORM_BASE_HEIGHT = 505;
        // Padding between form components
        private const int PANEL_PADDING = 5;
        private const int SELECTED_FILE_LIST_ROW_WIDTH = 547;
        private const int SELECTED_FILE_LIST_ROW_HEIGHT = 29;
        private const int ERROR_ICON_SIZE = 16;
        /// <summary>
        /// This is 1024 × 1024, used to show the byte limit in megabytes.
        /// </summary>
        private const int BYTES_IN_MB = 1048576;
        private const string VIEW_ERRORS_HOTSPOT_ID = "VIEWERRORS";
        private const string ERROR_ICON = "ERROR_ICON";
        private const string ViewErrorLogColor = "SeaGreen";

        private bool m_isDragOver;
        private ConcurrentBag<FileStatusResult> m_uploadErrors = new ConcurrentBag<FileStatusResult>();
        private HashSet<string> m_selectedFileList = new HashSet<string>();
        private ProcessingDialog m_processingDialogInstance = new ProcessingDialog(ProductFunctions.Instance.GetDialogTitle());

        /// <summary>
        /// These limits are read once, when the type is first used. A change to the settings
        /// afterwards does not reach open or later dialogs in the same process.
        /// </summary>
        private static readonly int MAX_FILE_SIZE_IN_BYTES = ProductFunctions.Instance.GetMaxFileSizeLimit();
        private static readonly int MAX_CONCURRENT_THREADS = ProductFunctions.Instance.GetMaxConcurrentFileUploadLimit();
        private static readonly int FILE_SELECTION_LIMIT = ProductFunctions.Instance.GetMaxBatchFileUploadLimit();
        private static readonly string extensions = ProductFunctions.Instance.GetString("NET_AIDocCapture", "ALLOWED_FILE_EXTENSIONS");
        /// <summary>
        /// The configured list is split on ';', with entries trimmed and empty entries dropped. For
        /// example, " .pdf; ;.png;" gives [".pdf", ".png"].
        /// </summary>
        private static readonly string[] ALLOWED_FILE_EXTENSIONS = extensions.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim()).ToArray();
        protected int ACTION_BUTTON_PANEL_BASE_X = 388;
        protected int ACTION_BUTTON_PANEL_BASE_Y = 410;
        public bool AnyFileUploadedSuccessfully = false;

        /// <summary>
        /// File upload API error response content for commonly received errors.
        /// </summary>
        private static class ApiErrorMessages
        {
            public const string FileDuplication = "FileDuplication";
            public const string VirusError = "VirusError";
            public const string FileTypeNotSupported = "FileTypeNotSupported";
            public const string FileUnreadable = "FileUnreadable";
            public const string FileTooLarge = "FileTooLarge";
        }

        /// <summary>
        /// Specifies the API Error codes relevant to file upload flows.
        /// </summary>
        private enum FileUploadErrorCode
        {
            NON_AUTHORITATIVE_INFORMATION = 203,
            BAD_REQUEST = 400,
            UNAUTHORIZED = 401,
            FORBIDDEN = 403,
            NOT_FOUND = 404,
            REQUEST_TIMEOUT = 408,
            CONFLICT = 409,
            INVALID_FILE = 422,
            INTERNAL_SERVER_ERROR = 500,
            SERVICE_UNAVAILABLE = 503,
            GATEWAY_TIMEOUT = 504
        }

        /// <summary>
        /// Holds the upload file metadata created from the batch upload.
        /// </summary>
        public List<AIDoc_FileMetadata> ResultData { get; private set; }

        private static class UIColors
        {
            public static readonly Color DisabledButtonBackground = Color.FromArgb(230, 235, 237);
            public static readonly Color DisabledButtonForeground = Color.Gray;
            public static readonly Color EnabledButtonBackground = Color.FromArgb(0, 129, 93);
            public static readonly Color EnabledButtonForeground = Color.White;
            public static readonly Color DragOverBorder = EnabledButtonBackground;
            public static readonly Color NormalBorder = Color.LightSlateGray;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadFilesForm"/> class.
        /// </summary>
        public UploadFilesForm()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Handles the Click event of the cancel button.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            // Cancel keeps whatever was already uploaded. AnyFileUploadedSuccessfully and
            // ResultData still reflect earlier attempts.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the Paint event of the file browse panel.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_fileBrowsePanel_Paint(object sender, PaintEventArgs e)
        {
            Color borderColor = m_isDragOver ? UIColors.DragOverBorder : UIColors.NormalBorder;
            DrawDashedBorder(m_fileBrowsePanel, e, borderColor, 2);
        }

        /// <summary>
        /// Handles the Paint event of the copy email panel.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_copyEmailPanel_Paint(object sender, PaintEventArgs e)
        {
            DrawDashedBorder(m_copyEmailPanel, e, Color.LightSlateGray, 2);
        }

        /// <summary>
        /// Handles the <see cref="m_copyEmail"/> and <see cref="m_copyIcon"/>
        /// Click and DoubleClick events.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void HandleCopyEmailToClipboard(object sender, EventArgs e)
        {
            CopyTextToClipboard(m_emailAddressTextLabel.Text);
        }

        /// <summary>
        /// Handles the <see cref="m_fileUploadButton"/> Click event.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_fileUploadButton_Click(object sender, EventArgs e)
        {
            var uploadedFilesPath = new ConcurrentBag<string>();
            // Start each upload attempt with an empty error bag. The View Errors link and the
            // error count only ever show failures from the latest click.
            m_uploadErrors = new ConcurrentBag<FileStatusResult>();

            BatchUpload(uploadedFilesPath);

            // Once any file has uploaded in this dialog's lifetime, the flag stays true. A later
            // attempt where every file fails does not reset it.
            if (!AnyFileUploadedSuccessfully)
                AnyFileUploadedSuccessfully = uploadedFilesPath.Count > 0;

            // Successful files leave the list, so only the failed ones remain selected for a
            // retry. Passing true keeps the error icon and failure count in the label instead of
            // the plain selected-file count.
            foreach (var file in uploadedFilesPath)
            {
                RemoveFileSelectionByPath(file, true);
            }

            // Any failure keeps the dialog open with the failed files still listed. The dialog
            // closes with OK only when every file in the attempt succeeded.
            if (m_uploadErrors.Count > 0)
            {
                UpdateSelectedFileCountLabelText(true);
                ShowErrors(m_uploadErrors.ToList(), FormType.FILE_UPLOAD_STATUS);
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Handles the <see cref="m_fileUploadButton"/> EnabledChanged event.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_fileUploadButton_EnabledChanged(object sender, EventArgs e)
        {
            SetUploadFilesButtonStyle();
        }

        /// <summary>
        /// Handles the Click event of the <see cref="m_fileBrowseButton"/>.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_fileBrowseButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = CreateOpenFileDialog())
            {
                if (!string.IsNullOrEmpty(ProductFunctions.Instance.AIDCUploadFileFolder))
                    openFileDialog.InitialDirectory = ProductFunctions.Instance.AIDCUploadFileFolder;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    HandleSelectedFiles(openFileDialog.FileNames);
                }
            }
            // Clearing focus keeps the browse button from looking selected after the dialog
            // closes.
            ActiveControl = null;
        }

        /// <summary>
        /// Handles the DragDrop event of the file browse panel.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_fileBrowsePanel_DragDrop(object sender, DragEventArgs e)
        {
            // Clear the highlight first, so the border returns to normal even when the drop
            // carries no files.
            m_isDragOver = false;
            m_fileBrowsePanel.Invalidate();

            // Only file-drop data delivered as a string array is handled. Any other dropped
            // content is ignored without an error.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && e.Data.GetData(DataFormats.FileDrop) is string[] droppedContents)
            {
                HandleSelectedFiles(droppedContents);
            }
        }

        /// <summary>
        /// Handles the DragEnter event of the file browse panel.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_fileBrowsePanel_DragEnter(object sender, DragEventArgs e)
        {
            if (HasDroppableFiles(e))
            {
                e.Effect = DragDropEffects.Copy;
                // The flag drives the Paint handler's border colour. Invalidate forces the
                // repaint.
                m_isDragOver = true;
            }
            else
            {
                e.Effect = DragDropEffects.None;
                m_isDragOver = false;
            }

            m_fileBrowsePanel.Invalidate();
        }

        /// <summary>
        /// Handles the DragLeave event of the file browse panel.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void m_fileBrowsePanel_DragLeave(object sender, EventArgs e)
        {
            m_isDragOver = false;
            m_fileBrowsePanel.Invalidate();
        }

        /// <summary>
        /// Batch uploads the selected files concurrently.
        /// </summary>
        /// <param name="successfullyUploadedFiles">Receives the paths of the files that were uploaded successfully.</param>
        private void BatchUpload(ConcurrentBag<string> successfullyUploadedFiles)
        {
            // Snapshot the current selection. Each path becomes one task, and the set guarantees
            // no duplicate uploads within a batch.
            var submitFiles = m_selectedFileList.Select(file => new FileProcessTask(file)).ToList();

            // At most MAX_CONCURRENT_THREADS files are posted at once. AllowNoSuccess lets the
            // batch finish even when every file fails, so the errors can be shown.
            BatchProcessing<FileProcessTask> batchProcessing = new BatchProcessing<FileProcessTask>(MAX_CONCURRENT_THREADS)
            {
                DefaultProcessingMsg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "SUBMITFILE_PROCESSING"),
                DefaultFailMsg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "SUBMITFILE_FAILED"),
                DefaultCountDownMsg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "SUBMITFILE_TOTAL_FILE_UPLOADED"),
                AllowNoSuccess = true,
                ActualProcessOneTask = async submitFileObj =>
                {
                    // The finally block records exactly one outcome per file. Every return path
                    // leaves fileStatus as NO_ERROR only after a successful post. Every failure
                    // path sets a status before returning.
                    FileProcessTask submitFile = submitFileObj;
                    var fileStatus = FileStatus.NO_ERROR;

                    try
                    {
                        string encodedFileContent = ConvertFileContentToBase64String(submitFile.FilePath);
                        // Convert.ToBase64String of an empty byte array is an empty string, so a
                        // zero-byte file ends up here as a content error without being posted.
                        if (string.IsNullOrEmpty(encodedFileContent))
                        {
                            fileStatus = FileStatus.FILE_CONTENT_ERROR;
                            return false;
                        }

                        var metadata = new AIDoc_FileMetadata()
                        {
                            FileExtension = Path.GetExtension(submitFile.FilePath).ToLower().Replace(".", string.Empty),
                            FileName = Path.GetFileName(submitFile.FilePath),
                            FileUploadTime = DateTime.UtcNow
                        };

                        var paService = new PurchaseAutomationService();
                        var orchestrationId = await paService.PostExtractionRun(metadata, encodedFileContent);

                        // A null or empty orchestration id counts as a failed upload. A non-empty
                        // one must be in Guid format for the constructor below.
                        if (!string.IsNullOrEmpty(orchestrationId))
                        {
                            submitFile.ProcessSuccess = true;
                            metadata.OrchestrationId = new Guid(orchestrationId);
                            submitFile.ProcessResult = metadata;
                            return true;
                        }
                        else
                        {
                            fileStatus = FileStatus.UNKNOWN_ERROR;
                            return false;
                        }
                    }
                    catch (DirectoryNotFoundException)
                    {
                        fileStatus = FileStatus.FILE_UNAVAILABLE;
                        return false;
                    }
                    catch (FileNotFoundException)
                    {
                        fileStatus = FileStatus.FILE_UNAVAILABLE;
                        return false;
                    }
                    catch (IOException)
                    {
                        fileStatus = FileStatus.FILE_UNREADABLE;
                        return false;
                    }
                    catch (Privolia.UI.Controls.ProcessingException processingException)
                    {
                        fileStatus = GetFileStatusFromProcessingException(processingException);
                        return false;
                    }
                    catch (Exception)
                    {
                        fileStatus = FileStatus.UNKNOWN_ERROR;
                        return false;
                    }
                    finally
                    {
                        // This runs in parallel on several tasks, which is why both result
                        // collections are concurrent bags.
                        if (fileStatus != FileStatus.NO_ERROR)
                        {
                            m_uploadErrors.Add(new FileStatusResult() { FilePath = submitFile.FilePath, Status = fileStatus });
                        }
                        else
                        {
                            successfullyUploadedFiles.Add(submitFile.FilePath);
                        }
                    }
                }
            };

            ProcessingTask processability = batchProcessing.CreateProcessingTask(submitFiles);
            // This call runs the batch, and the code below expects it to have finished. Both bags
            // are complete by the time BatchUpload returns to the click handler.
            AIDocCallbacks.ProcessingATask(processability);

            // Write ResultData
            if (processability.ResultData != null)
            {
                // Only successful tasks have a ProcessResult, so the null filter keeps exactly the
                // metadata of uploaded files.
                var metadata = ((List<FileProcessTask>)processability.ResultData)
                    .Select(result => result.ProcessResult as AIDoc_FileMetadata)
                    .Where(meta => meta != null)
                    .ToList();

                // ResultData accumulates across repeated upload attempts in the same dialog. It
                // stays null if nothing has been processed.
                if (ResultData == null)
                    ResultData = new List<AIDoc_FileMetadata>();

                ResultData.AddRange(metadata);
            }
        }

        /// <summary>
        /// Gets the file error reason from the process exception.
        /// </summary>
        /// <param name="ex">The processing exception.</param>
        /// <returns>File Error Reason</returns>
        private FileStatus GetFileStatusFromProcessingException(ProcessingException ex)
        {
            // Cast the raw status code to the enum. A code not listed in the enum matches no case
            // and stays UNKNOWN_ERROR.
            var apiErrorCode = (FileUploadErrorCode)ex.APICallResult;
            var apiErrorMsg = ExtractApiErrorMessage(ex.OrigE);

            var fileStatus = FileStatus.UNKNOWN_ERROR;
            switch (apiErrorCode)
            {
                // For 400 and 422 the body's error text decides the status. Any message not listed
                // leaves UNKNOWN_ERROR.
                case FileUploadErrorCode.BAD_REQUEST:
                    switch (apiErrorMsg)
                    {
                        case ApiErrorMessages.FileDuplication:
                            fileStatus = FileStatus.DUPLICATE_UPLOAD;
                            break;
                        case ApiErrorMessages.VirusError:
                            fileStatus = FileStatus.VIRUS_DETECTED;
                            break;
                    }
                    break;
                case FileUploadErrorCode.INVALID_FILE:
                    switch (apiErrorMsg)
                    {
                        case ApiErrorMessages.FileTypeNotSupported:
                            fileStatus = FileStatus.FILE_CONTENT_ERROR;
                            break;
                        case ApiErrorMessages.FileUnreadable:
                            fileStatus = FileStatus.FILE_UNREADABLE;
                            break;
                        case ApiErrorMessages.FileTooLarge:
                            fileStatus = FileStatus.FILE_TOO_LARGE;
                            break;
                    }
                    break;
                // A 203 response is grouped with 401 and 403 as an authentication failure.
                case FileUploadErrorCode.NON_AUTHORITATIVE_INFORMATION:
                case FileUploadErrorCode.UNAUTHORIZED:
                case FileUploadErrorCode.FORBIDDEN:
                    fileStatus = FileStatus.AUTHENTICATION_FAILURE;
                    break;
                // Timeouts and 5xx responses are all reported as the server being unavailable.
                case FileUploadErrorCode.REQUEST_TIMEOUT:
                case FileUploadErrorCode.INTERNAL_SERVER_ERROR:
                case FileUploadErrorCode.SERVICE_UNAVAILABLE:
                case FileUploadErrorCode.GATEWAY_TIMEOUT:
                    fileStatus = FileStatus.SERVER_UNAVAILABLE;
                    break;
                case FileUploadErrorCode.CONFLICT:
                    fileStatus = FileStatus.CONFLICT_ERROR;
                    break;
                case FileUploadErrorCode.NOT_FOUND:
                    fileStatus = FileStatus.RECORD_NOT_FOUND;
                    break;
            }
            return fileStatus;
        }

        /// <summary>
        /// Handles the files selected by the user,  validating 
        /// the file format and updating the UI selected files list
        /// </summary>
        /// <param name="selectedFiles">The files that user choose.</param>
        private void HandleSelectedFiles(string[] selectedFiles)
        {
            // Guard against an empty array, because First would throw on it.
            if (selectedFiles.Length != 0)
            {
                // Remember the folder of the first path only, so the next browse dialog opens
                // there. This also applies to dropped files.
                var selectedFileDirectory = Path.GetDirectoryName(selectedFiles.First());
                ProductFunctions.Instance.AIDCUploadFileFolder = selectedFileDirectory;
            }

            var errors = new List<FileStatusResult>();
            foreach (var file in selectedFiles)
            {
                var fileStatus = ValidateFile(file);
                if (fileStatus.Status == FileStatus.NO_ERROR)
                {
                    AddFileToSelectedList(file);
                }
                else
                {
                    errors.Add(fileStatus);
                }
            }

            // Valid files are already added before the dialog opens. Rejected files are reported
            // together in one dialog rather than one per file.
            if (errors.Count > 0) ShowErrors(errors, FormType.FILE_SELECTION_STATUS);
        }

        /// <summary>
        /// Extracts the API error message from a given exception.
        /// </summary>
        /// <param name="ex">The exception thrown by the file upload API.</param>
        /// <returns>The API error message as a string. If the error message is not found or an error occurs during extraction, an empty string is returned.</returns>
        private string ExtractApiErrorMessage(Exception ex)
        {
            var apiError = string.Empty;

            if (ex is ApiException ApiException)
            {
                if (!string.IsNullOrEmpty(ApiException.ErrorContent))
                {
                    try
                    {
                        JObject errorContent = JObject.Parse(ApiException.ErrorContent);
                        // Prefer the nested "detail.error" value and fall back to "detail" itself.
                        // If neither is present the result is an empty string, not null.
                        apiError = errorContent.SelectToken("detail.error")?.ToString();
                        apiError = apiError ?? errorContent.SelectToken("detail")?.ToString() ?? string.Empty;
                    }
                    catch (Exception)
                    {
                        apiError = string.Empty;
                    }
                }
            }

            return apiError;
        }

        /// <summary>
        /// Adds a file to the selected file list.
        /// </summary>
        /// <param name="filePath">The file path to add.</param>
        private void AddFileToSelectedList(string filePath)
        {
            // The path goes into the set first. The panel Name is derived from the path, and
            // ValidateFile's duplicate check is what keeps that Name unique.
            m_selectedFileList.Add(filePath);
            var fileSelectionPanel = new TableLayoutPanel()
            {
                Name = $"{filePath}_Panel", // Single instance of each panel - ensure each file is unique
                Height = SELECTED_FILE_LIST_ROW_HEIGHT,
                Width = SELECTED_FILE_LIST_ROW_WIDTH,
                ColumnCount = 2,
                RowCount = 1,
                BackColor = Color.White,
                Padding = new Padding(5, 0, 5, 0)
            };

            fileSelectionPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, SELECTED_FILE_LIST_ROW_HEIGHT));
            fileSelectionPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80));
            fileSelectionPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            var filePathLabel = new Label()
            {
                Text = Path.GetFileName(filePath),
                Font = new Font("Segoe UI", 9F),
                ForeColor = Color.Black,
                AutoSize = false,
                Dock = DockStyle.Fill,
                AutoEllipsis = true,
                Padding = new Padding(0, 6, 0, 0),
                Height = SELECTED_FILE_LIST_ROW_HEIGHT
            };

            var removeButton = new LinkLabel()
            {
                Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "REMOVE_FILE_BUTTON_TEXT"),
                Font = new Font("Segoe UI Semibold", 9.75F),
                LinkColor = Color.SeaGreen,
                ActiveLinkColor = Color.DarkGreen,
                VisitedLinkColor = Color.SeaGreen,
                AutoSize = true,
                Dock = DockStyle.Right,
                Margin = new Padding(0),
                Padding = new Padding(0, 3, 9, 0),
                Height = SELECTED_FILE_LIST_ROW_HEIGHT,
                Tag = filePath // Store reference to file path
            };

            removeButton.LinkClicked += RemoveFileFromSelectedList;

            fileSelectionPanel.Controls.Add(filePathLabel, 0, 0);
            fileSelectionPanel.Controls.Add(removeButton, 1, 0);

            m_selectedFileListPanel.Controls.Add(fileSelectionPanel);
            UpdateSelectedFileCountLabelText();

            AdjustFormHeight();

            // The added controls can cause the file upload button and cancel buttons to become obscured
            // Depending on the user's screen size / resolution, etc.
            // Ensure the main form is visible and repositioned if necessary.
            this.EnsureFullyVisibleVertically();
        }

        /// <summary>
        /// Handles file removal from the selected file list.
        /// </summary>
        /// <param name="sender">The Remove File Link</param>
        /// <param name="e">The Remove File Link Arguments</param>
        private void RemoveFileFromSelectedList(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var filePath = (sender as LinkLabel)?.Tag as string;
            if (!string.IsNullOrEmpty(filePath))
            {
                RemoveFileSelectionByPath(filePath);
            }

            // Clearing focus keeps focus from landing on a neighbouring row's link after this row
            // is disposed.
            ActiveControl = null;
        }

        /// <summary>
        /// Finds the file selection panel based on file path and proceeds for removal
        /// </summary>
        /// <param name="filePath">The file path to remove.</param>
        private void RemoveFileSelectionByPath(string filePath, bool showErrors = false)
        {
            var panelToRemove = GetFileSelectionPanelByPath(filePath);
            if (panelToRemove != null)
            {
                RemoveFileSelection(panelToRemove, filePath, showErrors);
            }
        }

        /// <summary>
        /// Finds the file selection panel based on file path 
        /// </summary>
        /// <param name="filePath">The file path to remove.</param>
        /// <returns>Matching file selection panel</returns>
        private TableLayoutPanel GetFileSelectionPanelByPath(string filePath)
        {
            TableLayoutPanel panelToRemove = null;
            var panelName = $"{filePath}_Panel";
            // Lookup by Name through Controls.ContainsKey is case-insensitive.
            if (m_selectedFileListPanel.Controls.ContainsKey(panelName))
            {
                panelToRemove = m_selectedFileListPanel.Controls[panelName] as TableLayoutPanel;
            }

            return panelToRemove;
        }

        /// <summary>
        /// Removes the file selection panel based on file path
        /// </summary>
        /// <param name="panelToRemove">The file selection panel to remove.</param>
        /// <param name="filePath">The file path to remove.</param>
        /// <param name="showErrors">Determines when to display error icon and failure file count</param>
        private void RemoveFileSelection(TableLayoutPanel panelToRemove, string filePath, bool showErrors = false)
        {
            // Removal happens only when the panel is still in the list, so a repeated call for the
            // same path does nothing.
            if (panelToRemove != null && m_selectedFileListPanel.Controls.Contains(panelToRemove))
            {
                m_selectedFileListPanel.Controls.Remove(panelToRemove);
                // Disposing the removed row releases its label, link and fonts.
                panelToRemove.Dispose();
                m_selectedFileList.Remove(filePath);

                UpdateSelectedFileCountLabelText(showErrors);
                AdjustFormHeight();
            }
        }

        /// <summary>
        /// Displays the file error statuses dialog
        /// </summary>
        /// <param name="fileStatusResults">A list of file statuses deteminmed by selection or upload attempt</param>
        /// <param name="formType">Current operation - either during selection or upload process</param>
        private void ShowErrors(List<FileStatusResult> fileStatusResults, FormType formType)
        {
            using (var statusForm = ProductFunctions.Instance.CreateStatusForm(formType, fileStatusResults))
            {
                statusForm.ShowDialog();
            }
        }

        /// <summary>
        /// Creates the open file dialog.
        /// </summary>
        /// <returns>The open file dialog.</returns>
        private OpenFileDialog CreateOpenFileDialog()
        {
            return new OpenFileDialog
            {
                Title = ProductFunctions.Instance.GetDialogTitle(),
                Filter = GetOpenFileDialogFilter(),
                FilterIndex = 1,
                RestoreDirectory = true,
                CheckFileExists = true,
                Multiselect = true
            };
        }

        /// <summary>
        /// The open file dialog filter based on allowed extensions.
        /// </summary>
        /// <returns>The open file dialog filter.</returns>
        private string GetOpenFileDialogFilter()
        {
            string openFileDialogFilterLabel = ProductFunctions.Instance.GetString("NET_AIDocCapture", "OPEN_FILE_DIALOG_FILTER_LABEL");
            // Each extension gets a wildcard in front, for example ".pdf;.png" becomes
            // "*.pdf;*.png". The filter then reads "Label (*.pdf;*.png)|*.pdf;*.png".
            string openFileDialogFilterPattern = string.Join(";", Array.ConvertAll(ALLOWED_FILE_EXTENSIONS, ext => "*" + ext));

            return openFileDialogFilterLabel + " (" + openFileDialogFilterPattern + ")|" + openFileDialogFilterPattern;
        }

        /// <summary>
        /// Updates the count of uploaded files
        /// </summary>
        /// <param name="showErrors">Determines when to display error icon and failure file count</param>
        private void UpdateSelectedFileCountLabelText(bool showErrors = false)
        {
            // The count comes from the row panels, not from the path set. Both are updated
            // together on every add and remove.
            var fileCount = m_selectedFileListPanel.Controls.Count;
            // The icon shows only when the caller asks for errors and the latest upload actually
            // recorded some.
            UpdateErrorIconVisibility(showErrors && m_uploadErrors.Count > 0);

            // Recreate hotspots with the new selected file count text
            HotSpotInfo[] hotSpots = CreateHotSpots(fileCount, showErrors);
            m_selectedFileCountLabel.HotSpots = hotSpots;

            m_selectedFileCountLabel.Refresh();
            m_selectedCountPanel.Refresh();
        }

        /// <summary>
        /// Updates the visibility of the error icon in the selected files information section.
        /// This is used to display errors when the file selection iteration has errors or the file upload fails.
        /// </summary>
        /// <param name="showErrorIcon">Flag to indicate whether there was some file error encountered after file selection or upload</param>
        private void UpdateErrorIconVisibility(bool showErrorIcon)
        {
            if (showErrorIcon)
            {
                if (!m_selectedCountPanel.Controls.ContainsKey(ERROR_ICON))
                {
                    // The error icon is added to column 0, to the left of the count label in
                    // column 1.
                    var errorIcon = new PictureBox()
                    {
                        Image = this.GetImageFromResource(ERROR_ICON, typeof(UploadFilesForm)),
                        SizeMode = PictureBoxSizeMode.CenterImage,
                        Height = ERROR_ICON_SIZE,
                        Width = ERROR_ICON_SIZE,
                        Name = ERROR_ICON,
                    };
                    m_selectedCountPanel.Controls.Add(errorIcon, 0, 0);
                }
            }
            else
            {
                // With Count > 1, the icon is removed only while the count label sits beside it.
                // The label itself is never taken out.
                if (m_selectedCountPanel.Controls.Count > 1 && m_selectedCountPanel.Controls.ContainsKey(ERROR_ICON))
                {
                    var errorIcon = m_selectedCountPanel.Controls[ERROR_ICON];
                    m_selectedCountPanel.Controls.Remove(errorIcon);
                    // The icon is created again the next time errors are shown.
                    errorIcon.Dispose();
                }
            }
        }

        /// <summary>
        /// Creates hotspot items for common interactable text.
        /// </summary>
        /// <param name="fileCount">Value to use for the count of files selected</param>
        /// <param name="showErrors">Determines when to display error icon and failure file count</param>
        /// <returns>An array of HotSpotInfo objects</returns>
        private HotSpotInfo[] CreateHotSpots(int fileCount, bool showErrors)
        {
            HotSpotInfo[] hotSpots = null;

            // With no files left and no errors to show, the label gets an empty hotspot array and
            // displays nothing.
            if (fileCount == 0 && !(showErrors && m_uploadErrors.Count > 0))
            {
                hotSpots = new HotSpotInfo[] { };
            }
            else if (showErrors && m_uploadErrors.Count > 0)
            {
                hotSpots = CreateErrorHotSpots();
            }
            else
            {
                hotSpots = CreateFileCountHotSpots(fileCount);
            }

            return hotSpots;
        }

        /// <summary>
        /// Create the failed file count text and new hotspot for viewing errors
        /// </summary>
        /// <returns>An array of HotSpotInfo objects</returns>
        private HotSpotInfo[] CreateErrorHotSpots()
        {
            // The text switches to the plural form for two or more failures. The count is inserted
            // through the {0} placeholder.
            var failedFileText = m_uploadErrors.Count > 1 ? 
                ProductFunctions.Instance.GetString("NET_AIDocCapture", "MULTIPLE_FILES_ERRORS_TEXT") : 
                ProductFunctions.Instance.GetString("NET_AIDocCapture", "SINGLE_FILE_ERROR_TEXT");

            return new[]
            {
                new HotSpotInfo { Color = null, HoverColor = null, HelpId = null, ID = null, Type = Enum_HotSpotType.Text, Value = string.Format(failedFileText, m_uploadErrors.Count) },
                new HotSpotInfo { Color = null, HoverColor = null, HelpId = null, ID = null, Type = Enum_HotSpotType.Text, Value = " " }, // In order to format one of two hotspots to the left of the other
                new HotSpotInfo { Color = ViewErrorLogColor, HoverColor = ViewErrorLogColor, HelpId = null, ID = VIEW_ERRORS_HOTSPOT_ID, Bold = true, Type = Enum_HotSpotType.SolidUnderline, Value = ProductFunctions.Instance.GetString("NET_AIDocCapture", "VIEWERRORLOG_TEXT") }
            };
        }

        /// <summary>
        /// Create the uploaded file count hotspot.
        /// </summary>
        /// <returns>An array of HotSpotInfo objects</returns>
        private HotSpotInfo[] CreateFileCountHotSpots(int fileCount)
        {
            // One file uses the singular text, and two or more use the plural. Zero never reaches
            // here, because CreateHotSpots handles it first.
            var selectedFilesText = fileCount > 1 ?
                ProductFunctions.Instance.GetString("NET_AIDocCapture", "MULTIPLE_FILES_SELECTED_TEXT") :
                ProductFunctions.Instance.GetString("NET_AIDocCapture", "SINGLE_FILE_SELECTED_TEXT");

            return new[] { new HotSpotInfo { Color = null, HoverColor = null, HelpId = null, ID = null, Type = Enum_HotSpotType.Text, Value = string.Format(selectedFilesText, fileCount) } };
        }

        /// <summary>
        /// Adjusts the height of the form based on the number of selected files.
        /// </summary>
        private void AdjustFormHeight()
        {
            var selectedFileCount = m_selectedFileListPanel.Controls.Count;
            var nonZeroItemsSelected = selectedFileCount > 0;
            m_selectedFileCountLabel.Visible = nonZeroItemsSelected;
            m_selectedFileListPanel.Visible = nonZeroItemsSelected;
            // The Upload button is enabled only while at least one file is listed. Its
            // EnabledChanged handler then restyles it.
            m_fileUploadButton.Enabled = nonZeroItemsSelected;

            if (nonZeroItemsSelected)
            {
                // The list grows by one row height per file up to seven rows, then scrolls. For
                // example, 3 files give a 96-pixel list, a form height of 505 + 96 + 5 = 606, and
                // buttons at y 410 + 96 = 506. With 10 files the list is capped at 7 × 32 = 224
                // pixels.
                int rowCount = Math.Min(MAX_ROWS_WITHOUT_SCROLL, m_selectedFileListPanel.Controls.Count);
                int panelHeight = rowCount * ROW_HEIGHT;
                Height = FORM_BASE_HEIGHT + panelHeight + PANEL_PADDING;
                m_selectedFileListPanel.Height = panelHeight;
                m_actionButtonsPanel.Location = new Point(ACTION_BUTTON_PANEL_BASE_X, ACTION_BUTTON_PANEL_BASE_Y + panelHeight);
            }
            else
            {
                m_selectedFileListPanel.Height = 0;
                Height = FORM_BASE_HEIGHT;
                m_actionButtonsPanel.Location = new Point(ACTION_BUTTON_PANEL_BASE_X, ACTION_BUTTON_PANEL_BASE_Y);
            }
        }

        /// <summary>
        /// Populates various UI elements using resource strings for localization.
        /// </summary>
        private void SetStaticLabelTexts()
        {
            Text = ProductFunctions.Instance.GetDialogTitle();

            // Email Upload Section
            m_emailUploadTitle.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "FILE_UPLOAD_BY_EMAIL_TITLE");
            m_emailUploadDescription.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "FILE_UPLOAD_BY_EMAIL_DESC");
            m_emailAddressTextLabel.Text = ProductFunctions.Instance.EmailForAIDocCapture;
            m_copyEmail.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "COPY_EMAIL_TITLE");

            // Direct Upload Section
            m_directUploadTitle.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "DIRECT_FILE_UPLOAD_TITLE");
            m_directUploadDescription.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "DIRECT_FILE_UPLOAD_DESC");
            m_fileBrowseButton.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "BROWSE_FILES_TITLE");

            // Action Buttons
            m_fileUploadButton.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "UPLOADBUTTON_TEXT");
            m_cancelButton.Text = ProductFunctions.Instance.GetString("NET_AIDocCapture", "CANCEL_BTN_TEXT");
        }

        /// <summary>
        /// Sets the file upload instructions with dynamic values for file selection limit and max file size.
        /// </summary>
        private void SetFileUploadInstructions()
        {
            // The size is shown in whole megabytes by integer division. For example, 10485760
            // bytes gives "10MB", a limit of 15.5 MB shows as "15MB", and anything under 1 MB
            // shows "0MB".
            m_uploadInstructions.HotSpots[0].Value = string.Format(
                ProductFunctions.Instance.GetString("NET_AIDocCapture", "FILE_UPLOAD_INSTRUCTIONS"),
                FILE_SELECTION_LIMIT,
                $"{MAX_FILE_SIZE_IN_BYTES / BYTES_IN_MB}MB");

            // Forces a redraw
            m_uploadInstructions.Size = new Size(m_uploadInstructions.Size.Width + 1, m_uploadInstructions.Size.Height + 1);
            m_uploadInstructions.Refresh();
        }

        /// <summary>
        /// View Errors hotspot click event handler.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void ViewErrors_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Other hotspots on the label raise this event too. Only the View Errors link reopens
            // the list from the latest upload.
            if (e.HotSpotId.Equals(VIEW_ERRORS_HOTSPOT_ID, StringComparison.InvariantCultureIgnoreCase))
            {
                ShowErrors(m_uploadErrors.ToList(), FormType.FILE_UPLOAD_STATUS);
            }
        }

        /// <summary>
        /// Configures the upload files button border size and colors based on file upload state
        /// </summary>
        private void SetUploadFilesButtonStyle()
        {
            // The border shows only while the button is enabled. The colours match the enabled and
            // disabled states.
            m_fileUploadButton.FlatAppearance.BorderSize = m_fileUploadButton.Enabled ? 1 : 0;
            if (!m_fileUploadButton.Enabled)
            {
                m_fileUploadButton.BackColor = UIColors.DisabledButtonBackground;
                m_fileUploadButton.ForeColor = UIColors.DisabledButtonForeground;
            }
            else
            {
                m_fileUploadButton.BackColor = UIColors.EnabledButtonBackground;
                m_fileUploadButton.ForeColor = UIColors.EnabledButtonForeground;
            }
        }

        /// <summary>
        /// Verifies if the drag-and-drop event contains files, 
        /// with at least 1 file not in a disallowed folder or type
        /// </summary>
        /// <param name="e">The drag-and-drop event arguments.</param>
        /// <returns>True if the event contains at least 1 file, False otherwise</returns>
        private bool HasDroppableFiles(DragEventArgs e) => e.Data.GetDataPresent(DataFormats.FileDrop) &&
                                                              e.Data.GetData(DataFormats.FileDrop) is string[] droppedContents &&
                                                              droppedContents.Any(p => !Directory.Exists(p) &&    // Not a folder
                                                                                        ALLOWED_FILE_EXTENSIONS.Contains(Path.GetExtension(p), StringComparer.CurrentCultureIgnoreCase)); // An allowed file type

        /// <summary>
        /// Validates the selected file for existence, allowed file types, size limits, and uniqueness in file list.
        /// </summary>
        /// <param name="filePath">The file path to validate.</param>
        private FileStatusResult ValidateFile(string filePath)
        {
            var result = new FileStatusResult { FilePath = filePath };

            // Check if file already exists in list or limit reached
            if (m_selectedFileList.Count >= FILE_SELECTION_LIMIT)
            {
                result.Status = FileStatus.MAX_FILE_SELCTION_LIMIT_EXCEEDED;
            }
            else if (!File.Exists(filePath))
            {
                result.Status = FileStatus.FILE_UNAVAILABLE;
            }
            else if (!ALLOWED_FILE_EXTENSIONS.Contains(Path.GetExtension(filePath), StringComparer.CurrentCultureIgnoreCase))
            {
                result.Status = FileStatus.INVALID_FILE_EXTENSION;
            }
            else if (new FileInfo(filePath).Length > MAX_FILE_SIZE_IN_BYTES)
            {
                result.Status = FileStatus.FILE_SIZE_EXCEEDED;
            }
            else if (m_selectedFileList.Contains(filePath))
            {
                result.Status = FileStatus.DUPLICATE_FILE_LOCATION;
            }
            else
            {
                result.Status = FileStatus.NO_ERROR;
            }

            return result;
        }

        /// <summary>
        /// Draws a border around the control to simulate dashed borders for copyEmailPanel and FileBrowsePanel
        /// </summary>
        /// <param name="control">The control containing the graphics to draw</param>
        /// <param name="e">Paint event details - includes graphics context to draw on</param>
        /// <param name="color">Desired color of border</param>
        /// <param name="thickness">Desired thickness of border</param>
        private void DrawDashedBorder(Control control, PaintEventArgs e, Color color, float thickness)
        {
            using (Pen pen = new Pen(color, thickness))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                e.Graphics.DrawRectangle(pen, control.ClientRectangle);
            }
        }

        /// <summary>
        /// Copies the 'Send Transactions To' email to the clipboard.
        /// </summary>
        /// <param name="text">The text to copy in the clip board</param>
        private void CopyTextToClipboard(string text)
        {
            // Clipboard.SetText throws on a null or empty string, so nothing is copied when no
            // address is set.
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        /// <summary>
        /// Retrieves the base64-encoded string of a file's content.
        /// </summary>
        /// <param name="filePath">The file path to encode.</param>
        /// <returns>The base64 encoded string from the file path.</returns>
        private string ConvertFileContentToBase64String(string filePath)
        {
            // The whole file is loaded into memory before encoding. Base64 makes the payload about
            // four thirds of the file size.
            byte[] fileBytes = File.ReadAllBytes(filePath);
            return Convert.ToBase64String(fileBytes);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // With no control box, the buttons are the only way to close the dialog and set its
            // result.
            this.ControlBox = false;
            
            SetStaticLabelTexts();
            SetFileUploadInstructions();
            SetUploadFilesButtonStyle();

            m_copyIcon.Image = this.GetImageFromResource("COPY_ICON", typeof(UploadFilesForm));

            // The count label raises the View Errors link click, so the handler is attached once
            // here.
            m_selectedFileCountLabel.HotSpotClicked += new HotSpotEventHandler(ViewErrors_HotSpotClicked);
        }
    }
}
