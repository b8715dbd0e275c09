using Sage.Zenvato.DataTypes.FilterOptions;
using System;
using Sage.Zenvato.DataTypes;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	#region Enumerations

	/// <summary>
	/// Use this to specify what information should be populated into the SDE controls.
	/// </summary>
	public enum SDEFilterPanelTypes
	{
		/// <summary>
		/// Populate the SDE-based controls with account information.
		/// </summary>
		Account = SDETypes.eSDEType.eSDEAccount,

		/// <summary>
		/// Populate the SDE-based controls with inventory information.
		/// </summary>
		InventoryItem = SDETypes.eSDEType.eSDEInventoryItem,

		/// <summary>
		/// Populate the SDE-based controls with sales representative information.
		/// </summary>
		SalesRepresentative = SDETypes.eSDEType.eSDESalesRep,

		// The other kinds of records the SDE-based panels show (SDEBasedFilterPanel,
		// AllRangeMultipleFilterSDE).
		SalesRep = SalesRepresentative,
		Customer,
		Vendor,
		Employee,
		Job,
		Phase,
		CostCode,
		CashAccount,
		SalesTax,
		ChargeItem,
		ActivityItem,
		ActivityChargeItem
	};

	#endregion // Enumerations
	#region AllEqualToFilterSDE class

	/// <summary>
	/// This class represents the operations "All" or "Equal-To" with an SDE-based control.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(true)]
	public class AllEqualToFilterSDE : SDEBasedFilterPanel
	{
		#region Enumerations

		// this is a list of changed fields when ValueChanged is called.
		// (needed because more than one value can be changed at once)
		protected enum FieldValueChanged
		{
			/// <summary>
			/// The only field this panel reports; its int value is passed to ValueChanged as the
			/// field identifier.
			/// </summary>
			EqualToValue
		};

		#endregion // Enumerations
		#region Member Variables

		// the SDE that contains the value that equals the To-value
		protected EntitySDE m_sde_EqualTo;
		/// <summary>
		/// Name, row, column and tab index used each time the lookup is rebuilt in
		/// SetSDEControlType; row 3 and column 1 are the second 23-pixel row beside the radio
		/// buttons.
		/// </summary>
		const string EqualToSDEName = "m_sde_EqualTo";
		const int EqualToSDERow = 3;
		const int EqualToSDEColumn = 1;
		const int EqualToSDETabIndex = 2;

		// designer-created controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.Panel m_panel_RadioButtons;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;
		private ZenvatoRadioButton m_radio_All;
		private ZenvatoRadioButton m_radio_EqualTo;

		// keep track of the old values from edit fields that may change.
		// (needed for the ValueChanged event)
		string m_oldEqualToValue = String.Empty;

		// what SDE-types are valid for the operation
		SDEFilterPanelTypes m_sdeType = SDEFilterPanelTypes.Account;

		#endregion // Member Variables
		#region Construction

		/// <summary>
		/// Construction: Initializes the panel with the "All" operation selected.
		/// </summary>
		public AllEqualToFilterSDE()
		{
			InitializeComponent();

			// some good initial values
			m_selectedOperation = eFilterOperator.eFilterOperator_All;
			// Identifies this panel to the base class as the All / Equal-To lookup layout.
			m_panelType = FilterPanelTypes.AllEqualToSDE;
		}

		/// <summary>
		/// Construction.
		/// </summary>
		/// <param name="sdeType">The type of SDE control to display.
		/// (Valid types are eSDEAccount, eSDEInventoryItem, eSDESalesRep)</param>
		public AllEqualToFilterSDE(SDEFilterPanelTypes sdeType) : this()
		{
			// Only the field is set here; SetSDEControlType is not called, unlike the SDEType
			// property setter.
			this.m_sdeType = sdeType;
		}

		/// <summary>
		/// Construction.
		/// </summary>
		/// <param name="colType">The type of column to display.</param>
		public AllEqualToFilterSDE(eColumnType colType) : this()
		{
			// The column type is mapped to one of the three lookup kinds through
			// ColumnTypeConverter.
			this.m_sdeType = ColumnTypeConverter.ToSDEType(colType);
		}

		#endregion // Construction
		#region Exposed Properties

		/// <summary>
		/// Use this to obtain and set what value resides in the edit field for the 'Equal-To' value.
		/// </summary>
		[System.ComponentModel.Category("Filter Settings"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("What value is in the 'Equal-To' data entry box.")]
		public string EqualToValue
		{
			get
			{
				return this.m_sde_EqualTo.Text;
			}
			set
			{
				// Assigning the same text does nothing, which keeps m_oldEqualToValue from being
				// overwritten with the current value.
				if (value != this.m_sde_EqualTo.Text)
				{
					// The previous text is kept before the control is overwritten so the next
					// ValueChanged report carries the value that was there before this assignment.
					m_oldEqualToValue = this.m_sde_EqualTo.Text;
					this.m_sde_EqualTo.Text = value;
				}
			}
		}

		/// <summary>
		/// Use this to determine the SDE-type to display.
		/// </summary>
		[System.ComponentModel.Category("Filter Settings"),
		System.ComponentModel.Description("What information should be populated in the SDE controls.")]
		public SDEFilterPanelTypes SDEType
		{
			get
			{
				return this.m_sdeType;
			}
			set
			{
				this.m_sdeType = value;
				// Rebuilds the lookup right away so the new kind of data takes effect.
				SetSDEControlType();
			}
		}

		/// <summary>
		/// Use this to determine which filter-operation is currently selected.
		/// </summary>
		[System.ComponentModel.Category("Filter Settings"),
		System.ComponentModel.DefaultValue(eFilterOperator.eFilterOperator_All),
		System.ComponentModel.Description("What operation is selected on the panel.")]
		public override eFilterOperator SelectedOperation
		{
			get
			{
				return this.m_selectedOperation;
			}
			set
			{
				// only do anything if the passed value is different
				if (value != this.m_selectedOperation)
				{
					// update the information
					this.m_selectedOperation = value;

					// Checking a radio button raises its CheckedChanged handler, which calls
					// FilterOperatorChanged, so setting this property notifies the host as well as
					// moving the selection.
					switch (value)
					{
						// select the "All" radio button
						case eFilterOperator.eFilterOperator_All:
							this.m_radio_All.Checked = true;
							break;
						// select the equal-to radio button
						case eFilterOperator.eFilterOperator_EqualTo:
							this.m_radio_EqualTo.Checked = true;
							break;

					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the from-field text.
		/// </summary>
		public override string FromText
		{
			get
			{
				string value = String.Empty;

				// With All selected this returns an empty string even when the lookup still holds
				// text.
				switch (this.SelectedOperation)
				{
					case eFilterOperator.eFilterOperator_All:
						break;
					case eFilterOperator.eFilterOperator_EqualTo:
						value = this.EqualToValue;
						break;
				}

				return value;
			}
			set
			{
				// Writes are ignored while All is selected, so set SelectedOperation to Equal-To
				// before assigning a value.
				switch (this.SelectedOperation)
				{
					case eFilterOperator.eFilterOperator_All:
						break;
					case eFilterOperator.eFilterOperator_EqualTo:
						this.EqualToValue = value;
						break;
				}
			}
		}

		/// <summary>
		/// Gets or sets the to-field text.
		/// </summary>
		public override string ToText
		{
			get
			{
				string value = String.Empty;

				// This panel has no to-field, so the getter always returns an empty string and the
				// setter does nothing.
				switch (this.SelectedOperation)
				{
					case eFilterOperator.eFilterOperator_All:
						break;
				}

				return value;
			}
			set
			{
				switch (this.SelectedOperation)
				{
					case eFilterOperator.eFilterOperator_All:
						break;
				}
			}
		}

		#endregion // Exposed Properties
		#region Overrides

		/// <summary>
		/// Updates the passed FilterChangedArguments-instance according to which filter-operation is selected.
		/// </summary>
		/// <param name="args">The instance to update.</param>
		/// <param name="argSet">The set of filter-information to be updated.</param>
		protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
		{
			switch (args.GetOperationFromArgSet(argSet))
			{
				// if it's an "All" operation, don't put any information in the FilterChangedArguments
				case eFilterOperator.eFilterOperator_All:
					// Both values are empty for All, so the host sees no limit on the records.
					args.SetValuesToArgs(argSet, string.Empty, string.Empty);
					break;

				case eFilterOperator.eFilterOperator_EqualTo:
					// if it's an "equal to" operation, then put the "equal-to" into the FilterChangedArguments from field
					args.SetValuesToArgs(argSet, this.EqualToValue, string.Empty);
					break;
			}
		}

		/// <summary>
		/// Sets the State of the control depending upon which radio button is selected.
		/// </summary>
		protected override void UpdateControlState()
		{
			// is the 'To'-field enabled?
			this.m_sde_EqualTo.TabStop = this.m_radio_EqualTo.Checked;

			// clear out the 'To'-field if it is not enabled
			if (!this.m_radio_EqualTo.Checked)
				EqualToValue = string.Empty;
		}

		/// <summary>
		/// Override this to load the UI-text for this control from the resource database.
		/// </summary>
		protected override void InitializeStringResources()
		{
			this.m_radio_All.Text = base.AllRadioText;
			this.m_radio_EqualTo.Text = base.EqualToRadioText;
		}

		/// <summary>
		/// Use this to set the specified SDE control on this panel.
		/// </summary>
		protected override void SetSDEControlType()
		{
			// The old lookup is taken out of the layout before SetSDEControl creates its
			// replacement, so changing SDEType never leaves two controls in the same cell.
			this.m_tableLayoutPanel.Controls.Remove(this.m_sde_EqualTo);

			SetSDEControl(
				m_sdeType,				// Determines what SDE-type of control will be used
				m_tableLayoutPanel,		// The container
				out m_sde_EqualTo,		// filled value
				EqualToSDEColumn,		// position in the layout
				EqualToSDERow, 
				EqualToSDEName,			// name of the control
				EqualToSDETabIndex);		// tab order

			// Handlers are attached to each new control because the one just created has none;
			// without this a retyped panel would stop reporting edits or switching to Equal-To on
			// focus.
			this.m_sde_EqualTo.Enter += new EventHandler(this.m_sde_EqualTo_Enter);
			this.m_sde_EqualTo.Leave += new EventHandler(m_sde_EqualTo_Leave);

			// a SelectedValueChanged event is not fired when a value is picked from the list,
			// so a committed selection is handled the same way as leaving the control.
			this.m_sde_EqualTo.SelectionChangeCommitted += new EventHandler(m_sde_EqualTo_Leave);
		}

		#endregion // Overrides
		#region Event Sinks

		private void m_radio_All_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_radio_All.Checked)
			{
				FilterOperatorChanged(eFilterOperator.eFilterOperator_All);
			}
		}

		private void m_radio_EqualTo_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_radio_EqualTo.Checked)
			{
				FilterOperatorChanged(eFilterOperator.eFilterOperator_EqualTo);
			}
		}

		private void m_sde_EqualTo_Enter(object sender, EventArgs e)
		{
			// if the user has clicked on the edit-field/SDE, then the operation becomes "Equal-To"
			SelectedOperation = eFilterOperator.eFilterOperator_EqualTo;

			// save off the current value that may change.
			m_oldEqualToValue = this.m_sde_EqualTo.Text;
		}

		/// <summary>
		/// Also wired to SelectionChangeCommitted, so a pick from the list and leaving the field
		/// both report the old and new text to the base class, even when they are equal.
		/// </summary>
		private void m_sde_EqualTo_Leave(object sender, EventArgs e)
		{
			// call the base-class
			ValueChanged((int)FieldValueChanged.EqualToValue, m_oldEqualToValue, this.m_sde_EqualTo.Text);
		}

		#endregion // Event Sinks
		#region Component Designer generated code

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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
			this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_radio_All = new ZenvatoRadioButton();
			this.m_radio_EqualTo = new ZenvatoRadioButton();
			this.m_tableLayoutPanel.SuspendLayout();
			this.m_panel_RadioButtons.SuspendLayout();
			this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tableLayoutPanel
			// 
			this.m_tableLayoutPanel.ColumnCount = 3;
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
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
			this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_EqualTo, 0, 2);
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
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo1.Value = "All";
			this.m_radio_All.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo1};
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
			// m_radio_EqualTo
			// 
			this.m_radio_EqualTo.AutoSize = true;
			this.m_radio_EqualTo.Dock = System.Windows.Forms.DockStyle.Fill;
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
			hotSpotInfo2.Value = "Equal to";
			this.m_radio_EqualTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo2};
			this.m_radio_EqualTo.Location = new System.Drawing.Point(0, 36);
			this.m_radio_EqualTo.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.m_radio_EqualTo.Name = "m_radio_EqualTo";
			this.m_radio_EqualTo.Size = new System.Drawing.Size(95, 22);
			this.m_radio_EqualTo.StatusString = null;
			this.m_radio_EqualTo.TabIndex = 1;
			this.m_radio_EqualTo.UseVisualStyleBackColor = true;
			this.m_radio_EqualTo.CheckedChanged += new System.EventHandler(this.m_radio_EqualTo_CheckedChanged);
			// 
			// AllEqualToFilterSDE
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(265, 63);
			this.Name = "AllEqualToFilterSDE";
			this.Size = new System.Drawing.Size(490, 63);
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_panel_RadioButtons.ResumeLayout(false);
			this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
			this.m_tableLayoutPanel_RadioButtons.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion // Component Designer generated code
	}
	#endregion // AllEqualToFilterSDE class
}
