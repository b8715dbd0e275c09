namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
	partial class ProcessFlowPanel
	{
        Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink m_linkLabelAddStatus;
        Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink m_linkLabelAddNote;
        Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink m_linkLabelHelp;
        System.Windows.Forms.Panel panel2;
        System.Windows.Forms.Label m_labelShowNotes;
        System.Windows.Forms.RadioButton m_radioBtnRecentNote;
        System.Windows.Forms.RadioButton m_radioBtnAllNotes;
        System.Windows.Forms.Panel m_panelNotesField;
        System.Windows.Forms.RichTextBox m_richTextBoxStatusNotes;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        System.Windows.Forms.ComboBox m_comboBoxAssignedTo;
        System.Windows.Forms.ComboBox m_comboBoxTrackingStatus;
        System.Windows.Forms.Label m_labelStatusNotes;
        System.Windows.Forms.Label m_labelAssignedTo;
        System.Windows.Forms.Label m_labelTrackingStatus;

        // History Tab
        System.Windows.Forms.RichTextBox m_richTextBoxHistoryNotes;
        System.Windows.Forms.CheckBox m_chkBoxNotes;
        System.Windows.Forms.CheckBox m_chkBoxAssigned;
        System.Windows.Forms.CheckBox m_chkBoxStatus;
        System.Windows.Forms.Label m_labelShowChanges;
        System.Windows.Forms.Label m_labelNotes;

        // P/l panel close button   
        ClosePanelButton m_closeButton;
        
        // Other UI controls
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Panel m_panelShowHideBufferTopBorder3;
        System.Windows.Forms.Panel m_panelShowHideBufferTopBorder4;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        System.Windows.Forms.TextBox m_textBoxNextStep;
        System.Windows.Forms.Label m_labelNextStep;
        Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink m_linkLabelWFNotif;
        UsingTrackItControl m_usingTrackIt;
        System.Windows.Forms.TabControl m_tabControlWorkflow;
        System.Windows.Forms.TabPage m_tabPageStatus;
        System.Windows.Forms.TabPage m_tabPageHistory;

        private System.ComponentModel.IContainer components;
        
        System.Windows.Forms.Panel m_panelTrackIt;
        System.Windows.Forms.ContextMenu m_contextMenuStatusNotes;
        System.Windows.Forms.MenuItem m_copyStatusNotesContextMenuItem;
        System.Windows.Forms.MenuItem m_statusNotesContextMenuSeparator;
        System.Windows.Forms.MenuItem m_selectAllStatusNotesContextMenuItem;
        System.Windows.Forms.ContextMenu m_contextMenuHistoryNotes;
        System.Windows.Forms.MenuItem m_copyHistoryNotesContextMenuItem;
        System.Windows.Forms.MenuItem m_historyNotesContextMenuSeparator;
        System.Windows.Forms.MenuItem m_selectAllHistoryNotesContextMenuItem;

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelTrackIt = new System.Windows.Forms.Panel();
            this.m_closeButton = new ClosePanelButton(this.components);
            this.m_textBoxNextStep = new System.Windows.Forms.TextBox();
            this.m_labelNextStep = new System.Windows.Forms.Label();
            this.m_tabControlWorkflow = new System.Windows.Forms.TabControl();
            this.m_tabPageStatus = new System.Windows.Forms.TabPage();
            this.m_linkLabelAddNote = new Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink();
            this.m_linkLabelAddStatus = new Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_labelShowNotes = new System.Windows.Forms.Label();
            this.m_radioBtnRecentNote = new System.Windows.Forms.RadioButton();
            this.m_radioBtnAllNotes = new System.Windows.Forms.RadioButton();
            this.m_panelNotesField = new System.Windows.Forms.Panel();
            this.m_richTextBoxStatusNotes = new System.Windows.Forms.RichTextBox();
            this.m_linkLabelHelp = new Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink();
            this.m_comboBoxAssignedTo = new System.Windows.Forms.ComboBox();
            this.m_comboBoxTrackingStatus = new System.Windows.Forms.ComboBox();
            this.m_labelStatusNotes = new System.Windows.Forms.Label();
            this.m_labelAssignedTo = new System.Windows.Forms.Label();
            this.m_labelTrackingStatus = new System.Windows.Forms.Label();
            this.m_tabPageHistory = new System.Windows.Forms.TabPage();
            this.m_richTextBoxHistoryNotes = new System.Windows.Forms.RichTextBox();
            this.m_chkBoxNotes = new System.Windows.Forms.CheckBox();
            this.m_chkBoxAssigned = new System.Windows.Forms.CheckBox();
            this.m_chkBoxStatus = new System.Windows.Forms.CheckBox();
            this.m_labelShowChanges = new System.Windows.Forms.Label();
            this.m_labelNotes = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_panelShowHideBufferTopBorder3 = new System.Windows.Forms.Panel();
            this.m_panelShowHideBufferTopBorder4 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_linkLabelWFNotif = new Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink();
            this.m_usingTrackIt = new UsingTrackItControl();
            this.m_contextMenuStatusNotes = new System.Windows.Forms.ContextMenu();
            this.m_copyStatusNotesContextMenuItem = new System.Windows.Forms.MenuItem();
            this.m_statusNotesContextMenuSeparator = new System.Windows.Forms.MenuItem();
            this.m_selectAllStatusNotesContextMenuItem = new System.Windows.Forms.MenuItem();
            this.m_contextMenuHistoryNotes = new System.Windows.Forms.ContextMenu();
            this.m_copyHistoryNotesContextMenuItem = new System.Windows.Forms.MenuItem();
            this.m_historyNotesContextMenuSeparator = new System.Windows.Forms.MenuItem();
            this.m_selectAllHistoryNotesContextMenuItem = new System.Windows.Forms.MenuItem();
            this.m_panelTrackIt.SuspendLayout();
            this.m_tabControlWorkflow.SuspendLayout();
            this.m_tabPageStatus.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.m_panelNotesField.SuspendLayout();
            this.m_tabPageHistory.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTrackIt
            // 
            this.m_panelTrackIt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelTrackIt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.m_panelTrackIt.Controls.Add(this.m_closeButton);
            this.m_panelTrackIt.Location = new System.Drawing.Point(0, 35);
            this.m_panelTrackIt.Name = "m_panelTrackIt";
            this.m_panelTrackIt.Size = new System.Drawing.Size(205, 24);
            this.m_panelTrackIt.TabIndex = 5;
            // 
            // m_closeButton
            // 
            this.m_closeButton.BackColor = System.Drawing.Color.Transparent;
            this.m_closeButton.Location = new System.Drawing.Point(180, 2);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(18, 20);
            this.m_closeButton.TabIndex = 0;
            this.m_closeButton.TabStop = false;
            // 
            // m_textBoxNextStep
            // 
            this.m_textBoxNextStep.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxNextStep.Location = new System.Drawing.Point(0, 22);
            this.m_textBoxNextStep.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBoxNextStep.Multiline = true;
            this.m_textBoxNextStep.Name = "m_textBoxNextStep";
            this.m_textBoxNextStep.ReadOnly = true;
            this.m_textBoxNextStep.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_textBoxNextStep.Size = new System.Drawing.Size(185, 69);
            this.m_textBoxNextStep.TabIndex = 1;
            this.m_textBoxNextStep.TabStop = false;
            // 
            // m_labelNextStep
            // 
            this.m_labelNextStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelNextStep.AutoSize = true;
            this.m_labelNextStep.Location = new System.Drawing.Point(0, 9);
            this.m_labelNextStep.Margin = new System.Windows.Forms.Padding(0);
            this.m_labelNextStep.Name = "m_labelNextStep";
            this.m_labelNextStep.Size = new System.Drawing.Size(62, 13);
            this.m_labelNextStep.TabIndex = 2;
            this.m_labelNextStep.Text = "Next Steps:";
            this.m_labelNextStep.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_tabControlWorkflow
            // 
            this.m_tabControlWorkflow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tabControlWorkflow.Controls.Add(this.m_tabPageStatus);
            this.m_tabControlWorkflow.Controls.Add(this.m_tabPageHistory);
            this.m_tabControlWorkflow.Location = new System.Drawing.Point(9, 64);
            this.m_tabControlWorkflow.Name = "m_tabControlWorkflow";
            this.m_tabControlWorkflow.SelectedIndex = 0;
            this.m_tabControlWorkflow.Size = new System.Drawing.Size(187, 362);
            this.m_tabControlWorkflow.TabIndex = 0;
            // 
            // m_tabPageStatus
            // 
            this.m_tabPageStatus.Controls.Add(this.m_linkLabelAddNote);
            this.m_tabPageStatus.Controls.Add(this.m_linkLabelAddStatus);
            this.m_tabPageStatus.Controls.Add(this.tableLayoutPanel1);
            this.m_tabPageStatus.Controls.Add(this.m_linkLabelHelp);
            this.m_tabPageStatus.Controls.Add(this.m_comboBoxAssignedTo);
            this.m_tabPageStatus.Controls.Add(this.m_comboBoxTrackingStatus);
            this.m_tabPageStatus.Controls.Add(this.m_labelStatusNotes);
            this.m_tabPageStatus.Controls.Add(this.m_labelAssignedTo);
            this.m_tabPageStatus.Controls.Add(this.m_labelTrackingStatus);
            this.m_tabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.m_tabPageStatus.Name = "m_tabPageStatus";
            this.m_tabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageStatus.Size = new System.Drawing.Size(179, 336);
            this.m_tabPageStatus.TabIndex = 0;
            this.m_tabPageStatus.Text = "Status";
            this.m_tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelAddNote
            // 
            this.m_linkLabelAddNote.AutoSize = true;
            this.m_linkLabelAddNote.BackColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddNote.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_linkLabelAddNote.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Underline);
            this.m_linkLabelAddNote.ForeColor = System.Drawing.Color.Blue;
            this.m_linkLabelAddNote.HoverBG = true;
            this.m_linkLabelAddNote.HoverBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddNote.HoverColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddNote.HoverFGColor = System.Drawing.Color.Orange;
            this.m_linkLabelAddNote.Location = new System.Drawing.Point(113, 132);
            this.m_linkLabelAddNote.Name = "m_linkLabelAddNote";
            this.m_linkLabelAddNote.OriginalBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddNote.OriginalFGColor = System.Drawing.Color.Blue;
            this.m_linkLabelAddNote.Size = new System.Drawing.Size(60, 13);
            this.m_linkLabelAddNote.TabIndex = 14;
            this.m_linkLabelAddNote.TabStop = true;
            this.m_linkLabelAddNote.Text = "Add or edit";
            // 
            // m_linkLabelAddStatus
            // 
            this.m_linkLabelAddStatus.AutoSize = true;
            this.m_linkLabelAddStatus.BackColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddStatus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_linkLabelAddStatus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Underline);
            this.m_linkLabelAddStatus.ForeColor = System.Drawing.Color.Blue;
            this.m_linkLabelAddStatus.HoverBG = true;
            this.m_linkLabelAddStatus.HoverBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddStatus.HoverColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddStatus.HoverFGColor = System.Drawing.Color.Orange;
            this.m_linkLabelAddStatus.Location = new System.Drawing.Point(113, 15);
            this.m_linkLabelAddStatus.Name = "m_linkLabelAddStatus";
            this.m_linkLabelAddStatus.OriginalBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelAddStatus.OriginalFGColor = System.Drawing.Color.Blue;
            this.m_linkLabelAddStatus.Size = new System.Drawing.Size(60, 13);
            this.m_linkLabelAddStatus.TabIndex = 13;
            this.m_linkLabelAddStatus.TabStop = true;
            this.m_linkLabelAddStatus.Text = "Add or edit";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_panelNotesField, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 153);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 68.5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(168, 180);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.m_labelShowNotes);
            this.panel2.Controls.Add(this.m_radioBtnRecentNote);
            this.panel2.Controls.Add(this.m_radioBtnAllNotes);
            this.panel2.Location = new System.Drawing.Point(5, 128);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(158, 52);
            this.panel2.TabIndex = 7;
            // 
            // m_labelShowNotes
            // 
            this.m_labelShowNotes.AutoSize = true;
            this.m_labelShowNotes.Location = new System.Drawing.Point(2, 12);
            this.m_labelShowNotes.Margin = new System.Windows.Forms.Padding(0);
            this.m_labelShowNotes.Name = "m_labelShowNotes";
            this.m_labelShowNotes.Size = new System.Drawing.Size(37, 13);
            this.m_labelShowNotes.TabIndex = 6;
            this.m_labelShowNotes.Text = "Show:";
            // 
            // m_radioBtnRecentNote
            // 
            this.m_radioBtnRecentNote.Location = new System.Drawing.Point(41, 28);
            this.m_radioBtnRecentNote.Name = "m_radioBtnRecentNote";
            this.m_radioBtnRecentNote.Size = new System.Drawing.Size(115, 17);
            this.m_radioBtnRecentNote.TabIndex = 8;
            this.m_radioBtnRecentNote.TabStop = true;
            this.m_radioBtnRecentNote.Text = "&Most recent note";
            this.m_radioBtnRecentNote.UseVisualStyleBackColor = true;
            // 
            // m_radioBtnAllNotes
            // 
            this.m_radioBtnAllNotes.AutoSize = true;
            this.m_radioBtnAllNotes.Checked = true;
            this.m_radioBtnAllNotes.Location = new System.Drawing.Point(41, 10);
            this.m_radioBtnAllNotes.Name = "m_radioBtnAllNotes";
            this.m_radioBtnAllNotes.Size = new System.Drawing.Size(65, 17);
            this.m_radioBtnAllNotes.TabIndex = 7;
            this.m_radioBtnAllNotes.TabStop = true;
            this.m_radioBtnAllNotes.Text = "&All notes";
            this.m_radioBtnAllNotes.UseVisualStyleBackColor = true;
            // 
            // m_panelNotesField
            // 
            this.m_panelNotesField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelNotesField.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelNotesField.Controls.Add(this.m_richTextBoxStatusNotes);
            this.m_panelNotesField.Location = new System.Drawing.Point(5, 0);
            this.m_panelNotesField.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelNotesField.Name = "m_panelNotesField";
            this.m_panelNotesField.Size = new System.Drawing.Size(158, 128);
            this.m_panelNotesField.TabIndex = 5;
            // 
            // m_richTextBoxStatusNotes
            // 
            this.m_richTextBoxStatusNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_richTextBoxStatusNotes.BackColor = System.Drawing.SystemColors.Window;
            this.m_richTextBoxStatusNotes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_richTextBoxStatusNotes.Location = new System.Drawing.Point(0, 0);
            this.m_richTextBoxStatusNotes.Margin = new System.Windows.Forms.Padding(0);
            this.m_richTextBoxStatusNotes.Name = "m_richTextBoxStatusNotes";
            this.m_richTextBoxStatusNotes.ReadOnly = true;
            this.m_richTextBoxStatusNotes.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.m_richTextBoxStatusNotes.Size = new System.Drawing.Size(157, 126);
            this.m_richTextBoxStatusNotes.TabIndex = 6;
            this.m_richTextBoxStatusNotes.TabStop = false;
            this.m_richTextBoxStatusNotes.Text = "";
            this.m_richTextBoxStatusNotes.ContextMenu = m_contextMenuStatusNotes;
            // 
            // m_linkLabelHelp
            // 
            this.m_linkLabelHelp.AutoSize = true;
            this.m_linkLabelHelp.BackColor = System.Drawing.Color.Transparent;
            this.m_linkLabelHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_linkLabelHelp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Underline);
            this.m_linkLabelHelp.ForeColor = System.Drawing.Color.Blue;
            this.m_linkLabelHelp.HoverBG = true;
            this.m_linkLabelHelp.HoverBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelHelp.HoverColor = System.Drawing.Color.Transparent;
            this.m_linkLabelHelp.HoverFGColor = System.Drawing.Color.Orange;
            this.m_linkLabelHelp.Location = new System.Drawing.Point(37, 107);
            this.m_linkLabelHelp.Name = "m_linkLabelHelp";
            this.m_linkLabelHelp.OriginalBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelHelp.OriginalFGColor = System.Drawing.Color.Blue;
            this.m_linkLabelHelp.Size = new System.Drawing.Size(136, 13);
            this.m_linkLabelHelp.TabIndex = 2;
            this.m_linkLabelHelp.TabStop = true;
            this.m_linkLabelHelp.Text = "How do I add an assignee?";
            // 
            // m_comboBoxAssignedTo
            // 
            this.m_comboBoxAssignedTo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxAssignedTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxAssignedTo.FormattingEnabled = true;
            this.m_comboBoxAssignedTo.Location = new System.Drawing.Point(11, 83);
            this.m_comboBoxAssignedTo.Name = "m_comboBoxAssignedTo";
            this.m_comboBoxAssignedTo.Size = new System.Drawing.Size(160, 21);
            this.m_comboBoxAssignedTo.TabIndex = 4;
            this.m_comboBoxAssignedTo.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.StatusAssigneeComboBox_DrawItem);
            // 
            // m_comboBoxTrackingStatus
            // 
            this.m_comboBoxTrackingStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxTrackingStatus.FormattingEnabled = true;
            this.m_comboBoxTrackingStatus.Location = new System.Drawing.Point(11, 34);
            this.m_comboBoxTrackingStatus.Name = "m_comboBoxTrackingStatus";
            this.m_comboBoxTrackingStatus.Size = new System.Drawing.Size(160, 21);
            this.m_comboBoxTrackingStatus.TabIndex = 2;
            // 
            // m_labelStatusNotes
            // 
            this.m_labelStatusNotes.AutoSize = true;
            this.m_labelStatusNotes.Location = new System.Drawing.Point(9, 132);
            this.m_labelStatusNotes.Name = "m_labelStatusNotes";
            this.m_labelStatusNotes.Size = new System.Drawing.Size(38, 13);
            this.m_labelStatusNotes.TabIndex = 4;
            this.m_labelStatusNotes.Text = "Notes:";
            // 
            // m_labelAssignedTo
            // 
            this.m_labelAssignedTo.AutoSize = true;
            this.m_labelAssignedTo.Location = new System.Drawing.Point(9, 65);
            this.m_labelAssignedTo.Name = "m_labelAssignedTo";
            this.m_labelAssignedTo.Size = new System.Drawing.Size(65, 13);
            this.m_labelAssignedTo.TabIndex = 3;
            this.m_labelAssignedTo.Text = "Assigned t&o:";
            // 
            // m_labelTrackingStatus
            // 
            this.m_labelTrackingStatus.AutoSize = true;
            this.m_labelTrackingStatus.Location = new System.Drawing.Point(9, 15);
            this.m_labelTrackingStatus.Name = "m_labelTrackingStatus";
            this.m_labelTrackingStatus.Size = new System.Drawing.Size(83, 13);
            this.m_labelTrackingStatus.TabIndex = 1;
            this.m_labelTrackingStatus.Text = "T&racking status:";
            // 
            // m_tabPageHistory
            // 
            this.m_tabPageHistory.Controls.Add(this.m_richTextBoxHistoryNotes);
            this.m_tabPageHistory.Controls.Add(this.m_chkBoxNotes);
            this.m_tabPageHistory.Controls.Add(this.m_chkBoxAssigned);
            this.m_tabPageHistory.Controls.Add(this.m_chkBoxStatus);
            this.m_tabPageHistory.Controls.Add(this.m_labelShowChanges);
            this.m_tabPageHistory.Controls.Add(this.m_labelNotes);
            this.m_tabPageHistory.Location = new System.Drawing.Point(4, 22);
            this.m_tabPageHistory.Name = "m_tabPageHistory";
            this.m_tabPageHistory.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageHistory.Size = new System.Drawing.Size(179, 336);
            this.m_tabPageHistory.TabIndex = 1;
            this.m_tabPageHistory.Text = "History";
            this.m_tabPageHistory.UseVisualStyleBackColor = true;
            // 
            // m_richTextBoxHistoryNotes
            // 
            this.m_richTextBoxHistoryNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_richTextBoxHistoryNotes.BackColor = System.Drawing.SystemColors.Window;
            this.m_richTextBoxHistoryNotes.Location = new System.Drawing.Point(14, 28);
            this.m_richTextBoxHistoryNotes.Name = "m_richTextBoxHistoryNotes";
            this.m_richTextBoxHistoryNotes.ReadOnly = true;
            this.m_richTextBoxHistoryNotes.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.m_richTextBoxHistoryNotes.Size = new System.Drawing.Size(155, 231);
            this.m_richTextBoxHistoryNotes.TabIndex = 0;
            this.m_richTextBoxHistoryNotes.TabStop = false;
            this.m_richTextBoxHistoryNotes.Text = "";
            this.m_richTextBoxHistoryNotes.ContextMenu = m_contextMenuHistoryNotes;
            // 
            // m_chkBoxNotes
            // 
            this.m_chkBoxNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkBoxNotes.AutoSize = true;
            this.m_chkBoxNotes.Checked = true;
            this.m_chkBoxNotes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkBoxNotes.Location = new System.Drawing.Point(11, 313);
            this.m_chkBoxNotes.Name = "m_chkBoxNotes";
            this.m_chkBoxNotes.Size = new System.Drawing.Size(54, 17);
            this.m_chkBoxNotes.TabIndex = 4;
            this.m_chkBoxNotes.Text = "Notes";
            this.m_chkBoxNotes.UseVisualStyleBackColor = true;
            // 
            // m_chkBoxAssigned
            // 
            this.m_chkBoxAssigned.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkBoxAssigned.AutoSize = true;
            this.m_chkBoxAssigned.Checked = true;
            this.m_chkBoxAssigned.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkBoxAssigned.Location = new System.Drawing.Point(11, 296);
            this.m_chkBoxAssigned.Name = "m_chkBoxAssigned";
            this.m_chkBoxAssigned.Size = new System.Drawing.Size(81, 17);
            this.m_chkBoxAssigned.TabIndex = 3;
            this.m_chkBoxAssigned.Text = "Assigned to";
            this.m_chkBoxAssigned.UseVisualStyleBackColor = true;
            // 
            // m_chkBoxStatus
            // 
            this.m_chkBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkBoxStatus.AutoSize = true;
            this.m_chkBoxStatus.Checked = true;
            this.m_chkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkBoxStatus.Location = new System.Drawing.Point(11, 279);
            this.m_chkBoxStatus.Name = "m_chkBoxStatus";
            this.m_chkBoxStatus.Size = new System.Drawing.Size(99, 17);
            this.m_chkBoxStatus.TabIndex = 2;
            this.m_chkBoxStatus.Text = "Tracking status";
            this.m_chkBoxStatus.UseVisualStyleBackColor = true;
            // 
            // m_labelShowChanges
            // 
            this.m_labelShowChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelShowChanges.AutoSize = true;
            this.m_labelShowChanges.Location = new System.Drawing.Point(11, 260);
            this.m_labelShowChanges.Name = "m_labelShowChanges";
            this.m_labelShowChanges.Size = new System.Drawing.Size(93, 13);
            this.m_labelShowChanges.TabIndex = 1;
            this.m_labelShowChanges.Text = "Show changes to:";
            // 
            // m_labelNotes
            // 
            this.m_labelNotes.AutoSize = true;
            this.m_labelNotes.Location = new System.Drawing.Point(11, 12);
            this.m_labelNotes.Name = "m_labelNotes";
            this.m_labelNotes.Size = new System.Drawing.Size(64, 13);
            this.m_labelNotes.TabIndex = 0;
            this.m_labelNotes.Text = "Change log:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panel1.Location = new System.Drawing.Point(0, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(30, 35);
            this.panel1.TabIndex = 2;
            // 
            // m_panelShowHideBufferTopBorder3
            // 
            this.m_panelShowHideBufferTopBorder3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.m_panelShowHideBufferTopBorder3.Location = new System.Drawing.Point(0, 0);
            this.m_panelShowHideBufferTopBorder3.Name = "m_panelShowHideBufferTopBorder3";
            this.m_panelShowHideBufferTopBorder3.Size = new System.Drawing.Size(205, 33);
            this.m_panelShowHideBufferTopBorder3.TabIndex = 9;
            // 
            // m_panelShowHideBufferTopBorder4
            // 
            this.m_panelShowHideBufferTopBorder4.BackColor = System.Drawing.Color.Black;
            this.m_panelShowHideBufferTopBorder4.Location = new System.Drawing.Point(0, 34);
            this.m_panelShowHideBufferTopBorder4.Name = "m_panelShowHideBufferTopBorder4";
            this.m_panelShowHideBufferTopBorder4.Size = new System.Drawing.Size(266, 1);
            this.m_panelShowHideBufferTopBorder4.TabIndex = 13;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.m_textBoxNextStep, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_linkLabelWFNotif, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.m_labelNextStep, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(10, 444);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 69F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(185, 120);
            this.tableLayoutPanel2.TabIndex = 14;
            // 
            // m_linkLabelWFNotif
            // 
            this.m_linkLabelWFNotif.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_linkLabelWFNotif.AutoSize = true;
            this.m_linkLabelWFNotif.BackColor = System.Drawing.Color.Transparent;
            this.m_linkLabelWFNotif.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_linkLabelWFNotif.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Underline);
            this.m_linkLabelWFNotif.ForeColor = System.Drawing.Color.Blue;
            this.m_linkLabelWFNotif.HoverBG = true;
            this.m_linkLabelWFNotif.HoverBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelWFNotif.HoverColor = System.Drawing.Color.Transparent;
            this.m_linkLabelWFNotif.HoverFGColor = System.Drawing.Color.Orange;
            this.m_linkLabelWFNotif.Location = new System.Drawing.Point(40, 99);
            this.m_linkLabelWFNotif.Name = "m_linkLabelWFNotif";
            this.m_linkLabelWFNotif.OriginalBGColor = System.Drawing.Color.Transparent;
            this.m_linkLabelWFNotif.OriginalFGColor = System.Drawing.Color.Blue;
            this.m_linkLabelWFNotif.Size = new System.Drawing.Size(142, 13);
            this.m_linkLabelWFNotif.TabIndex = 15;
            this.m_linkLabelWFNotif.Text = "Add or edit notification rules";
            // 
            // m_usingTrackIt
            // 
            this.m_usingTrackIt.AutoSize = false;
            this.m_usingTrackIt.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_usingTrackIt.BackColor = System.Drawing.Color.Transparent;
            this.m_usingTrackIt.Location = new System.Drawing.Point(0, 0);
            this.m_usingTrackIt.Margin = new System.Windows.Forms.Padding(0);
            this.m_usingTrackIt.Name = "m_usingTrackIt";
            this.m_usingTrackIt.Size = new System.Drawing.Size(86, 13);
            this.m_usingTrackIt.TabIndex = 0;
            this.m_usingTrackIt.TabStop = false;
            // 
            // m_contextMenuStatusNotes
            // 
            this.m_contextMenuStatusNotes.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_copyStatusNotesContextMenuItem,
            this.m_statusNotesContextMenuSeparator,
            this.m_selectAllStatusNotesContextMenuItem});
            this.m_contextMenuStatusNotes.Name = "m_contextMenuStatusNotes";
            this.m_contextMenuStatusNotes.Popup += new System.EventHandler(this.contextMenuStatusNotes_Opening);
            // 
            // m_copyStatusNotesContextMenuItem
            // 
            this.m_copyStatusNotesContextMenuItem.Name = "m_copyStatusNotesContextMenuItem";
            this.m_copyStatusNotesContextMenuItem.Text = "Copy";
            this.m_copyStatusNotesContextMenuItem.Click += new System.EventHandler(this.copyStatusNotesContextMenuItem_Click);
            // 
            // m_statusNotesContextMenuSeparator
            // 
            this.m_statusNotesContextMenuSeparator.Name = "m_statusNotesContextMenuSeparator";
            this.m_statusNotesContextMenuSeparator.Text = "-";
            // 
            // m_selectAllStatusNotesContextMenuItem
            // 
            this.m_selectAllStatusNotesContextMenuItem.Name = "m_selectAllStatusNotesContextMenuItem";
            this.m_selectAllStatusNotesContextMenuItem.Text = "Select All";
            this.m_selectAllStatusNotesContextMenuItem.Click += new System.EventHandler(this.selectAllStatusNotesContextMenuItem_Click);
            // 
            // m_contextMenuHistoryNotes
            // 
            this.m_contextMenuHistoryNotes.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_copyHistoryNotesContextMenuItem,
            this.m_historyNotesContextMenuSeparator,
            this.m_selectAllHistoryNotesContextMenuItem});
            this.m_contextMenuHistoryNotes.Name = "m_contextMenuHistoryNotes";
            this.m_contextMenuHistoryNotes.Popup += new System.EventHandler(this.contextMenuHistoryNotes_Opening);
            // 
            // m_copyHistoryNotesContextMenuItem
            // 
            this.m_copyHistoryNotesContextMenuItem.Name = "m_copyHistoryNotesContextMenuItem";
            this.m_copyHistoryNotesContextMenuItem.Text = "Copy";
            this.m_copyHistoryNotesContextMenuItem.Click += new System.EventHandler(this.copyHistoryNotesContextMenuItem_Click);
            // 
            // m_historyNotesContextMenuSeparator
            // 
            this.m_historyNotesContextMenuSeparator.Name = "m_historyNotesContextMenuSeparator";
            this.m_historyNotesContextMenuSeparator.Text = "-";
            // 
            // m_selectAllHistoryNotesContextMenuItem
            // 
            this.m_selectAllHistoryNotesContextMenuItem.Name = "m_selectAllHistoryNotesContextMenuItem";
            this.m_selectAllHistoryNotesContextMenuItem.Text = "Select All";
            this.m_selectAllHistoryNotesContextMenuItem.Click += new System.EventHandler(this.selectAllHistoryNotesContextMenuItem_Click);
            // 
            // ProcessFlowPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Sage.Zenvato.UI.ProcessFlow.Properties.Resources.ProcessFlowBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.m_panelTrackIt);
            this.Controls.Add(this.m_panelShowHideBufferTopBorder3);
            this.Controls.Add(this.m_panelShowHideBufferTopBorder4);
            this.Controls.Add(this.m_usingTrackIt);
            this.Controls.Add(this.m_tabControlWorkflow);
            this.MinimumSize = new System.Drawing.Size(205, 570);
            this.Name = "ProcessFlowPanel";
            this.Size = new System.Drawing.Size(205, 570);
            this.m_panelTrackIt.ResumeLayout(false);
            this.m_tabControlWorkflow.ResumeLayout(false);
            this.m_tabPageStatus.ResumeLayout(false);
            this.m_tabPageStatus.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.m_panelNotesField.ResumeLayout(false);
            this.m_tabPageHistory.ResumeLayout(false);
            this.m_tabPageHistory.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
