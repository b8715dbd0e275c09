using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	/// <summary>
	/// An SDEBasedFilterPanel that only contains one piece of data, and has only
	/// an 'Equal-To' radio button.
	/// </summary>
	[DesignTimeVisible(true)]
	public class EqualToFilterSDE : SDEBasedFilterPanel
	{
		#region Constructors...
		/// <summary>
		/// Initializes a new instance of the EqualToFilterSDE class.
		/// </summary>
		public EqualToFilterSDE() : base()
		{
			// Required for Windows Form Designer support.
			this.InitializeComponent();

			// Set the values that we need.
			m_selectedOperation = Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo;
			// The panel type is fixed here so code that maps panels through
			// FilterPanelTypeConverter sees this panel as EqualToSDE.
			this.m_panelType = FilterPanelTypes.EqualToSDE;

		} // end of constructor

		/// <summary>
		/// Initializes a new instance of the EqualToFilterSDE class.
		/// </summary>
		/// <param name="sdeType">
		/// The type of SDE to display on the panel. Note this value can only be
		/// set once. (Once it's set it can't be changed.)
		/// </param>
		public EqualToFilterSDE(SDEFilterPanelTypes sdeType)
			: this()
		{
			// Only the field is set, so the SDE control is not rebuilt here; rebuilding happens
			// only through the SDEType setter's call to SetSDEControlType.
			m_sdeType = sdeType;
		} // end of constructor

		/// <summary>
		/// Initializes a new instance of the EqualToFilterSDE class.
		/// </summary>
		/// <param name="colType">
		/// The type of column from the dimensions list. Note this value can
		/// only be set once. (Once it's set it can't be changed.)
		/// </param>
		public EqualToFilterSDE(Sage.Zenvato.DataTypes.FilterOptions.eColumnType colType)
			: this()
		{
			// The column type is mapped to an SDE type once; like the other constructor, this
			// stores the value without rebuilding the control.
			m_sdeType = ColumnTypeConverter.ToSDEType(colType);
		} // end of constructor
		#endregion Constructors...

		#region Public properties...
		/// <summary>
		/// Get/Set the type of data to be in the SDE controls.
		/// </summary>
		[Category("Filter Settings")]
		[Description("What information should be populated in the SDE controls.")]
		public SDEFilterPanelTypes SDEType
		{
			get { return m_sdeType; }
			set
			{
				// The field must be assigned before SetSDEControlType runs, because that method
				// builds the control from m_sdeType.
				m_sdeType = value;
				// Each set removes the current SDE control and creates a new one, so any text
				// typed into the old control is not carried over.
				SetSDEControlType();
			}
		} // end of property SDEType

		/// <summary>
		/// Get/Set the operation that is currently selected.
		/// </summary>
		[Category("Filter Settings")]
		[DefaultValue(Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo)]
		[Description("What operation is selected on the panel.")]
		public override Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator SelectedOperation
		{
			get { return m_selectedOperation; }
			set
			{
				// Assigning the current value does nothing, so no radio change is pushed for a
				// repeated set.
				if (value != m_selectedOperation)
				{
					m_selectedOperation = value;

					// EqualTo is the only operator with a radio button, so any other value is
					// stored without changing a control.
					switch(value)
					{
						case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo:
							m_radio_EqualTo.Checked = true;
							break;
					} // end of switch
				} // end of if (we are changing the value)
			} // end of set
		} // end of property SelectedOperation

		/// <summary>
		/// The text that appears in the first data entry box.
		/// </summary>
		/// <remarks>
		/// This only reads/sets the value depending on the currently selected
		/// operation. If the currently selected operation is not 'Equal-To'
		/// then an empty string is returned by this property.
		/// </remarks>
		public override string FromText
		{
			get
			{
				string val = string.Empty;

				// Any operator other than EqualTo gives an empty string, as the remarks describe.
				switch(SelectedOperation)
				{
					case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo:
						val = EqualToValue;
						break;
					default:
						break;
				} // end of switch

				return val;
			}
			set
			{
				// A set made while another operator is selected is dropped.
				switch(SelectedOperation)
				{
					case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo:
						EqualToValue = value;
						break;
					default:
						break;
				} // end of switch
			}
		} // end of property FromText

		/// <summary>
		/// Has no effect since there is no second data entry box.
		/// </summary>
		/// <remarks>
		/// This property allows us to have common methods that operated on
		/// the FilterPanel classes.
		/// </remarks>
		public override string ToText
		{
			get
			{
				string val = string.Empty;
				// No operator has a second box, so the get always returns empty and the set always
				// discards its value.
				switch(SelectedOperation)
				{
					default:
						break;
				} // end of switch

				return val;
			}
			set
			{
				switch(SelectedOperation)
				{
					default:
						break;
				} // end of switch
			}
		} // end of ToText

		/// <summary>
		/// What text is in the 'Equal-To' data entry box.
		/// </summary>
		[Category("Filter Settings")]
		[DefaultValue("")]
		[Description("What value is in the 'Equal-To' data entry box.")]
		public string EqualToValue
		{
			get { return m_sde_EqualTo.Text; }
			set
			{
				// The old value is recorded only on a real change, so setting the same text twice
				// keeps the earlier old value.
				if (value != m_sde_EqualTo.Text)
				{
					// The text before the change is kept so the next Leave can report it as the
					// original value.
					m_oldEqualToValue = m_sde_EqualTo.Text;
					m_sde_EqualTo.Text = value;
				} // end of if (the value changed)
			} // end of set
		} // end of property EqualToValue
		#endregion Public properties...

		#region Protected methods...
		/// <summary>
		/// Set the control states based upon the selected operator.
		/// </summary>
		override protected void UpdateControlState()
		{
			// We set the tab stop of the equal-to SDE based upon the 'EqualTo'
			// operator, and clear it out if it's not selected.
			m_sde_EqualTo.TabStop = m_radio_EqualTo.Checked;
			// Clearing the box when the radio is unchecked keeps a value from lingering under an
			// operator that has no box for it.
			if (!m_radio_EqualTo.Checked)
			{
				this.EqualToValue = string.Empty;
			} // end of if (the radio is not checked)
		} // end of UpdateControlState

		/// <summary>
		/// Get the values from the active textboxes.
		/// </summary>
		/// <param name="args">The arguments we should update with the values.</param>
		/// <param name="argSet">The argument set we should update.</param>
		override protected void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
		{
			switch(args.GetOperationFromArgSet(argSet))
			{
				case Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo:
					// There is no second box, so value 2 is always empty; this overload stores -1
					// for both indexes.
					args.SetValuesToArgs(argSet, this.EqualToValue, "");
					break;
			} // end of switch
		} // end of GetValuesFromOperation

		/// <summary>
		/// Go get the text to display in the components from the string
		/// resources.
		/// </summary>
		override protected void InitializeStringResources()
		{
			m_radio_EqualTo.Text = EqualToRadioText;
		} // end of InitializeStringResources

		/// <summary>
		/// Set the SDE control to the type specified by the m_sdeType
		/// property.
		/// </summary>
		override protected void SetSDEControlType()
		{
			// Remove the controls from the list.
			m_tableLayoutPanel.Controls.Remove(m_sde_EqualTo);

			// Create the SDE edit controls.
			SDEBasedFilterPanel.SetSDEControl(m_sdeType, m_tableLayoutPanel,
				out m_sde_EqualTo, 2, 1, EqualToSDEName, EqualToSDETabIndex);
			// These handlers are attached to the newly created control each time, since the one
			// removed above is replaced.
			m_sde_EqualTo.Enter         +=new EventHandler(m_sde_EqualTo_Enter);
			m_sde_EqualTo.Leave         +=new EventHandler(m_sde_EqualTo_Leave);
			// I don't like hooking into this event, but the event it should be
			// coming from just doesn't give us what we need to know when
			// 'OK' operations are done.
			m_sde_EqualTo.SelectionChangeCommitted += new System.EventHandler(m_sde_EqualTo_Leave);
		} // end of SetSDEControlType
		#endregion Protected methods...

		#region My components events...
		private void m_radio_EqualTo_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged also fires on uncheck; only the checked case reports an operator
			// change.
			if (m_radio_EqualTo.Checked)
			{
				this.FilterOperatorChanged(Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo);
			} // end of if (the radio is checked)
		} // end of m_radio_EqualTo_CheckedChanged

		private void m_sde_EqualTo_Enter(object sender, System.EventArgs e)
		{
			// Entering the box selects Equal-To, so typing into it always implies that operator.
			this.SelectedOperation = Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.EqualTo;
			// The text on entry becomes the baseline that Leave reports as the original value.
			m_oldEqualToValue = m_sde_EqualTo.Text;
		} // end of m_sde_EqualTo_Enter

		private void m_sde_EqualTo_Leave(object sender, System.EventArgs e)
		{
			// Leave and SelectionChangeCommitted both run this, so one edit may report a change
			// more than once.
			this.ValueChanged((int)FieldValueChanged.EqualToValue,
				m_oldEqualToValue, m_sde_EqualTo.Text);
		} // end of m_sde_EqualTo_Leave
		#endregion My components events...

		#region Private enumerations...
		/// <summary>
		/// Represents each of the text fields.
		/// </summary>
		protected enum FieldValueChanged
		{
			/// <summary>Equal To value text field has changed.</summary>
			EqualToValue
			// No 'Last' field, since we don't need it.
		} // end of enumeration.
		#endregion Private enumerations...

		#region Private variables.
		protected EntitySDE m_sde_EqualTo;
		private string m_oldEqualToValue = string.Empty;

		const string EqualToSDEName = "m_sde_EqualTo";
		const int EqualToSDERow = 1;
		const int EqualToSDEColumn = 2;
		const int EqualToSDETabIndex = 2;
		#endregion Private variables...

		#region Windows Form Designer generated code...
		#region Windows Form Designer generated code
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.RadioButton m_radio_EqualTo;
		/// <summary>
		/// Account is the SDE type used when no constructor or SDEType setter gives another.
		/// </summary>
		private SDEFilterPanelTypes m_sdeType = SDEFilterPanelTypes.Account;
		private System.Windows.Forms.Panel m_panel_RadioButtons;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
			this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_radio_EqualTo = new System.Windows.Forms.RadioButton();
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
			this.m_tableLayoutPanel.RowCount = 3;
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel.Size = new System.Drawing.Size(500, 28);
			this.m_tableLayoutPanel.TabIndex = 0;
			// 
			// m_panel_RadioButtons
			// 
			this.m_panel_RadioButtons.Controls.Add(this.m_tableLayoutPanel_RadioButtons);
			this.m_panel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_RadioButtons.Location = new System.Drawing.Point(0, 5);
			this.m_panel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
			this.m_panel_RadioButtons.Name = "m_panel_RadioButtons";
			this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 23);
			this.m_panel_RadioButtons.TabIndex = 0;
			// 
			// m_tableLayoutPanel_RadioButtons
			// 
			this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
			this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_EqualTo, 0, 0);
			this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
			this.m_tableLayoutPanel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
			this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
			this.m_tableLayoutPanel_RadioButtons.RowCount = 1;
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_tableLayoutPanel_RadioButtons.Size = new System.Drawing.Size(95, 23);
			this.m_tableLayoutPanel_RadioButtons.TabIndex = 0;
			// 
			// m_radio_EqualTo
			// 
			this.m_radio_EqualTo.AutoSize = true;
			this.m_radio_EqualTo.Checked = true;
			this.m_radio_EqualTo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_radio_EqualTo.Location = new System.Drawing.Point(0, 1);
			this.m_radio_EqualTo.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.m_radio_EqualTo.Name = "m_radio_EqualTo";
			this.m_radio_EqualTo.Size = new System.Drawing.Size(95, 22);
			this.m_radio_EqualTo.TabIndex = 1;
			this.m_radio_EqualTo.TabStop = true;
			this.m_radio_EqualTo.Text = "Equal to";
			this.m_radio_EqualTo.UseVisualStyleBackColor = true;
			this.m_radio_EqualTo.CheckedChanged += new System.EventHandler(this.m_radio_EqualTo_CheckedChanged);
			// 
			// EqualToFilterSDE
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(265, 28);
			this.Name = "EqualToFilterSDE";
			this.Size = new System.Drawing.Size(500, 28);
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_panel_RadioButtons.ResumeLayout(false);
			this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
			this.m_tableLayoutPanel_RadioButtons.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code...

	} // end of EqualToFilterSDE
} // end of namespace
