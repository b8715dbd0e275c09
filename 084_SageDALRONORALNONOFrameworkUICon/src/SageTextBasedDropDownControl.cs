using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;


namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// This is a textbox specifically designed to serve as the text portion of a custom drop
    /// down control, such as the MICR Entry Pattern Selector.
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxItem(false)]
	public class SageTextBasedDropDownControl : DataSelectionCompositeControl, ISageTextBox, IDataGridViewEditingControl,
         ISageStatusString, ISageControlValidation
    {
        /// <summary>
        /// The recommended default value for ControlValidationMode.
        /// </summary>
        public const ValidationMode DefaultControlValidationMode = ValidationMode.Flash | ValidationMode.Beep;

        #region EVENTS
		private SafeDelegate m_textAlignChanged = null;
        private SafeDelegate m_controlValidationModeChanged = null;
		private SafeDelegate m_promptStyleChanged = null;
		private SafeDelegate m_promptTextChanged = null;
		private SafeDelegate m_promptColorChanged = null;
		private SafeDelegate m_promptAlignChanged = null;
        private SafeDelegate m_validationComplete = null;
        private SafeDelegate m_preValidationRestore = null;
        private SafeDelegate m_lastLossFocus = null;

        #endregion
        #region FIELDS

        /// <summary>
        /// Alias of the inherited 'textbox' field as our own extended SageTextBox type
        /// </summary>
		protected SageTextBox sageTextBox
		{
            // Yields null when the inner textbox is not a SageTextBox or has not been supplied
            // yet; many members below use it without checking.
            get { return m_textBoxInternal as SageTextBox; }
        }
        private ValidationMode m_controlValidationMode = DefaultControlValidationMode;
        #endregion

        #region PUBLIC CREATORS
        /// <summary>
        /// Constructor
        /// </summary>
        protected SageTextBasedDropDownControl()
			: base()
		{
			// The field already holds the default, so this assignment does not change the value
			// and raises no event.
			ControlValidationMode = DefaultControlValidationMode;
		}
 
        #endregion

        #region INITIALIZATION
        /// <summary>
        /// Supplied an instance of a SageTextBox, merges it into our design time view
        /// </summary>
        /// <param name="textbox"></param>
        public override void InitializeComponentEx(Control textbox)
        {
            // The base call must come first because it stores the textbox that sageTextBox reads.
            base.InitializeComponentEx(textbox);
            // Prompt painting is suppressed while the drop-down is open or this control has focus;
            // see sageTextBox_PaintPrompt.
            this.sageTextBox.PaintPrompt += new CancelEventHandler(sageTextBox_PaintPrompt);
            this.sageTextBox.PromptAlignChanged += new EventHandler(sageTextBox_PromptAlignChanged);
            this.sageTextBox.PromptColorChanged += new EventHandler(sageTextBox_PromptColorChanged);
            this.sageTextBox.PromptStyleChanged += new EventHandler(sageTextBox_PromptStyleChanged);
            this.sageTextBox.PromptTextChanged += new EventHandler(sageTextBox_PromptTextChanged);
            // The inner textbox is told not to beep or flash itself, so the user is notified only
            // once, by this composite control.
            sageTextBox.ControlValidationMode = ValidationMode.None;
            // The inner textbox's validation result is routed through this control's own
            // notification and restore logic.
            sageTextBox.ValidationComplete += new CancelEventHandler(sageTextBox_ValidationComplete);
            // Automation tools see this control's Name instead of the inner textbox's.
            sageTextBox.OverridesAutomationID = Name;
            sageTextBox.OverridesAutomationName = "";
            sageTextBox.ModifiedChanged += new EventHandler(sageTextBox_ModifiedChanged);
        }
        void sageTextBox_ModifiedChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region VALIDATION
        /// <summary>
        /// Indicates whether or not Validation is enabled.
        /// </summary>
        public bool ValidationEnabled
        {
            get
            {
                return sageTextBox.ValidationEnabled;
            }
        }
        /// <summary>
        /// Gets or sets the text alignment
        /// </summary>
		[Browsable(true), Localizable(true), Category("Appearance"), Description("Indicates how text should be aligned for this control.")]
		public HorizontalAlignment TextAlign
		{
			get 
			{
				// A fallback is returned while the inner textbox is missing, such as before
				// initialization; the setter has no such guard.
				if( this.sageTextBox == null )
					return HorizontalAlignment.Left;

				return this.sageTextBox.TextAlign; 
			}
			set 
			{ 
                if (this.sageTextBox.TextAlign != value)
                {
				    this.sageTextBox.TextAlign = value; 
                    OnTextAlignChanged(EventArgs.Empty);
                }
			}
        }
		/// <summary>
		/// Indicates whether or not to persist our TextAlign. The value need not be serialized if it is the same as 
		/// that of a default instance of our textbox.
		/// </summary>
		protected virtual bool ShouldSerializeTextAlign()
		{
			// A new instance of the textbox's exact type is built just to read its default
			// alignment; that type needs a public parameterless constructor.
			return ((Activator.CreateInstance(this.sageTextBox.GetType()) 
										as SageTextBox).TextAlign == TextAlign) ? false : true;
        }
        /// <summary>
        /// Gets or sets the maximum length of the textbox portion of the control.
        /// </summary>
        [Category("Behavior"), Localizable(true), Description("Gets or sets the maximum number of characters the user can type or paste into the text box portion of the control"), DefaultValue(32767)]
        public int MaxLength
        {
            get { return sageTextBox.MaxLength; }
            set { sageTextBox.MaxLength = value; }
        }

        #endregion

        #region NOTIFICATION SUPPORT
        /// <summary>
        /// Gets or sets the Control Validation Mode
        /// </summary>
        [Category("Focus"), Description("Behavior of the control when validation fails."), DefaultValue(DefaultControlValidationMode)]
        public ValidationMode ControlValidationMode
        {
            get
            {
                return m_controlValidationMode;
            }
            set
            {
                if (m_controlValidationMode != value)
                {
                    m_controlValidationMode = value;
                    OnControlValidationModeChanged(new EventArgs());
                }
            }
        }
        #endregion

        #region VALIDATION SUPPORT
        /// <summary>
        /// Run the base validation
        /// and fire the validation complete event.
        /// </summary>
        /// <param name="e"></param>
        protected sealed override void OnValidating(CancelEventArgs e)
        {
            // When hosted in a DataGridView the grid drives validation, so the normal focus-driven
            // validation is skipped to avoid running it twice.
            if (EditingControlDataGridView == null)
            {
                OnValidatingInternal(e);
            }
        }
        /// <summary>
        /// Method used to externally initiate custom validation.
        /// </summary>
        /// <param name="e"></param>
        public void OnValidatingExternal(CancelEventArgs e)
        {
            OnValidatingInternal(e);
        }
        /// <summary>
        /// Run the base validation
        /// and fire the validation complete event.
        /// </summary>
        /// <param name="e"></param>
        protected void OnValidatingInternal(CancelEventArgs e)
        {
            // Any earlier problem is cleared first so a stale one cannot outlive a successful
            // validation.
            YourValidationProblem = null;
            base.OnValidating(e);
            // Runs after base validation so handlers see the final Cancel value.
            OnValidationComplete(e);
        }
        /// <summary>
        /// Calls sageTextBox_ValidationComplete when invoked
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnValidationComplete(CancelEventArgs e)
        {
            // Local notification and restore run before external subscribers, so they see the text
            // after any restore.
            sageTextBox_ValidationComplete(null, e);
            SafeDelegate d = m_validationComplete;
            if (d != null)
                d.Invoke(new object[] { this, e });
            // LastLossFocus fires after ValidationComplete, as the event's description promises.
            OnLastLossFocus(new EventArgs());
        }
        /// <summary>
        /// Raises LastLossFocus when invoked
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnLastLossFocus(EventArgs e)
        {
            SafeDelegate d = m_lastLossFocus;
            if (d != null)
                d.Invoke(new object[] { this, e });
        }
        /// <summary>
        /// Override default of base class to raise LastLossFocus event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // When validation is enabled, LastLossFocus comes from OnValidationComplete instead,
            // so it is raised only once per focus loss.
            if (!SageControlUserNotifier.IsValidationEnabled(this))
            {
                OnLastLossFocus(new EventArgs());
            }
        }
        private ValidationProblem m_yourValidationProblem;
        /// <summary>
        /// Gets or sets the your validation problem.
        /// </summary>
        /// <value>The your validation problem.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ValidationProblem YourValidationProblem
        {
            get
            {
                return m_yourValidationProblem;
            }
            set
            {
                m_yourValidationProblem = value;
            }
        }

        #endregion

        #region EVENTS
        /// <summary>
        /// Occurs when [validation complete].
        /// </summary>
        [Category("Focus"), Description("Event raised when OnValidation Completes")]
        public event CancelEventHandler ValidationComplete
        {
            // CombineUnique keeps one registration per handler, so adding the same handler twice
            // still calls it only once.
            add { m_validationComplete = SafeDelegate.CombineUnique(m_validationComplete, value); }
            remove { m_validationComplete = SafeDelegate.Remove(m_validationComplete, value); }
        }
        /// <summary>
        /// Occurs before the value is restored after failed validation.
        /// </summary>
        [Browsable(false)]
        public event CancelEventHandler PreValidationRestore
        {
            add { m_preValidationRestore = SafeDelegate.CombineUnique(m_preValidationRestore, value); }
            remove { m_preValidationRestore = SafeDelegate.Remove(m_preValidationRestore, value); }
        }
        /// <summary>
        /// Occurs when [last loss focus].
        /// </summary>
        [Category("Focus"), Description("A dependable focus loss event. Fires after ValidationComplete " +
                                                    "when validation is enabled, and after LostFocus Event otherwise.")]
        public event EventHandler LastLossFocus
        {
            add { m_lastLossFocus = SafeDelegate.CombineUnique(m_lastLossFocus, value); }
            remove { m_lastLossFocus = SafeDelegate.Remove(m_lastLossFocus, value); }
        }
        #endregion

        #region IDataGridViewEditingControl
        public override DataGridView EditingControlDataGridView
        {
            get
            {
                return base.EditingControlDataGridView;
            }
            set
            {
                base.EditingControlDataGridView = value;
                // The grid reference is passed down so the inner textbox also knows it is hosted
                // in a grid.
                sageTextBox.EditingControlDataGridView = value;
            }
        }

        public override void PrepareEditingControlForEdit(bool selectAll)
        {
            sageTextBox.PrepareEditingControlForEdit(selectAll);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object EditingControlFormattedValue
        {
            get
            {
                return sageTextBox.EditingControlFormattedValue;
            }
            set
            {
                sageTextBox.EditingControlFormattedValue = value;
            }
        }
        public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return sageTextBox.GetEditingControlFormattedValue(context);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool EditingControlValueChanged
        {
            get
            {
                // The grid's notion of a changed value is the inner textbox's Modified flag.
                return sageTextBox.Modified;
            }
            set
            {
                sageTextBox.Modified = value;
            }
        }
        public override void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.ApplyCellStyleToEditingControl(dataGridViewCellStyle);
            // The base style is applied first; the inner textbox receives the style only when both
            // the style and the textbox exist.
            if (dataGridViewCellStyle != null && sageTextBox != null)
            {
                sageTextBox.ApplyCellStyleToEditingControl(dataGridViewCellStyle);
            }
        }
        #endregion

        #region PROMPT
        /// <summary>
        /// Gets or sets the Prompt Text
        /// </summary>
		[Category("Appearance"), DefaultValue(""), Description("Text shown to user when control is empty"), Localizable(true)]
		public string PromptText
		{
            get 
			{ 
				// An empty prompt is returned while the inner textbox is missing; the setter has
				// no such guard.
				if( this.sageTextBox == null )
					return "";

				return this.sageTextBox.PromptText; 
			}
			set 
			{ 
				this.sageTextBox.PromptText = value; 
			}
        }
        /// <summary>
        /// Gets or sets the Prompt Style
        /// </summary>
		[Category("Appearance"), DefaultValue(PromptVisibilityStyle.Unfocused), Description("Defines the conditions under which the prompt is painted")]
		public PromptVisibilityStyle PromptStyle
		{
            get 
			{ 
				if( this.sageTextBox == null )
					return PromptVisibilityStyle.Unfocused;

				return this.sageTextBox.PromptStyle; 
			}
			set 
			{ 
				this.sageTextBox.PromptStyle = value; 
			}
        }
        /// <summary>
        /// Gets or sets the Prompt Alignment
        /// </summary>
		[Category("Appearance"), Description("Horizontal Alignment of the prompt text"), DefaultValue(HorizontalAlignment.Left), Localizable(true)]
		public HorizontalAlignment PromptAlign
		{
			get 
			{ 
				if( this.sageTextBox == null )
					return HorizontalAlignment.Left;

				return this.sageTextBox.PromptAlign; 
			}
			set 
			{ 
				this.sageTextBox.PromptAlign = value; 
			}
        }
        /// <summary>
        /// Gets or sets the Prompt Color
        /// </summary>
		[Category("Appearance"), Description("Color of the prompt text"), Localizable(true)]
		public Color PromptColor
		{
			get 
			{ 
				if( this.sageTextBox == null )
					return SystemColors.GrayText;

				return this.sageTextBox.PromptColor; 
			}
			set 
			{ 
				this.sageTextBox.PromptColor = value; 
			}
        }
        /// <summary>
        /// Gets or sets a value indicating whether [validate on key press].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [validate on key press]; otherwise, <c>false</c>.
        /// </value>
        [Category("Behavior"), Description("Should validation be run on each key press"), DefaultValue(false)]
        public bool ValidateOnKeyPress
        {
            get
            {
                return sageTextBox.ValidateOnKeyPress;
            }
            set
            {
                sageTextBox.ValidateOnKeyPress = value;
            }
        }
        /// <summary>
        /// Indicates whether to persist our PromptColor or not
        /// </summary>
        /// <returns>true if the PromptColor is not DefaultPromptColor</returns>
        protected bool ShouldSerializePromptColor()
        {
            // Compares against the static default, so a color equal to GrayText is never
            // persisted.
            return (PromptColor != DefaultPromptColor);
        }
        /// <summary>
        /// Default Prompt Color
        /// </summary>
        public static readonly Color DefaultPromptColor = SystemColors.GrayText;
        #endregion

        #region EVENTS
		/// <summary>
		/// Event raised when TextAlign has changed
		/// </summary>
        [Category("Property Changed"), Description("Event raised when TextAlign changes ")]
		public event System.EventHandler TextAlignChanged
		{
            add { m_textAlignChanged = SafeDelegate.CombineUnique(m_textAlignChanged, value); }
            remove { m_textAlignChanged = SafeDelegate.Remove(m_textAlignChanged, value); }
		}
		/// <summary>
		/// Calls any registerd event handlers
		/// </summary>
		/// <param name="args">The event args</param>
        protected virtual void OnTextAlignChanged(EventArgs args)
		{
			// Copy the delegate to a local first so a handler removed during the call cannot null
			// the field between the check and the invoke.
			SafeDelegate dlg = m_textAlignChanged;
			if (dlg != null)
                dlg.Invoke(new object[] { this, args });
		}
		/// <summary>
		/// Event raised when PromptStyle has changed
		/// </summary>
        [Category("Property Changed"), Description("Event raised when PromptStyle changes ")]
		public event EventHandler PromptStyleChanged
		{
            add { m_promptStyleChanged = SafeDelegate.CombineUnique(m_promptStyleChanged, value); }
            remove { m_promptStyleChanged = SafeDelegate.Remove(m_promptStyleChanged, value); }
		}
		/// <summary>
		/// Calls any registerd event handlers
		/// </summary>
		/// <param name="args">The event args</param>
        protected virtual void OnPromptStyleChanged(EventArgs args)
		{
			SafeDelegate dlg = m_promptStyleChanged;
			if (dlg != null)
                dlg.Invoke(new object[] { this, args });
		}
		/// <summary>
		/// Event raised when PromptText has changed
		/// </summary>
        [Category("Property Changed"), Description("Event raised when PromptText changes ")]
		public event EventHandler PromptTextChanged
		{
            add { m_promptTextChanged = SafeDelegate.CombineUnique(m_promptTextChanged, value); }
            remove { m_promptTextChanged = SafeDelegate.Remove(m_promptTextChanged, value); }
		}
		/// <summary>
		/// Calls any registerd event handlers
		/// </summary>
		/// <param name="args">The event args</param>
        protected virtual void OnPromptTextChanged(EventArgs args)
		{
			SafeDelegate dlg = m_promptTextChanged;
			if (dlg != null)
                dlg.Invoke(new object[] { this, args });
		}
		/// <summary>
		/// Event raised when PromptAlign has changed
		/// </summary>
        [Category("Property Changed"), Description("Event raised when PromptAlign changes ")]
		public event EventHandler PromptAlignChanged
		{
            add { m_promptAlignChanged = SafeDelegate.CombineUnique(m_promptAlignChanged, value); }
            remove { m_promptAlignChanged = SafeDelegate.Remove(m_promptAlignChanged, value); }
		}
		/// <summary>
		/// Calls any registerd event handlers
		/// </summary>
		/// <param name="args">The event args</param>
        protected virtual void OnPromptAlignChanged(EventArgs args)
		{
			SafeDelegate dlg = m_promptAlignChanged;
			if (dlg != null)
                dlg.Invoke(new object[] { this, args });
		}
		/// <summary>
		/// Event raised when PromptColor has changed
		/// </summary>
        [Category("Property Changed"), Description("Event raised when PromptColor changes ")]
		public event EventHandler PromptColorChanged
		{
            add { m_promptColorChanged = SafeDelegate.CombineUnique(m_promptColorChanged, value); }
            remove { m_promptColorChanged = SafeDelegate.Remove(m_promptColorChanged, value); }
		}
		/// <summary>
		/// Calls any registerd event handlers
		/// </summary>
		/// <param name="args">The event args</param>
        protected virtual void OnPromptColorChanged(EventArgs args)
		{
			SafeDelegate dlg = m_promptColorChanged;
			if (dlg != null)
                dlg.Invoke(new object[] { this, args });
		}
        /// <summary>
        /// Event raised when ControlValidationMode changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when ControlValidationMode changes")]
        public event EventHandler ControlValidationModeChanged
        {
            add { m_controlValidationModeChanged = SafeDelegate.CombineUnique(m_controlValidationModeChanged, value); }
            remove { m_controlValidationModeChanged = SafeDelegate.Remove(m_controlValidationModeChanged, value); }
        }
        /// <summary>
        /// Calls any registerd event handlers
        /// </summary>
        /// <param name="args">The event args</param>
        protected virtual void OnControlValidationModeChanged(EventArgs args)
        {
            SafeDelegate d = m_controlValidationModeChanged;
            if (d != null)
                d.Invoke(new object[] { this, args });
        }
        #endregion
        #region HANDLERS
        void sageTextBox_ValidationComplete(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
            {
                // Beep and Flash are separate bits of the mode and are tested on their own.
                bool beep = ((ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep);
                // Flashing is suppressed inside a DataGridView; beeping is still allowed there.
                bool flash = ((ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash) && (EditingControlDataGridView == null);
                if (beep | flash)
                {
                    SageControlUserNotificationManager.Instance.Notify( this, beep, flash );
                }
                // Restore runs even when no notification is given; it still depends on the Restore
                // bit.
                DoValidationRestore(e);
            }
        }

        /// <summary>
        /// Used internally to restore the previously stored good on Invalid.
        /// </summary>
        /// <param name="e"></param>
		public virtual void DoValidationRestore(CancelEventArgs e)
		{
			// Send the event to cancel if necessary
			SafeDelegate d = m_preValidationRestore;
			// Subscribers get a fresh CancelEventArgs, so they can veto the restore without
			// changing the caller's e.
			if (d != null)
			{
				CancelEventArgs args = new CancelEventArgs();
				d.Invoke(new object[] { this, args });
				// Any single subscriber that sets Cancel skips the restore.
				if( args.Cancel ) return;
			}
			DoValidationRestoreExternal(e);
		}

        /// <summary>
        /// Used internally to restore the previously stored good on Invalid.
        /// </summary>
        /// <param name="e"></param>
		public virtual void DoValidationRestoreExternal(CancelEventArgs e)
		{
			// Restores only when validation failed and the Restore bit is set.
			if (e.Cancel && (this.ControlValidationMode & ValidationMode.Restore) == ValidationMode.Restore)
			{
                // Puts the text back to the last value the inner textbox recorded as valid.
                sageTextBox.Text = sageTextBox.LastGoodValue;
			}
		}

		void sageTextBox_PromptTextChanged(object sender, System.EventArgs e)
		{
			OnPromptTextChanged(e);
		}

		void sageTextBox_PromptStyleChanged(object sender, System.EventArgs e)
		{
			OnPromptStyleChanged(e);
		}

		void sageTextBox_PromptColorChanged(object sender, System.EventArgs e)
		{
			OnPromptColorChanged( e );
		}

		void sageTextBox_PromptAlignChanged(object sender, System.EventArgs e )
		{
			OnPromptAlignChanged( e );
		}

        void sageTextBox_PaintPrompt(object sender, CancelEventArgs e)
        {
            // A cancel already set by another handler is never cleared here.
            if( !e.Cancel )
                e.Cancel = IsDropDownShown || ContainsFocus;
        }


        #endregion

    }
}
