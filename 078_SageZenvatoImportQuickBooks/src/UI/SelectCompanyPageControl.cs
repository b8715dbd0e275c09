using Sage.Zenvato.Import.QuickBooks.BusinessLogic;
using Sage.Zenvato.UI;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// This is the first page control in the migration wizard.
    /// This control is used to select the QuickBooks file to
    /// migrate to Zenvato Prosoftware 2007.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class SelectCompanyPageControl : BasePageControl
    {
        /// <summary>
        /// Signature of UpdateGrid, so a found file can be marshalled from the finder's thread onto
        /// the UI thread with BeginInvoke.
        /// </summary>
        private delegate void UpdateGridMethod(DatabaseFoundArgs e);

        /// <summary>
        /// This is the currently highlighted QuickBooks file.
        /// </summary>
        private FileInfo m_currentlySelectedFile;

        /// <summary>
        /// This is the client side object for looking
        /// for QuickBooks database files.
        /// </summary>
        private QuickBooksDatabaseFinder m_qbDatabaseFinder;

        /// <summary>
        /// Use to store whether or not the search
        /// has started yet.
        /// </summary>
        private volatile bool m_searchStarted = false;

        /// <summary>
        /// Set only in UpdateSearchCompleteStatus, which runs on the UI thread. Once true,
        /// StartSearch and StopSearch do nothing, so the search cannot be restarted.
        /// </summary>
        private bool m_searchEnded = false;

        /// <summary>
        /// The default location where
        /// QuickBooks files are typically
        /// installed.
        /// </summary>
        private static readonly string QUICKBOOKS_DEFAULT_INSTALL_LOCATION = @"C:\Program Files\Intuit";

        /// <summary>
        /// Full path of the chosen company file. It stays empty until the user picks a grid row,
        /// browses to a file or sets QBCompanyFileName.
        /// </summary>
        private string m_qbCompanyFileName = String.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		public SelectCompanyPageControl()
            : base()
        {
			InitializeComponent();

			// The constructor does not start the search. The first call that runs
			// checkBox1_CheckedChanged with the box unchecked starts it.
			m_qbDatabaseFinder = new QuickBooksDatabaseFinder();
            // Here we are setting the search to start at the
            // default install location of QuickBooks.
            // If we don't find them there, we will extend
            // the search to the entire C drive.
            m_qbDatabaseFinder.FirstSearchLocations = new string[] {SelectCompanyPageControl.QUICKBOOKS_DEFAULT_INSTALL_LOCATION};
            
            //Register the events for the class.
            m_qbDatabaseFinder.SearchStarted += new SearchStartedHandler(m_qbDatabaseFinder_SearchStarted);
            m_qbDatabaseFinder.SearchEnded += new SearchEndedHandler(m_qbDatabaseFinder_SearchEnded);
			m_qbDatabaseFinder.DatabaseFound += new DatabaseFoundHandler(m_qbDatabaseFinder_DatabaseFound);
			m_qbDatabaseFinder.Searching += new SearchingHandler(m_qbDatabaseFinder_Searching);
		}

		/// <summary>
		/// Shows the details of the selected company's file.
		/// </summary>
		/// <param name="companyFileName"></param>
		/// <param name="companyFolder"></param>
		/// <param name="lastDateOpened"></param>
		/// <param name="versionNo"></param>
		private void AssignCompanyValues(string companyFileName, string companyFolder,
            DateTime lastDateOpened, string versionNo)
        {
            this.lblCompanyFileNameValue.Text = companyFileName;
            this.lblCompanyFolderValue.Text = companyFolder;
            this.lblLastDateOpenedValue.Text = lastDateOpened.ToString();
            this.lblVersionValue.Text = versionNo;
        }

        /// <summary>
        /// Can trigger the search to start a second time.
        /// This method will not have any effect if the search
        /// has already completed.
        /// </summary>
        public void StartSearch()
        {
			// checkBox1 Checked means paused. Setting Checked to the value it already has raises
			// no CheckedChanged event, so when the box is already unchecked the handler is called
			// directly. Otherwise clearing the box raises the event.
			if (!m_searchEnded)
			{
				if (!checkBox1.Checked)
				{
					checkBox1_CheckedChanged(this, new EventArgs());
				}
				else
				{
					checkBox1.Checked = false;
				}
			}
		}

        /// <summary>
        /// Used to pause the search.
        /// This method will not have any effect if the search
        /// has already completed.
        /// </summary>
        public void StopSearch()
        {
			// This mirrors StartSearch. When the box is already checked, the handler is called
			// directly to pause. Otherwise setting Checked raises the event, which pauses the
			// search.
			if (!m_searchEnded)
			{
				if (checkBox1.Checked)
				{
					checkBox1_CheckedChanged(this, new EventArgs());
				}
				else
				{
					checkBox1.Checked = true;
				}
			}
		}

        #region Event Handling Code

        /// <summary>
        /// Used for notifying others when a QuickBooks company
        /// database has been selected from our shortlist.
        /// </summary>
		public event CompanySelectedHandler CompanySelected;

        /// <summary>
        /// Raises the CompanySelected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected virtual void OnCompanySelected(object sender, CompanySelectedEventArgs e)
        {
            // When nothing has subscribed, the event stays null and the selection is not reported.
            if (CompanySelected != null)
            {
                //Fire the CompanySelected event.
                CompanySelected(sender, e);
            }
        }

        #endregion

        #region ClientSideCallback Methods
        private void UpdateSearchCompleteStatus()
        {
            // Marks the search as ended before the checkbox is hidden, so later calls to
            // StartSearch or StopSearch become no-ops.
            m_searchEnded = true;

            SetSearchMessageStatus(SearchStatus.SearchComplete);
        }

        /// <summary>
        /// Updates the label to reflect the current connection status.
        /// </summary>
        /// <param name="status"></param>
        private void SetSearchMessageStatus(SearchStatus status)
        {
            switch (status)
            {
                case SearchStatus.Suspended :
                    lblSearchMessage.Text = "Search Paused...";
                    lblSearchMessage.Visible = true;
                    this.m_searchIcon.Visible = false;
                    break;
                case SearchStatus.SearchStarted :
                case SearchStatus.Resumed :
                    lblSearchMessage.Text = "Searching for QuickBooks companies...";
                    lblSearchMessage.Visible = true;
                    m_searchIcon.Visible = true;
                    break;
                case SearchStatus.SearchComplete :
                    this.lblSearchMessage.Text = "Search for Quickbooks files is complete.";
                    // The text is set but the label is hidden, so nothing is shown once the search
                    // is complete.
                    this.lblSearchMessage.Visible = false;
                    this.m_searchIcon.Visible = false;
                    //Hide the checkbox to disable further searching.
                    this.checkBox1.Enabled = false;
                    this.checkBox1.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// This method can update the grid based on new information
        /// that the QuickBooksDataBaseFinder has found.
        /// </summary>
        /// <param name="e"></param>
        private void UpdateGrid(DatabaseFoundArgs e)
        {
			FileInfo fileInfo = e.FileInfo;
			string qbCompanyversion = e.Version;

            // The cell order must match the designer's columns (name, folder, last date opened,
            // version). m_gridCompany_SelectionChanged reads them back by index 0, 1 and 3.
            m_gridCompany.Rows.Add(new Object[] {fileInfo.Name, fileInfo.DirectoryName, fileInfo.LastAccessTime, qbCompanyversion});

            // The grid is re-sorted after every add, so the most recently accessed file stays at
            // the top. A row's position can change while the search runs.
            m_gridCompany.Sort(colLastDateOpened, System.ComponentModel.ListSortDirection.Descending);
        }
		#endregion

		#region EventHandlers For QuickBooksDatabaseFinder
		/// <summary>
		/// Determine the current database version of the given file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private string GetQuickBooksVersion(string fileName)
        {
            // The value stays empty only if the connection gives none. A format error yields
            // "Unavailable", which m_gridCompany_SelectionChanged uses as a marker. Any other
            // exception is passed to the caller.
            string currentVersion = String.Empty;
            try
            {
                QuickBooksConnection myConnection = new QuickBooksConnection(fileName);
                currentVersion = myConnection.CurrentDatabaseVersion;
                myConnection.Close();
            }
            catch (QuickBookFileFormatException)
            {
                currentVersion = "Unavailable";
            }

            System.Diagnostics.Trace.WriteLine(string.Format("Filname: {0} \t Version: {1}", fileName, currentVersion));

            return currentVersion;
        }



        /// <summary>
        /// Our Company Grid's SelectionChanged event handler.
        /// This method is used to take the selection and update
        /// the detailed information display.  It will also fire the
        /// CompanySelected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_gridCompany_SelectionChanged(object sender, EventArgs e)
        {
            // SelectionChanged also fires when the selection is cleared. With MultiSelect off, at
            // most one row is ever selected.
            if (m_gridCompany.SelectedRows.Count > 0)
            {
				CompanySelectedEventArgs args = new CompanySelectedEventArgs();

				//Get the currently selected row.
				DataGridViewRow selectedRow = m_gridCompany.SelectedRows[0];

				string companyVersion = String.Empty;

                // Rebuilds the full path from the folder cell (index 1) and the file name cell
                // (index 0). For example, a folder of C:\Data and a name of a.qbw give
                // C:\Data\a.qbw.
                m_currentlySelectedFile = new FileInfo(String.Format(@"{0}\{1}",
                    selectedRow.Cells[1].Value.ToString(),
                    selectedRow.Cells[0].Value.ToString()));

                args.SelectedFileInfo = m_currentlySelectedFile;

                m_qbCompanyFileName = m_currentlySelectedFile.FullName;

                // This reads the version already shown in the row. A row marked "Unavailable" is
                // not opened again.
                companyVersion = selectedRow.Cells[3].Value.ToString();

                // Only make the request to this method if the
                // sample company hasn't been selected
                if (companyVersion != "Unavailable")
                {
                    // Opens the file again to read its version, and the result replaces the grid
                    // value.
                    try
                    {
                        companyVersion = GetQuickBooksVersion(m_qbCompanyFileName);
                    }
                    catch (Exception ex)
                    {
                        ZenvatoMessageBox.Show(this, 23, ex.Message, MessageBoxIcon.Error, MessageBoxExButtons.OK);
                        return;
                    }
                }
                //We need to update the last date opened just in case it was a sample company.
                selectedRow.Cells[2].Value = m_currentlySelectedFile.LastAccessTime;
				//Update the version column as well.
				selectedRow.Cells[3].Value = companyVersion;

				AssignCompanyValues(m_currentlySelectedFile.Name,
                    m_currentlySelectedFile.DirectoryName,
                    m_currentlySelectedFile.LastAccessTime,
                    companyVersion);


                // Raised only after the detail labels are filled, so handlers can read
                // CompanyFileName, Version and the other label properties.
                OnCompanySelected(this, args);
            }//End if (m_gridCompany.SelectedRows.Count > 0)
        }

        /// <summary>
        /// EventHandler for the QuickBooksDatabaseFinder's
        /// Searching Event.  This is called
        /// incredibly often.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_qbDatabaseFinder_Searching(object sender, SearchArgs e)
        {   
        }

        private void m_gridCompany_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }

        private void lblHeaderText_HotSpotClicked(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e)
        {

        }
        #endregion


        #region Button Clicks
        /// <summary>
        /// This event handler is called when the user wants to
        /// browse for a QuickBooks database file in a different
        /// location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Any exception here, including one from opening the file for its version, is shown in
            // a message box and not passed on.
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "QuickBooks Company Files (*.qbw)|*.qbw";

                dlg.ShowDialog(this);

                CompanySelectedEventArgs args = new CompanySelectedEventArgs();

                // FileName stays empty when the dialog is cancelled, so nothing changes.
                if (dlg.FileName != String.Empty)
                {
                    if (File.Exists(dlg.FileName))
                    {
                        // The search is paused before the file is opened to read its version.
                        StopSearch();

                        m_currentlySelectedFile = new FileInfo(dlg.FileName);

                        args.SelectedFileInfo = m_currentlySelectedFile;

                        string company_version = GetQuickBooksVersion(dlg.FileName);

                        AssignCompanyValues(m_currentlySelectedFile.Name,
                            m_currentlySelectedFile.DirectoryName,
                            m_currentlySelectedFile.LastAccessTime,
                            company_version);

                        this.m_qbCompanyFileName = dlg.FileName;

                        // The conversion path is set here for a browsed file. The grid selection
                        // path does not set it.
                        QuickBooksConversionParameters.Instance.DataPath = dlg.FileName;

                        OnCompanySelected(this, args);
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoMessageBox.Show(this, 23, ex.Message, MessageBoxIcon.Error, MessageBoxExButtons.OK);
            }
        }


        #endregion

        #region QuickBooksDatabaseFinder Events

        /// <summary>
        /// Raised on the finder's thread. BeginInvoke queues UpdateGrid on the UI thread.
        /// ObjectDisposedException is ignored so that results arriving after the page is disposed
        /// are dropped.
        /// </summary>
        void m_qbDatabaseFinder_DatabaseFound(object sender, DatabaseFoundArgs e)
        {
            try
            {
                //Invoke the method on the UI thread.
                BeginInvoke(new UpdateGridMethod(UpdateGrid), new object[] { e });
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Only a SearchComplete status ends the search on this page. Other end statuses leave the
        /// controls as they are.
        /// </summary>
        void m_qbDatabaseFinder_SearchEnded(object sender, SearchArgs e)
        {
            try
            {
                if (e.SearchStatus == SearchStatus.SearchComplete)
                {
                    //Invoke this method on the UI thread.
                    BeginInvoke(new MethodInvoker(UpdateSearchCompleteStatus));
                }
            }
            catch (ObjectDisposedException)
            {

            }
        }

        /// <summary>
        /// The finder may raise this on its own thread, which is why m_searchStarted is volatile.
        /// </summary>
        void m_qbDatabaseFinder_SearchStarted(object sender, EventArgs e)
        {
            m_searchStarted = true;
        }

        #endregion

		/// <summary>
		/// Checked means paused. Suspend is called only after the finder has reported
		/// SearchStarted. Unchecking starts the search the first time, and later resumes it only if
		/// the finder reports it is suspended.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox1.Checked)
			{
				checkBox1.Text = "Search";

				if (m_searchStarted)
				{
					m_qbDatabaseFinder.Suspend();
				}
				SetSearchMessageStatus(SearchStatus.Suspended);
			}
			else
			{
				checkBox1.Text = "Pause Search";
				if (!m_searchStarted)
				{
					// The status is shown before StartSearch is called, so the label is already
					// set if the finder raises events straight away.
					SetSearchMessageStatus(SearchStatus.SearchStarted);
					m_qbDatabaseFinder.StartSearch();
				}
				else
				{
					if (m_qbDatabaseFinder.IsSuspended)
					{
						SetSearchMessageStatus(SearchStatus.Resumed);
						m_qbDatabaseFinder.Resume();
					}
				}
			}
		}

        /// <summary>
        /// This property allows the user to get the full file path.
        /// This can be used after the controls and the DatabaseFinder
        /// have disappeared.
        /// </summary>
        public string QBCompanyFileName
        {
            get
            {
                return m_qbCompanyFileName;
            }
            // Pauses the search, then opens the file to read its version. Nothing is caught here,
            // so a missing or unreadable file throws to the caller after m_qbCompanyFileName has
            // already been changed.
            set
            {
                StopSearch();

                m_qbCompanyFileName = value;

                FileInfo fileInfo = new FileInfo(m_qbCompanyFileName);

                QuickBooksConnection myConnection = new QuickBooksConnection(m_qbCompanyFileName);

                string companyversion = myConnection.CurrentDatabaseVersion;

                myConnection.Close();

                AssignCompanyValues(fileInfo.Name,
                    fileInfo.DirectoryName,
                    fileInfo.LastAccessTime,
                    companyversion);
            }
        }

        /// <summary>
        /// Returns the file that the user
        /// has selected in the file selection
        /// grid.
        /// </summary>
        public FileInfo CurrentlySelectedFile
        {
            get
            {
                return m_currentlySelectedFile;
            }
        }

        /// <summary>
        /// Reads and writes the detail label's text directly, so its value is whatever was last
        /// shown.
        /// </summary>
        public string CompanyFileName
        {
            get
            {
                return lblCompanyFileNameValue.Text;
            }
            set
            {
                lblCompanyFileNameValue.Text = value;
            }
        }

        public string Version
        {
            get
            {
                return lblVersionValue.Text;
            }
            set
            {
                lblVersionValue.Text = value;
            }
        }

        public string CompanyFolder
        {
            get
            {
                return lblCompanyFolderValue.Text;
            }
            set
            {
                lblCompanyFolderValue.Text = value;
            }
        }

        public string CompanyLastDateOpened
        {
            get
            {
                return lblLastDateOpenedValue.Text;
            }
            set
            {
                lblLastDateOpenedValue.Text = value;
            }
        }

    }//End class

}//End namespace
