/*
 * A Windows Forms window with three tabs: one runs activation and shows the resulting log, one
 * reads the license key state from the database server, and one shows a hardware signature string.
 * The key-state tab calls ActivationManager and fills a summary grid, a raw grid and an XML text
 * box from one license list. Three radio buttons choose which of these three stacked views is
 * visible. Activation reads the data path and serial number from the ini info and resolves a
 * server name. It applies the key directly only for a local data path, then runs the remote
 * activation controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Licensing;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Activation;
using Sage.Zenvato.BusinessLogic.Liscensing;

namespace Sage.Zenvato.DorveNix
{
    public class Activation : Form
    {
        public Activation()
        {
            InitializeComponent();
            // Checking the summary button here also raises its CheckedChanged handler, since the
            // handler is already wired; the three calls below leave only the summary grid visible
            // at start.
            this.radioButton_gui.Checked = true;
            this.richTextBoxKeyStateXML.Hide();
            this.dataGridViewPvKeys.Hide();
            this.dataGridViewSummary.Show();
        }

        private void CheckKeyStateBtn_Click(object sender, EventArgs e)
        {
			ActivationManager activationMgr = new ActivationManager();
			
            // This call also sets PKY_Info and LocalLicenseList on the same instance, so it must
            // run before the properties are read below.
            PervasiveActivationKeyState ActivationStatus = activationMgr.CheckDBKeyStateForOpen();

            // The views are refilled for every result except the no-key case, where
            // ValidateDBKeyState returns before storing a license list.
            if (ActivationStatus != PervasiveActivationKeyState.XML_NoKeyError)
            {
				// assign fields
				richTextBoxKeyStateXML.Text = activationMgr.PKY_Info;
                dataGridViewPvKeys.DataSource = activationMgr.ConvertXmlNodeListToDataTableRaw(activationMgr.LocalLicenseList);
                dataGridViewSummary.DataSource = activationMgr.ConvertXmlNodeListToDataTableGUI(activationMgr.LocalLicenseList);
            }

            // Any state other than Active, including Error, enables the activate button.
            if (ActivationStatus != PervasiveActivationKeyState.Active)
            {
                ActivateBtn.Enabled = true;
            }
        }

        private void Activate_Click(object sender, EventArgs e)
        {
            // The current cursor is saved so the finally block can restore it on every exit path.
            Cursor currentCursor = Cursor.Current;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				Sage50IniInfo iniInfo = new Sage50IniInfo();
				
				// A fixed, removable, optical or RAM drive gives the local machine name, a network
				// path gives its host, and any other path gives an empty string.
				string serverName = ActivationManager.GetServerNameForPath(ActivationManager.AddTrailingBackslash(iniInfo.DataPath));

				bool applyKeySuccess = false; 
				
				if (Sage.Zenvato.Common.ZenvatoPaths.GetPathType(Sage.Zenvato.Common.ZenvatoPaths.DataPath) == Sage.Zenvato.Common.ZenvatoPaths.PathType.Local)
				{
					applyKeySuccess = Sage.Zenvato.BusinessLogic.Liscensing.Sage50Licensing.DirectApplyPervasiveKey(iniInfo.SerialNumber, serverName, 
						Sage.Zenvato.BusinessLogic.ApplicationLogic.DirectActivationModel.Logger);
				}
				else
				{
					//This line is just a place holder. If the datapath isn't local, applyKeySuccess initially would be false. To avoid 
					//inadvertent failures in the future, I am setting this to true and logging a message.
					applyKeySuccess = true;
					Sage.Zenvato.BusinessLogic.ApplicationLogic.DirectActivationModel.Logger.Log("DirectApplyPervasiveKey: Please start Sage 50 on the server if necessary.");
				}

				DirectActivationController controller = new DirectActivationController(iniInfo.SerialNumber, serverName);
                bool activationSuccess = controller.RemoteActivationHandler();
				
				// Both flags must be true; for a non-local data path this reduces to the
				// controller's result alone.
				if (applyKeySuccess && (activationSuccess == true))
				{
					MessageBox.Show("Activation Success - Launch Sage 50 to complete the product activation.", "Sage 50 Remote Activation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					MessageBox.Show("Activation Failed - Check Log", "Sage 50 Remote Activation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}				
				// The log file is reloaded as plain text after either message, so failures can be
				// read on the same tab.
				richTextBoxPeachLog.LoadFile(Sage.Zenvato.BusinessLogic.ApplicationLogic.DirectActivationModel.ActivationLog, RichTextBoxStreamType.PlainText);
			}
			catch (Exception)
			{
				// Any exception ends the handler with no message box and no log reload, while the
				// finally block still restores the cursor.
				return;
			}
			finally
			{
				Cursor.Current = currentCursor;
			}
        }

        private void HardwareSigBtn_Click(object sender, EventArgs e)
        {
            string hwSig = PervasiveLicense.GetPervasiveLicenseData();
            richTextBoxHardwareSig.Text = hwSig;
        }

        /// <summary>
        /// Each view handler ignores the sender's Checked value, so it also runs when its button is
        /// unchecked.
        /// </summary>
        private void radioButton_guilcadm_CheckedChanged(object sender, EventArgs e)
        {
            this.richTextBoxKeyStateXML.Hide();
            this.dataGridViewPvKeys.Hide();
            this.dataGridViewSummary.Show();
        }

        private void radioButtonDataTable_CheckedChanged(object sender, EventArgs e)
        {
            this.richTextBoxKeyStateXML.Hide();
            this.dataGridViewPvKeys.Show();
            this.dataGridViewSummary.Hide();
        }

        private void radioButtonRawXML_CheckedChanged(object sender, EventArgs e)
        {
            this.richTextBoxKeyStateXML.Show();
            this.dataGridViewPvKeys.Hide();
            this.dataGridViewSummary.Hide();
        }

		#region Designer generated code

		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// The raw XML box and both grids share location (14, 85) and size 723 by 157, so
		/// visibility alone decides which one the user sees.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabView = new System.Windows.Forms.TabControl();
			this.ActivationTab = new System.Windows.Forms.TabPage();
			this.richTextBoxPeachLog = new System.Windows.Forms.RichTextBox();
			this.ActivateBtn = new System.Windows.Forms.Button();
			this.KeyStatusTab = new System.Windows.Forms.TabPage();
			this.dataGridViewSummary = new System.Windows.Forms.DataGridView();
			this.radioButton_gui = new System.Windows.Forms.RadioButton();
			this.radioButtonDataTable = new System.Windows.Forms.RadioButton();
			this.radioButtonRawXML = new System.Windows.Forms.RadioButton();
			this.richTextBoxKeyStateXML = new System.Windows.Forms.RichTextBox();
			this.dataGridViewPvKeys = new System.Windows.Forms.DataGridView();
			this.CheckKeyStateBtn = new System.Windows.Forms.Button();
			this.tabHardwareSig = new System.Windows.Forms.TabPage();
			this.richTextBoxHardwareSig = new System.Windows.Forms.RichTextBox();
			this.HardwareSigBtn = new System.Windows.Forms.Button();
			this.tabView.SuspendLayout();
			this.ActivationTab.SuspendLayout();
			this.KeyStatusTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewSummary)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPvKeys)).BeginInit();
			this.tabHardwareSig.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabView
			// 
			this.tabView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabView.Controls.Add(this.ActivationTab);
			this.tabView.Controls.Add(this.KeyStatusTab);
			this.tabView.Controls.Add(this.tabHardwareSig);
			this.tabView.Location = new System.Drawing.Point(13, 13);
			this.tabView.Name = "tabView";
			this.tabView.SelectedIndex = 0;
			this.tabView.Size = new System.Drawing.Size(759, 277);
			this.tabView.TabIndex = 0;
			// 
			// ActivationTab
			// 
			this.ActivationTab.Controls.Add(this.richTextBoxPeachLog);
			this.ActivationTab.Controls.Add(this.ActivateBtn);
			this.ActivationTab.Location = new System.Drawing.Point(4, 22);
			this.ActivationTab.Name = "ActivationTab";
			this.ActivationTab.Padding = new System.Windows.Forms.Padding(3);
			this.ActivationTab.Size = new System.Drawing.Size(751, 251);
			this.ActivationTab.TabIndex = 4;
			this.ActivationTab.Text = "Sage 50 Activation";
			this.ActivationTab.UseVisualStyleBackColor = true;
			// 
			// richTextBoxPeachLog
			// 
			this.richTextBoxPeachLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBoxPeachLog.Location = new System.Drawing.Point(15, 56);
			this.richTextBoxPeachLog.Name = "richTextBoxPeachLog";
			this.richTextBoxPeachLog.ReadOnly = true;
			this.richTextBoxPeachLog.Size = new System.Drawing.Size(717, 159);
			this.richTextBoxPeachLog.TabIndex = 1;
			this.richTextBoxPeachLog.Text = "";
			// 
			// ActivateBtn
			// 
			this.ActivateBtn.Location = new System.Drawing.Point(15, 17);
			this.ActivateBtn.Name = "ActivateBtn";
			this.ActivateBtn.Size = new System.Drawing.Size(170, 23);
			this.ActivateBtn.TabIndex = 0;
			this.ActivateBtn.Text = "Activate";
			this.ActivateBtn.UseVisualStyleBackColor = true;
			this.ActivateBtn.Click += new System.EventHandler(this.Activate_Click);
			// 
			// KeyStatusTab
			// 
			this.KeyStatusTab.Controls.Add(this.dataGridViewSummary);
			this.KeyStatusTab.Controls.Add(this.radioButton_gui);
			this.KeyStatusTab.Controls.Add(this.radioButtonDataTable);
			this.KeyStatusTab.Controls.Add(this.radioButtonRawXML);
			this.KeyStatusTab.Controls.Add(this.richTextBoxKeyStateXML);
			this.KeyStatusTab.Controls.Add(this.dataGridViewPvKeys);
			this.KeyStatusTab.Controls.Add(this.CheckKeyStateBtn);
			this.KeyStatusTab.Location = new System.Drawing.Point(4, 22);
			this.KeyStatusTab.Name = "KeyStatusTab";
			this.KeyStatusTab.Size = new System.Drawing.Size(751, 251);
			this.KeyStatusTab.TabIndex = 5;
			this.KeyStatusTab.Text = "Key Status";
			this.KeyStatusTab.UseVisualStyleBackColor = true;
			// 
			// dataGridViewSummary
			// 
			this.dataGridViewSummary.AllowUserToAddRows = false;
			this.dataGridViewSummary.AllowUserToDeleteRows = false;
			this.dataGridViewSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewSummary.Location = new System.Drawing.Point(14, 85);
			this.dataGridViewSummary.Name = "dataGridViewSummary";
			this.dataGridViewSummary.ReadOnly = true;
			this.dataGridViewSummary.Size = new System.Drawing.Size(723, 157);
			this.dataGridViewSummary.TabIndex = 11;
			// 
			// radioButton_gui
			// 
			this.radioButton_gui.AutoSize = true;
			this.radioButton_gui.Location = new System.Drawing.Point(221, 57);
			this.radioButton_gui.Name = "radioButton_gui";
			this.radioButton_gui.Size = new System.Drawing.Size(68, 17);
			this.radioButton_gui.TabIndex = 10;
			this.radioButton_gui.TabStop = true;
			this.radioButton_gui.Text = "Summary";
			this.radioButton_gui.UseVisualStyleBackColor = true;
			this.radioButton_gui.CheckedChanged += new System.EventHandler(this.radioButton_guilcadm_CheckedChanged);
			// 
			// radioButtonDataTable
			// 
			this.radioButtonDataTable.AutoSize = true;
			this.radioButtonDataTable.Location = new System.Drawing.Point(221, 33);
			this.radioButtonDataTable.Name = "radioButtonDataTable";
			this.radioButtonDataTable.Size = new System.Drawing.Size(78, 17);
			this.radioButtonDataTable.TabIndex = 9;
			this.radioButtonDataTable.TabStop = true;
			this.radioButtonDataTable.Text = "Data Table";
			this.radioButtonDataTable.UseVisualStyleBackColor = true;
			this.radioButtonDataTable.CheckedChanged += new System.EventHandler(this.radioButtonDataTable_CheckedChanged);
			// 
			// radioButtonRawXML
			// 
			this.radioButtonRawXML.AutoSize = true;
			this.radioButtonRawXML.Location = new System.Drawing.Point(221, 10);
			this.radioButtonRawXML.Name = "radioButtonRawXML";
			this.radioButtonRawXML.Size = new System.Drawing.Size(72, 17);
			this.radioButtonRawXML.TabIndex = 8;
			this.radioButtonRawXML.TabStop = true;
			this.radioButtonRawXML.Text = "Raw XML";
			this.radioButtonRawXML.UseVisualStyleBackColor = true;
			this.radioButtonRawXML.CheckedChanged += new System.EventHandler(this.radioButtonRawXML_CheckedChanged);
			// 
			// richTextBoxKeyStateXML
			// 
			this.richTextBoxKeyStateXML.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBoxKeyStateXML.Location = new System.Drawing.Point(14, 85);
			this.richTextBoxKeyStateXML.Name = "richTextBoxKeyStateXML";
			this.richTextBoxKeyStateXML.ReadOnly = true;
			this.richTextBoxKeyStateXML.Size = new System.Drawing.Size(723, 157);
			this.richTextBoxKeyStateXML.TabIndex = 4;
			this.richTextBoxKeyStateXML.Text = "";
			// 
			// dataGridViewPvKeys
			// 
			this.dataGridViewPvKeys.AllowUserToDeleteRows = false;
			this.dataGridViewPvKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewPvKeys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewPvKeys.Location = new System.Drawing.Point(14, 85);
			this.dataGridViewPvKeys.Name = "dataGridViewPvKeys";
			this.dataGridViewPvKeys.ReadOnly = true;
			this.dataGridViewPvKeys.Size = new System.Drawing.Size(723, 157);
			this.dataGridViewPvKeys.TabIndex = 3;
			// 
			// CheckKeyStateBtn
			// 
			this.CheckKeyStateBtn.Location = new System.Drawing.Point(14, 17);
			this.CheckKeyStateBtn.Name = "CheckKeyStateBtn";
			this.CheckKeyStateBtn.Size = new System.Drawing.Size(170, 23);
			this.CheckKeyStateBtn.TabIndex = 2;
			this.CheckKeyStateBtn.Text = "Check Key State";
			this.CheckKeyStateBtn.UseVisualStyleBackColor = true;
			this.CheckKeyStateBtn.Click += new System.EventHandler(this.CheckKeyStateBtn_Click);
			// 
			// tabHardwareSig
			// 
			this.tabHardwareSig.Controls.Add(this.richTextBoxHardwareSig);
			this.tabHardwareSig.Controls.Add(this.HardwareSigBtn);
			this.tabHardwareSig.Location = new System.Drawing.Point(4, 22);
			this.tabHardwareSig.Name = "tabHardwareSig";
			this.tabHardwareSig.Size = new System.Drawing.Size(751, 251);
			this.tabHardwareSig.TabIndex = 6;
			this.tabHardwareSig.Text = "Hardware Signature";
			this.tabHardwareSig.UseVisualStyleBackColor = true;
			// 
			// richTextBoxHardwareSig
			// 
			this.richTextBoxHardwareSig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBoxHardwareSig.Location = new System.Drawing.Point(15, 59);
			this.richTextBoxHardwareSig.Name = "richTextBoxHardwareSig";
			this.richTextBoxHardwareSig.ReadOnly = true;
			this.richTextBoxHardwareSig.Size = new System.Drawing.Size(719, 146);
			this.richTextBoxHardwareSig.TabIndex = 2;
			this.richTextBoxHardwareSig.Text = "";
			// 
			// HardwareSigBtn
			// 
			this.HardwareSigBtn.Location = new System.Drawing.Point(15, 18);
			this.HardwareSigBtn.Name = "HardwareSigBtn";
			this.HardwareSigBtn.Size = new System.Drawing.Size(170, 23);
			this.HardwareSigBtn.TabIndex = 1;
			this.HardwareSigBtn.Text = "Hardware Signature";
			this.HardwareSigBtn.UseVisualStyleBackColor = true;
			this.HardwareSigBtn.Click += new System.EventHandler(this.HardwareSigBtn_Click);
			// 
			// Activation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 302);
			this.Controls.Add(this.tabView);
			this.Name = "Activation";
			this.Text = "Sage 50 Remote Activation";
			this.tabView.ResumeLayout(false);
			this.ActivationTab.ResumeLayout(false);
			this.KeyStatusTab.ResumeLayout(false);
			this.KeyStatusTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewSummary)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPvKeys)).EndInit();
			this.tabHardwareSig.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tabView;
		private System.Windows.Forms.TabPage ActivationTab;
		private System.Windows.Forms.Button ActivateBtn;
		private System.Windows.Forms.TabPage KeyStatusTab;
		private System.Windows.Forms.Button CheckKeyStateBtn;
		private System.Windows.Forms.DataGridView dataGridViewPvKeys;
		private System.Windows.Forms.RichTextBox richTextBoxPeachLog;
		private System.Windows.Forms.TabPage tabHardwareSig;
		private System.Windows.Forms.RichTextBox richTextBoxHardwareSig;
		private System.Windows.Forms.Button HardwareSigBtn;
		private System.Windows.Forms.RichTextBox richTextBoxKeyStateXML;
		private System.Windows.Forms.RadioButton radioButton_gui;
		private System.Windows.Forms.RadioButton radioButtonDataTable;
		private System.Windows.Forms.RadioButton radioButtonRawXML;
		private System.Windows.Forms.DataGridView dataGridViewSummary;
		
		#endregion
	}
}
