/*
 * Modal options form where the user chooses between testing the INI data paths and testing a
 * folder typed in or browsed to. Two radio buttons set the mode, and their shared CheckedChanged
 * handler enables the path box and Browse button only in manual mode. In INI mode the handler
 * refills the box with DefaultIniDataPath. On OK, OnClosing checks a manual path, expands it to a
 * full path, and cancels the close if it is not an existing directory; the caller then reads
 * CheckIniFiles and SelectedPath.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DiagnosticTest;

namespace GeneralPlugins
{
    public class FolderBrowserDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// The path copied into the text box whenever the INI radio button's CheckedChanged handler
        /// runs with that button checked.
        /// </summary>
        private string m_defaultIniDataPath;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txt_Path;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbtn_chkDifferentFolder;
        private System.Windows.Forms.RadioButton rbtn_CheckIniFiles;
        private System.Windows.Forms.Label lbl_description;

        /// <summary>
        /// The setter checks one radio button and clears the other, so afterwards exactly one mode
        /// is selected and the shared handler has run for each button that changed.
        /// </summary>
        public bool CheckIniFiles
        {
            get { return rbtn_CheckIniFiles.Checked; }
            set 
            {
                rbtn_CheckIniFiles.Checked = value;
                rbtn_chkDifferentFolder.Checked = !value;
            }
        }
        public String SelectedPath 
        {  
            get { return txt_Path.Text; }
            set { txt_Path.Text = value; }
        }
        public String Description
        {
            get { return lbl_description.Text; }
            set { lbl_description.Text = value; }
        }
        /// <summary>
        /// Plain storage; it takes effect only the next time the radio handler runs in INI mode.
        /// </summary>
        public String DefaultIniDataPath
        {
            get { return m_defaultIniDataPath; }
            set { m_defaultIniDataPath = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FolderBrowserDlg()
        {
            //
            // Required for Windows Form Designer support
            //      
            InitializeComponent();
        }

        #region Forms Designer Events
        /// <summary>
        /// btn_Browse_Click - Shows a folder browser dialog to pick the folder to check.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Browse_Click(object sender, System.EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Select for a folder to check:";
                dialog.ShowNewFolderButton = false;
                // The browser opens on the current text, and its choice replaces the text only
                // when the user clicks OK.
                dialog.SelectedPath = txt_Path.Text;
                dialog.RootFolder = Environment.SpecialFolder.Desktop;
                // Show the FolderBrowserDialog.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txt_Path.Text = dialog.SelectedPath;
                }
            }
            GC.Collect();

        } // btn_Browse_Click

        private void btn_Accept_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes the modal form, which runs OnClosing, where the path is
            // checked. Cancel closes through the button's own DialogResult.
            DialogResult = DialogResult.OK;
        } // btn_Accept_Click


        #endregion

        #region Form Override and internal events
        /// <summary>
        /// Both radio buttons raise this handler. It enables the path controls only in manual mode
        /// and resets the text box to DefaultIniDataPath in INI mode.
        /// </summary>
        private void rbtn_CheckedChanged(object sender, System.EventArgs e)
        {
            txt_Path.Enabled = rbtn_chkDifferentFolder.Checked;
            btn_Browse.Enabled = rbtn_chkDifferentFolder.Checked;

            if (rbtn_CheckIniFiles.Checked)
            {
                txt_Path.Text = DefaultIniDataPath;
            }
        }
   
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing (e);

            // Only an OK close in manual mode is checked; INI mode and Cancel close without
            // checks.
            if (DialogResult == DialogResult.OK)
            {
                if (rbtn_chkDifferentFolder.Checked)
                {
                    // Check path here
                    Boolean valid = false;

                    // A blank or whitespace-only path, or a directory that does not exist, fails.
                    // A valid path is replaced by FileSystemUtilities.GetDirectoryFullPath, so the
                    // caller receives that form.
                    if (!string.IsNullOrEmpty(txt_Path.Text.Trim()) && Directory.Exists(txt_Path.Text))
                    {
                        valid = true;
                        txt_Path.Text = FileSystemUtilities.GetDirectoryFullPath(txt_Path.Text);
                    }

                    if (!valid)
                    {
                        MessageBox.Show("Please select a valid path");
                        // Cancelling the close keeps the dialog open so the user can correct the
                        // path.
                        e.Cancel = true;
                    }

                }
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Method required for support in Visual Studio .NET Windows Forms project.
        /// </summary>
        private void InitializeComponent()
        {
            this.txt_Path = new System.Windows.Forms.TextBox();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Accept = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbtn_chkDifferentFolder = new System.Windows.Forms.RadioButton();
            this.lbl_description = new System.Windows.Forms.Label();
            this.rbtn_CheckIniFiles = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_Path
            // 
            this.txt_Path.Location = new System.Drawing.Point(27, 88);
            this.txt_Path.Name = "txt_Path";
            this.txt_Path.Size = new System.Drawing.Size(320, 20);
            this.txt_Path.TabIndex = 3;
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(356, 86);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 4;
            this.btn_Browse.Text = "&Browse...";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(238, 129);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new System.Drawing.Point(127, 129);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(75, 23);
            this.btn_Accept.TabIndex = 5;
            this.btn_Accept.Text = "&OK";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txt_Path);
            this.panel1.Controls.Add(this.btn_Browse);
            this.panel1.Controls.Add(this.rbtn_chkDifferentFolder);
            this.panel1.Controls.Add(this.lbl_description);
            this.panel1.Controls.Add(this.rbtn_CheckIniFiles);
            this.panel1.Controls.Add(this.btn_Accept);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Location = new System.Drawing.Point(8, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 158);
            this.panel1.TabIndex = 0;
            // 
            // rbtn_chkDifferentFolder
            // 
            this.rbtn_chkDifferentFolder.AutoSize = true;
            this.rbtn_chkDifferentFolder.Location = new System.Drawing.Point(9, 59);
            this.rbtn_chkDifferentFolder.Name = "rbtn_chkDifferentFolder";
            this.rbtn_chkDifferentFolder.Size = new System.Drawing.Size(102, 17);
            this.rbtn_chkDifferentFolder.TabIndex = 2;
            this.rbtn_chkDifferentFolder.TabStop = true;
            this.rbtn_chkDifferentFolder.Text = "A different folder";
            this.rbtn_chkDifferentFolder.UseVisualStyleBackColor = true;
            this.rbtn_chkDifferentFolder.CheckedChanged +=new EventHandler(rbtn_CheckedChanged);
            // 
            // lbl_description
            // 
            this.lbl_description.AutoSize = true;
            this.lbl_description.Location = new System.Drawing.Point(6, 9);
            this.lbl_description.Name = "lbl_description";
            this.lbl_description.Size = new System.Drawing.Size(0, 13);
            this.lbl_description.TabIndex = 0;
            // 
            // rbtn_CheckIniFiles
            // 
            this.rbtn_CheckIniFiles.AutoSize = true;
            this.rbtn_CheckIniFiles.Location = new System.Drawing.Point(9, 36);
            this.rbtn_CheckIniFiles.Name = "rbtn_CheckIniFiles";
            this.rbtn_CheckIniFiles.Size = new System.Drawing.Size(207, 17);
            this.rbtn_CheckIniFiles.TabIndex = 1;
            this.rbtn_CheckIniFiles.TabStop = true;
            this.rbtn_CheckIniFiles.Text = "The data path in the Zenvato or Tallyworks 50 ini files";
            this.rbtn_CheckIniFiles.UseVisualStyleBackColor = true;
            this.rbtn_CheckIniFiles.CheckedChanged +=new EventHandler(rbtn_CheckedChanged);
            // 
            // FolderBrowserDlg
            // 
            this.AcceptButton = this.btn_Accept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(458, 173);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderBrowserDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
   }
}
