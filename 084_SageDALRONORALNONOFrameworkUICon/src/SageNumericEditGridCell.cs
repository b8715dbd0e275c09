/*
 * Generic base grid cell for editing numbers of type T. It keeps optional MinValue and MaxValue
 * bounds in a shared numeric style object, raises change events through SafeDelegate handler lists
 * and repaints the cell after each change. Parse and TryParse pass non-null text through PreParse,
 * which strips group separators and rejects a sign that conflicts with a range lying wholly on one
 * side of zero. They then hand the text to the numeric parser with the derived class's ParserHints
 * and check the result against the range. Derived classes supply ParserHints and must override
 * CreateExtendedStyle, which throws here.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell for editing T
    /// </summary>
    public abstract class SageNumericEditGridCell<T, C, P> : SageParsedTextBoxGridCell<T, C, P>, ISageNumericEdit<T>
        where T : struct, IComparable<T>
        where C : SageNumericEdit<T, P>
        where P : class, ISageNumericParser<T>, new()
    {
        /// <summary>
        /// Handler lists built by the event accessors below and read by OnMinValueChanged and
        /// OnMaxValueChanged.
        /// </summary>
        private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_minValueChanged;
        private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_maxValueChanged;

        public SageNumericEditGridCell() : base()
        {
        }


        /// <summary>
        /// Returns the editor type parameter C, so the grid hosts the numeric editor matching this
        /// cell's value type.
        /// </summary>
        public override Type EditType
        {
            get { return typeof(C); }
        }


        /// <summary>
        /// Minimum value
        /// </summary>
        [Category("Behavior"), Description("the minimum value of this control"), Localizable(false), DefaultValue(null)]
        public System.Nullable<T> MinValue
        {
            get
            {
                return InternalNumericStyle.MinValue;
            }
            set
            {
                // Skips the update only when both the old and new values are non-null and compare
                // equal. For example, with MinValue 5, assigning 5 does nothing and assigning 7
                // stores it and raises the event. Assigning null always stores and raises the
                // event, even if the value is already null.
                if (!value.HasValue || !InternalNumericStyle.MinValue.HasValue || InternalNumericStyle.MinValue.Value.CompareTo(value.Value) != 0)
                {
                    VerifyCustomStyle();
                    InternalNumericStyle.MinValue = value;
                    // The raiser also invalidates the cell, so a new bound is repainted even when
                    // no handler is attached.
                    OnMinValueChanged(new EventArgs());
                }
            }
        }


        /// <summary>
        /// Maximum value
        /// </summary>
        [Category("Behavior"), Description("the maximum value of this control"), Localizable(false), DefaultValue(null)]
        public System.Nullable<T> MaxValue
        {
            get
            {
                return InternalNumericStyle.MaxValue;
            }
            set
            {
                // Same equality test as MinValue: assigning null always passes, and an equal
                // non-null value is ignored.
                if (!value.HasValue || !InternalNumericStyle.MaxValue.HasValue || InternalNumericStyle.MaxValue.Value.CompareTo(value.Value) != 0)
                {
                    VerifyCustomStyle();
                    InternalNumericStyle.MaxValue = value;
                    OnMaxValueChanged(new EventArgs());
                }
            }
        }


        /// <summary>
        /// Raises the <see cref="MinValueChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnMinValueChanged(EventArgs e)
        {
            // Copies the handler list to a local before the null check, so a handler removed
            // between the check and the call cannot leave a null reference. The object array
            // carries the sender and args in EventHandler order.
            Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate eh = m_minValueChanged;
            if (eh != null)
                eh.Invoke(new object[] { this, e });
            Invalidate();
        }


        /// <summary>
        /// Event is raised when the <see cref="MinValue"/> property value changes.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the Minimum Value changes")]
        public event System.EventHandler MinValueChanged
        {
            add
            {
                m_minValueChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.CombineUnique(m_minValueChanged, value);
            }
            remove
            {
                m_minValueChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.Remove(m_minValueChanged, value); ;
            }
        }


        /// <summary>
        /// Raises the <see cref="MaxValueChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnMaxValueChanged(EventArgs e)
        {
            Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate eh = m_maxValueChanged;
            if (eh != null)
                eh.Invoke(new object[] { this, e });
            Invalidate();
        }


        /// <summary>
        /// Event is raised when the <see cref="MaxValue"/> property value changes.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the Maximum Value changes")]
        public event System.EventHandler MaxValueChanged
        {
            add
            {
                m_maxValueChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.CombineUnique(m_maxValueChanged, value);
                ;
            }
            remove
            {
                m_maxValueChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.Remove(m_maxValueChanged, value); ;
            }
        }


        /// <summary>
        /// Number styles handed to the parser
        /// </summary>
        protected abstract NumberStyles ParserHints
        {
            get;
        }


        /// <summary>
        /// Strongly Typed InternalStyle for external users
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageNumericEditStyle<T> ExtendedNumericStyle
        {
            // Uses an as-cast, so this returns null if the base extended style is not a
            // SageNumericEditStyle<T>.
            get { return base.ExtendedStyle as SageNumericEditStyle<T>; }
            set { base.ExtendedStyle = value; }
        }


        /// <summary>
        /// Strongly Typed ExternalStyle for internal management
        /// </summary>
        internal SageNumericEditStyle<T> InternalNumericStyle
        {
            // MinValue and MaxValue read and write through this cast; a derived cell's
            // CreateExtendedStyle must return a SageNumericEditStyle<T> subtype for it to be
            // non-null.
            get { return base.InternalStyle as SageNumericEditStyle<T>; }
            set { base.InternalStyle = value; }
        }


        /// <inheritdoc cref="SageParsedTextBoxGridCell{T, C, P}.DefaultDisplayFormatProvider" />
        protected override System.IFormatProvider DefaultDisplayFormatProvider
        {
            // Both defaults read Application.CurrentCulture on every access, so a culture change
            // applies to the next format or parse.
            get { return Application.CurrentCulture.NumberFormat; }
        }


        /// <inheritdoc cref="SageParsedTextBoxGridCell{T, C, P}.DefaultEditFormatProvider" />
        protected override System.IFormatProvider DefaultEditFormatProvider
        {
            get { return Application.CurrentCulture.NumberFormat; }
        }


        /// <inheritdoc cref="SageParsedTextBoxGridCell{T, C, P}.Parse" />
        protected override System.Nullable<T> Parse(string text, IFormatProvider formatInfo)
        {
            // Stays null when PreParse leaves no text, so blank input parses to null instead of
            // throwing.
            System.Nullable<T> value = null;
            ISageNumericParser<T> iNumericParser = (this.Parser as ISageNumericParser<T>);

            if (iNumericParser != null && text  != null)
            {
                string tinput = this.PreParse(text);
                if (tinput.Length > 0)
                {
                    value = iNumericParser.Parse(tinput, this.ParserHints, formatInfo);

                    // Check parsed result and declare a format exception if not within range
                    this.PostParseValidation(value);
                }
            }
            else
            {
                // Reached when the parser is not an ISageNumericParser<T> or the text is null.
                value = base.Parse(text, formatInfo);
            }

            return value;
        }


        /// <inheritdoc cref="SageParsedTextBoxGridCell{T, C, P}.TryParse" />
        protected override bool TryParse(string text, IFormatProvider formatInfo, out System.Nullable<T> value)
        {
            // Starts true, so null-free text that PreParse empties counts as parsed, with a null
            // value.
            bool isParsed = true;
            value = null;
            ISageNumericParser<T> iNumericParser = (this.Parser as ISageNumericParser<T>);

            if (iNumericParser != null && text != null)
            {
                try
                {
                    // PreParse may throw FormatException on a sign conflict; the catch below turns
                    // that into false. The range check after the parse runs only if the parse
                    // succeeds, because && short-circuits.
                    string tinput = this.PreParse(text);
                    if (tinput.Length > 0)
                    {
                        // Check parsed result against the allowed range
                        isParsed = iNumericParser.TryParse(tinput, this.ParserHints, formatInfo, out value) && TryPostParseValidtion(value);
                    }
                }
                catch (FormatException)
                {
                    isParsed = false;
                }
            }
            else
            {
                isParsed = base.TryParse(text, formatInfo, out value);
            }

            return isParsed;
        }


        /// <summary>
        /// Re-formats the given data value for proper parsing validation
        /// </summary>
        /// <inheritdoc cref="SageMaskedEditGridCell.PreParse"/>
        protected override string PreParse(string value)
        {
            string data = base.PreParse(value);

            // Reformat data according to current regional setting
            NumberFormatInfo editfi = (this.EditFormatProvider as NumberFormatInfo);
            NumberFormatInfo displayfi = (this.DisplayFormatProvider as NumberFormatInfo);

            // Removes the edit and display group separators so grouped display text parses. For
            // example, with "," as the separator, "1,234.50" becomes "1234.50".
            data = data.Replace(editfi.NumberGroupSeparator, "");
            data = data.Replace(displayfi.NumberGroupSeparator, "");

            // Applies only when both bounds are set and non-negative. With MinValue 0 and MaxValue
            // 100, the input "-5" throws FormatException before any parsing.
            if ((MinValue != null && MinValue.Value.CompareTo(default(T)) >= 0) &&
                (MaxValue != null && MaxValue.Value.CompareTo(default(T)) >= 0) &&
                data.Contains(editfi.NegativeSign))
            {
                throw new FormatException();
            }
            // Mirror case: with MinValue -100 and MaxValue -1, "+5" throws, while "5" without a
            // sign gets through to the parser and the range check.
            if ((MinValue != null && MinValue.Value.CompareTo(default(T)) < 0) &&
                (MaxValue != null && MaxValue.Value.CompareTo(default(T)) < 0) &&
                data.Contains(editfi.PositiveSign))
            {
                throw new FormatException();
            }

            return data;
        }


        /// <inheritdoc cref="SageGridCell.CreateExtendedStyle"/>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Each concrete cell returns its own style type; the decimal cell, for example,
            // returns a SageDecimalEditStyle.
            throw new Exception("MUST BE IMPLEMENTED BY DERIVED CLASS.");
        }
    }
}
