/*
 * Provides a decimal text-box control on top of the generic numeric edit base, adding text colors
 * by sign, automatic decimal-point insertion and separate display and edit format modes. Every
 * appearance setting lives in the decimal style object reached through InternalDecimalStyle. Each
 * setter writes the value and raises its change event only when the value actually differs. Before
 * parsing, PreParse strips currency symbols and group separators, empties input that holds only
 * signs or separators, and inserts the decimal separator when AutoDecimalPosition is set. The
 * ForeColor getter re-parses the current Text on every read to pick the sign color, and
 * ParserHints turns the edit mode into the NumberStyles used for parsing.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using System.Drawing;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageDecimalEdit.
	/// </summary>
	[Description("Contoso Decimal Edit Control"), DesignTimeVisible(true)]
	public class SageDecimalEdit : SageNumericEdit<decimal, SageDecimalParser>, ISageDecimalEdit
	{
		#region Public Constructors Section

		/// <summary>
		/// Runs the base setup first, then InitializeComponent, which right-aligns the text.
		/// </summary>
		public SageDecimalEdit()
			: base()
		{
			InitializeComponent();
		}

		#endregion

		#region ISageParsedTextBox Implementation Section

		/// <summary>
		/// Picks the color from the parsed value of the current Text on every read. A negative
		/// value takes NegativeColor, and zero or a positive value takes PositiveColor. Text that
		/// yields no value keeps the base color. For example, with NegativeColor red, "-5" returns
		/// red, while "abc" returns the base color. The setter stores the base color only.
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				Color color = base.ForeColor;
				// When neither sign color is set, the text is not parsed at all and the base color
				// is returned directly.
				if (NegativeColor != Color.Empty || PositiveColor != Color.Empty)
				{
					decimal? value = null;
					// The result of TryParse is not checked; the HasValue tests below decide, so
					// text that produces no value falls back to the base color.
					TryParse(Text, CurrentFormatProvider, out value);
					if (value.HasValue && NegativeColor != Color.Empty && value < 0)
						color = NegativeColor;
					else if (value.HasValue && PositiveColor != Color.Empty && PositiveColor != base.ForeColor)
						color = PositiveColor;
				}
				return color;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		#endregion

		#region Public Properties Section

		/// <summary>
		/// Color.Empty means no negative color, which leaves the base ForeColor in use; a changed
		/// value raises NegativeColorChanged, which repaints the control.
		/// </summary>
		[Category("Appearance"),
		Description("optional color for negative numbers")]
		public Color NegativeColor
		{
			get
			{
				return InternalDecimalStyle.NegativeColor;

			}
			set
			{
				if (InternalDecimalStyle.NegativeColor != value)
				{
					InternalDecimalStyle.NegativeColor = value;
					OnNegativeColorChanged(new EventArgs());
				}
			}
		}

		/// <summary>
		/// Color.Empty means no positive color; if this color equals the base ForeColor the getter
		/// simply keeps the base color.
		/// </summary>
		[Category("Appearance"),
		Description("optional color for positive numbers")]
		public Color PositiveColor
		{
			get
			{
				return InternalDecimalStyle.PositiveColor;

			}
			set
			{
				if (InternalDecimalStyle.PositiveColor != value)
				{
					InternalDecimalStyle.PositiveColor = value;
					OnPositiveColorChanged(new EventArgs());
				}
			}
		}

		/// <summary>
		/// Number of digits PreParse places after an inserted decimal separator when the typed text
		/// has none; 0 turns insertion off. RefreshProperties.All makes the designer re-read all
		/// properties after a change.
		/// </summary>
		[Category("Appearance"),
		RefreshProperties(RefreshProperties.All),
		Description("automatic decimal positioning"),
		DefaultValue(0)]
		public virtual uint AutoDecimalPosition
		{
			get
			{
				return InternalDecimalStyle.AutoDecimalPosition;

			}
			set
			{
				if (InternalDecimalStyle.AutoDecimalPosition != value)
				{
					InternalDecimalStyle.AutoDecimalPosition = value;
					OnAutoDecimalPositionChanged(new EventArgs());
				}
			}
		}

		/// <summary>
		/// Format mode kept in the style for showing the value; a change raises
		/// DisplayFormatModeChanged, which refreshes the control.
		/// </summary>
		[Category("Appearance"),
		RefreshProperties(RefreshProperties.All),
		Description("define which format rules to apply when displaying the value "),
		DefaultValue(DecimalFormatMode.Numeric)]
		public DecimalFormatMode DisplayFormatMode
		{
			get
			{
				return InternalDecimalStyle.DisplayFormatMode;
			}
			set
			{
				if (InternalDecimalStyle.DisplayFormatMode != value)
				{
					InternalDecimalStyle.DisplayFormatMode = value;
					OnDisplayFormatModeChanged(new EventArgs());
				}
			}
		}

		/// <summary>
		/// Also selects the NumberStyles returned by ParserHints, so changing it changes which
		/// input parses.
		/// </summary>
		[Category("Appearance"),
		RefreshProperties(RefreshProperties.All),
		Description("define which format rules to apply when editing the value "),
		DefaultValue(DecimalFormatMode.Numeric)]
		public DecimalFormatMode EditFormatMode
		{
			get
			{
				return InternalDecimalStyle.EditFormatMode;
			}
			set
			{
				if (InternalDecimalStyle.EditFormatMode != value)
				{
					InternalDecimalStyle.EditFormatMode = value;
					OnEditFormatModeChanged(new EventArgs());
				}
			}
		}

		#endregion

		#region Events Public Section

		/// <summary>
		/// Event handling
		/// </summary>
		private SafeDelegate m_autoDecimalPositionChanged;

		/// <summary>
		/// Invokes the handlers only when at least one is attached; unlike the color and format
		/// events, no repaint follows.
		/// </summary>
		protected virtual void OnAutoDecimalPositionChanged(EventArgs e)
		{
			if (m_autoDecimalPositionChanged != null)
				m_autoDecimalPositionChanged.Invoke(this, e);
		}
		/// <summary>
		/// When AutoDecimalPosition is changed
		/// </summary>
		[Category("Property Changed"),
		Description("Event raised when AutoDecimalPosition value changes")]
		public event EventHandler AutoDecimalPositionChanged
		{
			add
			{
				m_autoDecimalPositionChanged = SafeDelegate.CombineUnique(m_autoDecimalPositionChanged, value);
			}
			remove
			{
				m_autoDecimalPositionChanged = SafeDelegate.Remove(m_autoDecimalPositionChanged, value);
			}
		}

		private SafeDelegate m_negativeColorChanged;

		/// <summary>
		/// Marks the control for repaint, notifies handlers, then forces an immediate repaint with
		/// Refresh so the new color chosen by ForeColor shows at once.
		/// </summary>
		protected virtual void OnNegativeColorChanged(EventArgs e)
		{
            this.Invalidate();

			if (m_negativeColorChanged != null)
				m_negativeColorChanged.Invoke(this, e);

            this.Refresh();
		}
		/// <summary>
		/// When negative color is changed
		/// </summary>
		[Category("Property Changed"),
		Description("Event raised when the negative color changes")]
		public event EventHandler NegativeColorChanged
		{
			add
			{
				m_negativeColorChanged = SafeDelegate.CombineUnique(m_negativeColorChanged, value);
			}
			remove
			{
				m_negativeColorChanged = SafeDelegate.Remove(m_negativeColorChanged, value);
			}
		}

		private SafeDelegate m_positiveColorChanged;

		/// <summary>
		/// Same invalidate, notify, refresh order as the negative color, so the positive color
		/// shows at once.
		/// </summary>
		protected virtual void OnPositiveColorChanged(EventArgs e)
		{
            this.Invalidate();

			if (m_positiveColorChanged != null)
				m_positiveColorChanged.Invoke(this, e);

            this.Refresh();
		}
		/// <summary>
		/// When positive color is changed
		/// </summary>
		[Category("Property Changed"),
		Description("Event raised when the positive color changes")]
		public event EventHandler PositiveColorChanged
		{
			add
			{
				m_positiveColorChanged = SafeDelegate.CombineUnique(m_positiveColorChanged, value);
			}
			remove
			{
				m_positiveColorChanged = SafeDelegate.Remove(m_positiveColorChanged, value);
			}
		}

		private SafeDelegate m_displayFormatModeChanged;

		/// <summary>
		/// Refreshes after the handlers run so the text is redrawn under the new display mode.
		/// </summary>
		protected virtual void OnDisplayFormatModeChanged(EventArgs e)
		{
			if (m_displayFormatModeChanged != null)
				m_displayFormatModeChanged.Invoke(this, e);

            this.Refresh();
		}
		/// <summary>
		/// When Display Format Mode is changed
		/// </summary>
		[Category("Property Changed"),
		Description("Event raised when the Display Format Mode changes")]
		public event EventHandler DisplayFormatModeChanged
		{
			add
			{
				m_displayFormatModeChanged = SafeDelegate.CombineUnique(m_displayFormatModeChanged, value);
			}
			remove
			{
				m_displayFormatModeChanged = SafeDelegate.Remove(m_displayFormatModeChanged, value);
			}
		}

		private SafeDelegate m_editFormatModeChanged;

		protected virtual void OnEditFormatModeChanged(EventArgs e)
		{
			if (m_editFormatModeChanged != null)
				m_editFormatModeChanged.Invoke(this, e);

            this.Refresh();
		}
		/// <summary>
		/// When Edit Format Mode is changed
		/// </summary>
		[Category("Property Changed"),
		Description("Event raised when the Edit Format Mode changes")]
		public event EventHandler EditFormatModeChanged
		{
			add
			{
				m_editFormatModeChanged = SafeDelegate.CombineUnique(m_editFormatModeChanged, value);
			}
			remove
			{
				m_editFormatModeChanged = SafeDelegate.Remove(m_editFormatModeChanged, value);
			}
		}
		#endregion

		#region Public Methods Section

		/// <summary>
		/// Normalizes raw input before the base parser sees it. Both format providers are read as
		/// NumberFormatInfo. Currency symbol and group separators go first. Then text left with
		/// nothing but signs and decimal separators becomes empty. Finally, when
		/// AutoDecimalPosition is above zero and no decimal separator was typed, one is inserted
		/// that many characters from the right.
		/// </summary>
		protected override string PreParse(string value)
		{
			string preParsed = base.PreParse(value);

			NumberFormatInfo editFormatProvider = this.EditFormatProvider as NumberFormatInfo;
			NumberFormatInfo displayFormatProvider = this.DisplayFormatProvider as NumberFormatInfo;

			// Only the display currency symbol is removed, while group separators of both the edit
			// and the display provider are stripped, so grouping from either format never reaches
			// the parser.
			preParsed = preParsed.Replace(displayFormatProvider.CurrencySymbol, "");
			preParsed = preParsed.Replace(editFormatProvider.CurrencyGroupSeparator, "");
			preParsed = preParsed.Replace(displayFormatProvider.CurrencyGroupSeparator, "");

			// remove any negative or positive signs or decimal points if the user has entered no numeric values yet
			string inputWithoutNumbers = preParsed.Replace(editFormatProvider.PositiveSign, "").Replace(displayFormatProvider.PositiveSign, "").Replace(editFormatProvider.NegativeSign, "").Replace(displayFormatProvider.NegativeSign, "").Replace(editFormatProvider.NumberDecimalSeparator, "").Replace(displayFormatProvider.NumberDecimalSeparator, "");

			// For example, "-" or "." alone becomes empty and is treated as no input.
			if (inputWithoutNumbers.Length == 0)
				preParsed = String.Empty;

			// Auto-positioning applies only to non-empty text that has no edit decimal separator
			// yet.
			if (AutoDecimalPosition > 0 && preParsed != null && preParsed.Length > 0)
			{
				string decimalSeparator = editFormatProvider.NumberDecimalSeparator;

				if (!preParsed.Contains(decimalSeparator))
				{
					int firstNumericPosition = 0;
					// Finds the index of the first digit, skipping a leading sign; when no digit
					// exists the index ends at the text length.
					for (; firstNumericPosition < preParsed.Length && !Char.IsNumber(preParsed[firstNumericPosition]); firstNumericPosition++) ;

					StringBuilder input = new StringBuilder(preParsed);

					// Pads zeros at the first digit until the text is longer than
					// AutoDecimalPosition. With AutoDecimalPosition 2, "5" becomes "005" and then
					// "0.05". A leading sign counts toward the length, so "-5" becomes "-05" and
					// then "-.05".
					while (input.Length <= AutoDecimalPosition)
					{
						input = input.Insert(firstNumericPosition, "0");
					}

					// The separator lands AutoDecimalPosition characters from the end; "1234" with
					// 2 gives "12.34".
					input = input.Insert((int)(input.Length - AutoDecimalPosition), decimalSeparator);

					preParsed = input.ToString();
				}
			}

			return preParsed;
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
		}

		#endregion

		#region Non-Public members Section
        /// <summary>
        /// Currency mode parses with NumberStyles.Currency and Numeric with NumberStyles.Number;
        /// any other mode falls back to NumberStyles.Any.
        /// </summary>
        protected override System.Globalization.NumberStyles ParserHints
		{
			get
			{
                if (EditFormatMode == DecimalFormatMode.Currency)
                    return System.Globalization.NumberStyles.Currency;
                else if (EditFormatMode == DecimalFormatMode.Numeric)
                    return System.Globalization.NumberStyles.Number;

                return System.Globalization.NumberStyles.Any;
			}
		}

		#endregion

        #region Style Support

        /// <summary>
        /// Typed view of the base ExtendedStyle; the as-cast yields null when the stored style is
        /// not a SageDecimalEditStyle. It is hidden from the property grid and from designer
        /// serialization.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageDecimalEditStyle ExtendedDecimalStyle
        {
            get
            {
                return ExtendedStyle as SageDecimalEditStyle;
            }
            set
            {
                ExtendedStyle = value;
            }
        }

        /// <summary>
        /// Backing store for every appearance property above; they read it with no null check, so
        /// the internal style must be a SageDecimalEditStyle.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SageDecimalEditStyle InternalDecimalStyle
        {
            get
            {
                return InternalStyle as SageDecimalEditStyle;
            }
            set
            {
                InternalStyle = value;
            }
        }

        /// <summary>
        /// Supplies a SageDecimalEditStyle, the type that both style properties above cast to.
        /// </summary>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            return new SageDecimalEditStyle();
        }

        #endregion

        #region Component Designer generated code

		/// <summary>
		/// Suspends layout, right-aligns the text, and resumes without forcing an immediate layout
		/// pass.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();

            this.TextAlign = HorizontalAlignment.Right;
            this.ResumeLayout(false);
		}
		#endregion



	}
}
