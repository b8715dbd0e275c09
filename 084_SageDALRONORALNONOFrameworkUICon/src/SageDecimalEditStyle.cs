using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Style settings for a decimal edit control.
	/// </summary>
	public class SageDecimalEditStyle : SageSignedNumericEditStyle<decimal>, ISageDecimalEdit
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SageDecimalEditStyle"/> class.
		/// </summary>
		public SageDecimalEditStyle()
        {
        }

        #endregion
        #region Fields

        /// <summary>
        /// The current value for the auto decimal position property.
        /// </summary>
        private uint m_autoDecimalPosition;
        
        /// <summary>
        /// The current value for the display format mode property.
        /// </summary>
		private DecimalFormatMode m_displayFormatMode;

        /// <summary>
        /// The current value for the edit format mode property.
        /// </summary>
		private DecimalFormatMode m_editFormatMode;

        #endregion

        #region Public Properties (ISageDecimalEdit)

		/// <summary>
		/// Gets or sets the automatic decimal position specfied for the decimal.
		/// </summary>
		public uint AutoDecimalPosition
		{
			get
			{
				return m_autoDecimalPosition;
			}
			set
			{
				// This is stored as given; any limit on the number of places is left to whatever
				// uses the style.
				m_autoDecimalPosition = value;
			}
		}

		/// <summary>
		/// Gets or sets the currently displayed format mode of this decimal edit.
		/// </summary>
		public DecimalFormatMode DisplayFormatMode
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
		/// Gets or sets the edit format mode of this decimal edit.
		/// </summary>
		public DecimalFormatMode EditFormatMode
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
        /// Gets a format specification to be used to format a <see cref="System.Decimal"/> value for
        /// editing in the <see cref="SageEditControl"/>.
		/// </summary>
		/// <seealso cref="CustomEditFormat"/>
        public override string EditFormatSpecifier
        {
            get
            {
                string formatSpecifier = null;
				// Currency maps to "C" and Numeric to "N", both using the culture's default
				// precision, for example 1234.5 becomes 1,234.50 under en-US with "N".
				switch(this.EditFormatMode)
				{
					case DecimalFormatMode.Currency :
						formatSpecifier = "C";
						break;
					case DecimalFormatMode.Numeric :
						formatSpecifier = "N";
						break;
					case DecimalFormatMode.Custom :
						// Custom can give a null specifier when CustomEditFormat was never set; an
						// unknown mode always gives null.
						formatSpecifier = this.CustomEditFormat;
						break;
					default:
						break;
				}
                return formatSpecifier;
            }
        }

        /// <summary>
        /// Gets a format specification to be used to format a <see cref="System.Decimal"/> value for
        /// display in the <see cref="SageEditControl"/>.
        /// </summary>
        /// <seealso cref="CustomDisplayFormat"/>
        public override string DisplayFormatSpecifier
        {
            get
            {
                string formatSpecifier = null;

				// This uses the same mapping as EditFormatSpecifier, but reads DisplayFormatMode
				// and CustomDisplayFormat.
				switch(this.DisplayFormatMode)
				{
					case DecimalFormatMode.Currency :
						formatSpecifier = "C";
						break;
					case DecimalFormatMode.Numeric :
						formatSpecifier = "N";
						break;
					case DecimalFormatMode.Custom :
						formatSpecifier = this.CustomDisplayFormat;
						break;
					default:
						break;
				}

                return formatSpecifier;
            }
        }

        #endregion
	}
}
