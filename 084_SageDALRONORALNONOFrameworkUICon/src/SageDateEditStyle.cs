using System;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// This style allows the values in the control to be formatted as a date/time.
	/// </summary>
	public class SageDateEditStyle : SageParsedTextBoxStyle<DateTime>, ISageDateEdit
	{
        #region Fields

        /// <summary>
        /// The minimum date support by this control.
        /// </summary>
        private DateTime? m_minValue;

        /// <summary>
        /// The maximum date supported by this control. 
        /// </summary>
        private DateTime? m_maxValue;

        /// <summary>
        /// The current value of the display date format property.
        /// </summary>
        private DateTimePickerFormat m_DisplayDateFormat = DateTimePickerFormat.Short;

        /// <summary>
        /// The current value of the edit date format property.
        /// </summary>
        private DateTimePickerFormat m_EditDateFormat = DateTimePickerFormat.Short;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SageDateEditStyle"/> class.
        /// </summary>
        public SageDateEditStyle()
        {
            // Date edit control should restore invalid text when validation fails. 
            ControlValidationMode |= ValidationMode.Restore;
        }

        #endregion
        #region Public Properties (ISageDateEdit)

        /// <summary>
		/// Gets or sets the display date format.
		/// </summary>
		/// <remarks>
        /// The display date format can either be one of the standard date-time format values
        /// or a custom format string. If a custom format string is used, the 
        /// <see cref="ISageFormattedTextBox.CustomDisplayFormat"/> property must also be set.
        /// </remarks>
        public DateTimePickerFormat DisplayDateFormat
        {
            get
            {
                return m_DisplayDateFormat;
            }
            set
            {
                // A Custom format has no effect unless the matching custom format string is also
                // set; otherwise the specifier below is null.
                m_DisplayDateFormat = value;
            }
	    }

		/// <summary>
		/// Gets or sets the edit date format.
		/// </summary>
		/// <remarks>
        /// The edit date format can either be one of the standard date-time format values
        /// or a custom format string. If a custom format string is used, the 
        /// <see cref="ISageFormattedTextBox.CustomEditFormat"/> property must also be set.
        /// </remarks>
        public DateTimePickerFormat EditDateFormat
	    {
            get
            {
                return m_EditDateFormat;
            }
            set
            {
                m_EditDateFormat = value;
            }
	    }

		/// <summary>
		/// Gets or sets the minimum date allowed value
		/// </summary>
		/// <remarks>If null, then the date edit does not impose a minumum date.</remarks>
        public virtual DateTime? MinDate
        {
            get
            {
                return m_minValue;
            }
            set
            {
                // A null value always clears the limit without any check against MaxDate.
                if (value.HasValue)
                {
                    // Throw an argument exception if the value is greater than the maximum allowed.
                    if ((this.MaxDate.HasValue) && (value.Value > this.MaxDate.Value))
                    {
                        throw new ArgumentException("The value assigned is greater than the MaxDate value");
                    }
                }

                // Setting MinDate before MaxDate matters when both move: raising MinDate above the
                // old MaxDate throws even if the new MaxDate would allow it.
                m_minValue = value;
            }
        }

		/// <summary>
		/// Gets or sets the maximum date allowed value
		/// </summary>
		/// <remarks>If null, then the date edit does not impose a maximum date.</remarks>
        public virtual DateTime? MaxDate
        {
            get
            {
                return m_maxValue;
            }
            set
            {
                if (value.HasValue)
                {
                    // Throw an argument exception if the value is less than the minimum allowed.
                    if ((this.MinDate.HasValue) && (value.Value < this.MinDate.Value))
                    {
                        throw new ArgumentException("The value assigned is less than the MinDate value");
                    }
                }

                m_maxValue = value;
            }
        }

        /// <summary>
        /// Gets a format specification to be used to format a <typeparamref name="System.DateTime"/> value for
        /// display in the <see cref="SageEditControl"/>.
        /// </summary>
        /// <seealso cref="CustomDisplayFormat"/>
        public override string DisplayFormatSpecifier
        {
            get
            {
                string formatSpecifier = null;

                // DateTimePickerFormat values map to .NET standard specifiers: Long to "D", Short
                // to "d", and Time to a fixed 12-hour pattern with AM/PM, for example 2:05 PM.
                switch (this.DisplayDateFormat)
                {
                    case DateTimePickerFormat.Long:
                        formatSpecifier = "D";
                        break;

                    case DateTimePickerFormat.Short:
                        formatSpecifier = "d";
                        break;

                    case DateTimePickerFormat.Time:
                        formatSpecifier = "h:mm tt";
                        break;

                    case DateTimePickerFormat.Custom:
                        // This can be null when Custom is chosen but no custom format is set; the
                        // result is null too for any value outside the enum.
                        formatSpecifier = this.CustomDisplayFormat;
                        break;
                }

                return formatSpecifier;
            }
        }

        /// <summary>
        /// Gets a format specification to be used to format a <typeparamref name="System.DateTime"/> value for
        /// editing in the <see cref="SageEditControl"/>.
        /// </summary>
        /// <seealso cref="CustomEditFormat"/>
        public override string EditFormatSpecifier
        {
            get
            {
                string formatSpecifier = null;

                // This uses the same mapping as DisplayFormatSpecifier, except that Time maps to the
                // culture's short time pattern "t", and reads EditDateFormat and CustomEditFormat.
                switch (this.EditDateFormat)
                {
                    case DateTimePickerFormat.Long:
                        formatSpecifier = "D";
                        break;

                    case DateTimePickerFormat.Short:
                        formatSpecifier = "d";
                        break;

                    case DateTimePickerFormat.Time:
                        formatSpecifier = "t";
                        break;

                    case DateTimePickerFormat.Custom:
                        formatSpecifier = this.CustomEditFormat;
                        break;
                }

                return formatSpecifier;
            }
        }

#endregion
	}
}
