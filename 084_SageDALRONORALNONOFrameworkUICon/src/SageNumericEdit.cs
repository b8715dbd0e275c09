/*
 * Provides the shared base for numeric text boxes that parse typed text into a nullable T; a
 * derived class supplies the number styles and the concrete extended style. Text first goes
 * through PreParse, which strips the group separators of both the edit and display formats and
 * rejects a sign that the Min/Max range rules out. It then goes through the numeric parser and
 * post-parse validation. Validation runs in stages: OnValidatingPreProcess cancels text that has
 * no digit, and OnValidatingParsedValue cancels a parsed value outside MinValue..MaxValue and
 * records a range problem. MinValue and MaxValue are stored on the internal numeric style, and
 * changing either raises its own event and then repaints.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    [Description("Sage Integer Edit Control")]
    public abstract class SageNumericEdit<T, P> : SageParsedTextBox<T, P>, ISageNumericEdit<T>
        where T : struct, IComparable<T>
        where P : class, ISageNumericParser<T>, new()
    {
        private SafeDelegate m_minValueChanged;
        private SafeDelegate m_maxValueChanged;

        /// <summary>
        /// Number styles passed to the numeric parser on every Parse and TryParse; each derived
        /// class supplies its own.
        /// </summary>
        protected abstract System.Globalization.NumberStyles ParserHints { get; }

        public SageNumericEdit()
            : base()
        {
            // Numbers are right-aligned by default.
            this.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Determines whether the TextAlign property is different from its default value and should be persisted.
        /// </summary>
        /// <returns>true if the value of the TextAlign property is different from its default value; otherwise, false.</returns>
        protected bool ShouldSerializeTextAlign()
        {
            return !(this.TextAlign == HorizontalAlignment.Right);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Globalization.NumberFormatInfo EditNumericFormatProvider
        {
            // Returns null when the edit provider is not a NumberFormatInfo; the display provider
            // below behaves the same way.
            get { return EditFormatProvider as System.Globalization.NumberFormatInfo; }
            set { EditFormatProvider = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Globalization.NumberFormatInfo DisplayNumericFormatProvider
        {
            get { return DisplayFormatProvider as System.Globalization.NumberFormatInfo; }
            set { DisplayFormatProvider = value; }
        }
         
        [Category("Behavior")]
        [Description("the minimum value of this control")]
        [Localizable(false)]
        [DefaultValue((string)null)]
        public T? MinValue
        {
            // Both bounds are stored on InternalNumericStyle, so replacing that style object
            // changes the bounds read here.
            get { return this.InternalNumericStyle.MinValue; }
            set
            {
                // Assigning null always stores it and raises MinValueChanged, even when no minimum
                // was set. A non-null value does so only when there was no minimum or the value
                // compares differently. Example: with a minimum of 5, assigning 5 again raises
                // nothing.
                if (
                    value.HasValue == false ||
                    this.InternalNumericStyle.MinValue.HasValue == false ||
                    this.InternalNumericStyle.MinValue.Value.CompareTo(value.Value) != 0
                    )
                {
                    this.InternalNumericStyle.MinValue = value;
                    this.OnMinValueChanged(new EventArgs());
                }
            }
        }

        [Category("Behavior")]
        [Description("the maximum value of this control")]
        [Localizable(false)]
        [DefaultValue((string)null)]
        public T? MaxValue
        {
            get { return this.InternalNumericStyle.MaxValue; }
            set
            {
                // Follows the same rule as MinValue: null always stores and raises
                // MaxValueChanged, and an equal value does nothing.
                if (
                    value.HasValue == false ||
                    this.InternalNumericStyle.MaxValue.HasValue == false ||
                    this.InternalNumericStyle.MaxValue.Value.CompareTo(value.Value) != 0
                    )
                {
                    this.InternalNumericStyle.MaxValue = value;
                    this.OnMaxValueChanged(new EventArgs());
                }
            }
        }
         
        /// <summary>
        /// Passes the sender and the arguments as an object array to the stored handlers, then
        /// repaints so the new bound shows.
        /// </summary>
        protected virtual void OnMinValueChanged(EventArgs e)
        {
            if (this.m_minValueChanged != null)
            {
                this.m_minValueChanged.Invoke(new object[] { this, e });
            }
            this.Refresh();
        }

        [Category("Property Changed")]
        [Description("Event raised when the Minimum Value changes")]
        public event EventHandler MinValueChanged
        {
            add
            {
                this.m_minValueChanged = SafeDelegate.CombineUnique(this.m_minValueChanged, value);
            }
            remove
            {
                this.m_minValueChanged = SafeDelegate.Remove(this.m_minValueChanged, value);
            }
        }

        protected virtual void OnMaxValueChanged(EventArgs e)
        {
            if (this.m_maxValueChanged != null)
            {
                this.m_maxValueChanged.Invoke(new object[] { this, e });
            }
            this.Refresh();
        }

        [Category("Property Changed")]
        [Description("Event raised when the Maximum Value changes")]
        public event EventHandler MaxValueChanged
        {
            add
            {
                this.m_maxValueChanged = SafeDelegate.CombineUnique(this.m_maxValueChanged, value);
            }
            remove
            {
                this.m_maxValueChanged = SafeDelegate.Remove(this.m_maxValueChanged, value);
            }
        }

        /// <summary>
        /// Both defaults follow the application's current culture, so group separators and signs
        /// match that culture.
        /// </summary>
        protected override System.IFormatProvider DefaultDisplayFormatProvider
        {
            get { return System.Windows.Forms.Application.CurrentCulture.NumberFormat; }
        }

        protected override System.IFormatProvider DefaultEditFormatProvider
        {
            get { return System.Windows.Forms.Application.CurrentCulture.NumberFormat; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Turns on per-keystroke validation before the base handler runs, so the base sees it
            // on for this key.
            this.ValidateOnKeyPress = true;
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Runs only when nothing earlier cancelled and the text is not empty; the base stage
        /// always runs afterwards. Example: "-" or "," alone holds no digit and cancels, while "-5"
        /// passes.
        /// </summary>
        protected override void OnValidatingPreProcess(System.ComponentModel.CancelEventArgs e)
        {
            if (!e.Cancel && this.Text.Length > 0)
            {
                bool hasDigit = false;
                string digits = this.Text;
                for (int ic = 0; ic < digits.Length; ++ic)
                {
                    hasDigit = Char.IsDigit(digits[ic]);
                    if (hasDigit) break;
                }
                e.Cancel = !hasDigit;
            }
            base.OnValidatingPreProcess(e);
        }

        protected override void OnValidatingParsedValue(System.ComponentModel.CancelEventArgs e)
        {
            // Base validation runs first; the range check applies only when it did not cancel and
            // a value was parsed.
            base.OnValidatingParsedValue(e);
            if (!e.Cancel)
            {
                if (this.NullableValue.HasValue)
                {
                    if (this.MaxValue.HasValue || this.MinValue.HasValue)
                    {
                        // A value above MaxValue or below MinValue cancels; an unset bound is not
                        // checked. Example: with bounds 1 and 10, a value of 12 cancels and, if no
                        // problem was recorded yet, records a range violation carrying 12, 1 and
                        // 10.
                        e.Cancel = (this.MaxValue.HasValue && this.Value.CompareTo(this.MaxValue.Value) > 0) ||
                                   (this.MinValue.HasValue && this.Value.CompareTo(this.MinValue.Value) < 0);
                        if (e.Cancel && this.YourValidationProblem == null)
                        {
                            YourValidationProblem = new ValidationProblemRangeViolation<T>(ValidationResult.MaxMinViolation, this.Value, this.MinValue, this.MaxValue);
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageNumericEditStyle<T> ExtendedNumericStyle
        {
            // Returns null when the extended style is not a numeric style of T.
            get { return this.ExtendedStyle as SageNumericEditStyle<T>; }
            set
            {
                this.ExtendedStyle = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SageNumericEditStyle<T> InternalNumericStyle
        {
            get { return this.InternalStyle as SageNumericEditStyle<T>; }
            set
            {
                this.InternalStyle = value;
            }
        }

        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Derived classes must override this; the base version always throws.
            throw new Exception("MUST BE IMPLEMENTED BY DERIVED CLASS.");
        }

        /// <summary>
        /// With a numeric parser and non-null text, text that reduces to empty gives null; any
        /// other text is parsed with ParserHints and then post-validated. A FormatException from
        /// PreParse passes through to the caller here, unlike in TryParse. Without a numeric
        /// parser, or with null text, the base parse is used.
        /// </summary>
        protected override T? Parse(string text, System.IFormatProvider formatInfo)
        {
            T? result = null;
            ISageNumericParser<T> Np = this.Parser as ISageNumericParser<T>;
            if ((Np != null) && (text != null))
            {
                string Reduced = this.PreParse(text);
                if (Reduced.Length > 0)
                {
                    result = Np.Parse(Reduced, this.ParserHints, formatInfo);
                    this.PostParseValidation(result);
                }
            }
            else
                result = base.Parse(text, formatInfo);
            return result;
        }

        /// <summary>
        /// Text that reduces to empty succeeds with a null value. Otherwise success needs both the
        /// parser and the post-parse validation to succeed. A FormatException thrown inside the try
        /// becomes false instead of passing through.
        /// </summary>
        protected override bool TryParse(string text, IFormatProvider formatInfo, out T? value)
        {
            bool Result = true;
            value = null;
            ISageNumericParser<T> Np = this.Parser as ISageNumericParser<T>;
            if ((Np != null) && (text != null))
            {
                try
                {
                    string Reduced = this.PreParse(text);
                    if (Reduced.Length > 0)
                    {
                        Result = Np.TryParse(Reduced, this.ParserHints, formatInfo, out value) &&
                                    this.TryPostParseValidtion(value);
                    }
                }
                catch (FormatException )
                {
                    Result = false;
                }
            }
            else
                Result = base.TryParse(text, formatInfo, out value);
            return Result;
        }

        protected override string PreParse(string value)
        {
            // Strips the group separators of both the edit and display formats, so text in either
            // format reduces to plain digits. Example: with "," as the separator, "1,234" becomes
            // "1234".
            string Result = base.PreParse(value);

            System.Globalization.NumberFormatInfo nfiEdit = EditFormatProvider as System.Globalization.NumberFormatInfo;
            System.Globalization.NumberFormatInfo nfiDisplay = DisplayFormatProvider as System.Globalization.NumberFormatInfo;

            Result = Result.Replace(nfiEdit.NumberGroupSeparator, "");
            Result = Result.Replace(nfiDisplay.NumberGroupSeparator, "");

            // When both bounds are set and are at least zero, a negative sign is rejected as a
            // format error; likewise, a positive sign is rejected when both bounds are negative.
            // Example: bounds 0 and 100 make "-5" throw a FormatException, which TryParse reports
            // as false. If only one bound is set, both checks are skipped.
            if (MinValue != null && (MinValue.Value.CompareTo(default(T)) >= 0) &&
                    (MaxValue != null && MaxValue.Value.CompareTo(default(T)) >= 0) && Result.Contains(nfiEdit.NegativeSign))
                    throw new FormatException();
            if (MinValue != null && (MinValue.Value.CompareTo(default(T)) < 0) &&
                (MaxValue != null && MaxValue.Value.CompareTo(default(T)) < 0) && Result.Contains(nfiEdit.PositiveSign))
                throw new FormatException();
            return Result;
        }
    }
}
