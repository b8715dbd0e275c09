#region Using Directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Automation.Provider;
using System.Windows.Automation;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.Support;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
#endregion

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageComboBoxEx.
	/// </summary>
	[DefaultBindingProperty("Text"), DefaultEvent("SelectedIndexChanged"), ComVisible(true), ToolboxItem(false)]
	[Description("Sage ComboBoxEx Control")]
	public class SageComboBoxEx : SageTextBasedDropDownControl, ISageComboBoxEx, ISageTextBox, Sage.DALRONO.RALNONO.Framework.UI.Binding.ISageBindableComboBoxEx
	{
		#region Constructors

		public SageComboBoxEx() : this( null )
		{
		}

		protected SageComboBoxEx( SageTextBox textBox ) :
			base()
		{
			// Keys the grid passes to this control as an editing control instead of handling them
			// itself.
			m_InputKeysWanted = new Keys[]{Keys.Return,
												Keys.Cancel, 
												Keys.Down, 
												Keys.Up,
												Keys.Prior,
												Keys.Next, 
												Keys.End, 
												Keys.Home,
												Keys.Back,
												Keys.Delete};

			// A derived class may pass its own text box; otherwise a plain one is made.
			m_textBox = ( textBox == null )? new SageTextBox() : textBox;
			m_textBox.SelectTextOnEnterScrollOnLeave = false;

			components = new System.ComponentModel.Container();
			m_tmrHighlightTextDelayTimer = new Timer( components );
			m_tmrHighlightTextDelayTimer.Interval = 10;
			m_tmrHighlightTextDelayTimer.Tick += new EventHandler( m_tmrHighlightTextDelayTimer_Tick );
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The list box needs m_textBox, whose height sets the item height, so it is built
			// after InitializeComponent has set the text box up.
			ReCreateListBox();
			DropdownControl = m_listBox;
			// Initializes Sage default references to internal objects
			base.InitializeComponentEx( m_textBox ); 

			m_textBox.ModifiedChanged += new EventHandler(m_textBox_ModifiedChanged);
			m_textBox.KeyUp += new KeyEventHandler(m_textBox_KeyUp);

			// Caret timer
			m_caretTimer = new Timer(this.components);
			int blinkTime = Win32.GetCaretBlinkTime();
			// A blink time of zero or less leaves the caret timer this long, so it in effect never
			// ticks.
			m_caretTimer.Interval = int.MaxValue; //This tells the timer to wait a long time before it expires
			if (blinkTime > 0)
			{
				m_caretTimer.Interval = blinkTime;
			}
			m_caretTimer.Tick += new EventHandler(this.m_CaretTimer_Tick);
		}
		#endregion
		#region Properties

		public string OverridesAutomationID { get; set; }

		public string OverridesAutomationName { get; set; }
		
		/// <summary>
		///		Gets or sets a value indicating whether formatting is applied to
		///		the DisplayMember property of this Control 
		/// </summary>
		[DefaultValue(false), Description("Gets or sets a value indicating whether formatting is applied to the DisplayMember property of this Control")]
		public bool FormattingEnabled
		{
			get
			{
				return m_listBox.FormattingEnabled;
			}
			set
			{
				m_listBox.FormattingEnabled = value;
			}
		}

		/// <summary>
		///		Gets or sets a string that specifies the member of the data source to 
		///		display in the control. The default is an empty string ("").
		/// </summary>
		[Category("Data")]
		[DefaultValue("")]
		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		public virtual string DisplayMember
		{
			get 
			{
				return m_listBox.DisplayMember;
			}
			set 
			{
				m_listBox.DisplayMember = value;				
				// ValueMember follows DisplayMember only while no ValueMember has been set.
				if ( ValueMember.Length==0 )
					ValueMember = value;
			}
		}

		/// <summary>
		///		Gets or sets a string that specifies the property to use as the actual 
		///		value for the control.The default is an empty string ("").
		/// </summary>
		[Category("Data")]
		[Browsable( false )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ValueMember
		{
			get 
			{
				return m_listBox.ValueMember;
			}
			set 
			{
				m_listBox.ValueMember = value;
			}
		}

		/// <summary>
		///		Gets an object representing the collection of the items 
		///		contained in this control. 
		/// </summary>
		[Category("Data")]
		[Description("Gets an object representing the collection of the items contained in this control.")]
		[Localizable(true)]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ISageObjectCollection Items
		{
			get
			{
				return m_Items;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the items in the list portion of this
        /// control are sorted.
        /// </summary>
        [Category("Behavior"), DefaultValue(false), Description("Gets or sets a value indicating whether the items in the list portion of this control are sorted.")]
        public bool Sorted
        {
            get { return m_listBox.Sorted; }
            set { if(Sorted != value) m_listBox.Sorted = value; }
        }

		/// <summary>
		///		The text associated with the control.
		/// </summary>
		[Browsable(true),Localizable(true), Category("Appearance"), Description("The text associated with the control.")]
		public override string Text
		{
			get
			{
				if ( m_textBox == null )
					return "";
				return m_textBox.Text;
			}
			set
			{
				if ( DropDownStyle == ComboBoxStyle.DropDownList )
				{
					// DropDownList only accepts text that matches an item exactly, and the stored
					// text is the item's own text. A non-matching, non-empty value is ignored.
					OnDataSourceRequesting( new EventArgs() );
					int Ndx = FindMachingString( value, -1, ( DropDownStyle == ComboBoxStyle.DropDownList )? true : false );
					if ( Ndx >= 0 )
					{
						base.Text = m_listBox.GetItemText( m_listBox.Items[Ndx] );
						m_lastValidTextValue = base.Text;
					}
					else if ( value == System.String.Empty )
					{
						// Clearing the text must not start completion; the guard is put back to
						// its earlier value.
						bool performAutoComplete = m_bPerformAutoComplete;
						m_bPerformAutoComplete = false;					
						base.Text = value;
						m_bPerformAutoComplete = performAutoComplete;
					}
					
				}
				else
				{
					m_bPerformAutoComplete = false;					
					base.Text = value;
					m_lastValidTextValue = value;
					m_bPerformAutoComplete = true;
				}
			}
		}

		/// <summary>
		///		<para>Gets or sets a value indicating whether the combo box displays an integral height.</para>
		/// </summary>
		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("Indicates whether the combobox should resize to avoid showing partial items.")]
		public bool IntegralHeight
		{
			get
			{
				return m_listBox.IntegralHeight; 
			}
			set
			{
				if ( m_listBox.IntegralHeight != value )
				{
					m_listBox.IntegralHeight = value;
					OnIntegralHeightChanged( new EventArgs() );
				}
			}
		}
		
		/// <summary>
		///		<para>Gets or sets the maximum number of items to be shown in the drop-down portion of the System.Windows.Forms.ComboBox.</para>
		/// </summary>
		[Browsable(true), DefaultValue(DefaultMaxDropDownItems), RefreshProperties(RefreshProperties.All), Category("Behavior"), Description("Number of items visible in the dropdown portion of the control.")]
		public int MaxDropDownItems
		{
			get
			{
				return m_iMaxDropDownItems; 
			}
			set
			{
				if (value > 0)
				{
					if ( m_iMaxDropDownItems != value )
					{
						m_iMaxDropDownItems = value;
						
						OnMaxDropDownItemsChanged( new EventArgs() );
					}
				}
				else
					throw new InvalidExpressionException( "MaxDropDownItems value must be greater than zero." );
			}
		}

		[Browsable(false), Description("Height of the dropdown portion of the control. If set explicitly then MaxDropDownItems property will be ignored.")]
		public override int DropDownHeight
		{
			get
			{
				// A negative stored height means none was set, and the height comes from
				// MaxDropDownItems, or from the item count when there are fewer items. For
				// example, 13 px rows and 3 items give 39 px of client area, plus the border.
				int ddh = m_iDropDownHeight;
				if ( m_iDropDownHeight < 0 )
					ddh = GetDropDownHeightBasedOnMaxItems();
				return ddh; 
			}
			set
			{
				if ( DropDownHeight != value )
				{
					m_iDropDownHeight = value;
				}
			}
		}
		protected override bool ShouldSerializeDropDownHeight()
		{
			return ( DropDownHeight == GetDropDownHeightBasedOnMaxItems() ) ? false : true;
		}
		private int GetDropDownHeightBasedOnMaxItems()
		{
			int maxCountOfItem = MaxDropDownItems;
			if ( Items != null && Items.Count > 0 && Items.Count < MaxDropDownItems )
				maxCountOfItem = Items.Count;
			int height = m_listBox.ItemHeight * maxCountOfItem;
			Size sz = m_listBox.GetSizeFromClientSize( new Size( m_listBox.ClientRectangle.Width, height ));
			return sz.Height;

		}

		[Browsable(true), DefaultValue(true), Category("Behavior"), Description("Determines if dropdown is shown when user press any key.")]
		public bool DropDownOnKeyPress
		{
			get
			{
				return m_bDropDownOnKeyPress; 
			}
			set
			{
				if ( m_bDropDownOnKeyPress != value )
				{
					m_bDropDownOnKeyPress = value;
					OnDropDownOnKeyPressChanged( new EventArgs() );
				}
			}
		}
		 
		[Category("Behavior"), Localizable(true), DefaultValue(13), Description("Gets or sets the height of an item in the ListBox.")]
		public int ItemHeight {
			get {
				return m_listBox.ItemHeight;
			}
			set {
				m_listBox.ItemHeight = value;
			}
		}
		/// <summary>
		///		<para>Gets or sets a value indicating whether string matching should be case sensitive.</para>
		/// </summary>
		[Browsable(true), DefaultValue(false), Category("Behavior"), Description("Determines if case sensetive string matching is going to be used. This gnored, f Autocomplete is set to None.")]
		public bool MatchCase
		{
			get
			{
				return m_bMatchCase; 
			}
			set
			{
				if ( m_bMatchCase != value )
				{
					m_bMatchCase = value;
					OnMatchCaseChanged( new EventArgs() );
				}
			}
		}
		/// <summary>
		///		<para>Gets or sets a value specifying the style of the combo box. Only DropDown and DropDownList are supported.</para>
		/// </summary>
		[Browsable(true), DefaultValue(ComboBoxStyle.DropDown), Category("Appearance"), Description("Controls functionality of this control.\nOnly \"DropDown\" and \"DropDownList\" styles are supported.")]
		public ComboBoxStyle DropDownStyle
		{
			get
			{
				return m_eDropDownStyle; 
			}
			set
			{
				if ( m_eDropDownStyle != value )
				{
					switch ( value )
					{
					case ComboBoxStyle.DropDown:
						m_eDropDownStyle = value;
						m_textBox.Cursor = Cursors.IBeam;
						break;
					case ComboBoxStyle.DropDownList:
						m_eDropDownStyle = value;
						m_textBox.Cursor = Cursors.Arrow;
						// Switching to DropDownList clears any text that does not match an item
						// exactly.
						if ( FindMachingString( Text, -1, ( DropDownStyle == ComboBoxStyle.DropDownList ) ? true : false ) < 0 )
							m_textBox.Text = "";
						break;
					default:
						throw new InvalidExpressionException( "\"ComboBoxStyle." + value.ToString() + "\" is not supported for " + this.GetType().ToString() + "." );
					}
					OnDropDownStyleChanged( new EventArgs() );
				}
			}
		}

		/// <summary>
		///		<para>Gets or sets a value specifying the text completion behavior of the combo box.</para>
		///		<para>Only AutoCompleteMode.None and AutoCompleteMode.Append are supported.</para>
		/// </summary>
		[Browsable(true), DefaultValue(AutoCompleteMode.Append), Category("Misc"), Description("Indicates the text completion behavior of this control.\nOnly \"None\" and \"Append\" modes are supported.")]
		public AutoCompleteMode AutoCompleteMode
		{
			get
			{
				return m_eAutoCompleteMode; 
			}
			set
			{
				if ( m_eAutoCompleteMode != value )
				{
					if ( value == AutoCompleteMode.None || value == AutoCompleteMode.Append )
						m_eAutoCompleteMode = value;					
					else
						throw new InvalidExpressionException( "\"AutoCompleteMode." + value.ToString() + "\" is not supported for " + this.GetType().ToString() + "." );
					OnAutoCompleteModeChanged( new EventArgs() );
				}
			}
		}
		/// <summary>
		///		<para>Gets or sets the data source for this control.</para>
		/// </summary>
		[Browsable(false), DefaultValue( null ), Category("Data"), AttributeProvider( typeof( IListSource ) ), Description("Indicates the list that this control will use to get its items."), Localizable(true)]
		public virtual object DataSource 
		{
			get 
			{
				return m_listBox.DataSource;
			}
			set 
			{
				// A new list box is made for every data source before binding, and DropdownControl
				// points to it.
				ReCreateListBox();
				m_listBox.DataSource = value;
				DropdownControl = m_listBox;
				OnDataSourceChanged( new EventArgs() );
			}
		}

		[Browsable( false ), DefaultValue( -1 )]
		public int SelectedIndex
		{
			get 
			{
				if ( m_listBox == null )
					return -1;
				return m_listBox.SelectedIndex;
			}
			set 
			{
				if ( m_listBox != null && m_listBox.SelectedIndex != value )
				{
					m_listBox.SelectedIndex = value;
					m_bPerformAutoComplete = false;
					// The guard stops the text change from completing again; SelectedIndexChanged
					// is raised once after it.
					this.Text = m_listBox.Text;
					m_bPerformAutoComplete = true;
					OnSelectedIndexChanged( new EventArgs() );
				}
			}
		}

		[Browsable( false ), DefaultValue( null )]
		public Object SelectedItem
		{
			get
			{
				if ( m_listBox == null )
					return null;
				return m_listBox.SelectedItem;
			}
			set
			{
				if ( m_listBox != null )
					m_listBox.SelectedItem = value;

				if ( value == null )
					Text = "";
			}
		}		
		#endregion
		#region Events
		public event ListControlConvertEventHandler Format 
		{
			add 
			{
				m_format = SafeDelegate.CombineUnique(m_format, value);
			}
			remove 
			{
				m_format = SafeDelegate.Remove(m_format, value);
			}
		}
		protected virtual void OnFormat(ListControlConvertEventArgs e)
		{
			m_format?.Invoke(new object[]{ this, e });
		}

		#region Modified Events
		[Browsable(true), Category("Behavior"), Description("Indicates that drop-down portion of this control is closed.")]
		public event EventHandler DropDownClosed 
		{
			add 
			{
				m_dropDownClosed = SafeDelegate.CombineUnique(m_dropDownClosed, value);
			}
			remove 
			{
				m_dropDownClosed = SafeDelegate.Remove(m_dropDownClosed, value);
			}
		}
		
		protected virtual void OnDropDownClosed(EventArgs e)
		{
			m_dropDownClosed?.Invoke(new object[]{ this, e });
		}
		#endregion Modified Events

		#region PropertyChanged event handling
		[Category("Property Changed"), Description("Event raised when DropDownStyle changes ")]
		public event EventHandler DropDownStyleChanged
		{
			add 
			{
				m_dropDownStyleChanged = SafeDelegate.CombineUnique(m_dropDownStyleChanged, value);
			}
			remove 
			{
				m_dropDownStyleChanged = SafeDelegate.Remove(m_dropDownStyleChanged, value);
			}
		}
		protected virtual void OnDropDownStyleChanged( EventArgs args )
		{
			m_dropDownStyleChanged?.Invoke(new object[]{ this, args });
		}

		[Category("Property Changed"), Description("Event raised when Data Source changes ")]
		public event EventHandler DataSourceChanged
		{
			add 
			{
				m_dataSourceChanged = SafeDelegate.CombineUnique(m_dataSourceChanged, value);
			}
			remove 
			{
				m_dataSourceChanged = SafeDelegate.Remove(m_dataSourceChanged, value);
			}
		}
		protected virtual void OnDataSourceChanged( EventArgs args )
		{
			m_dataSourceChanged?.Invoke(new object[]{ this, args });
		}

		[Category("Property Changed"), Description("Event raised when AutoCompleteMode changes ")]
		public event EventHandler AutoCompleteModeChanged
		{
			add 
			{
				m_autoCompleteModeChanged = SafeDelegate.CombineUnique(m_autoCompleteModeChanged, value);
			}
			remove 
			{
				m_autoCompleteModeChanged = SafeDelegate.Remove(m_autoCompleteModeChanged, value);
			}
		}
		protected virtual void OnAutoCompleteModeChanged( EventArgs args )
		{
			m_autoCompleteModeChanged?.Invoke(new object[]{ this, args });
		}

		[Category("Behavior"), Description("Event raised when SelectedIndex changes ")]
		public event EventHandler SelectedIndexChanged
		{
			add 
			{
				m_selectedIndexChanged = SafeDelegate.CombineUnique(m_selectedIndexChanged, value);
			}
			remove 
			{
				m_selectedIndexChanged = SafeDelegate.Remove(m_selectedIndexChanged, value);
			}
		}
		protected virtual void OnSelectedIndexChanged( EventArgs args )
		{
			m_selectedIndexChanged?.Invoke(new object[]{ this, args });
		}

		[Category("Property Changed"), Description("Event raised when IntegralHeight changes ")]
		public event EventHandler IntegralHeightChanged
		{
			add 
			{
				m_integralHeightChanged = SafeDelegate.CombineUnique(m_integralHeightChanged, value);
			}
			remove 
			{
				m_integralHeightChanged = SafeDelegate.Remove(m_integralHeightChanged, value);
			}
		}
		protected virtual void OnIntegralHeightChanged( EventArgs args )
		{
			m_integralHeightChanged?.Invoke(new object[]{ this, args });
		}

		[Category("Property Changed"), Description("Event raised when MaxDropDownItems changes ")]
		public event EventHandler MaxDropDownItemsChanged
		{
			add 
			{
				m_maxDropDownItemsChanged = SafeDelegate.CombineUnique(m_maxDropDownItemsChanged, value);
			}
			remove 
			{
				m_maxDropDownItemsChanged = SafeDelegate.Remove(m_maxDropDownItemsChanged, value);
			}
		}
		protected virtual void OnMaxDropDownItemsChanged( EventArgs args )
		{
			m_maxDropDownItemsChanged?.Invoke(new object[]{ this, args });
		}

		[Category("Property Changed"), Description("Event raised when DropDownOnKeyPress changes ")]
		public event EventHandler DropDownOnKeyPressChanged
		{
			add 
			{
				m_dropDownOnKeyPressChanged = SafeDelegate.CombineUnique(m_dropDownOnKeyPressChanged, value);
			}
			remove 
			{
				m_dropDownOnKeyPressChanged = SafeDelegate.Remove(m_dropDownOnKeyPressChanged, value);
			}
		}
		protected virtual void OnDropDownOnKeyPressChanged( EventArgs args )
		{
			m_dropDownOnKeyPressChanged?.Invoke(new object[]{ this, args });
		}

		[Category("Property Changed"), Description("Event raised when MatchCase changes ")]
		public event EventHandler MatchCaseChanged
		{
			add 
			{
				m_matchCaseChanged = SafeDelegate.CombineUnique(m_matchCaseChanged, value);
			}
			remove 
			{
				m_matchCaseChanged = SafeDelegate.Remove(m_matchCaseChanged, value);
			}
		}
		protected virtual void OnMatchCaseChanged( EventArgs args )
		{
			m_matchCaseChanged?.Invoke(new object[]{ this, args });
		}		
		#endregion PropertyChanged event handling

		#region Miscellaneous event handling
		[Category("Behavior"), Description("Occurs when the text in the control has changed.")]
		public event EventHandler TextUpdate 
		{
			add 
			{
				m_textUpdate = SafeDelegate.CombineUnique(m_textUpdate, value);
			}
			remove 
			{
				m_textUpdate = SafeDelegate.Remove(m_textUpdate, value);
			}
		}
		
		protected virtual void OnTextUpdate( EventArgs args )
		{
			// Persist the TextBox values to cache to avoid data lose within the grid
			// when user scroll away quickly before entering the cell.
			if ( EditingControlDataGridView != null && this == EditingControlDataGridView.EditingControl )
				EditingControlDataGridView.NotifyCurrentCellDirty( true ); 

			m_textUpdate?.Invoke(new object[]{ this, args });
		}
		
		[Category("Behavior"), Description("Occurs when DataSource or Items is needed for the first time after entering the control.")]
		public event EventHandler DataSourceRequesting
		{
			add 
			{
				m_dataSourceRequesting = SafeDelegate.CombineUnique(m_dataSourceRequesting, value);
			}
			remove 
			{
				m_dataSourceRequesting = SafeDelegate.Remove(m_dataSourceRequesting, value);
			}
		}

		protected virtual void OnDataSourceRequesting( EventArgs args )
		{
			// The handlers may fill Items or DataSource lazily; later calls in the same focus
			// visit do nothing until OnEnter or OnLeave resets the flag.
			if ( !m_dataSourceHasBeenRequested )
			{
				m_dataSourceRequesting?.Invoke(new object[]{ this, args });
				m_dataSourceHasBeenRequested = true;
			}
		}
		#endregion Miscellaneous event handling

		#endregion


		#region Other
		/// <summary>
		///		<para>Finds the first item in the combo box that starts with the specified string.</para>
		/// </summary>
		public int FindString( string s )
		{
			return FindMachingString( s, -1, ( DropDownStyle == ComboBoxStyle.DropDownList )? true : false );
		}

		/// <summary>
		///		<para>Finds the first item in the combo box after the given index that 
		///		starts with the specified string.</para>
		/// </summary>
		public int FindString( string s, int startIndex )
		{
			return FindMachingString( s, startIndex, ( DropDownStyle == ComboBoxStyle.DropDownList )? true : false );
		}

		/// <summary>
		///		<para> Finds the first item in the combo box that matches the specified string.</para>
		/// </summary>
		public int FindStringExact( string s )
		{
			return FindMachingString( s, -1, true );
		}

		/// <summary>
		///		<para> Finds the first item after the given index that matches the specified
		///		string.</para>
		/// </summary>
		public int FindStringExact( string s, int startIndex )
		{
			return FindMachingString( s, startIndex, true );
		}
		#endregion

		#region Private\Protected methods

		#region Events handling and overridable methods
		private void m_textBox_ModifiedChanged(object sender, EventArgs e)
		{
			// Persist the TextBox values to cache to avoid data lose within the grid
			// when user scroll away quickly before entering the cell.
			if ( EditingControlDataGridView != null && this == EditingControlDataGridView.EditingControl )
				EditingControlDataGridView.NotifyCurrentCellDirty( m_textBox.Modified ); 
		}

		/// <summary>
		/// Determines whether the specified key is a regular input key that the
		/// editing control should process or a special key that the
		/// DataGridView should process.
		/// </summary>
		/// <param name="keyData">A Keys that represents the key that was pressed.</param>
		/// <param name="dataGridViewWantsInputKey">true when the DataGridView wants to process the Keys in keyData; otherwise, false.</param>
		/// <returns>true if the specified key is a regular input key that the editing control should process; otherwise, false.</returns>
		public override bool EditingControlWantsInputKey( Keys keyData, bool dataGridViewWantsInputKey)
		{
			bool bResult = base.EditingControlWantsInputKey( keyData, dataGridViewWantsInputKey );
			// Letters, digits and space also go to the control, so typing in a cell edits the
			// combo text.
			if ( !bResult )
				bResult = IsAlphaNumericChar( keyData );
			return bResult;
		}

		private void m_textBox_TextChanged(object sender, System.EventArgs e) 
		{
			bool bUpdateText = true;
			bool bSlectedIndexChanged = false;
			// Programmatic text change (guard cleared): only move the list selection to a match,
			// without rewriting text, raising SelectedIndexChanged or completing.
			if ( !m_bPerformAutoComplete )
			{
				int Ndx = FindMachingString( Text, -1, ( DropDownStyle == ComboBoxStyle.DropDownList )? true : false );
				if ( Ndx >= 0 )
				{
					m_listBox.SelectedIndex = Ndx;
				}
			}
			else
			{
				OnDataSourceRequesting( new EventArgs() ); 
				if ( DropDownStyle == ComboBoxStyle.DropDownList )
				{
					// In DropDownList only list texts are allowed. Text that matches no item is
					// put back to the last accepted value, and no TextUpdate is raised for the
					// rejected edit.
					if ( m_textBox.Text != m_lastValidTextValue )
					{
						if ( FindMachingString( m_textBox.Text, -1, ( DropDownStyle == ComboBoxStyle.DropDownList )? true : false ) < 0 )
						{
							m_bPerformAutoComplete = false;
							Text = m_lastValidTextValue;
							m_textBox.Text = m_lastValidTextValue;
							m_bPerformAutoComplete = true;
							bUpdateText = false;
						}
						SelectMatchingString( m_textBox.Text, out bSlectedIndexChanged, ( DropDownStyle == ComboBoxStyle.DropDownList )? true : false );
					}
				}
				else if ( m_listBox.Items.Count > 0 )
				{
					int nLength = m_textBox.Text.Length;
					if ( nLength > 0 )
					{
						bool wasSelectedIndexSelected = m_listBox.SelectedIndex >= 0;
						if ( SelectMatchingString( m_textBox.Text, out bSlectedIndexChanged, ( DropDownStyle == ComboBoxStyle.DropDownList )? true : false ) )
						{
							if ( AutoCompleteMode == AutoCompleteMode.Append )
							{
								// Append completion: the matched item's full text replaces the
								// typed prefix, and the untyped tail is selected so the next
								// keystroke overwrites it. Typing "Fa" against "Farm" gives text
								// "Farm" with selection start 2 and "rm" selected.
								string strNewText = m_listBox.Text;
								if ( !MatchCase )
								{
									// Keep the typed text as it is rather than the item's leading part:
									// typed full width characters and the item's half width characters
									// match but are not identical.
									strNewText = strNewText.Replace( strNewText.Substring(0, nLength), 
										m_textBox.Text);
								}
								m_bPerformAutoComplete = false;
								Text = strNewText;
								m_bPerformAutoComplete = true;
								// int.MaxValue as length selects through the end of the text
								// whatever its length.
								m_textBox.SelectionStart = nLength;
								m_textBox.SelectionLength = int.MaxValue;
							}
							if ( bSlectedIndexChanged )
								OnSelectedIndexChanged( new EventArgs() );
						}
						else if ( wasSelectedIndexSelected )
							OnSelectedIndexChanged( new EventArgs() );
					}
				}
			}
			if ( bUpdateText )
				OnTextUpdate( new EventArgs() );
		}

		private void m_textBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Each key down turns completion back on; only Back and Delete in DropDown style turn
			// it off, so erasing characters does not bring the completed tail back.
			m_bPerformAutoComplete = true;
			if ( !e.Shift && !e.Control )
			{
				switch (e.KeyCode)
				{
					case Keys.Enter:
						if ( IsDropDownShown )
							CloseDropDown( ToolStripDropDownCloseReason.ItemClicked );
						break;
					case Keys.Back:
						if ( DropDownStyle == ComboBoxStyle.DropDown )
							m_bPerformAutoComplete = false;
						break;
					case Keys.Delete:
						if ( DropDownStyle == ComboBoxStyle.DropDown )
							m_bPerformAutoComplete = false;
						break;
					case Keys.Up:
						SelectNextListItem(  ListScrollDirection.Backward , ListScrollUnit.Line );
						// supress down and up keys to avoid cursor moving inside the text box.
						e.SuppressKeyPress = true;
						break;
					case Keys.Prior:
						SelectNextListItem(  ListScrollDirection.Backward , ListScrollUnit.Page );
						break;
					case Keys.Down:
						SelectNextListItem(  ListScrollDirection.Forward, ListScrollUnit.Line );
						// supress down and up keys to avoid cursor moving inside the text box.
						e.SuppressKeyPress = true;
						break;
					case Keys.Next:
						SelectNextListItem(  ListScrollDirection.Forward, ListScrollUnit.Page );
						break;
				}
			}
		}

		private void m_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ( DropDownStyle == ComboBoxStyle.DropDownList )
			{
				// Mark that the event handled so that key won't be "typed" into
				// the textbox.
				e.Handled = true;

				bool SelectedIndexChanged = false;
				string keystroke = new string( e.KeyChar, 1 );
				// Try to select the next one if any to match the next from the current.
				// For Example: the list item value are farms: Farm, FarmMn, FarmTwo.
				// 1. User type "Farm", "FarmMn" was selected
				// 2. User strike "M" second time the "FarmTwo" would be selected (if exist)
				// 3. Use can repeat as many times as neccesary within the list until no more is found.
				bool nextMatched = true;
				// Repeated first letter cycles through the items that share it: the search starts
				// after the current selection. Only when that finds nothing does the search below
				// restart from the top.
				if ( m_listBox.SelectedIndex >= 0 )
				{
					string selectedItemText = m_listBox.Text;
					if ( selectedItemText.Length > 0 )
					{
						bool charMatch = false;
						if ( MatchCase )
							charMatch = ( selectedItemText[0] == e.KeyChar );
						else
							charMatch = ( char.ToUpper(selectedItemText[0]) == char.ToUpper( e.KeyChar ) );

						// Matching is non-exact here even in DropDownList, since a single
						// keystroke is a prefix, not a full item text.
						if ( charMatch && 
							SelectMatchingString( keystroke, m_listBox.SelectedIndex, out SelectedIndexChanged, false ) )
						{
							nextMatched = false;
							m_bPerformAutoComplete = false;
							m_textBox.Text = m_listBox.Text;
							m_textBox.SelectAll();
							m_bPerformAutoComplete = true;
						}
					}
				}
				if ( nextMatched && SelectMatchingString( keystroke, out SelectedIndexChanged, false ) )
				{
					//The SelectedIndexChanged should be invoked after this handler returns, or the text change
					//might not be applied after the screen updated.
					m_bPerformAutoComplete = false;
					m_textBox.Text = m_listBox.Text;
					m_textBox.SelectAll();
					m_bPerformAutoComplete = true;
				}
				if ( SelectedIndexChanged )
				{
					OnSelectedIndexChanged( new EventArgs() );
				}
			}
		}

		private void m_textBox_KeyUp(object sender, KeyEventArgs e)
		{
			if ( IsAlphaNumericChar( e.KeyCode ) && !e.Control && !e.Alt 
				&& DropDownOnKeyPress
				&& !IsDropDownShown )
			{
			
				ShowDropDown( false );
			}
		}

		private bool IsAlphaNumericChar( Keys eKeyCode )
		{
			if ( ( eKeyCode >= Keys.A && eKeyCode <= Keys.Z ) ||
				( eKeyCode >= Keys.NumPad0 && eKeyCode <= Keys.NumPad9 ) ||
				( eKeyCode >= Keys.D0 && eKeyCode <= Keys.D9 ) || 
				( eKeyCode == Keys.Space ) )
				return true;
			return false;
		}

		/// <summary>
		///	Stops the caret drawing and, when an item was clicked, takes over its text.
		/// </summary>
		protected override void OnClosing( SageDropDownClosingEventArgs e )
		{
			m_caretTimer.Stop(); 
			m_textBox.Refresh(); 

			base.OnClosing(e);
			
			// Only a click or Enter takes over the list text; closing for other reasons leaves the
			// typed text alone.
			if ( e.CloseReason == SageDropDownCloseReason.ItemClicked )
			{
				if ( m_listBox.SelectedItem != null )
				{
					if (this.Text != m_listBox.Text)
					{
						m_bPerformAutoComplete = false;
						this.Text = m_listBox.Text;
						m_bPerformAutoComplete = true;
						OnSelectedIndexChanged( new EventArgs() );
					}
					m_textBox.SelectAll();
				}
			}
		}

		#endregion

		#region List Items selection methods
		/// <summary>
		/// Recursive search. ListBox.FindString wraps around to the start of the list, so a result
		/// not greater than startIndex means no further match and ends the recursion. Each rejected
		/// candidate restarts the search after itself.
		/// </summary>
		private int FindMatchInternal( bool caseSensitive, int startIndex, string stringToMatch, bool forceExact )
		{
			int Ndx = -1;
			if ( m_listBox != null )
			{
				//Raise value requesting event before trying anything with the DataSource
				OnDataSourceRequesting( new EventArgs() ); 
				// Empty text and start indexes outside -1..Count-1 never match and return -1.
				if ( stringToMatch.Length > 0 && startIndex >= -1 && startIndex < this.m_listBox.Items.Count )
				{
					int foundNdx = m_listBox.FindString( stringToMatch, startIndex );
					if ( foundNdx > startIndex ) //Should be increasing index <==> The method return the previous index met or -1
					{
						string itemText = m_listBox.GetItemText( this.m_listBox.Items[foundNdx] );
						if ( forceExact ) 
						{
							// forceExact compares the whole item text, ignoring case when
							// caseSensitive is false.
							if ( string.Compare( itemText, stringToMatch, !caseSensitive ) == 0 )
								Ndx = foundNdx;
							else
								Ndx = FindMatchInternal( caseSensitive, foundNdx, stringToMatch, forceExact );
						}
						else
						{
							if ( caseSensitive )
							{
								// FindString matches prefixes without regard to case, so
								// case-sensitive mode checks the prefix again with ordinal-case
								// rules under the invariant culture.
								if ( stringToMatch.Length <= itemText.Length && 
									itemText.StartsWith( stringToMatch, false, CultureInfo.InvariantCulture ) )
									Ndx = foundNdx;
								else								
									Ndx = FindMatchInternal( caseSensitive, foundNdx, stringToMatch, forceExact );
							}
							else
								Ndx = foundNdx;
						}
					}
				}
			}
			return Ndx;
		}
		/// <summary>
		/// Case-sensitive pass first, so an item matching in case wins over an earlier one that
		/// matches only ignoring case. The second pass runs only when MatchCase is false. Null or
		/// empty input returns -1.
		/// </summary>
		private int FindMachingString( string stringToMatch, int startIndex, bool forceFullMatch )
		{
			int Ndx = -1;
			if ( !String.IsNullOrEmpty( stringToMatch ) )
			{
				Ndx = FindMatchInternal( true, startIndex, stringToMatch, forceFullMatch );
				if ( Ndx == -1 && !MatchCase )
					Ndx = FindMatchInternal( false, startIndex, stringToMatch, forceFullMatch );
			}
			return Ndx;
		}

		private bool SelectMatchingString( string stringToMatch, out bool bSelectedIndexChanged, bool forceFullMatch )
		{
			return SelectMatchingString( stringToMatch, -1, out bSelectedIndexChanged, forceFullMatch );
		}

		/// <summary>
		/// Returns true when a match was selected; bSelectedIndexChanged is true when the selection
		/// moved or, in DropDown style, was cleared for lack of a match. The caller raises
		/// SelectedIndexChanged.
		/// </summary>
		private bool SelectMatchingString( string stringToMatch, int startIndex, out bool bSelectedIndexChanged, bool forceFullMatch )
		{
			bSelectedIndexChanged = false;
			int Ndx = FindMachingString( stringToMatch, startIndex, forceFullMatch );
			if ( Ndx > -1 )
			{
				if ( m_listBox.SelectedIndex != Ndx )
				{
					m_listBox.SelectedIndex = Ndx;
					bSelectedIndexChanged = true;
				}
				if ( !IsItemVisible( Ndx ) )
					m_listBox.TopIndex = Ndx;
			}
			else if ( m_listBox.SelectedItem != null &&  DropDownStyle == ComboBoxStyle.DropDown )
			{
				if ( m_listBox.SelectedIndex >= 0 )
				{
					bSelectedIndexChanged = true;
				}
				m_listBox.ClearSelected();
				m_listBox.TopIndex = 0;
			}

			return (Ndx > -1 )? true : false;
		}
		private bool IsItemVisible( int nNdx )
		{
			// Rough count of fully visible rows, taking one pixel per row for spacing: a 147 px
			// list with 13 px items gives 147/14 = 10 rows.
			int maxStr = m_listBox.Height / ( m_listBox.ItemHeight+1 );
			return ( m_listBox.TopIndex <= nNdx && nNdx < m_listBox.TopIndex + maxStr ) ;
		}

		private void SelectNextListItem( ListScrollDirection direction, ListScrollUnit scrollUnit)
		{
			this.SelectNextListItem( direction, scrollUnit, 1 );
		}
		/// <summary>
		/// With no current selection the first item is selected whatever the direction and unit.
		/// Otherwise the move is clamped to the range 0..Count-1. A Page is the number of whole
		/// rows in the client area, such as 130/13 = 10.
		/// </summary>
		private void SelectNextListItem( ListScrollDirection direction, 
			ListScrollUnit scrollUnit, int numberOfUnits)
		{
			//Raise value requesting event before trying anything with the DataSource
			
			OnDataSourceRequesting( new EventArgs() ); 

			if ( m_listBox.Items.Count > 0 )
			{
				int selectItem = 0;

				if ( m_listBox.SelectedIndex >= 0 && 
					m_listBox.SelectedIndex < m_listBox.Items.Count )
				{
					int changeAmt = 0;
					switch (scrollUnit)
					{
						case ListScrollUnit.Line:
							changeAmt = numberOfUnits;
							break;
						case ListScrollUnit.Page:
							changeAmt = ( m_listBox.ClientRectangle.Height / m_listBox.ItemHeight) * numberOfUnits;
							break;
						case ListScrollUnit.List:
							changeAmt = m_listBox.Items.Count;
							break;
					}
					selectItem = m_listBox.SelectedIndex;

					if ( direction == ListScrollDirection.Forward )
						selectItem = Math.Min( selectItem+changeAmt, m_listBox.Items.Count - 1 );
					else
						selectItem = Math.Max( selectItem-changeAmt, 0 );
				}

				bool bSelectedIndexChanged = false;
				if ( m_listBox.SelectedIndex != selectItem )
				{
					m_listBox.SelectedIndex = selectItem;
					bSelectedIndexChanged = true;
				}

				m_bPerformAutoComplete = false;
				m_textBox.Text = this.m_listBox.Text;
				m_textBox.SelectAll();
				m_bPerformAutoComplete = true;

				if ( bSelectedIndexChanged )
				{
					OnSelectedIndexChanged( new EventArgs() );
				}
			}
		}
		#endregion List items selection methods
		#region Misc methods
		/// <summary>
		/// <para>Maintains performance while items are added to the control one item at a time by opening up
		/// a block of code wherein item addition can take place.</para>
		/// </summary>
		public void BeginUpdate() 
		{
			if ( m_listBox != null )
				m_listBox.BeginUpdate();
		}

		/// <summary>
		///		<para>Signals the end of an insertion block started by the 
		///		<see cref="BeginUpdate" /> method.</para>
		/// </summary>
		public void EndUpdate() 
		{
			if ( m_listBox != null )
				m_listBox.EndUpdate();
		}

		/// <summary>Override mouse wheel event so that we can scroll items in the list without active the drop down menu.</summary>
		/// <param name="e">A <see cref="MouseEventArgs" /> that contains the event data.</param>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			ScrollControl( e );
		}
		protected override bool ScrollControl( MouseEventArgs e ) 
		{
			bool bScrolled = false;
			// The mouse point is compared with screen rectangles, so e must carry screen
			// coordinates.
			Rectangle rcTextBoxScreen = Parent.RectangleToScreen( Bounds );
			Rectangle rcListBoxScreen = m_dropDownHostingControl.Bounds;
			Point ptMouse = new Point(e.X, e.Y);
			if ( rcTextBoxScreen.Contains( ptMouse ) || IsDropDownShown && rcListBoxScreen.Contains( ptMouse ) )
			{
				bScrolled = true;
				if ( IsDropDownShown )
				{
					// One wheel notch reports a delta of 120, so this is the number of notches.
					// Scrolling down by notches moves TopIndex by that many rows.
					int delta = Math.Abs( e.Delta/120 );
					//we just scroll pg\dn x amount here because we are showing DropDown. 
					m_listBox.TopIndex = ( e.Delta < 0 )? 
						Math.Min( m_listBox.TopIndex + delta, m_listBox.Items.Count )
						: Math.Max( m_listBox.TopIndex - delta, 0 );
					// Moves the selection to the item now under the pointer after the scroll.
					m_listBox_MouseMove( null, e );
				}
				else if ( e.Delta != 0 )
				{
					SelectNextListItem( (e.Delta<0)? ListScrollDirection.Forward : ListScrollDirection.Backward, ListScrollUnit.Line );
				}
			}
			return bScrolled;
		}
		#endregion Misc methods
		#region Drop Down methods
		protected override void OnClosed( SageDropDownClosedEventArgs e )
		{
			OnDropDownClosed( new EventArgs() );
		}

		/// <summary>Shows the drop-down list portion of the control.</summary>
		/// <param name="bSelectAll">
		/// If true, the text is highlighted when it matches a list item
		/// </param>
		protected override void ShowDropDown(bool bSelectAll) 
		{	
			// Opening the list selects the item that matches the text. In DropDown style a text
			// with no match clears the selection.
			bool bSlectedIndexChanged = false;
			OnDataSourceRequesting( new EventArgs() );
			//Check if the text in the box is a match and open items to the position of the match.
			bool isMatch = true;
			if ( DropDownStyle == ComboBoxStyle.DropDown || 
				DropDownStyle == ComboBoxStyle.DropDownList )
				isMatch = SelectMatchingString( m_textBox.Text, out bSlectedIndexChanged, 
					( DropDownStyle == ComboBoxStyle.DropDownList )? true : false ); //Warning! Selects the list item if it exist!
			if ( bSlectedIndexChanged )
				OnSelectedIndexChanged( new EventArgs() );
			if ( bSelectAll && isMatch )
				m_textBox.SelectAll(); //Highlight if found.
			
			base.ShowDropDown(bSelectAll);

			StartCaretFlashing();
		}

		/// <summary>
		///		<para>Processes the Enter event.</para>
		/// </summary>
		/// <param name="e">
		///		<para>An <see cref="System.EventArgs" /> that contains the event data.</para>
		/// </param>
		protected override void OnEnter(EventArgs e) 
		{
			// The flag is reset on each entry and exit, so DataSourceRequesting fires at most once
			// per focus visit.
			m_dataSourceHasBeenRequested = false;
			base.OnEnter ( e );

			if ( OverridesAutomationID == null || OverridesAutomationID == string.Empty )
			{
				m_textBox.OverridesAutomationID = Name;
				( ( Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxEx.SageListBox)DropdownControl).OverridesAutomationID = Name;
			}
			else
			{
				m_textBox.OverridesAutomationID = OverridesAutomationID;
				( ( Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxEx.SageListBox)DropdownControl).OverridesAutomationID = OverridesAutomationID;
			}
			if ( String.IsNullOrEmpty( OverridesAutomationName ) )
			{
				m_textBox.OverridesAutomationName = Name;
				( ( Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxEx.SageListBox)DropdownControl).OverridesAutomationName = Name;
			}
			else
			{
				m_textBox.OverridesAutomationName = OverridesAutomationName;
				( ( Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxEx.SageListBox)DropdownControl).OverridesAutomationName = OverridesAutomationName;
			}

			// Wait a little before highlighting the text so as not to highlight while mouse is moving.
			m_tmrHighlightTextDelayTimer.Start();
		}

		/// <summary>
		///		<para>Handles the lost focus event.</para>
		/// </summary>
		/// <param name="e">
		///		<para>An <see cref="System.EventArgs" /> that contains the event data.</para>
		/// </param>
		protected override void OnLeave(EventArgs e) 
		{
			m_tmrHighlightTextDelayTimer.Stop();
			base.OnLeave( e );

			m_bPerformAutoComplete = false;
			// check for case sensetitive match if allowed by AutoCompleteMode.
			// if MatchCase == true and there is a match of text and case then
			// make the complate exact match of the list item text. Also do it
			// in DropDownList style where this MatchCase is ignored
			if ( DropDownStyle == ComboBoxStyle.DropDownList ||
				MatchCase || ( 
				m_textBox.SelectionLength > 0 &&
				m_textBox.SelectionLength < m_textBox.Text.Length ) )
			{
				if ( m_textBox.Text.Length > 0 )
				{
					bool bSlectedIndexChanged = false;
					if ( SelectMatchingString( m_textBox.Text, out bSlectedIndexChanged,
												( DropDownStyle == ComboBoxStyle.DropDownList )? true : false ) )
					{
						string strNewText = m_listBox.Text;
						if ( strNewText.Length == m_textBox.Text.Length )
							m_textBox.Text = strNewText;
					}
				}
			}
			m_bPerformAutoComplete = true;
			m_textBox.SelectionStart = 0;
			m_textBox.SelectionLength = 0;
			m_dataSourceHasBeenRequested = false;
		}

		public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// The grid reads the value through the leave logic, so the text it gets is already
			// normalised to the matching item.
			this.OnLeave( System.EventArgs.Empty );
			return this.m_textBox.Text;
		}
		#endregion

		#region Overriders
		protected override void process_TextBox_MouseClick( object sender, MouseEventArgs e )
		{
			if ( IsDropDownShown )
			{
				// Delay the highlighting of the text so that a click into the text box
				// does not highlight it while the mouse is still in use.
				this.m_tmrHighlightTextDelayTimer.Start();
				base.process_TextBox_MouseClick( sender, e );
			}
			else
			{
				// Show the drop-down upon click if the drop-down style is Drop Down List
				if ( DropDownStyle == ComboBoxStyle.DropDownList )
				{
					// Select all text when user tabs from other control or mouse clicks
					ShowDropDown( true );
				}
			}
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				if ( DropdownControl != null )
				{
					DropdownControl.ForeColor = value;
				}
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				if ( DropdownControl != null )
				{
					DropdownControl.BackColor = value;
				}
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);
			if ( DropdownControl != null )
			{
				DropdownControl.Font = Font;
				DropdownControl.Invalidate();
			}
		}
		#endregion
		#region Private Helper methods
		/// <summary>
		/// Wait a little before highlighting the text so as not to highlight while mouse is moving.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_tmrHighlightTextDelayTimer_Tick( object sender, EventArgs e )
		{
			m_tmrHighlightTextDelayTimer.Stop();
			m_textBox.SelectAll();
		}

		/// <summary>
		/// A data source is set on a new list box. The old box's layout, members and appearance are
		/// copied to it, and Items is rebuilt around it because the collection wraps one specific
		/// ListBox. The old box is not removed from Controls here.
		/// </summary>
		private void ReCreateListBox()
		{                    
			SuspendLayout();
			SageListBox lb = new SageListBox( m_textBox, this );
			if ( m_listBox == null )
			{
				lb.Location = new Point( 0, 0 );	
				lb.Size = new Size( 124, 147 );					
				lb.MinimumSize = lb.Size;
				lb.MaximumSize = lb.Size;
				lb.Visible = false;
				lb.ForeColor = ForeColor;
				lb.BackColor = BackColor;
			}
			else
			{
				lb.Location = m_listBox.Location;				
				lb.MinimumSize = m_listBox.MinimumSize;
				lb.MaximumSize = m_listBox.MaximumSize; 
				lb.Size = m_listBox.Size;
				lb.DisplayMember = m_listBox.DisplayMember;
				lb.ValueMember = m_listBox.ValueMember;
				lb.BorderStyle = m_listBox.BorderStyle;
				lb.Enabled = m_listBox.Enabled;
				lb.Visible = m_listBox.Visible;
				lb.Font = m_listBox.Font;
				lb.ForeColor = m_listBox.ForeColor;
				// Back color is copied only when set explicitly; otherwise the new box keeps its
				// own default.
				if ( m_bBackColorSetExplicitly )
					lb.BackColor = m_listBox.BackColor;
				lb.IntegralHeight = m_listBox.IntegralHeight;
				lb.ItemHeight = m_listBox.ItemHeight;
				lb.Sorted = m_listBox.Sorted;
			}
			lb.MouseMove += new MouseEventHandler( m_listBox_MouseMove );
            lb.MouseClick += new MouseEventHandler( m_listBox_MouseClick );
            lb.Format += new ListControlConvertEventHandler( lb_Format );
			Controls.Add( lb );

			m_listBox = lb;
			m_Items = new ObjectCollection( lb );
			ResumeLayout( );
		}

        private void lb_Format(object sender, ListControlConvertEventArgs e)
        {
            OnFormat(e);
        }

		private void m_listBox_MouseClick( object sender, MouseEventArgs e )
		{
			CloseDropDown( ToolStripDropDownCloseReason.ItemClicked );
		}

		private void m_listBox_MouseMove( object sender, MouseEventArgs e )
		{
			int index = m_listBox.IndexFromPoint( e.Location );
			m_listBox.SelectedIndex = index;
		}

		#region caret handling
		/// <summary>
		/// Remembers the selection when the list opens so DrawCaretSymbol can tell which end of the
		/// selection is moving. With a selection, the system caret position tells which side the
		/// caret is on.
		/// </summary>
		private void StartCaretFlashing()
		{
			m_textSelectionSaved.X = m_textBox.SelectionStart; 
			m_textSelectionSaved.Y = m_textBox.SelectionLength;
			if ( m_textBox.SelectionLength > 0 )
			{
				Win32.POINT pt;
				pt = new Win32.POINT(0,0);
				Win32.GetCaretPos( ref pt );
				int charIndex = m_textBox.GetCharIndexFromPosition( pt.Point );
				m_caretAtRightSide = ( charIndex == m_textBox.SelectionStart )? false: true;
			}
			m_caretTimer.Start();
		}
		/// <summary>
		/// While the list is open the text box has no focus, so the caret is drawn by hand. Each
		/// tick toggles drawing and erasing, and only in DropDown style. Before a positive blink
		/// time is set, the interval is int.MaxValue, which keeps the timer from firing.
		/// </summary>
		private void m_CaretTimer_Tick(object sender, EventArgs e)
		{
			this.m_caretTimer.Stop();
			if ( IsDropDownShown && DropDownStyle == ComboBoxStyle.DropDown )
			{
				this.DrawCaret( false );
				m_caretTimer.Start();
			}
		}
		/// <summary>
		/// Calls alternate between drawing the line and refreshing to erase it. redraw=true erases
		/// first and then draws, so the caret shows right after a key.
		/// </summary>
		internal void DrawCaret( bool redraw )
		{
			if ( redraw )
			{
				m_textBox.Refresh();
				m_caretErise = false;
			}

			if ( m_caretErise )
				m_textBox.Refresh();
			else
			{
				System.Drawing.Graphics g = m_textBox.CreateGraphics();
				using ( g )
				{
					DrawCaretSymbol( g );
				}
			}
			this.m_caretErise = !m_caretErise;
		}

		private void DrawCaretSymbol( Graphics g )
		{								
			int XLocation = 0;
			int nCaretLocation = m_textBox.SelectionStart;
			Point caretLocation;

			// The caret is drawn manually while the text is highlighted. To draw it on the
			// correct side of the selection, the last SelectionStart and SelectionLength are
			// stored and compared with the current ones to determine if the caret is to the
			// left ie: m_caretAtRightSide = false  or to the right m_caretAtRightSide = true
			if( m_textBox.Text.Length > 0)
			{
				// check if caret selected left  
				if ( m_textBox.SelectionLength > 0 )
				{
					if ( m_textSelectionSaved.X == m_textBox.SelectionStart  )
					{
						if ( m_textSelectionSaved.Y != m_textBox.SelectionLength )
						{
							// GrowLeft so work like SelectionStart is the right side
							nCaretLocation += m_textBox.SelectionLength;
							// ensure that it stays on the Right side.
							this.m_caretAtRightSide = true;
						}
					}
					else if ( m_textSelectionSaved.X + m_textSelectionSaved.Y == m_textBox.SelectionStart )
					{
						// Hit left arrow, add the caret to the end of the string...
						this.m_caretAtRightSide = true;
					}
					else
					{
						// Hit right arrow, put the caret to the start of the string...
						this.m_caretAtRightSide = false;
					}

					if ( m_caretAtRightSide )
					{
						nCaretLocation = m_textBox.SelectionStart + m_textBox.SelectionLength;
					}
				}

				m_textSelectionSaved.X = m_textBox.SelectionStart; 
				m_textSelectionSaved.Y = m_textBox.SelectionLength;

				// At the end of the text there is no character to take a position from, so the
				// width of the last character is found as the width of the whole text minus the
				// width without it, and added to the last character's position.
				if ( nCaretLocation >= m_textBox.Text.Length )
				{	
					// caret at the RIGHT side of the text

					// Find the location of the last character... and thus the line the caret is on...
					caretLocation = m_textBox.GetPositionFromCharIndex( m_textBox.Text.Length - 1 );
					// build the strings ... to calculate the substarct... 
					string strWithCaret = m_textBox.Text.Substring( 0, m_textBox.Text.Length );
					string strWithoutCaret = m_textBox.Text.Substring( 0, m_textBox.Text.Length-1 );
					// Calculate the lenth of the string without cursor and with it and substract
					// the string with cariet - string without, then we get the offset from the last 
					// caracter... with the cursor... 
					// Well this of course is only valid for fixed font...
					SizeF sz1 = g.MeasureString( strWithCaret, m_textBox.Font );
					SizeF sz2 = g.MeasureString( strWithoutCaret, m_textBox.Font );
					int nCaretOffset = ( int )( sz1.Width - sz2.Width );
					XLocation = caretLocation.X + nCaretOffset; 
				}
				else
				{
					// caret in the middle of the string OR at the left side..
					caretLocation = m_textBox.GetPositionFromCharIndex( nCaretLocation );	
					XLocation = caretLocation.X; // paint the caret where the character is..
				}
			}
			// Draw Caret
			// Create pen to draw caret with - 
			using (Pen pen = new Pen( System.Drawing.SystemColors.ControlText ) )
			{
				g.DrawLine( pen, XLocation, 0, XLocation, m_textBox.Size.Height -1); 
			}
		}
		#endregion caret handling
		#endregion Private Helper methods
		#region Win32 interop methods

		protected override void WndProc(ref Message m)
		{
			// The base handles the message first; the result is replaced only when an override
			// name or ID is set.
			base.WndProc (ref m);
			switch ( m.Msg )
			{
				case SageComboBoxEx.WM_GETOBJECT:
				if ( !String.IsNullOrEmpty( this.OverridesAutomationID ) || 
					( !String.IsNullOrEmpty( this.OverridesAutomationName ) ) )
				{
					AutomationElementProvider automationProvider = new AutomationElementProvider();
					if ( !String.IsNullOrEmpty( this.OverridesAutomationID ) )
						automationProvider.AutomationID = OverridesAutomationID;
					else
						automationProvider.AutomationID = Name;
					if ( !String.IsNullOrEmpty( this.OverridesAutomationName ) )
						automationProvider.Name = OverridesAutomationName;
					else
						automationProvider.Name = Name;
					// Answers UI Automation with a provider that gives the override ID and name,
					// falling back to Name for whichever one is not set.
					m.Result = AutomationInteropProvider.ReturnRawElementProvider( Handle, m.WParam, m.LParam, automationProvider ); 
				}
				break;
			}
		}
		#endregion

        #region Dispose & Designer-generated code

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// m_textBox
			// 
			m_textBox.HideSelection = false;
			m_textBox.Location = new System.Drawing.Point(3, 0);
			m_textBox.BorderStyle = BorderStyle.None;
			m_textBox.Name = "m_textBox";
			m_textBox.Size = new System.Drawing.Size(124, 20);
			m_textBox.TabIndex = 1;
			m_textBox.KeyPress += new KeyPressEventHandler(m_textBox_KeyPress);
			m_textBox.TextChanged += new EventHandler(m_textBox_TextChanged);
			m_textBox.KeyDown += new KeyEventHandler(m_textBox_KeyDown);
			this.Controls.Add( m_textBox );
			// 
			// SageComboBoxEx
			// 
			Name = "SageComboBoxEx";
			Size = new System.Drawing.Size(175, 26);
			Controls.SetChildIndex( m_textBox, 0 );
			Controls.SetChildIndex( m_btnDropDown, 0 );			
			ResumeLayout( false );
			PerformLayout();
		}
		#endregion

		#endregion
		#endregion Private\Protected methods
		#region SageListBox : ListBox
		private class SageListBox : ListBox
		{
			public string OverridesAutomationID { get; set; }

			public string OverridesAutomationName { get; set; }
			

			private Control m_owner;
			private SageComboBoxEx m_comboBox;
			public SageListBox( Control owner, SageComboBoxEx comboBox )
			{
				m_owner = owner;
				m_comboBox = comboBox;
				BorderStyle = BorderStyle.FixedSingle;
				// Item height starts at the owner's height, set when the box is built, and stays
				// so unless changed later.
				ItemHeight = owner.Height;
			}
			public Size GetSizeFromClientSize ( Size sz )
			{
				return SizeFromClientSize( sz );
			}
			/// <summary>
			/// Key messages for the list are sent on to the text box (the owner), so typing keeps
			/// working while the list is open. Return (13) is not sent, because Enter is handled by
			/// closing the list. The caret is redrawn after each key. Returning true stops the
			/// ListBox from handling the key itself.
			/// </summary>
			protected override bool ProcessKeyMessage(ref Message m) 
			{
				if ( (int)m.WParam != 13 ) // No need to peocess Return key. As we close the drop down and do that ourself.
					Win32.SendMessage(m_owner.Handle, m.Msg, m.WParam, m.LParam);
				m_comboBox.DrawCaret( true );
				return true;
			}


			protected override void WndProc(ref Message m)
			{
				base.WndProc (ref m);
				switch ( m.Msg )
				{
					case SageComboBoxEx.WM_GETOBJECT:
					if ( !String.IsNullOrEmpty( this.OverridesAutomationID ) || 
						( !String.IsNullOrEmpty( this.OverridesAutomationName ) ) )
					{
						AutomationElementProvider automationProvider = new AutomationElementProvider();
						if ( !String.IsNullOrEmpty( this.OverridesAutomationID ) )
							automationProvider.AutomationID = this.OverridesAutomationID ;
						else
							automationProvider.AutomationID = this.Name;
						if ( !String.IsNullOrEmpty( this.OverridesAutomationName ) )
							automationProvider.Name = this.OverridesAutomationName;
						else
							automationProvider.Name = this.Name;
						m.Result = AutomationInteropProvider.ReturnRawElementProvider( this.Handle, m.WParam, m.LParam, automationProvider ); 
					}
					break;
				}
			}
		}
		#endregion

		#region ObjectCollection Collection class
		/// <summary>
		/// Items view that forwards to the current list box's item collection.
		/// </summary>
		[ListBindable(false)]
		public class ObjectCollection : ISageObjectCollection, IList
		{
			private ListBox m_owner;
			// Constructors
			internal ObjectCollection(ListBox owner) {
				m_owner = owner;
			}
			
			#region Properties and methods to satisfy DataGridViewComboBox column came with CLR 3.5
			public bool IsFixedSize
			{
				get
				{
					// The list is treated as fixed-size when bound, because a bound ListBox's
					// items cannot be changed directly.
					return m_owner.DataSource != null;
				}
			}
			#endregion

			public int Count {
				get {
					return m_owner.Items.Count;
				}
			}

			/// <summary>
			/// <para>Retrieves the item with the specified index..</para>
			/// </summary>
			[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public virtual object this[int index] {
				get {
					return m_owner.Items[ index ];
				}
				set {
					m_owner.Items[index] = value;
				}
			}
			public int Add(object item) {
				return m_owner.Items.Add(item);
			}
			public void AddRange(object[] items) {
				m_owner.Items.AddRange(items);
			}
			public void Clear() {
				m_owner.Items.Clear();
			}

			public bool Contains(object value) {
				return m_owner.Items.Contains(value);
			}

			public void CopyTo(object[] destination, int arrayIndex) {
				m_owner.Items.CopyTo(destination, arrayIndex);
			}

			public void CopyTo(Array array, int index) {
				if (m_owner.Items != null) {
					((ICollection)m_owner.Items).CopyTo(array, index);
				}
			}

			public IEnumerator GetEnumerator() {
				return m_owner.Items.GetEnumerator();
			}

			public int IndexOf(object value) {
				return m_owner.Items.IndexOf(value);
			}

			public void Insert(int index, object item) {
				m_owner.Items.Insert(index, item);
			}

			public bool IsReadOnly {
				get {
					return m_owner.Items.IsReadOnly;
				}
			}

			public void Remove(object value) {
				m_owner.Items.Remove(value);
			}

			public void RemoveAt(int index) {
				m_owner.Items.RemoveAt(index);
			}

			public bool IsSynchronized {
				get {
					bool result = false;
					ICollection items = m_owner.Items;
					if (items != null) {
						result = items.IsSynchronized;
					}
					return result;
				}
			}

			public object SyncRoot {
				get {
					object result = null;
					ICollection items = m_owner.Items;
					if (items != null) {
						result = items.SyncRoot;
					}
					return result;
				}
			}
		}
		#endregion

		#region Controls ListBox & ComboBOX Configurations
		#region Constants
		public const int DefaultMaxDropDownItems				= 7;		
		#endregion
		#endregion Controls Configurations
		#region Enum
		enum ListScrollDirection
		{
			Forward,
			Backward
		}

		enum ListScrollUnit
		{
			Line,
			Page, 
			List
		}
		#endregion
		#region Member Variables
		#region Custom Member Variables

		#region Control-Specific Event Handlers

		// WM_GETOBJECT - UIAutomation messages 
		internal const int WM_GETOBJECT = 0x003D;

		// DropDownClosed {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_dropDownClosed = null;
		//        }
		// DropDownStyleChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_dropDownStyleChanged = null;
		//        }
		// DataSourceChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_dataSourceChanged = null;
		//        }
		// AutoCompleteModeChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_autoCompleteModeChanged = null;
		//        }
		// SelectedIndexChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_selectedIndexChanged = null;
		//        }
		// IntegralHeightChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_integralHeightChanged = null;
		//        }
		// MaxDropDownItemsChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_maxDropDownItemsChanged = null;
		//        }
		// DropDownOnKeyPressChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_dropDownOnKeyPressChanged = null;
		//        }
		// MatchCaseChanged {
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_matchCaseChanged = null;
		//        }
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_textUpdate = null;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_format = null;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_dataSourceRequesting = null;
		#endregion Singular Event Handler Variables

		// The textBox
		private SageTextBox m_textBox;
		// The dropdown
		private SageListBox m_listBox;

		private ObjectCollection m_Items;
		#endregion Custom Member Variables

		private string m_lastValidTextValue = "";
		// bools V
		private bool m_dataSourceHasBeenRequested = false;
		private bool m_bMatchCase = false;
		private bool m_bDropDownOnKeyPress = true;
		private bool m_bPerformAutoComplete = true;
		// Enums V
		private AutoCompleteMode    m_eAutoCompleteMode = AutoCompleteMode.Append;
		ComboBoxStyle m_eDropDownStyle = ComboBoxStyle.DropDown;
		// Ints V
		private int m_iMaxDropDownItems = DefaultMaxDropDownItems;
		private System.Windows.Forms.Timer m_tmrHighlightTextDelayTimer;

		#region Caret Member Variables
		private System.Windows.Forms.Timer m_caretTimer;
		internal bool m_caretAtRightSide = true; // This need to track the direction of mouse selection
		private bool m_caretErise;
		private System.Drawing.Point m_textSelectionSaved = new System.Drawing.Point(0,0); 
		#endregion Caret Member Variables

		private System.ComponentModel.IContainer components = null;
		#endregion Member Variables
	}
}
