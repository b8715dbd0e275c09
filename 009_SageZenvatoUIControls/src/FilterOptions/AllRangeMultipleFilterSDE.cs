using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.FilterOptions;


namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	/// <summary>
	/// A filter panel with three options for filtering values - options are 'All', 'Range' and 'Multiple'.  The 'Range'
	/// option provides SDE controls for picking a from and to value.  If 'Multiple' is selected then a list selector is 
	/// used that combines SDE controls and a selection checklist.  The selection checklist is used to select multiple items
	/// from a list and the SDE controls can be used to select a value not in the list.
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(true)]
	public partial class AllRangeMultipleFilterSDE : SDEBasedFilterPanel
	{
		#region Definitions
		
		/// <summary>
		/// This enum defines what values can be propagated by the field change event broadcast by the class
		/// </summary>
		protected enum FieldValueChanged
		{
			FromValue,
			ToValue,
			MultipleSelectedItems
		}

		// Define a control name so tab order can be restored after a reload
		private const	string		FromSDEName			= "m_sde_From";
		// Define the grid row containing the SDE
		private	const	int			FromSDERow			= 3;
		// Define the grid column containing the SDE
		private	const	int			FromSDEColumn		= 2;
		// Define a tab index so the tab order can be restored after a reload
		private	const	int			FromSDETabIndex		= 2;

		private const	string		ToSDEName			= "m_sde_To";
		private	const	int			ToSDERow			= 3;
		private	const	int			ToSDEColumn			= 4;
		private	const	int			ToSDETabIndex		= 4;
		#endregion Definitions

		#region Attributes

		protected	EntitySDE		m_sde_From;
		protected	EntitySDE		m_sde_To;
		private		string			m_oldFromValue		= string.Empty;
		private		string			m_oldToValue		= string.Empty;
		private		SDEFilterPanelTypes		m_sdeType		= SDEFilterPanelTypes.Account;

		/// <summary>
		/// Whether the 'Multiple' option and its selection box are shown on the panel
		/// </summary>
		protected	bool		m_showMultiple		= true;
		#endregion Attributes

		#region Constructor
		public AllRangeMultipleFilterSDE()
		{
			InitializeComponent();

			// Make sure the behaviors are defaulted at the base
			m_selectedOperation = eFilterOperator.All;
			// The base class relies on these defaults before any radio fires; m_radio_All is
			// checked in the designer to match.
			m_panelType			= FilterPanelTypes.AllRangeMultipleSDE;
		}

		public AllRangeMultipleFilterSDE(SDEFilterPanelTypes sdeType)
			: this()
		{
			m_sdeType = sdeType;
		}

		public AllRangeMultipleFilterSDE(Sage.Zenvato.DataTypes.FilterOptions.eColumnType colType)
			: this()
		{
			// The column type is mapped once here. Later changes go through SDEType.
			m_sdeType = ColumnTypeConverter.ToSDEType(colType);
		}

		#endregion Constructor

		#region Public Methods
		[Category("Filter Settings"),
		Description("What information should be populated in the SDE controls.")]
		public SDEFilterPanelTypes SDEType
		{
			get
			{
				return m_sdeType;
			}
			set
			{
				// Change what type of SDE controls are used in the panel
				//	this will call SetSDEControlType and rebuild the panel
				m_sdeType = value;
				// Rebuilds both boxes and the selector grid on every assignment, including when
				// the value is unchanged.
				SetSDEControlType();
			}
		}

		#endregion Public Methods

		#region Properties

		[Category("Filter Settings"),
		DefaultValue(eFilterOperator.All),
		Description("What operation is selected on the panel.")]
		public override eFilterOperator SelectedOperation
		{
			get
			{
				return m_selectedOperation;
			}
			set
			{
				// Setting Checked on one radio unchecks the other two, because all three sit in
				// the same container. The handler then runs FilterOperatorChanged. The guard skips
				// this when the operation is unchanged.
				if (value != m_selectedOperation)
				{
					m_selectedOperation = value;

					// Set the appropriate radio button for the value sent in
					switch (value)
					{
						case eFilterOperator.All:
							m_radio_All.Checked = true;
							break;
						case eFilterOperator.Range:
							m_radio_Range.Checked = true;
							break;
						case eFilterOperator.Multiple:
							m_radio_Multiple.Checked = true;
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Returns all checked items from the ID selector
		/// </summary>
		public List<object> MultipleSelectedList
		{
			get
			{
				return m_multiIDSelector.CheckedItems;
			}
			set
			{
				// Since we cannot select anything unless we are operating in Multiple
				//	no need to force this change if we're not - weird behavior otherwise
				if (eFilterOperator.Multiple == this.SelectedOperation)
				{
					// Ignored unless the panel is already in Multiple. Callers must set
					// SelectedOperation to Multiple before assigning the list, or the assignment
					// is silently dropped.
					m_multiIDSelector.CheckedItems = value;
				}
			}
		}

		public override string FromText
		{
			get
			{
				string retVal = string.Empty;

				switch (this.SelectedOperation)
				{
					case eFilterOperator.Range:
						// Only Range yields text. All and Multiple both give an empty string.
						retVal = this.FromValue;
						break;
					case eFilterOperator.All:
						// Since we're all, we always return empty string
						break;
					default:
						// Default to empty string because if they pull from a Multiple, there's no focus behavior
						//	to give them good context about what they are pulling
						break;
				}

				return retVal;
			}
			set
			{
				switch (this.SelectedOperation)
				{
					case eFilterOperator.All:
						break;
					case eFilterOperator.Range:
						// Writes are applied only in Range. In All or Multiple the value is
						// dropped.
						this.FromValue = value;
						break;
					default:
						break;
				}
				// We set no information if we're set to ALL, there is no range to set
			}

		}

		public override string ToText
		{
			get
			{
				string retVal = string.Empty;

				switch (this.SelectedOperation)
				{
					case eFilterOperator.Range:
						// Only Range yields text. All and Multiple both give an empty string.
						retVal = this.ToValue;
						break;
					case eFilterOperator.All:
						// Since we're all, we always return empty string
						break;
					default:
						// Default to empty string because if they pull from a Multiple, there's no focus behavior
						//	to give them good context about what they are pulling
						break;
				}

				return retVal;
			}
			set
			{
				switch (this.SelectedOperation)
				{
					case eFilterOperator.All:
						break;
					case eFilterOperator.Range:
						// Writes are applied only in Range. In All or Multiple the value is
						// dropped.
						this.ToValue = value;
						break;
					default:
						break;
				}
				// We set no information if we're set to ALL, there is no range to set
			}
		}

		[Category("Filter Settings"),
		DefaultValue(""),
		Description("What value is in the 'From' data entry box.")]
		public string FromValue
		{
			get
			{
				return m_sde_From.Text;
			}
			set
			{
				// Assigning the current text does nothing and keeps the previously remembered old
				// value.
				if (value != m_sde_From.Text)
				{
					// Remember the previous value before replacing it
					m_oldFromValue = m_sde_From.Text;
					m_sde_From.Text = value;
				}
			}
		}

		[Category("Filter Settings"),
		DefaultValue(""),
		Description("What value is in the 'To' data entry box.")]
		public string ToValue
		{
			get
			{
				return m_sde_To.Text;
			}
			set
			{
				// Assigning the current text does nothing and keeps the previously remembered old
				// value.
				if (value != m_sde_To.Text)
				{
					// Remember the previous value before replacing it
					m_oldToValue = m_sde_To.Text;
					m_sde_To.Text = value;
				}
			}
		}
		#endregion Properties

		#region Protected Methods
		protected override void UpdateControlState()
		{
			// Adjust the states of the controls according to what is selected
			m_sde_From.TabStop = m_radio_Range.Checked;
			m_sde_To.TabStop = m_radio_Range.Checked;
			// Only the controls of the active option take part in tab order.
			m_multiIDSelector.TabStop = m_radio_Multiple.Checked;
			
			// Adjust the states of the labels
			if (!m_radio_Range.Checked)
			{
				// Leaving Range wipes both boxes. The setters record the wiped text as the old
				// value, so switching back to Range starts from empty, not from the earlier range.
				this.FromValue = string.Empty;
				this.ToValue = string.Empty;
				m_sde_From.PromptText = string.Empty;
				m_sde_To.PromptText	  = string.Empty;
			}
			else
			{
				m_sde_From.PromptText = this.FirstRecordPromptText;
				m_sde_To.PromptText = this.LastRecordPromptText;
			}

			if (!m_radio_Multiple.Checked)
			{
				// if the panel is blocking the population of it's controls, make sure the multi-menu
				//	gets cleared out
				m_multiIDSelector.ClearCheckedItems();
			}
		}

		protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
		{
			// Load the values of the control into the FilterChangedArguments object
			switch (args.GetOperationFromArgSet(argSet))
			{
				case eFilterOperator.All:
					// All has no bounds, so both values are sent empty.
					args.SetValuesToArgs(argSet, "", "");
					break;
				case eFilterOperator.Range:
					args.SetValuesToArgs(argSet, this.FromValue, this.ToValue);
					break;
				case eFilterOperator.Multiple:
					// We do not send any values in the Filter Arguments set for multiple, instead
					//	it is handled in a special entrypoint defined in the Report Workspace class
					args.SetValuesToArgs(argSet, "", "");
					break;
				default:
					// Do Nothing!
					break;
			}
		}

		protected override void InitializeStringResources()
		{
			m_radio_All.Text = AllRadioText;
			m_radio_Range.Text = RangeRadioText;
			m_radio_Multiple.Text = MultipleRadioText;
			m_label_From.Text = FromLabelText;
			m_label_To.Text = ToLabelText;
		}

		protected override void SetSDEControlType()
		{
			// Remove the current controls from the grid
			m_tableLayoutPanel.Controls.Remove(m_sde_From);
			m_tableLayoutPanel.Controls.Remove(m_sde_To);

			// Build new controls and add them to the tabble
			SetSDEControl(this.m_sdeType, m_tableLayoutPanel, out m_sde_From,
							FromSDEColumn, FromSDERow, FromSDEName, FromSDETabIndex);
			SetSDEControl(this.m_sdeType, m_tableLayoutPanel, out m_sde_To,
							ToSDEColumn, ToSDERow, ToSDEName, ToSDETabIndex);

			// Hook the new events on them
			m_sde_From.Enter += new System.EventHandler(this.m_sde_Range_Enter);
			m_sde_From.Leave += new System.EventHandler(this.m_sde_From_Leave);
			// A committed drop-down pick is reported at once through the Leave handler, without
			// waiting for focus to move. m_oldFromValue is not refreshed afterwards, so a later
			// Leave reports again against the same old value.
			m_sde_From.SelectionChangeCommitted += new EventHandler(m_sde_From_Leave);

			m_sde_To.Enter += new System.EventHandler(this.m_sde_Range_Enter);
			m_sde_To.Leave += new System.EventHandler(this.m_sde_To_Leave);
			// Same as the From box: a committed pick is reported at once, and the old value stays
			// as it was for the later Leave.
			m_sde_To.SelectionChangeCommitted += new EventHandler(m_sde_To_Leave);

			// Setup the multiple selection box
			if (m_showMultiple)
			{
				m_multiIDSelector.Visible = true;
				SetupMultiSelectionBox();
			}
			else
			{
				m_multiIDSelector.Visible = false;
				// Hiding the radio as well leaves only All and Range selectable, so Multiple can
				// then be reached only by setting SelectedOperation or ticking the selector.
				m_radio_Multiple.Visible = false;
			}
		}

		protected virtual void SetupMultiSelectionBox()
		{
			// We must set up a searchable grid behind the multi-selection box
			switch(m_sdeType)
			{
				case SDEFilterPanelTypes.Account:
					// The grid driver decides which records the selector lists and searches.
					m_multiIDSelector.GridDriver = new AccountGridDriver();
					break;
				case SDEFilterPanelTypes.CostCode:
					m_multiIDSelector.GridDriver = new CostCodeGridDriver();
					break;
				case SDEFilterPanelTypes.Customer:
					m_multiIDSelector.GridDriver = new CustomerGridDriver();
					break;
				case SDEFilterPanelTypes.Employee:
					m_multiIDSelector.GridDriver = new EmployeeGridDriver();
					break;
				case SDEFilterPanelTypes.InventoryItem:
					m_multiIDSelector.GridDriver = new InventoryItemGridDriver();
					break;
				case SDEFilterPanelTypes.Job:
					m_multiIDSelector.GridDriver = new JobGridDriver();
					break;
				case SDEFilterPanelTypes.Phase:
					m_multiIDSelector.GridDriver = new PhaseGridDriver();
					break;
				case SDEFilterPanelTypes.Vendor:
					m_multiIDSelector.GridDriver = new VendorGridDriver();
					break;
				case SDEFilterPanelTypes.SalesRep:
					m_multiIDSelector.GridDriver = new SalesRepGridDriver();
					break;
				case SDEFilterPanelTypes.CashAccount:
					// Cash accounts reuse the account grid, restricted to AccountType.Cash.
					m_multiIDSelector.GridDriver = new AccountGridDriver(AccountType.Cash);
					break;
				case SDEFilterPanelTypes.ActivityItem:
					m_multiIDSelector.GridDriver = new InventoryItemGridDriver(InventoryItemGridDriver.ItemDriverType.Activity);
					break;
				case SDEFilterPanelTypes.ChargeItem:
					m_multiIDSelector.GridDriver = new InventoryItemGridDriver(InventoryItemGridDriver.ItemDriverType.Charge);
					break;
				case SDEFilterPanelTypes.ActivityChargeItem:
					m_multiIDSelector.GridDriver = new InventoryItemGridDriver(InventoryItemGridDriver.ItemDriverType.ActivityCharge);
					break;
				// Any other type leaves GridDriver as it was, which is null from the designer
				// unless an earlier type had set one.
				default:
					// Do nothing - other items can't be multi-selected
					break;
			}
		}
		#endregion Protected Methods

		#region Events

		private void m_radio_All_CheckedChanged(object sender, System.EventArgs e)
		{
			// Adjust the selected operation based on the new value.  FilterOperatorChanged will trigger a
			// 	value activeness test, and if the All radio button is the selected one,
			//	it will broadcast a FilterPanelChanged event with the updated params
			if ((sender as RadioButton).Checked)
			{
				FilterOperatorChanged(eFilterOperator.All);
			}
		}

		private void m_radio_Range_CheckedChanged(object sender, System.EventArgs e)
		{
			// Adjust the selected operation based on the new value.  FilterOperatorChanged will trigger a
			// 	value activeness test, and if the Range radio button is the selected one,
			//	it will broadcast a FilterPanelChanged event with the updated params
			if ((sender as RadioButton).Checked)
			{
				FilterOperatorChanged(eFilterOperator.Range);
			}
		}

		private void m_radio_Multiple_CheckedChanged(object sender, System.EventArgs e)
		{
			// Adjust the selected operation based on the new value.  FilterOperatorChanged will trigger a
			// 	value activeness test, and if the Multiple radio button is the selected one,
			//	it will broadcast a FilterPanelChanged event with the updated params
			if ((sender as RadioButton).Checked)
			{
				FilterOperatorChanged(eFilterOperator.Multiple);
			}
		}

		private void m_sde_Range_Enter(object sender, System.EventArgs e)
		{
			// Save the old values
			this.SelectedOperation = eFilterOperator.Range;
			m_oldFromValue = m_sde_From.Text;
			m_oldToValue = m_sde_To.Text;
		}

		private void m_sde_From_Leave(object sender, EventArgs e)
		{
			ValueChanged((int)FieldValueChanged.FromValue, m_oldFromValue, m_sde_From.Text);
		}

		private void m_sde_To_Leave(object sender, EventArgs e)
		{
			ValueChanged((int)FieldValueChanged.ToValue, m_oldToValue, m_sde_To.Text);
		}

		private void m_multiIDSelector_CheckChanged(object sender, EventArgs e)
		{
			// Adjust the selected operation based on the new value.
			// FilterOperatorChanged will trigger a
			// 	value activeness test, and if the Multiple radio button is the selected one,
			//	it will broadcast a FilterPanelChanged event with the updated params
			this.SelectedOperation = eFilterOperator.Multiple;
		}

		#endregion Events

	}
}
