using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	// ISageParsedTextBoxControl<T>: declared in ISageParsedTextBoxControl.cs.


	/// <summary>
	/// Abstract Base Class to support data types that can be parsed and formatted
	/// </summary>
	/// <typeparam name="T">Type to be managed</typeparam>
	/// <typeparam name="P">Parser for managed type</typeparam>
	public abstract class SageParsedTextBox<T, P> : SageTextBox, ISageParsedTextBoxControl<T>
		where T : struct, IComparable<T>
		where P : class, ISageParser<T>, new()
	{
        #region Private Members

        /// <summary>
        /// stores last good value entered
        /// </summary>
		private T? m_lastGoodValue = null;

        /// <summary>
        /// stores most recent parsed value
        /// </summary>
		private T? m_value = null;

        /// <summary>
        /// stores various delegates
        /// </summary>
		private SafeDelegate m_parserChanged = null;
        private SafeDelegate m_ValueChanged = null;
        private SafeDelegate m_editFormatProviderChanged = null;
        private SafeDelegate m_displayFormatProviderChanged = null;
        private SafeDelegate m_customEditFormatChanged = null;
        private SafeDelegate m_customDisplayFormatChanged = null;
        #endregion

        #region Public Members

        /// <summary>
        /// default implementation to provide default Format Provider given context
        /// </summary>
        protected abstract IFormatProvider DefaultEditFormatProvider { get; }

        /// <summary>
        /// default implementation to provide default Format Provider given context
        /// </summary>
        protected abstract IFormatProvider DefaultDisplayFormatProvider { get;}

        /// <summary>
        /// Use to provide an optional non-default parser
        /// </summary>
        /// <returns></returns>
        [
        DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
        Browsable (false)
        ]
        public ISageParser<T> Parser
        {
            get
            {
                // With no explicit parser set, a new default parser is created on every read.
                return ((InternalParsedEditStyle.Parser == null) ? DefaultParser : InternalParsedEditStyle.Parser);
            }
            set
            {
                if (InternalParsedEditStyle.Parser != value)
                {
                    InternalParsedEditStyle.Parser = value;
                    OnParserChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Custom Event triggered when the parser to used is changed
        /// </summary>
		[
		Category ("Property Changed"), // reflects the "bucket" in which to list this within the property window
		Description ("Event raised when the Parser property changes")
		]
		public event EventHandler ParserChanged
		{
			add
			{
				m_parserChanged = SafeDelegate.CombineUnique (m_parserChanged, value);
			}
			remove
			{
                m_parserChanged = SafeDelegate.Remove(m_parserChanged, value);
			}
		}

        /// <summary>
        /// use to override ParserChanged event
        /// </summary>
        /// <param name="args"></param>
		protected virtual void OnParserChanged (EventArgs args)
		{
            // Work from a local copy so handlers that unsubscribe during the call do not affect
            // this invocation.
            SafeDelegate delegates = m_parserChanged;
            if (delegates != null)
            {
                delegates.Invoke(this, args);
            }
            // Refresh reapplies the display format when unfocused, so a new parser shows
            // immediately.
            Refresh();
		}

        /// <summary>
        /// use to override OnDisplayFormatProviderChanged event
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnDisplayFormatProviderChanged (EventArgs eventArgs)
        {
            SafeDelegate d = m_displayFormatProviderChanged;
            if (d != null)
            {
                d.Invoke(this, eventArgs);
            }

            Refresh();
        }

        /// <summary>
        /// use to override OnEditFormatProviderChanged event
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnEditFormatProviderChanged(EventArgs eventArgs)
        {
            SafeDelegate delegates = m_editFormatProviderChanged;
            if (delegates != null)
            {
                delegates.Invoke(this, eventArgs);
            }

            Refresh();
        }

        /// <summary>
        /// custom event handlded when edit format custom property changes
        /// </summary>
        [
        Category("Property Changed"), // reflects the "bucket" in which to list this within the property window
        Description("Event raised when the Edit Format Provider changes")
        ]
        public event EventHandler EditFormatProviderChanged
        {
            add
            {
                m_editFormatProviderChanged = SafeDelegate.CombineUnique(m_editFormatProviderChanged, value);
            }
            remove
            {
                m_editFormatProviderChanged = SafeDelegate.Remove(m_editFormatProviderChanged, value);
            }
        }

        /// <summary>
        /// custom event handlded when display format custom property changes
        /// </summary>
        [
        Category("Property Changed"), // reflects the "bucket" in which to list this within the property window
        Description("Event raised when the Display Format Provider changes")
        ]
        public event EventHandler DisplayFormatProviderChanged
        {
            add
            {
                m_displayFormatProviderChanged = SafeDelegate.CombineUnique(m_displayFormatProviderChanged, value);
            }
            remove
            {
                m_displayFormatProviderChanged = SafeDelegate.Remove(m_displayFormatProviderChanged, value);
            }
        }

        /// <summary>
        /// Custom Event triggered when the CustomDisplayFormat Changes
        /// </summary>
        [
        Category("Property Changed"), // reflects the "bucket" in which to list this within the property window
        Description("Event raised when the Custom display format changes")
        ]
        public event EventHandler CustomDisplayFormatChanged
        {
            add
            {
                m_customDisplayFormatChanged = SafeDelegate.CombineUnique(m_customDisplayFormatChanged, value);
            }
            remove
            {
                m_customDisplayFormatChanged = SafeDelegate.Remove(m_customDisplayFormatChanged, value);
            }
        }

        /// <summary>
        /// Custom method called when the CustomDisplayFormat property changes
        /// </summary>
        protected virtual void OnCustomDisplayFormatChanged(EventArgs args)
        {
            SafeDelegate delegates = m_customDisplayFormatChanged;
            if (delegates != null)
            {
                delegates.Invoke(this, args);
            }
            Refresh();
        }

        /// <summary>
        /// Custom Event triggered when the CustomEditFormat Changes
        /// </summary>
        [
        Category("Property Changed"), // reflects the "bucket" in which to list this within the property window
        Description("Event raised when the Custom Edit format changes")
        ]
        public event EventHandler CustomEditFormatChanged
        {
            add
            {
                m_customEditFormatChanged = SafeDelegate.CombineUnique(m_customEditFormatChanged, value);
            }
            remove
            {
                m_customEditFormatChanged = SafeDelegate.Remove(m_customEditFormatChanged, value);
            }
        }

        /// <summary>
        /// Custom method called when the CustomEditFormat property changes
        /// </summary>
        protected virtual void OnCustomEditFormatChanged(EventArgs args)
        {
            SafeDelegate delegates = m_customEditFormatChanged;
            if (delegates != null)
            {
                delegates.Invoke(this, args);
            }
            Refresh();
        }

        /// <summary>
        /// Custom format to use when the control is in Display mode
        /// </summary>
        [
        DefaultValue(typeof(String), null),
        Category("Appearance"), // reflects the "bucket" in which to list this within the property window
        Description("custom format string to use when in display mode"),
        Localizable(true)
        ]
        public string CustomDisplayFormat
        {
            get
            {
                return InternalParsedEditStyle.CustomDisplayFormat;
            }
            set
            {
                if (value != InternalParsedEditStyle.CustomDisplayFormat)
                {
                    InternalParsedEditStyle.CustomDisplayFormat = value;
                    OnCustomDisplayFormatChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Custom format to use when the control is in Edit mode
        /// </summary>
        [
        DefaultValue(typeof(String), null),
        Category("Appearance"), // reflects the "bucket" in which to list this within the property window
        Description("custom format string to use when entering edit mode"),
        Localizable(true)
        ]
        public string CustomEditFormat
        {
            get
            {
                return InternalParsedEditStyle.CustomEditFormat;
            }
            set
            {
                if (value != InternalParsedEditStyle.CustomEditFormat)
                {
                    InternalParsedEditStyle.CustomEditFormat = value;
                    OnCustomEditFormatChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Use to provide an optional non-default EditFormatProvider
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public IFormatProvider EditFormatProvider
        {
            get
            {
                IFormatProvider formatProvider = this.InternalParsedEditStyle.EditFormatProvider;
                if (formatProvider == null)
                {
                    formatProvider = this.DefaultEditFormatProvider;
                }
                if (formatProvider != null)
                {
                    ICloneable cloneableFormatProvider = formatProvider as ICloneable;
                    if (cloneableFormatProvider == null)
                    {
                        throw new ArgumentException("Format Provider must support IClonable");
                    }
                    // Callers get a clone, never the stored provider, so changing the returned
                    // object does not alter this control's formatting. A provider without
                    // ICloneable is rejected here as well as in the setter.
                    formatProvider = cloneableFormatProvider.Clone() as IFormatProvider;
                }
                return formatProvider;
            }

            set
            {
                if (value != this.EditFormatProvider)
                {
                    // Null is allowed and means the default provider is used. Any other provider
                    // must be cloneable, because the getter clones it on every read.
                    if ((value != null) && !(value is ICloneable))
                    {
                        throw new ArgumentException("Format Provider must support IClonable");
                    }
                    this.InternalParsedEditStyle.EditFormatProvider = value;
                    OnEditFormatProviderChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Use to provide an optional non-default DisplayFormatProvider
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public IFormatProvider DisplayFormatProvider
        {
            get
            {
                IFormatProvider formatProvider = this.InternalParsedEditStyle.DisplayFormatProvider;
                if (formatProvider == null)
                {
                    formatProvider = this.DefaultDisplayFormatProvider;
                }
                if (formatProvider != null)
                {
                    ICloneable cloneableFormatProvider = formatProvider as ICloneable;
                    if (cloneableFormatProvider == null)
                    {
                        throw new ArgumentException("Format Provider must support IClonable");
                    }
                    formatProvider = cloneableFormatProvider.Clone() as IFormatProvider;
                }
                return formatProvider;
            }

            set
            {
                if (value != this.DisplayFormatProvider)
                {
                    if ((value != null) && !(value is ICloneable))
                    {
                        throw new ArgumentException("Format Provider must support IClonable");
                    }
                    this.InternalParsedEditStyle.DisplayFormatProvider = value;
                    OnDisplayFormatProviderChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// override Text Property to support parsing
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (this.Text != value)
                {
                    // consider this a request to set the value property rather than set the text

                    T? parsedValue;
                    // Assigned text is treated as a value request. It is always parsed with the
                    // edit provider, whatever the focus state, then shown in the format of the
                    // current mode.
                    if (TryParse(value, EditFormatProvider, out parsedValue))
                    {
                        this.NullableValue = parsedValue;
                        base.Text = GetFormattedValue(CurrentFormatSpecifier, this.NullableValue, CurrentFormatProvider);
                    }
                    else
                    {
                        // Unparseable text is kept as typed, so the value stays unchanged and
                        // later validation reports the bad format.
                        base.Text = value; // will left this to be validated and raise exception
                    }
                }
            }
        }

        /// <summary>
        /// Refresh display 
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Reformatting only while unfocused keeps the text the user is typing from being
            // rewritten. Text that does not parse is left as it is.
            if (!Focused && ValidText(Text))
            {
                Reformat(this.InternalParsedEditStyle.DisplayFormatSpecifier, DisplayFormatProvider);
            }
        }

        /// <summary>
        /// calls base to get edited value and formats it for non-edit presentation  
        /// </summary>
        public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            string formattedValue = this.Text;

            if ((context & DataGridViewDataErrorContexts.Commit) == DataGridViewDataErrorContexts.Commit)
            {
                CancelEventArgs eventArgs = new CancelEventArgs();
                // This causes the text to be validated and parsed - thereby changing the text 
                this.OnValidatingPreProcess(eventArgs);
                if (eventArgs.Cancel == false)
                {
                    // The grid receives the edit-format text, which is then also kept as the last
                    // good value.
                    formattedValue = GetFormattedValue(InternalParsedEditStyle.EditFormatSpecifier, EditFormatProvider);
                    if ((context & DataGridViewDataErrorContexts.Commit) == DataGridViewDataErrorContexts.Commit)
                    {
                        LastGoodValue = formattedValue;
                    }
                }
                else if ((this.ControlValidationMode & ValidationMode.Restore) == ValidationMode.Restore)
                {
                    formattedValue = this.LastGoodValue;
                }
            }
            return formattedValue;
        }

        #endregion

        #region Protected Members


        /// <summary>
        /// obtains default parser based on template parameter
        /// </summary>
        protected virtual ISageParser<T> DefaultParser
		{
			get
			{
                // A new P is created on every access; no instance is cached.
                return new P();
			}
		}

        /// <summary>
        /// This will happen before any system validation checking
        /// </summary>
        protected override void OnInputValidation(InputValidationEventArgs args)
        {
            base.OnInputValidation(args);
            if (args.Cancel == false)
            {
                T? parsedValue = null;
                // Input is checked with the edit provider, since input arrives while editing.
                args.Cancel = !TryParse(args.Value, this.EditFormatProvider, out parsedValue);
                // A problem already recorded by the base validation is kept. Only a missing one is
                // filled in with an invalid-format problem.
                if (args.Cancel && (this.YourValidationProblem == null))
                {
                    this.YourValidationProblem = new ValidationProblemInvalidFormat(ValidationResult.InvalidFormat, args.Value);
                }
            }
        }

        /// <summary>
        /// Called after the text has been parsed successfully during validation; 
        /// subclasses may override to validate the parsed value.
        /// </summary>
        protected virtual void OnValidatingParsedValue(CancelEventArgs e)
        {}

        /// <summary>
        /// override to parse text value
        /// </summary>
        protected override void OnValidatingPreProcess(CancelEventArgs e)
        {
            base.OnValidatingPreProcess(e);
            if (e.Cancel == false)
            {
                T? parsedValue = null;
                // The provider follows the focus state: edit when focused, display otherwise. This
                // matches the format the text is currently shown in.
                e.Cancel = (!TryParse(Text, this.CurrentFormatProvider, out parsedValue));
                if (e.Cancel == false)
                {
                    // Goes through InternalValue, so the round trip and ValueChanged apply, but
                    // the last good value is not touched.
                    InternalValue = parsedValue;
                }
				else
				{
                    this.YourValidationProblem = new ValidationProblemInvalidFormat(ValidationResult.InvalidFormat, this.Text);
				}
            }
            // The subclass hook runs only after the base checks and the parse have both succeeded.
            if (e.Cancel == false)
            {
                OnValidatingParsedValue(e);
            }
        }

        /// <summary>
        /// override to handle focus
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Switch to the edit format on entry. Text that does not parse is left alone so the
            // user can correct it.
            if (ValidText(Text))
            {
                Reformat(this.InternalParsedEditStyle.EditFormatSpecifier, this.EditFormatProvider);
            }
            // Selecting after reformatting covers the whole edit-format text.
            this.SelectAll();
        }

        /// <summary>
        /// Override called when last loss focus occurs
        /// </summary>
        protected override void OnLastLossFocus(EventArgs e)
        {
            // Inside a grid cell the grid drives commit through GetEditingControlFormattedValue,
            // so this control's own parse and display reformat are skipped.
            if (EditingControlDataGridView == null)
            {
                // see if since control doesn't have focus there 
                // could be program i.e. mouse users who haven't initiated
                // the validating event so in that case lets do validation
                if (!ValidationEnabled)
                {
                    OnValidatingPreProcess(new CancelEventArgs());
                }

                // Only parseable text is switched to the display format; invalid text stays
                // visible as typed.
                if ( ValidText (Text) )
                {
                    Reformat( this.InternalParsedEditStyle.DisplayFormatSpecifier , DisplayFormatProvider );
                }
             }
            // The base is called last, after the value and the display text are settled.
            base.OnLastLossFocus(e);
        }


        /// <summary>
        /// override to support parsing
        /// </summary>
        protected virtual T? InternalValue
		{
			get
			{
				return m_value;
			}
			set
			{
                bool canSet = true;
				// just so we make sure it is a valid value.  
				// This also will make sure it is precise to what we want or can show 
				// because some problems can incur that the true value can get 
				// filtered away or rounded off when parsing and formating so the 
				// programmatic value differs from the value.  Thus do it just like it it was
				// done through the user interface 
                if (value.HasValue)
				{
					// Round-trip the incoming value through the edit format and back, so the
					// stored value is exactly what the control can show and re-read. For example,
					// digits dropped by the edit format are dropped from the stored value as well.
					// If the formatted text does not parse back, nothing is stored and no change
					// event fires.
					string text = Parser.Format (this.InternalParsedEditStyle.EditFormatSpecifier, value, EditFormatProvider);
                    // The out parameter replaces value with the re-parsed result, so it is the
                    // round-tripped value that gets compared and stored below.
                    canSet = TryParse(text, EditFormatProvider, out value);
				}

                if (canSet)
                {
                    // Nullable Equals treats two nulls as equal and compares the underlying values
                    // otherwise. ValueChanged therefore fires only on a real change, including
                    // null to value and value to null.
                    if (!m_value.Equals(value))
                    {
                        m_value = value;
                        OnValueChanged(new EventArgs());
                    }
                }
			}
		}

        #endregion

        #region Properties and Events

        /// <summary>
        /// getting and setting this nullable value affects the last good value, which is different than setting and cancel then restore whenr resotre is set via validation
        /// </summary>
		[
		DefaultValue(typeof(String), null),
		Category ("Appearance"), // reflects the "bucket" in which to list this within the property window
		Description ("the nullable value of this control"),
		Localizable (false)
		]
        public virtual T? NullableValue 
        { 
            get
            { 
                return InternalValue; 
            }
            set
            {
                InternalValue = value;
                // The last good value is taken from the caller's value even when InternalValue
                // declined to store it. It is not re-read from m_value.
                this.m_lastGoodValue = value;
            }
        }

        /// <summary>
        /// getting and setting non-nullable value affects the last good value, which is different than setting and cancel then restore whenr resotre is set via validation
        /// </summary>
		[
		Category ("Appearance"), // reflects the "bucket" in which to list this within the property window
		Description ("the non-nullable value of this control"),
		Localizable (false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual T Value
		{
			get
			{
                // A null value reads as default(T), for example 0 for an int. Use NullableValue to
                // tell empty from zero.
                T val = new T(); 
                if (m_value.HasValue)
                {
                    val = m_value.Value;
                }
                return val;
			}
			set
			{
                T? val = new T?(value);
                // Routed through NullableValue so that setting Value also updates the last good
                // value.
                NullableValue = val;
			}
		}

        /// <summary>
        /// format provider for the current mode: edit when focused, display otherwise
        /// </summary>
        protected IFormatProvider CurrentFormatProvider
        {
            get
            {
                // Focus selects the mode: edit formatting while focused, display formatting
                // otherwise.
                if (this.Focused)
                {
                    return EditFormatProvider;
                }
                return DisplayFormatProvider;
            }
        }

        /// <summary>
        /// format specifier for the current mode: edit when focused, display otherwise
        /// </summary>
        protected string CurrentFormatSpecifier
        {
            get
            {
                if (this.Focused)
                {
                    return InternalParsedEditStyle.EditFormatSpecifier;
                }
                return InternalParsedEditStyle.DisplayFormatSpecifier;
            }
        }

        /// <summary>
        /// custom event handler for changes to the value
        /// </summary>
        protected event EventHandler ValueChanged
        {
            add
            {
                m_ValueChanged = SafeDelegate.CombineUnique(m_ValueChanged, value);
            }
            remove
            {
                m_ValueChanged = SafeDelegate.Remove(m_ValueChanged, value);
            }
        }

        /// <summary>
        /// dispatch event when value changes
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnValueChanged(EventArgs args)
        {
            // The text is reformatted and Modified is set before handlers run, so handlers see the
            // new formatted text.
            this.Reformat(CurrentFormatSpecifier, CurrentFormatProvider);
            Modified = true;

            // Work from a local copy so handlers that unsubscribe during the call do not affect
            // this invocation.
            SafeDelegate delegates = m_ValueChanged;
            if (delegates != null)
            {
                delegates.Invoke(this, args);
            }
            Refresh();
        }

        /// <summary>
        /// Custom Event triggered when a NullableValue changes
        /// </summary>
        [
        Category ("Property Changed"), // reflects the "bucket" in which to list this within the property window
        Description ("Event raised when value of the control changes")
        ]
        public event EventHandler NullableValueChanged
        {
            add
            {
                // NullableValueChanged shares its subscriber list with ValueChanged, so both are
                // raised by OnValueChanged.
                this.ValueChanged += value;
            }
            remove
            {
                this.ValueChanged -= value;
            }
        }

        /// <summary>
        /// calls OnValueChanged(), subclasses may override
        /// </summary>
        protected virtual void OnNullableValueChanged(EventArgs e)
        {
            this.OnValueChanged(e);
        }

        /// <summary>
        /// get/set the extended parsed editor style following sage ascx conventions
        /// </summary>
		[
		DefaultValue(typeof(String), null),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		Browsable(false)
		]
		public SageParsedTextBoxStyle<T> ExtendedParsedEditStyle
		{
			get
			{
                return ExtendedStyle as SageParsedTextBoxStyle<T>;
			}
			set
			{
				this.ExtendedStyle = value;
			}
		}

        /// <summary>
        /// get/set the internal parsed editor style following sage ascx conventions
        /// </summary>
        [
        DefaultValue(typeof(String), null),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        internal SageParsedTextBoxStyle<T> InternalParsedEditStyle
        {
            get
            {
                return InternalStyle as SageParsedTextBoxStyle<T>;
            }
            set
            {
                InternalStyle = value;
            }
        }


        /// <summary>
        /// provides diff treatment for last good value
        /// </summary>
        internal override string LastGoodValue
        {
            get
            {
                // The last good value is exposed as edit-format text, formatted by the parser. A
                // null value is handed to Format as it is.
                return GetFormattedValue(InternalParsedEditStyle.EditFormatSpecifier, m_lastGoodValue, EditFormatProvider);
            }
            set
            {
                // Text that fails to parse clears the last good value to null rather than keeping
                // the previous one.
                if (!TryParse(value, EditFormatProvider, out m_lastGoodValue))
                {
                    m_lastGoodValue = null;
                }
            }
        }

        #endregion
        
        #region Create Extended Style Members
        
        /// <summary>
        /// must be implemented in subclasses that want proper generic style
        /// </summary>
        /// <returns></returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Every derived control must override this, because the base cannot build a style for
            // T.
            throw new Exception ("MUST BE IMPLEMENTED BY DERIVED CLASS.");
        }

        #endregion

        #region Parsing Members

        /// <summary>
        /// this is to provide editing something after the text has been editted - changed
        /// but before the work of parsing and formating is done
        /// </summary>
        protected virtual string PreParse(string value)
		{
            return (value);
		}

        /// <summary>
        /// called after value is parsed and before it is returned to caller
        /// </summary>
        /// <param name="value"></param>
        protected virtual void PostParseValidation(T? value)
		{
        }

        /// <summary>
        /// calls PostParseValidation and returns false if it throws
        /// </summary>
        protected bool TryPostParseValidtion(T? value)
        {
            bool result = false;
            // Any exception from the override means the value is rejected; the exception itself is
            // discarded.
            try
            {
                PostParseValidation(value);
                result = true;
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// this will parse the string and return a server side type
        /// </summary>
        protected virtual T? Parse(string text, IFormatProvider formatInfo)
		{
            T? value = null;
			string source = PreParse (text);
			// Empty text after PreParse means no value. PostParseValidation still runs with null.
			if (source.Length > 0)
			{
				value = Parser.Parse (source, formatInfo);
			}
            // Unlike TryParse, validation exceptions propagate to the caller here.
            PostParseValidation(value);
			return value;
		}


        /// <summary>
        /// more succinct method for doing TryParse() - made protected because it calls TryPostParseValidtion which is to be re-written in base classes
        /// </summary>
        protected virtual bool TryParse(string text, IFormatProvider formatInfo, out T? value)
        {
            bool result = true;
            // Null or empty text counts as a successful parse with a null value.
            value = null;
            if (text != null)
            {
                try
                {
                    string source = PreParse(text);
                    // An empty string after PreParse skips the parser, leaving result true and
                    // value null.
                    if (source.Length > 0)
                    {
                        // Short-circuit: PostParseValidation runs only on text the parser
                        // accepted.
                        result = Parser.TryParse(source, formatInfo, out value) && TryPostParseValidtion(value);
                    }
                }
                catch (FormatException)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// a "pre-configured" for some of the provider object.
        /// </summary>
        protected String GetFormattedValue(string formatSpecifier, IFormatProvider formatInfo)
        {
            // Formats the current NullableValue; null is passed through to the parser's Format.
            return GetFormattedValue(formatSpecifier, NullableValue, formatInfo);
        }

        /// <summary>
        /// allows easy routing to parsing service
        /// </summary>
		protected String GetFormattedValue(string formatSpecifier, T? value, IFormatProvider formatInfo)
		{
            return Parser.Format(formatSpecifier, value, formatInfo);
        }

        /// <summary>
        /// easy way to reformat text according to parsing service
        /// </summary>
		protected void Reformat(string formatSpecifier, IFormatProvider formatInfo)
		{
			// Sets InternalText instead of Text, so the text is replaced without going through the
			// parsing Text setter.
			InternalText = GetFormattedValue (formatSpecifier, formatInfo);
		}

        #endregion

		#region Miscellaneous

        /// <summary>
        /// Override to be used when debugging
        /// </summary>
		public override String ToString()
		{
			// A null value is shown as <null>, which keeps it apart from default(T).
			return String.Format  ("{0} parsedValue={1}",  base.ToString(), (NullableValue.HasValue ? NullableValue.Value.ToString() : "<null>"));
		}

        /// <summary>
        /// restores the last good value when validation was cancelled and restore mode is set
        /// </summary>
        protected override void OnValidationComplete(CancelEventArgs e)
        {
            // On a cancelled validation in restore mode the value reverts to the last good value.
            // That raises ValueChanged and reformats the text.
            if ( e.Cancel && ( ControlValidationMode & ValidationMode.Restore ) == ValidationMode.Restore )
            {
                InternalValue = m_lastGoodValue;
            }
            // The base is called after the restore, so it runs with the restored value.
            base.OnValidationComplete(e);
        }

        #endregion
    }


}
