/*
 * Shows a dialog for picking a company, with a drive combo box, a folder tree for the current data
 * path, and a grid of the companies found there. The company list comes from the delegate passed
 * to the constructor and is copied into a DataTable bound to the grid. The constructor's
 * Initialize sets the starting path and drive list, and OnLoad binds and sorts the grid, builds
 * the tree and list, and only then wires the drive combo handler. Changing drive or
 * double-clicking a folder rebuilds both, falling back to the previous folder if the new one
 * cannot be read.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI
{
    [DialogAttribute(DialogID.OPEN_COMPANY)]
	public class OpenCompanyView : ZenvatoDialog
	{
        #region Delegates

        /// <summary>
        /// Receives a folder path and returns the companies in it. BuildCompanyList calls it on
        /// every rebuild, and PopulateTable reads each item's name, date and path.
        /// </summary>
        public delegate CompanyListItem[] CompanyListDelegate(string directoryPath);

        #endregion Delegates

        #region Constants

        /// <summary>
        /// These names are shared by the DataTable columns and the grid columns' DataPropertyName,
        /// so both sides must use the same strings.
        /// </summary>
        const string COLUMN_COMPANY = "Company";
        const string COLUMN_MODIFIED_DATE = "LastModified";
        const string COLUMN_DIRECTORY = "Directory";

        #endregion Constants

        #region Private Data Members

        /// <summary>
        /// This is the grid's backing store. PopulateTable clears and refills it, and OnLoad binds
        /// it as the grid's DataSource.
        /// </summary>
        System.Data.DataTable m_dataTable = new System.Data.DataTable();
        /// <summary>
        /// This is the folder whose tree and company list are shown. BuildTree and BuildCompanyList
        /// read it, so it must be set before they run.
        /// </summary>
        string m_currentDataPath = string.Empty;
        /// <summary>
        /// Switches to directoryPath and rebuilds the tree and list. If the tree fails, the
        /// previous path is restored and rebuilt, unless it is the same path that just failed. The
        /// drive combo is then synced to the tree's root.
        /// </summary>
        private void BuildDefaultInfo(string directoryPath)
        {
            string previousPath = m_currentDataPath;

            m_currentDataPath = directoryPath;

            if (BuildTree())
            {
                BuildCompanyList();
            }
            else
            {
                // revert to previous path.
                m_currentDataPath = previousPath;
                if (previousPath != directoryPath && BuildTree())
                {
                    BuildCompanyList();
                }
            }

            try
            {
                m_refreshingDriveList = true; // Disable the drive combo-box changed event from re-triggering (as we aren't really changing it.)

                // The root node text is the drive part of the path, e.g. "C:" for "C:\Data", and
                // the added backslash gives "C:\", the form DriveInfo.Name uses for DriveKey.
                m_comboDriveLetter.SelectedValue = m_treeViewFolder.Nodes[0].FullPath + "\\";
            }
            finally
            {
                // The flag is cleared in finally, so an exception here cannot leave the combo
                // handler ignoring the user's later choices.
                m_refreshingDriveList = false;
            }
        }

        /// <summary>
        /// Each item bound to the drive combo uses DriveKey as its value (the root name, e.g.
        /// "C:\") and DriveDescription as its shown text, matching the ValueMember and
        /// DisplayMember set in Initialize.
        /// </summary>
        private class DriveInfoData
        {
            public DriveInfoData(string driveKey, string driveDescription)
            {
                m_driveKey = driveKey;
                m_driveDescription = driveDescription;
            }

            public string DriveKey { get { return m_driveKey; } }
            public string DriveDescription { get { return m_driveDescription; } }

            private string m_driveKey;
            private string m_driveDescription;
        }

        DriveInfoData[] m_driveInfoList;

        /// <summary>
        /// Rebuilds the drive array and rebinds the combo. Each description is the name without
        /// backslashes plus the volume label for fixed drives or the UNC path for network drives,
        /// e.g. "C:\" labelled "Data" shows "C: Data".
        /// </summary>
        private void BuildDriveList()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();

            m_driveInfoList = new DriveInfoData[drives.Length];
            int driveInfoIter = 0;

            foreach (DriveInfo drive in drives)
            {
                DriveInfoData driveInfoData = null;

                string driveName = drive.Name.Replace("\\", string.Empty);

                switch (drive.DriveType)
                {
                    case DriveType.Fixed:
                        driveInfoData = new DriveInfoData(drive.Name, driveName + " " + drive.VolumeLabel);
                        break;

                    case DriveType.Network:
                        driveInfoData = new DriveInfoData(drive.Name, driveName + " " + ShareCollection.PathToUnc(drive.Name));
                        break;

                    default:
                        driveInfoData = new DriveInfoData(drive.Name, driveName);
                        break;
                }

                m_driveInfoList[driveInfoIter++] = driveInfoData;
            }

            m_comboDriveLetter.DataSource = m_driveInfoList;
        }

        /// <summary>
        /// Asks the delegate for the current path's companies and refills the table. It makes the
        /// first row current when there is one, so OK has a selection.
        /// </summary>
        private void BuildCompanyList()
        {
            CompanyListItem[] companyListArray = m_delegate(m_currentDataPath);
            PopulateTable(companyListArray);

            if (m_gridCompanyList.Rows.Count > 0)
            {
                m_gridCompanyList.CurrentCell = m_gridCompanyList.Rows[0].Cells[0];
            }
        }

        private void PopulateTable(CompanyListItem[] companyListArray)
        {
            m_dataTable.Rows.Clear();
            foreach (CompanyListItem companyItem in companyListArray)
            {
                System.Data.DataRow row = m_dataTable.NewRow();
                row[COLUMN_COMPANY] = companyItem.m_companyName;
                row[COLUMN_MODIFIED_DATE] = companyItem.m_lastModifiedDate;
                // The Directory column holds the long form of each path, and SelectedCompanyPath
                // converts it back to the short form.
                row[COLUMN_DIRECTORY] = Win32.GetLongPathName(companyItem.m_companyPath);

                m_dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Rebuilds the tree as a single chain with one node per path segment, then adds the
        /// immediate subfolders under the last node. For "C:\Data\Co" the chain is C: &gt; Data
        /// &gt; Co, and Co gets the subfolders, is expanded and selected. Returns false if the
        /// subfolders cannot be read.
        /// </summary>
        private bool BuildTree()
        {
            m_treeViewFolder.Nodes.Clear(); // Empty any existing nodes first
            
            TreeNode childNode = null;
            string tempCurrentDataPath = m_currentDataPath;
            if (m_currentDataPath.EndsWith("\\"))    // Strip off ending slash to prevent duplicated nodes
            {
                tempCurrentDataPath = m_currentDataPath.Substring(0, m_currentDataPath.Length - 1);
            }
            string[] directories = tempCurrentDataPath.Split(new char[] {'\\'}); // Break the path into a list of directories

            TreeNodeCollection nodes = m_treeViewFolder.Nodes;
            foreach (string directory in directories)
            {
                childNode = new TreeNode(directory, 1, 1);  // Create a new node representing the directory - Name the node with the directory name, and define standard icons
                nodes.Add(childNode);                       // Insert the newly created node into the current nodeList
                nodes = childNode.Nodes;                    // Jump further down the tree so that subsequent directories are insert into the proper child node
            }

            // Split returns at least one element even for an empty string, so the loop always
            // creates childNode.
            bool success = true;
            if (childNode != null)
            {
                success = BuildDirectoryBranch(m_currentDataPath, childNode); // We have the path to the bottom-most directory - so look for sub-directories at the lowest point
            }

            if (!success)
            {
                return false;
            }

            childNode.Expand();
            m_treeViewFolder.SelectedNode = childNode;
            // Image 2 marks the current folder, while the other nodes keep image 1 given in the
            // TreeNode constructor.
            childNode.ImageIndex = 2;
            childNode.SelectedImageIndex = 2;

			return true;
        }

		/// <summary>
		/// Adds one child node per immediate subfolder of directoryPath, without recursing. I/O and
		/// access errors show a message and return false, and only removable drives offer Retry.
		/// </summary>
		private bool BuildDirectoryBranch(string directoryPath, TreeNode node) // Build a list of subdirectories of the directory denoted by directoryPath
		{
			// Add a slash to the letter drive because sometimes we get "h:" instead of "h:/".
			if (directoryPath.EndsWith(":"))
			{
				directoryPath += "\\";
			}

			DirectoryInfo dirInfo     = new DirectoryInfo(directoryPath);	// Get information about the directory at the specified path
            DirectoryInfo[] directories = null;

            bool retry = true;

            while (retry)
            {
                try
                {
                    directories = dirInfo.GetDirectories();	// Retrieve a list of subdirectories for the directory
                    retry = false;
                }
                catch (System.IO.IOException ioe)
                {
                    retry = false;
                    // The drive type of the path's root selects which message is shown.
                    DriveInfo drive = new DriveInfo(dirInfo.Root.FullName);
                    string strRc;

                    switch (drive.DriveType)
                    {
                        case DriveType.Removable:

                            strRc = String.Format(ResourceManager.Instance.GetString("DriveError_Floppy"), drive.Name);
                            if (ZenvatoMessageBox.Show(this, 0, strRc, MessageBoxIcon.Exclamation, MessageBoxExButtons.RetryCancel) == DialogResult.Retry)
                            {
                                retry = true;
                                // continue re-enters the while loop with retry true and calls
                                // GetDirectories again, while Cancel falls through to return
                                // false.
                                continue;
                            }

                            break;

                        case DriveType.CDRom:

                            strRc = String.Format(ResourceManager.Instance.GetString("DriveError_Cdrom"), drive.Name);
                            ZenvatoMessageBox.Show(this, 0, strRc, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);

                            break;

                        case DriveType.Network:

                            string strNetPath = ShareCollection.PathToUnc(drive.Name);
                            strRc = String.Format(ResourceManager.Instance.GetString("DriveError_Network"), drive.Name, strNetPath);
                            ZenvatoMessageBox.Show(this, 0, strRc, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);

                            break;

                        default:

                            ZenvatoMessageBox.Show(this, 0, ioe.Message, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);

                            break;
                    }

                    // Every IOException that is not retried returns false, so callers can restore
                    // their previous folder.
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    retry = false;
                    string strRc;
                    strRc = String.Format(ResourceManager.Instance.GetString("DriveError_DirectoryAccess"), dirInfo.FullName);
                    ZenvatoMessageBox.Show(this, 0, strRc, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                    return false;
                }
            }

			foreach(DirectoryInfo directory in directories)	// Loops through each subdirectory occuring at the node denoted by directoryPath
			{
				node.Nodes.Add(directory.Name);				// Adds the subdirectory to the node
			}

			return true;
		}
        /// <summary>
        /// Set while code changes the drive combo itself, so
        /// m_comboDriveLetter_SelectedIndexChanged skips those changes instead of rebuilding.
        /// </summary>
        private bool m_refreshingDriveList;

        /// <summary>
        /// Navigates to the double-clicked node, whose FullPath joins node texts with the default
        /// backslash separator, e.g. "C:\Data\Co". If that folder cannot be read, the previous tree
        /// is rebuilt, and the company list is rebuilt either way.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
            string previousPath = m_currentDataPath;
            m_currentDataPath = e.Node.FullPath;
			if (!BuildTree())
			{
				m_currentDataPath = previousPath;
				BuildTree();
			}
			BuildCompanyList();
		}

        /// <summary>
        /// Draws directory cells itself so that long paths are shortened with a path ellipsis on
        /// one line. Header cells (RowIndex -1) and other columns keep the default painting.
        /// </summary>
        private void m_gridCompanyList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only override the standard cell painting for the directory cells.
            if ((e.ColumnIndex == m_gridCompanyList.Columns["m_columnDirectory"].Index) && (e.RowIndex > -1))
            {
                StringFormat sf = new StringFormat();
                sf.Trimming = StringTrimming.EllipsisPath;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.LineAlignment = StringAlignment.Center;

                Brush backBrush = new SolidBrush(e.CellStyle.BackColor);
                Brush foreBrush = new SolidBrush(e.CellStyle.ForeColor);

                // Selected rows use the selection colours, so this cell matches the rest of the
                // highlighted row.
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    backBrush = new SolidBrush(e.CellStyle.SelectionBackColor);
                    foreBrush = new SolidBrush(e.CellStyle.SelectionForeColor);
                }

                RectangleF boundary = new RectangleF(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);

                e.Graphics.FillRectangle(backBrush, boundary);
                e.Graphics.DrawString((String)e.Value, this.Font, foreBrush, boundary, sf);

                // Handled stops the grid from painting the default content over this drawing.
                e.Handled = true;
            }
        }

        private void m_comboDriveLetter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_refreshingDriveList) // We set this event to ignore when we're refreshing the list (as it will retrigger)
                return;

            // SelectedValue is a DriveKey such as "D:\", so the new data path is that drive's
            // root.
            BuildDefaultInfo(m_comboDriveLetter.SelectedValue.ToString());
        }

        /// <summary>
        /// After the network share dialog returns 0, rebuilds the drive list so newly mapped drives
        /// appear, then reselects the drive that was chosen before.
        /// </summary>
        private void m_btnNetwork_Click(object sender, System.EventArgs e)
        {
            if (0 == Sage.Zenvato.Common.ShareCollection.ShowNetworkShareDialog(Handle))
            {
                try
                {
                    m_refreshingDriveList = true; // We set this event to ignore when we're refreshing the list and the combo box (as they will recursively call each other)

                    // The value is saved before BuildDriveList replaces the DataSource, which can
                    // reset the selection.
                    string currentDriveChoice = m_comboDriveLetter.SelectedValue.ToString();

                    BuildDriveList();

                    m_comboDriveLetter.SelectedValue = currentDriveChoice;
                }
                finally
                {
                    m_refreshingDriveList = false; // Clear the flag as we are done with refreshing the drive list.
                }
            }
        }

        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowOurHelp((int)Handle, 155);
        }

        private void m_gridCompanyList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            HandleCompanyChoice();
        }

        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            HandleCompanyChoice();
        }

        /// <summary>
        /// Closes with OK only when a grid row is current. Otherwise it shows a prompt and keeps
        /// the dialog open.
        /// </summary>
        private void HandleCompanyChoice()
        {
            if (null == m_gridCompanyList.CurrentRow)
            {
                ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("OpenCompany.SelectCompany"));
                return;
            }

            // Setting DialogResult on a modal form closes it, after which SelectedCompanyPath and
            // SelectedCompanyName give the choice.
            DialogResult = DialogResult.OK;
        }

		#endregion

        #region .NET Generated Code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The delegate is stored before OnLoad can run, and OnLoad is where the first
        /// BuildCompanyList calls it.
        /// </summary>
        public OpenCompanyView(CompanyListDelegate del)
        {
            InitializeComponent();

            Initialize();

            m_delegate = del;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.DataGridView m_gridCompanyList;
        private System.Windows.Forms.ComboBox m_comboDriveLetter;
        private CompanyListDelegate m_delegate;
        private System.Windows.Forms.Label m_lblCompanyList;
        private System.Windows.Forms.Label m_lblDirectoryList;
        private System.Windows.Forms.Label m_lblDriveList;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.Button m_btnNetwork;
        private System.Windows.Forms.TreeView m_treeViewFolder;
        private System.Windows.Forms.ImageList m_folderImages;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnCompany;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnDateModified;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnDirectory;

        /// <summary>
        /// Sets the starting path to the long form of the data path and creates the three string
        /// columns, binding them to the grid columns by name. It then fills the drive combo.
        /// AutoGenerateColumns is off, so the grid shows only the designer columns.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            this.Icon = ResourceManager.Instance.GetIcon("PEACH.ICO");
            this.BackColor = BaseZenvatoForm.STANDARD_BACKGROUND_COLOR;

            m_currentDataPath = Win32.GetLongPathName(ZenvatoPaths.DataPath);

            m_gridCompanyList.AutoGenerateColumns = false;

            m_dataTable.Columns.Add(COLUMN_COMPANY, typeof(string));
            m_dataTable.Columns.Add(COLUMN_MODIFIED_DATE, typeof(string));
            m_dataTable.Columns.Add(COLUMN_DIRECTORY, typeof(string));
                        
            m_columnCompany.DataPropertyName = COLUMN_COMPANY;
            m_columnDateModified.DataPropertyName = COLUMN_MODIFIED_DATE;
            m_columnDirectory.DataPropertyName = COLUMN_DIRECTORY;

            m_comboDriveLetter.ValueMember = "DriveKey";
            m_comboDriveLetter.DisplayMember = "DriveDescription";
            BuildDriveList();
        }

        protected override void OnLoad(EventArgs e) // Must be done after screen is shown to let data set the rows.
        {
            base.OnLoad(e);

            m_gridCompanyList.DataSource = m_dataTable;
            // The date column holds strings, so this sort is textual. BuildCompanyList later makes
            // the top row current.
            m_gridCompanyList.Sort(m_columnDateModified, ListSortDirection.Descending);
            m_columnDateModified.HeaderCell.SortGlyphDirection = SortOrder.Descending;

            BuildDefaultInfo(m_currentDataPath);

            // The handler is wired only here, after the drive list is bound and first selected, so
            // those initial changes do not trigger a rebuild.
            m_comboDriveLetter.SelectedIndexChanged += new EventHandler(m_comboDriveLetter_SelectedIndexChanged);
        }

        /// <summary>
        /// Returns the current row's directory converted to short path form. It returns null when
        /// the grid has no rows or the cell is empty.
        /// </summary>
        public string SelectedCompanyPath
        {
            get
            {
                string strRc = null;

                if (m_gridCompanyList.Rows.Count > 0 && (m_gridCompanyList.CurrentRow.Index != -1))
                {
                    strRc = m_gridCompanyList.CurrentRow.Cells["m_columnDirectory"].Value.ToString();

                    if (string.IsNullOrEmpty(strRc) || m_gridCompanyList.CurrentRow.Index == -1)
                    {
                        strRc = null;
                    }
                    else
                    {
                        strRc = Win32.GetShortPathName(strRc);
                    }
                }

                return strRc;
            }
        }

        /// <summary>
        /// Uses the same checks as SelectedCompanyPath but returns the company cell text unchanged.
        /// </summary>
        public string SelectedCompanyName
        {
            get
            {
                string strRc = null;

                if (m_gridCompanyList.Rows.Count > 0 && (m_gridCompanyList.CurrentRow.Index != -1))
                {
                    strRc = m_gridCompanyList.CurrentRow.Cells["m_columnCompany"].Value.ToString();

                    if (string.IsNullOrEmpty(strRc) || m_gridCompanyList.CurrentRow.Index == -1)
                    {
                        strRc = null;
                    }
                }

                return strRc;
            }
        }

		/// <summary>
		/// Lays out the controls and wires the events. The Cancel button closes the dialog through
		/// its DialogResult without a click handler.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenCompanyView));
            this.m_gridCompanyList = new System.Windows.Forms.DataGridView();
            this.m_columnCompany = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_columnDateModified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_columnDirectory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_comboDriveLetter = new System.Windows.Forms.ComboBox();
            this.m_lblCompanyList = new System.Windows.Forms.Label();
            this.m_lblDirectoryList = new System.Windows.Forms.Label();
            this.m_lblDriveList = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.m_btnNetwork = new System.Windows.Forms.Button();
            this.m_treeViewFolder = new System.Windows.Forms.TreeView();
            this.m_folderImages = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridCompanyList)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridCompanyList
            // 
            this.m_gridCompanyList.AllowUserToAddRows = false;
            this.m_gridCompanyList.AllowUserToDeleteRows = false;
            this.m_gridCompanyList.AllowUserToResizeRows = false;
            this.m_gridCompanyList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridCompanyList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_gridCompanyList.BackgroundColor = System.Drawing.Color.White;
            this.m_gridCompanyList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.m_gridCompanyList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_gridCompanyList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_columnCompany,
            this.m_columnDateModified,
            this.m_columnDirectory});
            this.m_gridCompanyList.GridColor = System.Drawing.Color.White;
            this.m_gridCompanyList.Location = new System.Drawing.Point(12, 32);
            this.m_gridCompanyList.MultiSelect = false;
            this.m_gridCompanyList.Name = "m_gridCompanyList";
            this.m_gridCompanyList.ReadOnly = true;
            this.m_gridCompanyList.RowHeadersVisible = false;
            this.m_gridCompanyList.RowTemplate.Height = 14;
            this.m_gridCompanyList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridCompanyList.Size = new System.Drawing.Size(341, 186);
            this.m_gridCompanyList.StandardTab = true;
            this.m_gridCompanyList.TabIndex = 1;
            this.m_gridCompanyList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridCompanyList_CellDoubleClick);
            this.m_gridCompanyList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.m_gridCompanyList_CellPainting);
            // 
            // m_columnCompany
            // 
            this.m_columnCompany.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_columnCompany.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_columnCompany.HeaderText = "Company Name";
            this.m_columnCompany.Name = "m_columnCompany";
            this.m_columnCompany.ReadOnly = true;
            this.m_columnCompany.Width = 160;
            // 
            // m_columnDateModified
            // 
            this.m_columnDateModified.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_columnDateModified.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_columnDateModified.HeaderText = "Last Modified";
            this.m_columnDateModified.Name = "m_columnDateModified";
            this.m_columnDateModified.ReadOnly = true;
            this.m_columnDateModified.Width = 97;
            // 
            // m_columnDirectory
            // 
            this.m_columnDirectory.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_columnDirectory.DefaultCellStyle = dataGridViewCellStyle3;
            this.m_columnDirectory.HeaderText = "Directory";
            this.m_columnDirectory.Name = "m_columnDirectory";
            this.m_columnDirectory.ReadOnly = true;
            // 
            // m_comboDriveLetter
            // 
            this.m_comboDriveLetter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboDriveLetter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboDriveLetter.Location = new System.Drawing.Point(362, 197);
            this.m_comboDriveLetter.Name = "m_comboDriveLetter";
            this.m_comboDriveLetter.Size = new System.Drawing.Size(150, 21);
            this.m_comboDriveLetter.TabIndex = 5;
            // 
            // m_lblCompanyList
            // 
            this.m_lblCompanyList.AutoSize = true;
            this.m_lblCompanyList.Location = new System.Drawing.Point(12, 14);
            this.m_lblCompanyList.Name = "m_lblCompanyList";
            this.m_lblCompanyList.Size = new System.Drawing.Size(63, 13);
            this.m_lblCompanyList.TabIndex = 0;
            this.m_lblCompanyList.Text = "Compa&nies:";
            // 
            // m_lblDirectoryList
            // 
            this.m_lblDirectoryList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDirectoryList.AutoSize = true;
            this.m_lblDirectoryList.Location = new System.Drawing.Point(359, 14);
            this.m_lblDirectoryList.Name = "m_lblDirectoryList";
            this.m_lblDirectoryList.Size = new System.Drawing.Size(62, 13);
            this.m_lblDirectoryList.TabIndex = 2;
            this.m_lblDirectoryList.Text = "&Directories:";
            // 
            // m_lblDriveList
            // 
            this.m_lblDriveList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDriveList.AutoSize = true;
            this.m_lblDriveList.Location = new System.Drawing.Point(359, 177);
            this.m_lblDriveList.Name = "m_lblDriveList";
            this.m_lblDriveList.Size = new System.Drawing.Size(41, 13);
            this.m_lblDriveList.TabIndex = 4;
            this.m_lblDriveList.Text = "Dri&ves:";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Location = new System.Drawing.Point(518, 32);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 6;
            this.m_btnOK.Text = "&OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(518, 61);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 7;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnHelp
            // 
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnHelp.Location = new System.Drawing.Point(518, 90);
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
            this.m_btnHelp.TabIndex = 8;
            this.m_btnHelp.Text = "&Help";
            this.m_btnHelp.UseVisualStyleBackColor = true;
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_btnNetwork
            // 
            this.m_btnNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNetwork.Location = new System.Drawing.Point(518, 197);
            this.m_btnNetwork.Name = "m_btnNetwork";
            this.m_btnNetwork.Size = new System.Drawing.Size(75, 23);
            this.m_btnNetwork.TabIndex = 9;
            this.m_btnNetwork.Text = "Network...";
            this.m_btnNetwork.UseVisualStyleBackColor = true;
            this.m_btnNetwork.Click += new System.EventHandler(this.m_btnNetwork_Click);
            // 
            // m_treeViewFolder
            // 
            this.m_treeViewFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_treeViewFolder.ImageIndex = 0;
            this.m_treeViewFolder.ImageList = this.m_folderImages;
            this.m_treeViewFolder.Indent = 19;
            this.m_treeViewFolder.Location = new System.Drawing.Point(362, 32);
            this.m_treeViewFolder.Name = "m_treeViewFolder";
            this.m_treeViewFolder.SelectedImageIndex = 0;
            this.m_treeViewFolder.ShowLines = false;
            this.m_treeViewFolder.ShowPlusMinus = false;
            this.m_treeViewFolder.ShowRootLines = false;
            this.m_treeViewFolder.Size = new System.Drawing.Size(150, 142);
            this.m_treeViewFolder.TabIndex = 3;
            this.m_treeViewFolder.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // m_folderImages
            // 
            this.m_folderImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_folderImages.ImageStream")));
            this.m_folderImages.TransparentColor = System.Drawing.Color.Transparent;
            this.m_folderImages.Images.SetKeyName(0, "FolderClose.gif");
            this.m_folderImages.Images.SetKeyName(1, "FolderOpen.gif");
            this.m_folderImages.Images.SetKeyName(2, "FolderOpenCurrent.gif");
            // 
            // OpenCompanyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(605, 244);
            this.Controls.Add(this.m_treeViewFolder);
            this.Controls.Add(this.m_btnNetwork);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_lblDriveList);
            this.Controls.Add(this.m_lblDirectoryList);
            this.Controls.Add(this.m_lblCompanyList);
            this.Controls.Add(this.m_comboDriveLetter);
            this.Controls.Add(this.m_gridCompanyList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(613, 278);
            this.Name = "OpenCompanyView";
            this.Text = "Open Company";
            ((System.ComponentModel.ISupportInitialize)(this.m_gridCompanyList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
    }
}
