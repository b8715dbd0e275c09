using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Style settings for a signed integer edit control.
	/// </summary>
	public class SageSignedIntegerEditStyle<T> : SageSignedNumericEditStyle<T>, ISageIntegerEdit
        where T : struct, IComparable<T>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SageSignedIntegerEditStyle&lt;T&gt;"/> class.
        /// </summary>
		public SageSignedIntegerEditStyle()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// The current value of the display format mode property.
        /// </summary>
		private IntegerFormatMode m_displayFormatMode;

        /// <summary>
        /// The current value of the edit format mode property.
        /// </summary>
		private IntegerFormatMode m_editFormatMode;

        #endregion

        #region Members (ISageIntegerEdit)

        /// <summary>
        /// Gets or sets the format mode to be used when displaying the value of this numeric edit.
        /// </summary>
        public IntegerFormatMode DisplayFormatMode
        {
            get
            {
                return m_displayFormatMode;
            }
            set
            {
                m_displayFormatMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the format mode to be used when editing the value of this numeric edit.
        /// </summary>
        public IntegerFormatMode EditFormatMode
        {
            get
            {
                return m_editFormatMode;
            }
            set
            {
                m_editFormatMode = value;
            }
        }

        #endregion

        #region Members (ISageParsedTextBox)

        /// <summary>
        /// Gets a format specification to be used to format a <typeparamref name="T"/> value for
        /// editing in the <see cref="SageEditControl"/>.
        /// </summary>
        /// <seealso cref="CustomEditFormat"/>
        public override string EditFormatSpecifier
        {
            get
            {
                // Unformatted gives "F0", with no grouping, for example 1234; Numeric gives "N0",
                // with grouping, for example 1,234 under en-US. Both round any fraction away.
                switch (this.EditFormatMode)
                {
                    case IntegerFormatMode.Unformatted:
                        return "F0";
                    case IntegerFormatMode.Numeric:
                        return "N0";
                    case IntegerFormatMode.Custom:
                        // This returns null when Custom is chosen but no custom format was set.
                        return this.CustomEditFormat;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Gets a format specification to be used to format a <typeparamref name="T"/> value for
        /// display in the <see cref="SageEditControl"/>.
        /// </summary>
        /// <seealso cref="CustomDisplayFormat"/>
        public override string DisplayFormatSpecifier
        {
            get
            {
                // This uses the same mapping as EditFormatSpecifier, for the display mode.
                switch (this.DisplayFormatMode)
                {
                    case IntegerFormatMode.Unformatted:
                        return "F0";
                    case IntegerFormatMode.Numeric:
                        return "N0";
                    case IntegerFormatMode.Custom:
                        return this.CustomDisplayFormat;
                    default:
                        return null;
                }
            }
        }

        #endregion
	}
}
