/*
 * A WinForms filter panel that offers an "All" operator with empty bounds, or a "Range" operator
 * whose bounds are typed or picked in two autofill combo boxes. Checking a radio button reports
 * the operator to the base class through FilterOperatorChanged, and setting SelectedOperation in
 * code checks the matching radio button. Entering either combo box switches to Range and records
 * both texts. Leaving a box, or changing its selection, reports the recorded old text and the new
 * text through ValueChanged. GetValuesFromOperation later turns the chosen operator into the
 * From/To pair written into a filter argument set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    /// <summary>
    /// Filter panel that has radio buttons to switch between 'All' and 'Range', populates
    /// its autofill controls from various places.
    /// </summary>
    [DesignTimeVisible(true)]
    public class AllRangeFilterAutofill : TextBasedFilterPanel
    {
        /// <summary>
        /// Container released in Dispose; the null check there lets it stay unassigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private ZenvatoRadioButton m_radio_All;
        private ZenvatoRadioButton m_radio_Range;
        private ZenvatoLabel m_label_From;
        private ZenvatoLabel m_label_To;
        private System.Windows.Forms.Panel m_panel_RadioButtons;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;
        private ZenvatoAutoFillComboBox m_autofill_From;
        private ZenvatoAutoFillComboBox m_autofill_To;

        /// <summary>
        /// Text the From box held before the current edit, sent as the old value when the box
        /// reports a change; refreshed on Enter and whenever the FromValue setter replaces the
        /// text.
        /// </summary>
        private string m_oldFromValue = string.Empty;
        /// <summary>
        /// Same role as m_oldFromValue, for the To box.
        /// </summary>
        private string m_oldToValue = string.Empty;
        /// <summary>
        /// Starts as ShipMethodName, but this value only reaches the combo boxes when the
        /// AutofillType setter runs. The default constructor never calls it, so the boxes keep the
        /// enum default set in InitializeComponent.
        /// </summary>
        private AutoFillQueryManager.AutoFillSourceType m_autofillType = AutoFillQueryManager.AutoFillSourceType.ShipMethodName;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AllRangeFilterAutofill()
            : base()
        {
            // Must run first: every later property access touches the controls it creates.
            InitializeComponent();
            // Assigns the field directly, skipping the setter's change check and radio update; the
            // designer already checks the All radio, so field and UI agree.
            m_selectedOperation = DataTypes.FilterOptions.eFilterOperator.All;
            m_panelType = FilterPanelTypes.AllRangeAutofill;
        }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="autofillType">What the two autofill controls should be auto-filling with.</param>
        public AllRangeFilterAutofill(AutoFillQueryManager.AutoFillSourceType autofillType)
            : this()
        {
            // Chaining to this() guarantees the combo boxes exist before the setter pushes the
            // source to them.
            AutofillType = autofillType;
        }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="colType">What type the autofill should be set to, based on column type.</param>
        public AllRangeFilterAutofill(DataTypes.FilterOptions.eColumnType colType)
            : this()
        {
            // The column type is mapped to an autofill source by ColumnTypeConverter, then applied
            // through the same setter.
            AutofillType = ColumnTypeConverter.ToAutofillType(colType);
        }

        /// <summary>
        /// What the two autofill controls should be auto-filling with.
        /// </summary>
        [Category("Filter Settings"),
        Description("What data should be auto-filling the controls on the panel.")]
        public Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType AutofillType
        {
            get
            {
                return m_autofillType;
            }
            set
            {
                m_autofillType = value;
                // Keeps both combo boxes on the source just stored.
                SetAutofillTypesOnControls();
            }
        }

        /// <summary>
        /// Gets or sets the selected filter operator.
        /// </summary>
        [Category("Filter Settings"),
        Description("Which filter option should be selected by default."),
        DefaultValue(Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.All)]
        public override DataTypes.FilterOptions.eFilterOperator SelectedOperation
        {
            get
            {
                return this.m_selectedOperation;
            }
            set
            {
                // Assigning the current operator does nothing, so no radio button is toggled and
                // no change event follows.
                if (value != m_selectedOperation)
                {
                    m_selectedOperation = value;
                    // Checking a radio fires its CheckedChanged handler, which reports the
                    // operator to the base class. Any operator other than All or Range is stored
                    // but leaves the radios unchanged.
                    switch (value)
                    {
                        case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.All:
                            m_radio_All.Checked = true;
                            break;
                        case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.Range:
                            m_radio_Range.Checked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Depending on which radio button is selected on the panel, this returns the From text.
        /// </summary>
        public override string FromText
        {
            get
            {
                string returnValue = string.Empty;
                // Under All this returns an empty string even when the box holds text; for
                // example, "A" in the From box with All selected yields "".
                switch (SelectedOperation)
                {
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.All:
                        break;
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.Range:
                        returnValue = FromValue;
                        break;
                }
                return returnValue;
            }
            set
            {
                // Under All the assignment is ignored, so the box keeps its text.
                switch (SelectedOperation)
                {
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.All:
                        break;
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.Range:
                        FromValue = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Depending on which radio button is selected on the panel, this returns the To text.
        /// </summary>
        public override string ToText
        {
            get
            {
                string returnValue = string.Empty;
                switch (SelectedOperation)
                {
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.All:
                        break;
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.Range:
                        returnValue = ToValue;
                        break;
                }
                return returnValue;
            }
            set
            {
                // Mirrors FromText: the To box is written only while Range is selected.
                switch (SelectedOperation)
                {
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.All:
                        break;
                    case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.Range:
                        ToValue = value;
                        break;
                }
            }
        }

        /// <summary>
        /// The default text for the 'From' text box.
        /// </summary>
        [Category("Filter Settings"),
        Description("What the default value of the 'From' entry box is."),
        DefaultValue("")]
        public string FromValue
        {
            get
            {
                return m_autofill_From.Text;
            }
            set
            {
                // Only a real change is applied; the replaced text becomes the old value. For
                // example, text "A" set to "B" leaves m_oldFromValue as "A".
                if (value != m_autofill_From.Text)
                {
                    this.m_oldFromValue = m_autofill_From.Text;
                    m_autofill_From.Text = value;
                }
            }
        }

        /// <summary>
        /// The default text for the 'To' text box.
        /// </summary>
        [Category("Filter Settings"),
        Description("What the default value of the 'To' entry box is."),
        DefaultValue("")]
        public string ToValue
        {
            get
            {
                return m_autofill_To.Text;
            }
            set
            {
                // Same rule as FromValue, recording the replaced To text in m_oldToValue.
                if (value != m_autofill_To.Text)
                {
                    this.m_oldToValue = m_autofill_To.Text;
                    m_autofill_To.Text = value;
                }
            }
        }

        #region Event handlers

        /// <summary>
        /// CheckedChanged fires on both the button losing its check and the one gaining it; the
        /// Checked test lets only the newly checked button report.
        /// </summary>
        private void m_radio_All_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(DataTypes.FilterOptions.eFilterOperator.All);
            }
        }

        private void m_radio_Range_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(DataTypes.FilterOptions.eFilterOperator.Range);
            }
        }

        /// <summary>
        /// Shared Enter handler for both combo boxes. Focusing either box selects Range, checking
        /// that radio if needed, then snapshots both texts so the next report compares against the
        /// values at entry.
        /// </summary>
        private void m_autofill_Range_Enter(object sender, EventArgs e)
        {
            SelectedOperation = DataTypes.FilterOptions.eFilterOperator.Range;
            m_oldFromValue = m_autofill_From.Text;
            m_oldToValue = m_autofill_To.Text;
        }

        /// <summary>
        /// Also wired to the From box's SelectionChanged, so picking an entry from the list reports
        /// at once, not only on losing focus. The enum is cast to int for the base call.
        /// </summary>
        private void m_autofill_From_Leave(object sender, EventArgs e)
        {
            ValueChanged((int)FieldValueChanged.FromValue, m_oldFromValue, this.m_autofill_From.Text);
        }

        /// <summary>
        /// Also wired to the To box's SelectionChanged; reports the To change the same way.
        /// </summary>
        private void m_autofill_To_Leave(object sender, EventArgs e)
        {
            ValueChanged((int)FieldValueChanged.ToValue, this.m_oldToValue, this.m_autofill_To.Text);
        }

        #endregion

        #region Overridden methods

        protected override void UpdateControlState()
        {
            // The combo boxes are reachable by Tab only while Range is checked.
            this.m_autofill_From.TabStop = m_radio_Range.Checked;
            this.m_autofill_To.TabStop = m_radio_Range.Checked;
            if (!m_radio_Range.Checked)
            {
                // Leaving Range clears both boxes through FromValue and ToValue. Those setters
                // first copy the previous texts into the old-value fields.
                this.FromValue = string.Empty;
                this.ToValue = string.Empty;
                this.m_autofill_From.PromptText = string.Empty;
                this.m_autofill_To.PromptText = string.Empty;
            }
            else
            {
                // Under Range the empty boxes show the base class's first-record and last-record
                // prompts.
                this.m_autofill_From.PromptText = FirstRecordPromptText;
                this.m_autofill_To.PromptText = LastRecordPromptText;
            }
        }

        protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
        {
            // Reads the operator stored in the argument set, not the panel's current selection.
            // Range copies the raw combo texts; any other operator leaves the set unchanged.
            switch (args.GetOperationFromArgSet(argSet))
            {
                case DataTypes.FilterOptions.eFilterOperator.All:
                    args.SetValuesToArgs(argSet, "", "");
                    break;
                case DataTypes.FilterOptions.eFilterOperator.Range:
                    args.SetValuesToArgs(argSet, FromValue, ToValue);
                    break;
            }
        }

        protected override void InitializeStringResources()
        {
            // Replaces the designer's fixed captions with the base class's string resources.
            m_radio_All.Text = AllRadioText;
            m_radio_Range.Text = RangeRadioText;
            m_label_From.Text = FromLabelText;
            m_label_To.Text = ToLabelText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        
        /// <summary>
        /// Sets the specific autofill types on the two autofill controls based on what
        /// the current AutofillType is.
        /// </summary>
        private void SetAutofillTypesOnControls()
        {
            // Both boxes receive the same source, so From and To draw suggestions from one list.
            this.m_autofill_From.AutoFillSource = m_autofillType;
            this.m_autofill_To.AutoFillSource = m_autofillType;
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds a six-column, five-row table. The radio panel spans rows 1 to 3 of column 0, and
        /// the labels and combo boxes sit on row 3. The boxes start with TabStop off and
        /// EditEnabled off. The All radio starts checked, matching the operator set in the
        /// constructor. Each box's Leave and SelectionChanged share one handler, and both boxes
        /// share the Enter handler.
        /// </summary>
        private void InitializeComponent()
        {
            HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo3 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo4 = new HotSpotInfo();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_label_To = new ZenvatoLabel();
            this.m_label_From = new ZenvatoLabel();
            this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
            this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_radio_All = new ZenvatoRadioButton();
            this.m_radio_Range = new ZenvatoRadioButton();
            this.m_autofill_From = new ZenvatoAutoFillComboBox();
            this.m_autofill_To = new ZenvatoAutoFillComboBox();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel_RadioButtons.SuspendLayout();
            this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 6;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.m_tableLayoutPanel.Controls.Add(this.m_label_To, 3, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_From, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_autofill_From, 2, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_autofill_To, 4, 3);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 5;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(490, 63);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // m_label_To
            // 
            this.m_label_To.AutoSize = true;
            this.m_label_To.BackColor = System.Drawing.Color.Transparent;
            this.m_label_To.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = default(Enum_HotSpotType);
            hotSpotInfo1.Value = "To:  ";
            this.m_label_To.HotSpots = new HotSpotInfo[] { hotSpotInfo1 };
            this.m_label_To.Location = new System.Drawing.Point(242, 40);
            this.m_label_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_To.Name = "m_label_To";
            this.m_label_To.Size = new System.Drawing.Size(35, 23);
            this.m_label_To.StatusString = null;
            this.m_label_To.TabIndex = 3;
            this.m_label_To.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_label_From
            // 
            this.m_label_From.AutoSize = true;
            this.m_label_From.BackColor = System.Drawing.Color.Transparent;
            this.m_label_From.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = default(Enum_HotSpotType);
            hotSpotInfo2.Value = "From:  ";
            this.m_label_From.HotSpots = new HotSpotInfo[] { hotSpotInfo2 };
            this.m_label_From.Location = new System.Drawing.Point(95, 40);
            this.m_label_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_From.Name = "m_label_From";
            this.m_label_From.Size = new System.Drawing.Size(35, 23);
            this.m_label_From.StatusString = null;
            this.m_label_From.TabIndex = 1;
            this.m_label_From.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panel_RadioButtons
            // 
            this.m_panel_RadioButtons.Controls.Add(this.m_tableLayoutPanel_RadioButtons);
            this.m_panel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel_RadioButtons.Location = new System.Drawing.Point(0, 5);
            this.m_panel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel_RadioButtons.Name = "m_panel_RadioButtons";
            this.m_tableLayoutPanel.SetRowSpan(this.m_panel_RadioButtons, 3);
            this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 58);
            this.m_panel_RadioButtons.TabIndex = 0;
            // 
            // m_tableLayoutPanel_RadioButtons
            // 
            this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
            this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_All, 0, 0);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Range, 0, 2);
            this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
            this.m_tableLayoutPanel_RadioButtons.RowCount = 3;
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel_RadioButtons.Size = new System.Drawing.Size(95, 58);
            this.m_tableLayoutPanel_RadioButtons.TabIndex = 0;
            // 
            // m_radio_All
            // 
            this.m_radio_All.AutoSize = true;
            this.m_radio_All.Checked = true;
            this.m_radio_All.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = default(Enum_HotSpotType);
            hotSpotInfo3.Value = "All";
            this.m_radio_All.HotSpots = new HotSpotInfo[] { hotSpotInfo3 };
            this.m_radio_All.Location = new System.Drawing.Point(0, 1);
            this.m_radio_All.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_All.Name = "m_radio_All";
            this.m_radio_All.Size = new System.Drawing.Size(95, 22);
            this.m_radio_All.StatusString = null;
            this.m_radio_All.TabIndex = 0;
            this.m_radio_All.TabStop = true;
            this.m_radio_All.UseVisualStyleBackColor = true;
            this.m_radio_All.CheckedChanged += new System.EventHandler(this.m_radio_All_CheckedChanged);
            // 
            // m_radio_Range
            // 
            this.m_radio_Range.AutoSize = true;
            this.m_radio_Range.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = default(Enum_HotSpotType);
            hotSpotInfo4.Value = "Range";
            this.m_radio_Range.HotSpots = new HotSpotInfo[] { hotSpotInfo4 };
            this.m_radio_Range.Location = new System.Drawing.Point(0, 36);
            this.m_radio_Range.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_Range.Name = "m_radio_Range";
            this.m_radio_Range.Size = new System.Drawing.Size(95, 22);
            this.m_radio_Range.StatusString = null;
            this.m_radio_Range.TabIndex = 1;
            this.m_radio_Range.UseVisualStyleBackColor = true;
            this.m_radio_Range.CheckedChanged += new System.EventHandler(this.m_radio_Range_CheckedChanged);
            // 
            // m_autofill_From
            // 
            this.m_autofill_From.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_autofill_From.AutoFillSource = default(AutoFillQueryManager.AutoFillSourceType);
            this.m_autofill_From.ControlValidationMode = default(ValidationMode);
            this.m_autofill_From.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_autofill_From.DropBoxSize = new System.Drawing.Size(117, 172);
            this.m_autofill_From.EditEnabled = false;
            this.m_autofill_From.Location = new System.Drawing.Point(130, 40);
            this.m_autofill_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_autofill_From.MaxLength = 46;
            this.m_autofill_From.Name = "m_autofill_From";
            this.m_autofill_From.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_autofill_From.Size = new System.Drawing.Size(112, 20);
            this.m_autofill_From.SortEnabled = false;
            this.m_autofill_From.TabIndex = 4;
            this.m_autofill_From.TabStop = false;
            this.m_autofill_From.ValidateOnKeyPress = true;
            this.m_autofill_From.Leave += new System.EventHandler(this.m_autofill_From_Leave);
            this.m_autofill_From.Enter += new System.EventHandler(this.m_autofill_Range_Enter);
            this.m_autofill_From.SelectionChanged += new System.EventHandler(this.m_autofill_From_Leave);
            // 
            // m_autofill_To
            // 
            this.m_autofill_To.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_autofill_To.AutoFillSource = default(AutoFillQueryManager.AutoFillSourceType);
            this.m_autofill_To.ControlValidationMode = default(ValidationMode);
            this.m_autofill_To.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_autofill_To.DropBoxSize = new System.Drawing.Size(117, 172);
            this.m_autofill_To.EditEnabled = false;
            this.m_autofill_To.Location = new System.Drawing.Point(277, 40);
            this.m_autofill_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_autofill_To.MaxLength = 46;
            this.m_autofill_To.Name = "m_autofill_To";
            this.m_autofill_To.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_autofill_To.Size = new System.Drawing.Size(112, 20);
            this.m_autofill_To.SortEnabled = false;
            this.m_autofill_To.TabIndex = 5;
            this.m_autofill_To.TabStop = false;
            this.m_autofill_To.ValidateOnKeyPress = true;
            this.m_autofill_To.Leave += new System.EventHandler(this.m_autofill_To_Leave);
            this.m_autofill_To.Enter += new System.EventHandler(this.m_autofill_Range_Enter);
            this.m_autofill_To.SelectionChanged += new System.EventHandler(this.m_autofill_To_Leave);
            // 
            // AllRangeFilterAutofill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(265, 63);
            this.Name = "AllRangeFilterAutofill";
            this.Size = new System.Drawing.Size(490, 63);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_panel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        // The values of the enum below should only ever be the same as the
        // field values used in the events above (e.g. if FromValue is 0, use '0'
        // for the prop used in the event handler, as well).
        /// <summary>
        /// What field value has been changed on the panel.
        /// </summary>
        protected enum FieldValueChanged
        {
            /// <summary>
            /// The 'From' value has been changed.
            /// </summary>
            FromValue = 0,
            /// <summary>
            /// The 'To' value has been changed.
            /// </summary>
            ToValue = 1
        }
    }
}
