/*
 * Filter panel with four modes: all records, or a From/To range of customer, vendor or employee
 * IDs, each range entered in its own pair of lookup controls. The mode is chosen by checking a
 * radio button or by entering one of a row's lookups, and both routes end in the SelectedOperation
 * state. UpdateControlState then makes only the checked row's lookups tab stops and blanks the
 * rows that are not checked. Entering a row records the old texts, and leaving a lookup or
 * committing a selection reports old and new text through ValueChanged. GetValuesFromOperation
 * copies the active pair into a FilterChangedArguments set.
 */
namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    using System;
    using System.Data;
    using System.Text;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    using Sage.Zenvato.DataTypes.FilterOptions;
    using Sage.Zenvato.UI.Controls;
    using Sage.Zenvato.UI;

    using Sage.Zenvato.Common;

    [DesignTimeVisible( true )]
	public class SeveralInOneFilter : TextBasedFilterPanel
	{
		#region Class Variables

		#region Private Variables

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each holds a lookup's text from before the current edit. Enter handlers and the six
		/// value setters write these, and the Leave handlers pass them to ValueChanged as the old
		/// value.
		/// </summary>
		private string m_oldCustFromValue = string.Empty;
		private string m_oldCustToValue = string.Empty;
		private string m_oldVendFromValue = string.Empty;
		private string m_oldVendToValue = string.Empty;
		private string m_oldEmpFromValue = string.Empty;
		private string m_oldEmpToValue = string.Empty;

		/// <summary>
		/// Backing field for ShowEmployeeOptions. It starts true, so the employee row is shown
		/// unless it is turned off.
		/// </summary>
		private bool m_showEmployeeOptions = true;

		#endregion Private Member Variables

		#region Protected Member Variables

		/// <summary>
		/// Looked up once per instance from resources and applied to the radio captions in
		/// InitializeStringResources.
		/// </summary>
		protected readonly string CustomerIDRadioText = ResourceManager.Instance.GetString( "FilterOptionPanel.CustomerID", false );
		protected readonly string VendorIDRadioText = ResourceManager.Instance.GetString( "FilterOptionPanel.VendorID", false );
		protected readonly string EmployeeIDRadioText = ResourceManager.Instance.GetString( "FilterOptionPanel.EmployeeID", false );

		#endregion Protected Member Variables

		#endregion Class Variables

		#region Constructors
		
		public SeveralInOneFilter()
			: base()
		{
			InitializeComponent();

            // Assigned to the field, not through SelectedOperation, so no radio is touched; the
            // designer has already checked m_radio_All, so the field and the UI agree.
            m_selectedOperation = eFilterOperator.All;

			m_panelType = FilterPanelTypes.SeveralInOne;
		}

		#endregion Constructors

		#region Properties

		#region Public Properties

		#region From/To Properties

		/// <summary>
		/// Gets or sets the currently selected filter operator.
		/// </summary>
		[Category( "Filter Settings" )]
		[DefaultValue( eFilterOperator.All )]
		[Description( "Which operation is selected by default for this panel." )]
		public override eFilterOperator SelectedOperation
		{
			get { return m_selectedOperation; }
			set
			{
				// Assigning the current value does nothing, so no radio is re-checked and no
				// CheckedChanged handler runs. A value outside the four cases is stored, but no
				// radio changes.
				if ( value != m_selectedOperation )
				{
					m_selectedOperation = value;

					switch ( value )
					{
						case eFilterOperator.All:
							m_radio_All.Checked = true;
							break;

						case eFilterOperator.CustomerID:
							m_radio_CustomerID.Checked = true;
							break;

						case eFilterOperator.VendorID:
							m_radio_VendorID.Checked = true;
							break;

						case eFilterOperator.EmployeeID:
							m_radio_EmployeeID.Checked = true;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Routes to the pair of the current mode. Under All the getter returns an empty string and
		/// the setter discards the value. Example: with VendorID selected, setting FromText to
		/// "V100" writes m_vendSDE_From.
		/// </summary>
		public override string FromText
		{
			get
			{
				string fromValue = string.Empty;

				switch ( SelectedOperation )
				{
					case eFilterOperator.CustomerID:
						fromValue = CustFromValue;
						break;

					case eFilterOperator.VendorID:
						fromValue = VendFromValue;
						break;

					case eFilterOperator.EmployeeID:
						fromValue = EmpFromValue;
						break;
				}

				return fromValue;
			}

			set
			{
				switch ( SelectedOperation )
				{
					case eFilterOperator.CustomerID:
						CustFromValue = value;
						break;

					case eFilterOperator.VendorID:
						VendFromValue = value;
						break;

					case eFilterOperator.EmployeeID:
						EmpFromValue = value;
						break;
				}
			}
		}

		/// <summary>
		/// Same routing as FromText, applied to the To lookups.
		/// </summary>
		public override string ToText
		{
			get
			{
				string toValue = string.Empty;

				switch ( SelectedOperation )
				{
					case eFilterOperator.CustomerID:
						toValue = CustToValue;
						break;

					case eFilterOperator.VendorID:
						toValue = VendToValue;
						break;

					case eFilterOperator.EmployeeID:
						toValue = EmpToValue;
						break;
				}

				return toValue;
			}

			set
			{
				switch ( SelectedOperation )
				{
					case eFilterOperator.CustomerID:
						CustToValue = value;
						break;

					case eFilterOperator.VendorID:
						VendToValue = value;
						break;

					case eFilterOperator.EmployeeID:
						EmpToValue = value;
						break;
				}
			}
		}

		/// <summary>
		/// The setter acts only when the text differs. It copies the current text into
		/// m_oldCustFromValue before overwriting it, so a later Leave reports the previous value.
		/// The other five value properties follow the same pattern.
		/// </summary>
		[Category( "Filter Settings" )]
		[DefaultValue( "" )]
		[Description( "Default value set for the 'From' value on this panel." )]
		public string CustFromValue
		{
			get { return m_custSDE_From.Text; }
			set
			{
				if ( value != m_custSDE_From.Text )
				{
					m_oldCustFromValue = m_custSDE_From.Text;
					m_custSDE_From.Text = value;
				}
			}
		}

		[Category( "Filter Settings" )]
		[DefaultValue( "" )]
		[Description( "Default value for the 'To' value on this panel." )]
		public string CustToValue
		{
			get { return m_custSDE_To.Text; }
			set
			{
				if ( value != m_custSDE_To.Text )
				{
					m_oldCustToValue = m_custSDE_To.Text;
					m_custSDE_To.Text = value;
				}
			}
		}

		[Category( "Filter Settings" )]
		[DefaultValue( "" )]
		[Description( "Default value set for the 'From' value on this panel." )]
		public string VendFromValue
		{
			get { return m_vendSDE_From.Text; }
			set
			{
				if ( value != m_vendSDE_From.Text )
				{
					m_oldVendFromValue = m_vendSDE_From.Text;
					m_vendSDE_From.Text = value;
				}
			}
		}

		[Category( "Filter Settings" )]
		[DefaultValue( "" )]
		[Description( "Default value for the 'To' value on this panel." )]
		public string VendToValue
		{
			get { return m_vendSDE_To.Text; }
			set
			{
				if ( value != m_vendSDE_To.Text )
				{
					m_oldVendToValue = m_vendSDE_To.Text;
					m_vendSDE_To.Text = value;
				}
			}
		}

		[Category( "Filter Settings" )]
		[DefaultValue( "" )]
		[Description( "Default value set for the 'From' value on this panel." )]
		public string EmpFromValue
		{
			get { return m_empSDE_From.Text; }
			set
			{
				if ( value != m_empSDE_From.Text )
				{
					m_oldEmpFromValue = m_empSDE_From.Text;
					m_empSDE_From.Text = value;
				}
			}
		}

		[Category( "Filter Settings" )]
		[DefaultValue( "" )]
		[Description( "Default value for the 'To' value on this panel." )]
		public string EmpToValue
		{
			get { return m_empSDE_To.Text; }
			set
			{
				if ( value != m_empSDE_To.Text )
				{
					m_oldEmpToValue = m_empSDE_To.Text;
					m_empSDE_To.Text = value;
				}
			}
		}

		#endregion From/To Properties

		/// <summary>
		/// Visibility is reapplied at once on every set, and again by InitializePanel.
		/// </summary>
		[Category( "Filter Settings" )]
		[DefaultValue( true )]
		[Description( "Should there be an option for filtering by Employee ID" )]
		public bool ShowEmployeeOptions
		{
			get { return m_showEmployeeOptions; }
			set
			{
				m_showEmployeeOptions = value;
				AdjustEmployeeLineVisibility();
			}
		}

		#endregion Public Properties

		#region Protected Properties
		
		/// <summary>
		/// Shows or hides the employee radio, both labels and both lookups together. The current
		/// mode and the row's values are left unchanged.
		/// </summary>
		protected void AdjustEmployeeLineVisibility()
		{
			m_radio_EmployeeID.Visible = m_showEmployeeOptions;
			m_label_EmpFrom.Visible = m_showEmployeeOptions;
			m_empSDE_From.Visible = m_showEmployeeOptions;
			m_label_EmpTo.Visible = m_showEmployeeOptions;
			m_empSDE_To.Visible = m_showEmployeeOptions;
		}
		#endregion Protected Properties

		#endregion Properties

		#region Protected Methods

		/// <summary>
		/// Only the checked row's lookups are tab stops, so Tab skips inactive rows. Inactive rows
		/// are blanked through their properties, which also move the blanked text into the m_old
		/// fields. Example: when switching from Customer to Vendor with customer From text "C1",
		/// CustFromValue becomes empty, m_oldCustFromValue becomes "C1", and the prompt is cleared.
		/// </summary>
		protected override void UpdateControlState()
		{
			m_custSDE_From.TabStop = m_radio_CustomerID.Checked;
			m_custSDE_To.TabStop = m_radio_CustomerID.Checked;

			m_vendSDE_From.TabStop = m_radio_VendorID.Checked;
			m_vendSDE_To.TabStop = m_radio_VendorID.Checked;

			m_empSDE_From.TabStop = m_radio_EmployeeID.Checked;
			m_empSDE_To.TabStop = m_radio_EmployeeID.Checked;

			if ( !m_radio_CustomerID.Checked )
			{
				CustFromValue = string.Empty;
				CustToValue = string.Empty;

				m_custSDE_From.PromptText = string.Empty;
				m_custSDE_To.PromptText = string.Empty;
			}
			else
			{
				// The active row shows the first-record and last-record prompts, so empty From/To
				// fields read as open ends.
				m_custSDE_From.PromptText = FirstRecordPromptText;
				m_custSDE_To.PromptText = LastRecordPromptText;
			}

			if ( !m_radio_VendorID.Checked )
			{
				VendFromValue = string.Empty;
				VendToValue = string.Empty;

				m_vendSDE_From.PromptText = string.Empty;
				m_vendSDE_To.PromptText = string.Empty;
			}
			else
			{
				m_vendSDE_From.PromptText = FirstRecordPromptText;
				m_vendSDE_To.PromptText = LastRecordPromptText;
			}

			if ( !m_radio_EmployeeID.Checked )
			{
				EmpFromValue = string.Empty;
				EmpToValue = string.Empty;

				m_empSDE_From.PromptText = string.Empty;
				m_empSDE_To.PromptText = string.Empty;
			}
			else
			{
				m_empSDE_From.PromptText = FirstRecordPromptText;
				m_empSDE_To.PromptText = LastRecordPromptText;
			}
		}

		/// <summary>
		/// The mode is taken from the argument set, not from SelectedOperation. All writes two
		/// empty strings, and an operator outside the four cases leaves the arguments untouched.
		/// </summary>
		protected override void GetValuesFromOperation( FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet )
		{
			switch ( args.GetOperationFromArgSet( argSet ) )
			{
				case eFilterOperator.All:
					args.SetValuesToArgs( argSet, "", "" );
					break;

				case eFilterOperator.CustomerID:
					args.SetValuesToArgs( argSet, CustFromValue, CustToValue );
					break;

				case eFilterOperator.VendorID:
					args.SetValuesToArgs( argSet, VendFromValue, VendToValue );
					break;

				case eFilterOperator.EmployeeID:
					args.SetValuesToArgs( argSet, EmpFromValue, EmpToValue );
					break;
			}
		}

		/// <summary>
		/// All three rows share the same From and To label texts.
		/// </summary>
		protected override void InitializeStringResources()
		{
			m_radio_All.Text = AllRadioText;
			m_radio_CustomerID.Text = CustomerIDRadioText;
			m_radio_VendorID.Text = VendorIDRadioText;
			m_radio_EmployeeID.Text = EmployeeIDRadioText;

			m_label_CustFrom.Text = FromLabelText;
			m_label_CustTo.Text = ToLabelText;
			m_label_VendFrom.Text = FromLabelText;
			m_label_VendTo.Text = ToLabelText;
			m_label_EmpFrom.Text = FromLabelText;
			m_label_EmpTo.Text = ToLabelText;
		}

		/// <summary>
		/// Base initialization runs first; the employee row's visibility is applied after it.
		/// </summary>
		protected override void InitializePanel()
		{
			base.InitializePanel();

			AdjustEmployeeLineVisibility();
		}

		#endregion Protected Methods

		#region Event Handlers

		#region Filter Panel Events

		/// <summary>
		/// CheckedChanged fires both on the radio being unchecked and on the one being checked.
		/// Only the checked one forwards, so FilterOperatorChanged runs once per switch. The other
		/// three handlers work the same way.
		/// </summary>
		private void m_radio_All_CheckedChanged( object sender, EventArgs e )
		{
			if ( ( sender as RadioButton ).Checked )
			{
				FilterOperatorChanged( eFilterOperator.All );
			}
		}

		private void m_radio_CustomerID_CheckedChanged( object sender, EventArgs e )
		{
			if ( ( sender as RadioButton ).Checked )
			{
				FilterOperatorChanged( eFilterOperator.CustomerID );
			}
		}
		
		private void m_radio_VendorID_CheckedChanged( object sender, EventArgs e )
		{
			if ( ( sender as RadioButton ).Checked )
			{
				FilterOperatorChanged( eFilterOperator.VendorID );
			}
		}

		private void m_radio_EmployeeID_CheckedChanged( object sender, EventArgs e )
		{
			if ( ( sender as RadioButton ).Checked )
			{
				FilterOperatorChanged( eFilterOperator.EmployeeID );
			}
		}
		#endregion Filter Panel Events

		#region Built-In Events

		/// <summary>
		/// Shared by both customer lookups. The mode is switched first, so the snapshot records the
		/// texts as they stand once any switch-driven changes have run.
		/// </summary>
		private void m_custSDE_Enter( object sender, EventArgs e )
		{
			SelectedOperation = eFilterOperator.CustomerID;
			m_oldCustFromValue = m_custSDE_From.Text;
			m_oldCustToValue = m_custSDE_To.Text;
		}

		private void m_vendSDE_Enter( object sender, EventArgs e )
		{
			SelectedOperation = eFilterOperator.VendorID;
			m_oldVendFromValue = m_vendSDE_From.Text;
			m_oldVendToValue = m_vendSDE_To.Text;
		}

		private void m_empSDE_Enter( object sender, EventArgs e )
		{
			SelectedOperation = eFilterOperator.EmployeeID;
			m_oldEmpFromValue = m_empSDE_From.Text;
			m_oldEmpToValue = m_empSDE_To.Text;
		}

		/// <summary>
		/// The designer wires this to both Leave and SelectionChangeCommitted, so a committed pick
		/// is reported without waiting for focus to move. The enum value, cast to int, tells
		/// ValueChanged which field changed.
		/// </summary>
		private void m_custSDE_From_Leave( object sender, EventArgs e )
		{
			ValueChanged( (int)FieldValueChanged.CustFromValue, m_oldCustFromValue, m_custSDE_From.Text );
		}

		private void m_custSDE_To_Leave( object sender, EventArgs e )
		{
			ValueChanged( (int)FieldValueChanged.CustToValue, m_oldCustToValue, m_custSDE_To.Text );
		}

		private void m_vendSDE_From_Leave( object sender, EventArgs e )
		{
			ValueChanged( (int)FieldValueChanged.VendFromValue, m_oldVendFromValue, m_vendSDE_From.Text );
		}

		private void m_vendSDE_To_Leave( object sender, EventArgs e )
		{
			ValueChanged( (int)FieldValueChanged.VendToValue, m_oldVendToValue, m_vendSDE_To.Text );
		}

		private void m_empSDE_From_Leave( object sender, EventArgs e )
		{
			ValueChanged( (int)FieldValueChanged.EmpFromValue, m_oldEmpFromValue, m_empSDE_From.Text );
		}

		private void m_empSDE_To_Leave( object sender, EventArgs e )
		{
			ValueChanged( (int)FieldValueChanged.EmpToValue, m_oldEmpToValue, m_empSDE_To.Text );
		}
		#endregion Built-In Events

		#endregion Event Handlers

		#region Overrides

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal; base disposal always runs.
			if ( disposing && ( components != null ) ) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion Dispose

		#endregion Overrides

		#region Designer Generated Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo10 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_label_EmpFrom = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label_VendFrom = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_radio_All = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_CustomerID = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_VendorID = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_EmployeeID = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_label_EmpTo = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label_VendTo = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_custSDE_From = new Sage.Zenvato.UI.Controls.CustomerSDEControl();
            this.m_custSDE_To = new Sage.Zenvato.UI.Controls.CustomerSDEControl();
            this.m_vendSDE_From = new Sage.Zenvato.UI.Controls.VendorSDEControl();
            this.m_vendSDE_To = new Sage.Zenvato.UI.Controls.VendorSDEControl();
            this.m_empSDE_From = new Sage.Zenvato.UI.Controls.EmployeeSDEControl();
            this.m_empSDE_To = new Sage.Zenvato.UI.Controls.EmployeeSDEControl();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_label_CustTo = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label_CustFrom = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
            this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel_RadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_label_EmpFrom
            // 
            this.m_label_EmpFrom.AutoSize = true;
            this.m_label_EmpFrom.BackColor = System.Drawing.Color.Transparent;
            this.m_label_EmpFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo1.Value = "From:";
            this.m_label_EmpFrom.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_label_EmpFrom.Location = new System.Drawing.Point(95, 105);
            this.m_label_EmpFrom.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_EmpFrom.Name = "m_label_EmpFrom";
            this.m_label_EmpFrom.Size = new System.Drawing.Size(35, 23);
            this.m_label_EmpFrom.StatusString = null;
            this.m_label_EmpFrom.TabIndex = 8;
            this.m_label_EmpFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_label_VendFrom
            // 
            this.m_label_VendFrom.AutoSize = true;
            this.m_label_VendFrom.BackColor = System.Drawing.Color.Transparent;
            this.m_label_VendFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo2.Value = "From:";
            this.m_label_VendFrom.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_label_VendFrom.Location = new System.Drawing.Point(95, 70);
            this.m_label_VendFrom.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_VendFrom.Name = "m_label_VendFrom";
            this.m_label_VendFrom.Size = new System.Drawing.Size(35, 23);
            this.m_label_VendFrom.StatusString = null;
            this.m_label_VendFrom.TabIndex = 4;
            this.m_label_VendFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_tableLayoutPanel_RadioButtons
            // 
            this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
            this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_All, 0, 0);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_CustomerID, 0, 2);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_VendorID, 0, 4);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_EmployeeID, 0, 6);
            this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
            this.m_tableLayoutPanel_RadioButtons.RowCount = 7;
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.Size = new System.Drawing.Size(95, 92);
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
            hotSpotInfo3.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo3.Value = "All";
            this.m_radio_All.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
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
            // m_radio_CustomerID
            // 
            this.m_radio_CustomerID.AutoSize = true;
            this.m_radio_CustomerID.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo4.Value = "Customer ID";
            this.m_radio_CustomerID.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
            this.m_radio_CustomerID.Location = new System.Drawing.Point(0, 36);
            this.m_radio_CustomerID.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_CustomerID.Name = "m_radio_CustomerID";
            this.m_radio_CustomerID.Size = new System.Drawing.Size(95, 22);
            this.m_radio_CustomerID.StatusString = null;
            this.m_radio_CustomerID.TabIndex = 1;
            this.m_radio_CustomerID.UseVisualStyleBackColor = true;
            this.m_radio_CustomerID.CheckedChanged += new System.EventHandler(this.m_radio_CustomerID_CheckedChanged);
            // 
            // m_radio_VendorID
            // 
            this.m_radio_VendorID.AutoSize = true;
            this.m_radio_VendorID.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo5.Value = "Vendor ID";
            this.m_radio_VendorID.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.m_radio_VendorID.Location = new System.Drawing.Point(0, 71);
            this.m_radio_VendorID.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_VendorID.Name = "m_radio_VendorID";
            this.m_radio_VendorID.Size = new System.Drawing.Size(95, 22);
            this.m_radio_VendorID.StatusString = null;
            this.m_radio_VendorID.TabIndex = 2;
            this.m_radio_VendorID.UseVisualStyleBackColor = true;
            this.m_radio_VendorID.CheckedChanged += new System.EventHandler(this.m_radio_VendorID_CheckedChanged);
            // 
            // m_radio_EmployeeID
            // 
            this.m_radio_EmployeeID.AutoSize = true;
            this.m_radio_EmployeeID.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo6.Value = "Employee ID";
            this.m_radio_EmployeeID.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.m_radio_EmployeeID.Location = new System.Drawing.Point(0, 106);
            this.m_radio_EmployeeID.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_EmployeeID.Name = "m_radio_EmployeeID";
            this.m_radio_EmployeeID.Size = new System.Drawing.Size(95, 22);
            this.m_radio_EmployeeID.StatusString = null;
            this.m_radio_EmployeeID.TabIndex = 3;
            this.m_radio_EmployeeID.UseVisualStyleBackColor = true;
            this.m_radio_EmployeeID.CheckedChanged += new System.EventHandler(this.m_radio_EmployeeID_CheckedChanged);
            // 
            // m_label_EmpTo
            // 
            this.m_label_EmpTo.AutoSize = true;
            this.m_label_EmpTo.BackColor = System.Drawing.Color.Transparent;
            this.m_label_EmpTo.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo7.Value = "To:";
            this.m_label_EmpTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.m_label_EmpTo.Location = new System.Drawing.Point(185, 105);
            this.m_label_EmpTo.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_EmpTo.Name = "m_label_EmpTo";
            this.m_label_EmpTo.Size = new System.Drawing.Size(35, 23);
            this.m_label_EmpTo.StatusString = null;
            this.m_label_EmpTo.TabIndex = 10;
            this.m_label_EmpTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_label_VendTo
            // 
            this.m_label_VendTo.AutoSize = true;
            this.m_label_VendTo.BackColor = System.Drawing.Color.Transparent;
            this.m_label_VendTo.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo8.Color = null;
            hotSpotInfo8.HelpId = null;
            hotSpotInfo8.HoverColor = null;
            hotSpotInfo8.ID = null;
            hotSpotInfo8.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo8.Value = "To:";
            this.m_label_VendTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8};
            this.m_label_VendTo.Location = new System.Drawing.Point(185, 70);
            this.m_label_VendTo.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_VendTo.Name = "m_label_VendTo";
            this.m_label_VendTo.Size = new System.Drawing.Size(35, 23);
            this.m_label_VendTo.StatusString = null;
            this.m_label_VendTo.TabIndex = 6;
            this.m_label_VendTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_custSDE_From
            // 
            this.m_custSDE_From.CausesValidation = false;
            this.m_custSDE_From.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_custSDE_From.EditingControlDataGridView = null;
            this.m_custSDE_From.EditingControlFormattedValue = "";
            this.m_custSDE_From.EditingControlRowIndex = -1;
            this.m_custSDE_From.EditingControlValueChanged = false;
            this.m_custSDE_From.Location = new System.Drawing.Point(130, 35);
            this.m_custSDE_From.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.m_custSDE_From.Name = "m_custSDE_From";
            this.m_custSDE_From.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Always;
            this.m_custSDE_From.Size = new System.Drawing.Size(55, 23);
            this.m_custSDE_From.TabIndex = 1;
            this.m_custSDE_From.TabStop = false;
            this.m_custSDE_From.EditEnabled = true;
            this.m_custSDE_From.SortEnabled = true;
            this.m_custSDE_From.Enter += new System.EventHandler(this.m_custSDE_Enter);
            this.m_custSDE_From.SelectionChangeCommitted += new System.EventHandler(this.m_custSDE_From_Leave);
            this.m_custSDE_From.Leave += new System.EventHandler(this.m_custSDE_From_Leave);
            // 
            // m_custSDE_To
            // 
            this.m_custSDE_To.CausesValidation = false;
            this.m_custSDE_To.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_custSDE_To.EditingControlDataGridView = null;
            this.m_custSDE_To.EditingControlFormattedValue = "";
            this.m_custSDE_To.EditingControlRowIndex = -1;
            this.m_custSDE_To.EditingControlValueChanged = false;
            this.m_custSDE_To.Location = new System.Drawing.Point(220, 35);
            this.m_custSDE_To.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.m_custSDE_To.Name = "m_custSDE_To";
            this.m_custSDE_To.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Always;
            this.m_custSDE_To.Size = new System.Drawing.Size(55, 23);
            this.m_custSDE_To.TabIndex = 3;
            this.m_custSDE_To.TabStop = false;
            this.m_custSDE_To.EditEnabled = true;
            this.m_custSDE_To.SortEnabled = true;
            this.m_custSDE_To.Enter += new System.EventHandler(this.m_custSDE_Enter);
            this.m_custSDE_To.SelectionChangeCommitted += new System.EventHandler(this.m_custSDE_To_Leave);
            this.m_custSDE_To.Leave += new System.EventHandler(this.m_custSDE_To_Leave);
            // 
            // m_vendSDE_From
            // 
            this.m_vendSDE_From.CausesValidation = false;
            this.m_vendSDE_From.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_vendSDE_From.EditingControlDataGridView = null;
            this.m_vendSDE_From.EditingControlFormattedValue = "";
            this.m_vendSDE_From.EditingControlRowIndex = -1;
            this.m_vendSDE_From.EditingControlValueChanged = false;
            this.m_vendSDE_From.Location = new System.Drawing.Point(130, 70);
            this.m_vendSDE_From.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.m_vendSDE_From.Name = "m_vendSDE_From";
            this.m_vendSDE_From.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Always;
            this.m_vendSDE_From.Size = new System.Drawing.Size(55, 23);
            this.m_vendSDE_From.TabIndex = 5;
            this.m_vendSDE_From.TabStop = false;
            this.m_vendSDE_From.EditEnabled = true;
            this.m_vendSDE_From.SortEnabled = true;
            this.m_vendSDE_From.Enter += new System.EventHandler(this.m_vendSDE_Enter);
            this.m_vendSDE_From.SelectionChangeCommitted += new System.EventHandler(this.m_vendSDE_From_Leave);
            this.m_vendSDE_From.Leave += new System.EventHandler(this.m_vendSDE_From_Leave);
            // 
            // m_vendSDE_To
            // 
            this.m_vendSDE_To.CausesValidation = false;
            this.m_vendSDE_To.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_vendSDE_To.EditingControlDataGridView = null;
            this.m_vendSDE_To.EditingControlFormattedValue = "";
            this.m_vendSDE_To.EditingControlRowIndex = -1;
            this.m_vendSDE_To.EditingControlValueChanged = false;
            this.m_vendSDE_To.Location = new System.Drawing.Point(220, 70);
            this.m_vendSDE_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_vendSDE_To.Name = "m_vendSDE_To";
            this.m_vendSDE_To.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Always;
            this.m_vendSDE_To.Size = new System.Drawing.Size(55, 23);
            this.m_vendSDE_To.TabIndex = 7;
            this.m_vendSDE_To.TabStop = false;
            this.m_vendSDE_To.EditEnabled = true;
            this.m_vendSDE_To.SortEnabled = true;
            this.m_vendSDE_To.Enter += new System.EventHandler(this.m_vendSDE_Enter);
            this.m_vendSDE_To.SelectionChangeCommitted += new System.EventHandler(this.m_vendSDE_To_Leave);
            this.m_vendSDE_To.Leave += new System.EventHandler(this.m_vendSDE_To_Leave);
            // 
            // m_empSDE_From
            // 
            this.m_empSDE_From.CausesValidation = false;
            this.m_empSDE_From.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_empSDE_From.EditingControlDataGridView = null;
            this.m_empSDE_From.EditingControlFormattedValue = "";
            this.m_empSDE_From.EditingControlRowIndex = -1;
            this.m_empSDE_From.EditingControlValueChanged = false;
            this.m_empSDE_From.Location = new System.Drawing.Point(130, 105);
            this.m_empSDE_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_empSDE_From.Name = "m_empSDE_From";
            this.m_empSDE_From.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Always;
            this.m_empSDE_From.Size = new System.Drawing.Size(55, 23);
            this.m_empSDE_From.TabIndex = 9;
            this.m_empSDE_From.TabStop = false;
            this.m_empSDE_From.EditEnabled = true;
            this.m_empSDE_From.SortEnabled = true;
            this.m_empSDE_From.Enter += new System.EventHandler(this.m_empSDE_Enter);
            this.m_empSDE_From.SelectionChangeCommitted += new System.EventHandler(this.m_empSDE_From_Leave);
            this.m_empSDE_From.Leave += new System.EventHandler(this.m_empSDE_From_Leave);
            // 
            // m_empSDE_To
            // 
            this.m_empSDE_To.CausesValidation = false;
            this.m_empSDE_To.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_empSDE_To.EditingControlDataGridView = null;
            this.m_empSDE_To.EditingControlFormattedValue = "";
            this.m_empSDE_To.EditingControlRowIndex = -1;
            this.m_empSDE_To.EditingControlValueChanged = false;
            this.m_empSDE_To.Location = new System.Drawing.Point(220, 105);
            this.m_empSDE_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_empSDE_To.Name = "m_empSDE_To";
            this.m_empSDE_To.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Always;
            this.m_empSDE_To.Size = new System.Drawing.Size(55, 23);
            this.m_empSDE_To.TabIndex = 11;
            this.m_empSDE_To.TabStop = false;
            this.m_empSDE_To.EditEnabled = true;
            this.m_empSDE_To.SortEnabled = true;
            this.m_empSDE_To.Enter += new System.EventHandler(this.m_empSDE_Enter);
            this.m_empSDE_To.SelectionChangeCommitted += new System.EventHandler(this.m_empSDE_To_Leave);
            this.m_empSDE_To.Leave += new System.EventHandler(this.m_empSDE_To_Leave);
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 5;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.m_tableLayoutPanel.Controls.Add(this.m_label_CustTo, 3, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_CustFrom, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_VendFrom, 1, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_EmpFrom, 1, 7);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_VendTo, 3, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_EmpTo, 3, 7);
            this.m_tableLayoutPanel.Controls.Add(this.m_custSDE_From, 2, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_custSDE_To, 4, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_vendSDE_From, 2, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_vendSDE_To, 4, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_empSDE_From, 2, 7);
            this.m_tableLayoutPanel.Controls.Add(this.m_empSDE_To, 4, 7);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 9;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(275, 92);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // m_label_CustTo
            // 
            this.m_label_CustTo.AutoSize = true;
            this.m_label_CustTo.BackColor = System.Drawing.Color.Transparent;
            this.m_label_CustTo.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo9.Color = null;
            hotSpotInfo9.HelpId = null;
            hotSpotInfo9.HoverColor = null;
            hotSpotInfo9.ID = null;
            hotSpotInfo9.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo9.Value = "To:";
            this.m_label_CustTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo9};
            this.m_label_CustTo.Location = new System.Drawing.Point(185, 35);
            this.m_label_CustTo.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_CustTo.Name = "m_label_CustTo";
            this.m_label_CustTo.Size = new System.Drawing.Size(35, 23);
            this.m_label_CustTo.StatusString = null;
            this.m_label_CustTo.TabIndex = 2;
            this.m_label_CustTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_label_CustFrom
            // 
            this.m_label_CustFrom.AutoSize = true;
            this.m_label_CustFrom.BackColor = System.Drawing.Color.Transparent;
            this.m_label_CustFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo10.Color = null;
            hotSpotInfo10.HelpId = null;
            hotSpotInfo10.HoverColor = null;
            hotSpotInfo10.ID = null;
            hotSpotInfo10.Type = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType)(0));
            hotSpotInfo10.Value = "From:";
            this.m_label_CustFrom.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo10};
            this.m_label_CustFrom.Location = new System.Drawing.Point(95, 35);
            this.m_label_CustFrom.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_CustFrom.Name = "m_label_CustFrom";
            this.m_label_CustFrom.Size = new System.Drawing.Size(35, 23);
            this.m_label_CustFrom.StatusString = null;
            this.m_label_CustFrom.TabIndex = 0;
            this.m_label_CustFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panel_RadioButtons
            // 
            this.m_panel_RadioButtons.Controls.Add(this.m_tableLayoutPanel_RadioButtons);
            this.m_panel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel_RadioButtons.Location = new System.Drawing.Point(0, 0);
            this.m_panel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel_RadioButtons.Name = "m_panel_RadioButtons";
            this.m_tableLayoutPanel.SetRowSpan(this.m_panel_RadioButtons, 7);
            this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 92);
            this.m_panel_RadioButtons.TabIndex = 0;
            // 
            // SeveralInOneFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.MinimumSize = new System.Drawing.Size(265, 133);
            this.Name = "SeveralInOneFilter";
            this.Size = new System.Drawing.Size(400, 133);
            this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.PerformLayout();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_panel_RadioButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		#region Inner Classes

		#region Enums

		/// <summary>
		/// Identifies the lookup in ValueChanged calls: 0 to 5 in the order customer From, customer
		/// To, vendor From, vendor To, employee From, employee To.
		/// </summary>
		protected enum FieldValueChanged : int
		{
			CustFromValue = 0,
			CustToValue,
			VendFromValue,
			VendToValue,
			EmpFromValue,
			EmpToValue
		}
		#endregion Enums

		#endregion Inner Classes

		/// <summary>
		/// Designer-created controls. The radios sit in a one-column table inside a panel spanning
		/// seven rows of the main grid, and the From/To labels and lookups fill rows 3, 5 and 7 of
		/// its five columns.
		/// </summary>
		private ZenvatoRadioButton m_radio_All;
		private ZenvatoRadioButton m_radio_CustomerID;
		private ZenvatoLabel m_label_CustFrom;
		private ZenvatoLabel m_label_CustTo;
		private System.Windows.Forms.Panel m_panel_RadioButtons;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;
		private ZenvatoRadioButton m_radio_VendorID;
		private ZenvatoRadioButton m_radio_EmployeeID;
		private ZenvatoLabel m_label_VendFrom;
		private ZenvatoLabel m_label_EmpFrom;
		private ZenvatoLabel m_label_VendTo;
		private ZenvatoLabel m_label_EmpTo;
		private CustomerSDEControl m_custSDE_From;
		private CustomerSDEControl m_custSDE_To;
		private VendorSDEControl m_vendSDE_From;
		private VendorSDEControl m_vendSDE_To;
		private EmployeeSDEControl m_empSDE_From;
		private EmployeeSDEControl m_empSDE_To;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
    }
}
