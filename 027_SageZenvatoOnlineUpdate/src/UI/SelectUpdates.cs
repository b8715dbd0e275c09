/*
 * Shows a modal dialog listing the programs already marked for download, and on confirmation
 * writes the user's checkbox choices back and starts downloading them. The static entry point
 * builds the dialog and fills one grid row per marked program. Each row's values are passed in the
 * same order as the columns declared in InitializeComponent, and the column constants depend on
 * that order. After the dialog closes, each row is matched back to its program by the hidden
 * program-name column. Cell event handlers render the RTF descriptions, open read-more links,
 * install or remove a mouse message filter and keep the Download button in step with the
 * checkboxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.OnlineUpdate.Properties;

namespace Sage.Zenvato.OnlineUpdate.UI
{
    public class SelectUpdates : Sage.Zenvato.UI.ZenvatoDialog
    {
        #region Class members
        /// <summary>
        /// Column indices into m_gridUpdatesSelected; they must match the order of Columns.AddRange
        /// and the argument order of every Rows.Add call below.
        /// </summary>
        const int SELECTED_COLUMN = 0;
        const int URL_COLUMN = 3;
        const int STATUS_COLUMN = 5;
        const int PROGRAM_NAME_COLUMN = 6;
        /// <summary>
        /// Maximum tooltip line width in pixels that WrapText breaks at.
        /// </summary>
        const double TOOLTIP_LINE_LIMIT = 300.0;
        const String DEFAULT_WINDOWS_FORM_FONT = "Microsoft Sans Serif";
        const float DEFAULT_WINDOWS_FORM_FONT_SIZE = 8.25f;

        /// <summary>
        /// Non-null only while a MouseClickMessageFilter is registered with the application, so at
        /// most one instance is ever installed.
        /// </summary>
        private MouseClickMessageFilter Filter;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_btnDownload;
        private System.Windows.Forms.Button m_btnClose;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.Label m_lblHeader;
        private Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid m_gridUpdatesSelected;
        private Sage.Zenvato.UI.Controls.RalnefenGridView.ZenvatoCheckBoxGridColumn colInclude;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewLinkColumn colReadMore;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExternalURL;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileSize;
        private System.Windows.Forms.DataGridViewLinkColumn colStatus;
        private Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGridTextboxColumn colUpdateProgram;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion

        #region constructor()
        public SelectUpdates() : base(0, 0, 15007)
        {
            InitializeComponent();
            this.Icon = Sage.Zenvato.Common.ResourceManager.Instance.GetIcon("PEACH.ICO");
        }
        #endregion

        #region static public functions
        /// <summary>
        /// Fills the dialog from the collection, shows it modally, and on OK copies each row's
        /// checkbox back to its program before starting the download. On Cancel it sets OUREnabled
        /// to true and stores the current time as the last-checked date.
        /// </summary>
        public static void DisplaySelectUpdatesDialog(UpdateProgramInfoCollection updateProgramInfoCollection)
        {
            // The current cursor is saved so it can be restored once the rows are filled, before
            // the modal dialog appears.
            Cursor c = Cursor.Current;

            Cursor.Current = Cursors.WaitCursor;

            SelectUpdates su = new SelectUpdates();

            // add the programs

            int rowIndex = 0;
            // rowIndex counts only the rows actually added, because programs that are not selected
            // are skipped and would otherwise shift the index.
            foreach (UpdateProgramInfo ups in updateProgramInfoCollection)
            {
                if (ups.SelectedForDownload == true)
                {
                    if (ups.EligibleForUpdate)
                    {
                        // An eligible program starts checked and shows the entitled status text.
                        su.m_gridUpdatesSelected.Rows.Add(true,
                        MakeRtfText(ups.ShortDescription),
                        Sage.Zenvato.Common.ResourceManager.Instance.GetString("ReadMore"),
                        ups.DescriptionURL,
                        ups.FileSize,
                        Sage.Zenvato.Common.ResourceManager.Instance.GetString("Entitled"),
                        ups.ProgramName);
                        su.m_gridUpdatesSelected.Rows[rowIndex].Cells[STATUS_COLUMN].ToolTipText = String.Format(Sage.Zenvato.Common.ResourceManager.Instance.GetString("UpdateEntitledMessage"), su.WrapText("Version: " + ups.LongDescription, TOOLTIP_LINE_LIMIT, DEFAULT_WINDOWS_FORM_FONT, DEFAULT_WINDOWS_FORM_FONT_SIZE));
                    }
                    else
                    {
                        // An ineligible program starts unchecked, and its checkbox is then made
                        // read-only so it cannot be included.
                        su.m_gridUpdatesSelected.Rows.Add(false,
                        MakeRtfText(ups.ShortDescription),
                        Sage.Zenvato.Common.ResourceManager.Instance.GetString("ReadMore"),
                        ups.DescriptionURL,
                        ups.FileSize,
                        Sage.Zenvato.Common.ResourceManager.Instance.GetString("NotEntitled"),
                        ups.ProgramName
                        );
                        su.m_gridUpdatesSelected.Rows[rowIndex].Cells[0].ReadOnly = true;
                        // The not-entitled message takes two format arguments: the wrapped version
                        // text and the sales network link read from the contact settings.
                        su.m_gridUpdatesSelected.Rows[rowIndex].Cells[STATUS_COLUMN].ToolTipText = String.Format(Sage.Zenvato.Common.ResourceManager.Instance.GetString("UpdateNotEntitledMessage"), su.WrapText("Version: " + ups.LongDescription, TOOLTIP_LINE_LIMIT, DEFAULT_WINDOWS_FORM_FONT, DEFAULT_WINDOWS_FORM_FONT_SIZE), Sage.Zenvato.Common.ContactIni.ReadValue(Sage.Zenvato.Common.ContactIni.ContactIniKeyEnum.SALES_NETWORK_LINK));
                    }
                    rowIndex++;
                }
            }
            su.m_gridUpdatesSelected.AutoResizeRows();

            Cursor.Current = c;

            // show the dialog
            DialogResult dr = su.ShowDialog();
            // Removes any filter still installed, since the dialog can close by Enter or Escape
            // while the pointer is over a status cell and no CellMouseLeave then fires.
            su.EnableMouseClicks();

            if (dr == DialogResult.OK)
            {
                //update the properties of the updateprograminfo objects based on the contents of the dialog
                for (int i = 0; i < su.m_gridUpdatesSelected.RowCount; i++)
                {
                    String programName = (String)su.m_gridUpdatesSelected.Rows[i].Cells[PROGRAM_NAME_COLUMN].Value;
                    // The cast to bool holds because every row was added with an explicit true or
                    // false in the selected column.
                    updateProgramInfoCollection.GetProgram(programName).SelectedForDownload = (bool)su.m_gridUpdatesSelected.Rows[i].Cells[SELECTED_COLUMN].Value;
                }

                //download items
                DownloadFilesSelected();
            }
            else
                if (dr == DialogResult.Cancel)
                {
                    OnlineUpdateSettings.OUREnabled = true;
                    OnlineUpdateSettings.OURLastCheckedDate = DateTime.Now;
                }
        }

        /// <summary>
        /// Wraps the title in a minimal bold RTF group, so "Update 5" becomes {\rtf1\b Update
        /// 5\b0}, which the CellPainting handler later renders.
        /// </summary>
        private static string MakeRtfText(string title)
        {
            return @"{\rtf1\b " + title + @"\b0" + "}";
        }

        #endregion

        #region non static functions

        /// <summary>
        /// Greedy word wrap by measured width. With pixels 300, three words 120, 120 and 100 wide
        /// and a 5-pixel space, the total runs 125, then 250, then reaches 350, so a newline goes
        /// before the third word and the total restarts at 100 plus the space. Each word is
        /// followed by a space, including the last one.
        /// </summary>
        private string WrapText(string text, double pixels, string fontFamily, float fSize)
        {
            string[] originalLines = text.Split(new string[] { " " }, StringSplitOptions.None);
            StringBuilder actualLines = new StringBuilder();
            double total = 0;

            using (Graphics g = this.CreateGraphics())
            {
                using (Font font = new Font(fontFamily, fSize))
                {
                    SizeF spaceSize = g.MeasureString(" ", font);

                    for (int i = 0; i < originalLines.Length; i++)
                    {
                        SizeF splitSize = g.MeasureString(originalLines[i], font);
                        total += splitSize.Width;

                        // If the very first word is already wider than the limit, the newline is
                        // placed before it and the line is not split further.
                        if (total > pixels)
                        {
                            actualLines.Append(Environment.NewLine);
                            // The word that overflowed starts the new line, so only its own width
                            // is carried forward.
                            total = splitSize.Width;
                        }

                        actualLines.Append(originalLines[i] + " ");
                        total += spaceSize.Width;

                    }
                }
            }

            return actualLines.ToString();

        }

        /// <summary>
        /// A linear scan over SelectedRows; the grid sets MultiSelect to false, so the list holds
        /// at most one row.
        /// </summary>
        private bool IsSelectedRow(Int32 rowIndex)
        {
            foreach (DataGridViewRow selectedRow in m_gridUpdatesSelected.SelectedRows)
            {
                if (selectedRow.Index == rowIndex)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Column 1 holds RTF text, so its cells are drawn by loading the value into a temporary
        /// RichTextBox, rendering that to an image sized to the cell and drawing the image. Header
        /// cells have RowIndex -1 and are left to default painting.
        /// </summary>
        private void m_gridUpdatesSelected_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.RowIndex >= 0)
            {

                e.PaintBackground(e.ClipBounds, true);               

                // Setting Handled stops the grid from also drawing the raw RTF string over the
                // image.
                e.Handled = true;
                RichTextBox rtb = new RichTextBox();
                rtb.Height = m_gridUpdatesSelected.Rows[e.RowIndex].Height;
                rtb.Width = m_gridUpdatesSelected.Columns[e.ColumnIndex].Width;

                // Selected and unselected rows take their colours from the grid's default cell
                // style.
                if (IsSelectedRow(e.RowIndex))
                {
                    rtb.BackColor = m_gridUpdatesSelected.DefaultCellStyle.SelectionBackColor;
                    rtb.ForeColor = m_gridUpdatesSelected.DefaultCellStyle.SelectionForeColor;
                }
                else
                {
                    rtb.BackColor = m_gridUpdatesSelected.DefaultCellStyle.BackColor;
                    rtb.ForeColor = m_gridUpdatesSelected.DefaultCellStyle.ForeColor;
                }

                if (e.Value != null)
                {
                    rtb.Rtf = e.Value.ToString();
                }
                else
                {
                    rtb.Rtf = "";
                }

                using (Image rendered = RichTextBoxPrinting.RichTextBoxPrinter.Print(rtb, rtb.Width, rtb.Height))
                {
                    e.Graphics.DrawImage(rendered, new Point(e.CellBounds.X, e.CellBounds.Y + 1));
                }
                // The temporary RichTextBox is created for every paint call and disposed here once
                // the image has been drawn.
                rtb.Dispose();
            }
        }

        /// <summary>
        /// Handles clicks only on the read-more link column. It logs the URL from the hidden URL
        /// column and opens it with the shell, but only when it parses as an absolute http or https
        /// URI.
        /// </summary>
        private void m_gridUpdatesSelected_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            //Click the link icon in the grid to view more details
            if (m_gridUpdatesSelected.Columns[e.ColumnIndex] is DataGridViewLinkColumn && m_gridUpdatesSelected.Columns[e.ColumnIndex].Name.Equals("colReadMore"))
            {
                if (e.RowIndex != -1)
                {
                    LoggingOnlineUpdate.LogOutput(String.Format(Resources.LogReadMoreLink, m_gridUpdatesSelected.Rows[e.RowIndex].Cells[URL_COLUMN].Value.ToString()));                    
                    Uri detailsUri;
                    if (Uri.TryCreate(m_gridUpdatesSelected.Rows[e.RowIndex].Cells[URL_COLUMN].Value.ToString(), UriKind.Absolute, out detailsUri)
                        && (detailsUri.Scheme == Uri.UriSchemeHttp || detailsUri.Scheme == Uri.UriSchemeHttps))
                    {
                        System.Diagnostics.Process.Start(detailsUri.AbsoluteUri);
                    }
                }
            }
        }

        /// <summary>
        /// Registers the message filter while the pointer is over a status link cell;
        /// CellMouseLeave removes it again.
        /// </summary>
        private void m_gridUpdatesSelected_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            //Disabling the link icon until hovering on it doesn't summon the cursor icon, in order to avoid confusion
            if (m_gridUpdatesSelected.Columns[e.ColumnIndex] is DataGridViewLinkColumn && m_gridUpdatesSelected.Columns[e.ColumnIndex].Name.Equals("colStatus"))
            {
                if (e.RowIndex != -1)
                {
                    DisableMouseClicks();
                }
            }
        }

        private void m_gridUpdatesSelected_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            //Enabling cursor icon for "Details" (link) icon.
            if (m_gridUpdatesSelected.Columns[e.ColumnIndex] is DataGridViewLinkColumn && m_gridUpdatesSelected.Columns[e.ColumnIndex].Name.Equals("colStatus"))
            {
                if (e.RowIndex != -1)
                {
                    EnableMouseClicks();
                }
            }
        }

        /// <summary>
        /// Commits the checkbox edit at once so CellValueChanged fires on each click, not only when
        /// the cell loses focus.
        /// </summary>
        private void m_gridUpdatesSelected_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_gridUpdatesSelected.IsCurrentCellDirty)
            {
                m_gridUpdatesSelected.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The Download button is enabled when at least one row is checked. For example, unchecking
        /// the only checked row disables it.
        /// </summary>
        private void m_gridUpdatesSelected_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_gridUpdatesSelected.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn
                                && e.RowIndex != -1)
            {
                bool buttonEnabled = false;

                for (int i = 0; i < m_gridUpdatesSelected.Rows.Count; i++)
                {
                    if ((bool)m_gridUpdatesSelected.Rows[i].Cells[SELECTED_COLUMN].Value == true)
                    {
                        buttonEnabled = true;
                    }
                }
                m_btnDownload.Enabled = buttonEnabled;
            }
        }

        /// <summary>
        /// Opens the Help file
        /// </summary>
        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            ShowOurHelp((int)Handle, HelpLevel);
        }

        /// <summary>
        /// Creates one DownloadItem for each program marked SelectedForDownload in
        /// OnlineUpdateCore.Instance.UpdateCollection, not in the collection passed to the dialog.
        /// When at least one exists, it shows a progress window owned by the main window with an
        /// AdapterDownload as its thread method. Show is non-modal, so the call returns without
        /// waiting for the download.
        /// </summary>
        private static void DownloadFilesSelected()
        {
            List<DownloadItem> downloadItems = new List<DownloadItem>();
            DownloadItem downloadItem = null;

            //Create a downloaditem object for it.

            foreach (UpdateProgramInfo updateProgramInfo in OnlineUpdateCore.Instance.UpdateCollection)
            {
                if (updateProgramInfo.SelectedForDownload == true)
                {
                    downloadItem = new DownloadItem(updateProgramInfo);
                    downloadItems.Add(downloadItem);
                }
            }

            if (downloadItems.Count > 0)
            {
                AdapterDownload adapterDownload = new AdapterDownload(downloadItems);
                ProgressDownload progressDownload = new ProgressDownload { ThreadMethod = adapterDownload };
                ProgressBarThreadData progressBarThreadData = new ProgressBarThreadData(true);
                progressDownload.ThreadData = progressBarThreadData;

                progressDownload.ShowInTaskbar = true;
                progressDownload.Show(Sage.Zenvato.UI.ApplicationSession.MainWindow);

            }
        }

        /// <summary>
        /// Adds a filter only if none is registered, so repeated enter events do not stack filters.
        /// </summary>
        private void DisableMouseClicks()
        {
            if (Filter == null)
            {
                Filter = new MouseClickMessageFilter();
                Application.AddMessageFilter(Filter);
            }
        }

        /// <summary>
        /// Safe to call repeatedly; it does nothing when no filter is registered.
        /// </summary>
        private void EnableMouseClicks()
        {
            if (Filter != null)
            {
                Application.RemoveMessageFilter(Filter);
                Filter = null;
            }
        }
        #endregion

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Creates the grid's columns in the order the column constants assume. The URL and
        /// program-name columns are hidden but are still read by the click handler and the
        /// write-back loop.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectUpdates));
            this.m_gridUpdatesSelected = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
            this.colInclude = new Sage.Zenvato.UI.Controls.RalnefenGridView.ZenvatoCheckBoxGridColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReadMore = new System.Windows.Forms.DataGridViewLinkColumn();
            this.colExternalURL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewLinkColumn();
            this.colUpdateProgram = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGridTextboxColumn();
            this.m_btnDownload = new System.Windows.Forms.Button();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.m_lblHeader = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridUpdatesSelected)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(319, 31);
            // 
            // m_gridUpdatesSelected
            // 
            this.m_gridUpdatesSelected.AllowUserToAddRows = false;
            this.m_gridUpdatesSelected.AllowUserToDeleteRows = false;
            this.m_gridUpdatesSelected.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.m_gridUpdatesSelected.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.m_gridUpdatesSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridUpdatesSelected.AutofillColumns = true;
            this.m_gridUpdatesSelected.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(246)))));
            this.m_gridUpdatesSelected.ColumnHeadersHeight = 21;
            this.m_gridUpdatesSelected.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_gridUpdatesSelected.ColumnHeadersVisible = false;
            this.m_gridUpdatesSelected.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colInclude,
            this.colDescription,
            this.colReadMore,
            this.colExternalURL,
            this.colFileSize,
            this.colStatus,
            this.colUpdateProgram});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_gridUpdatesSelected.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_gridUpdatesSelected.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.m_gridUpdatesSelected.EnableHeadersVisualStyles = false;
            this.m_gridUpdatesSelected.Location = new System.Drawing.Point(8, 63);
            this.m_gridUpdatesSelected.MultiSelect = false;
            this.m_gridUpdatesSelected.Name = "m_gridUpdatesSelected";
            this.m_gridUpdatesSelected.ReadOnlyCellsBackgroundAppearsDisabled = false;
            this.m_gridUpdatesSelected.RowHeadersVisible = false;
            this.m_gridUpdatesSelected.RowTemplate.Height = 80;
            this.m_gridUpdatesSelected.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_gridUpdatesSelected.Selectable = true;
            this.m_gridUpdatesSelected.Size = new System.Drawing.Size(537, 177);
            this.m_gridUpdatesSelected.TabIndex = 7;
            this.m_gridUpdatesSelected.UseGridNameForAutomationID = false;
            this.m_gridUpdatesSelected.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridUpdatesSelected_CellContentClick);
            this.m_gridUpdatesSelected.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridUpdatesSelected_CellMouseEnter);
            this.m_gridUpdatesSelected.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridUpdatesSelected_CellMouseLeave);
            this.m_gridUpdatesSelected.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.m_gridUpdatesSelected_CellPainting);
            this.m_gridUpdatesSelected.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridUpdatesSelected_CellValueChanged);
            this.m_gridUpdatesSelected.CurrentCellDirtyStateChanged += new System.EventHandler(this.m_gridUpdatesSelected_CurrentCellDirtyStateChanged);
            // 
            // colInclude
            // 
            this.colInclude.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInclude.DataPropertyName = "Select";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle3.NullValue = false;
            this.colInclude.DefaultCellStyle = dataGridViewCellStyle3;
            this.colInclude.FillWeight = 21.04641F;
            this.colInclude.HeaderText = "Include";
            this.colInclude.MinimumWidth = 26;
            this.colInclude.Name = "colInclude";
            this.colInclude.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colInclude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.DataPropertyName = "Description";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colDescription.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDescription.FillWeight = 265.5131F;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            this.colDescription.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colReadMore
            // 
            this.colReadMore.ActiveLinkColor = System.Drawing.Color.Orange;
            this.colReadMore.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colReadMore.DataPropertyName = "Detail";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colReadMore.DefaultCellStyle = dataGridViewCellStyle5;
            this.colReadMore.FillWeight = 60.91368F;
            this.colReadMore.HeaderText = "ReadMore";
            this.colReadMore.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.colReadMore.MinimumWidth = 30;
            this.colReadMore.Name = "colReadMore";
            this.colReadMore.ReadOnly = true;
            this.colReadMore.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colReadMore.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colReadMore.Text = "Read More";
            this.colReadMore.ToolTipText = "Test";
            this.colReadMore.TrackVisitedState = false;
            // 
            // colExternalURL
            // 
            this.colExternalURL.HeaderText = "ExternalURL";
            this.colExternalURL.Name = "colExternalURL";
            this.colExternalURL.Visible = false;
            this.colExternalURL.Width = 5;
            // 
            // colFileSize
            // 
            this.colFileSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colFileSize.DefaultCellStyle = dataGridViewCellStyle6;
            this.colFileSize.FillWeight = 52.52664F;
            this.colFileSize.HeaderText = "File Size";
            this.colFileSize.MinimumWidth = 31;
            this.colFileSize.Name = "colFileSize";
            this.colFileSize.ReadOnly = true;
            this.colFileSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colStatus
            // 
            this.colStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Blue;
            this.colStatus.DefaultCellStyle = dataGridViewCellStyle7;
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colUpdateProgram
            // 
            this.colUpdateProgram.EditControlSize = new System.Drawing.Size(100, 20);
            this.colUpdateProgram.HeaderText = "UpdateIndex";
            this.colUpdateProgram.Name = "colUpdateProgram";
            this.colUpdateProgram.PromptColor = System.Drawing.SystemColors.GrayText;
            this.colUpdateProgram.ReadOnly = true;
            this.colUpdateProgram.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colUpdateProgram.Visible = false;
            // 
            // m_btnDownload
            // 
            this.m_btnDownload.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnDownload.Location = new System.Drawing.Point(137, 256);
            this.m_btnDownload.Name = "m_btnDownload";
            this.m_btnDownload.Size = new System.Drawing.Size(80, 25);
            this.m_btnDownload.TabIndex = 8;
            this.m_btnDownload.Text = "&Download";
            this.m_btnDownload.UseVisualStyleBackColor = true;
            // 
            // m_btnClose
            // 
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnClose.Location = new System.Drawing.Point(233, 256);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(80, 25);
            this.m_btnClose.TabIndex = 9;
            this.m_btnClose.Text = "&Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Location = new System.Drawing.Point(329, 256);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(80, 25);
            this.m_btnHelp.TabIndex = 10;
            this.m_btnHelp.Text = "&Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_lblHeader
            // 
            this.m_lblHeader.AutoSize = true;
            this.m_lblHeader.Location = new System.Drawing.Point(8, 8);
            this.m_lblHeader.Name = "m_lblHeader";
            this.m_lblHeader.Size = new System.Drawing.Size(492, 39);
            this.m_lblHeader.TabIndex = 11;
            this.m_lblHeader.Text = resources.GetString("m_lblHeader.Text");
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 5000;
            this.toolTip1.AutoPopDelay = 50000;
            this.toolTip1.InitialDelay = 250;
            this.toolTip1.ReshowDelay = 250;
            this.toolTip1.ShowAlways = true;
            // 
            // SelectUpdates
            // 
            this.AcceptButton = this.m_btnDownload;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnClose;
            this.ClientSize = new System.Drawing.Size(553, 293);
            this.Controls.Add(this.m_lblHeader);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnDownload);
            this.Controls.Add(this.m_gridUpdatesSelected);
            this.Name = "SelectUpdates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ledgerly Online Update";
            this.Controls.SetChildIndex(this.m_gridUpdatesSelected, 0);
            this.Controls.SetChildIndex(this.m_btnDownload, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.Controls.SetChildIndex(this.m_btnHelp, 0);
            this.Controls.SetChildIndex(this.m_lblHeader, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridUpdatesSelected)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
