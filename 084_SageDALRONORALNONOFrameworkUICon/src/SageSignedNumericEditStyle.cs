using System;
using System.Drawing;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
	/// Base style settings for a numeric edit control that shows negative and positive values in their own colors.
	/// </summary>
    public abstract class SageSignedNumericEditStyle<T> : SageNumericEditStyle<T>, ISageSignedNumericEdit
        where T : struct, IComparable<T>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SageSignedNumericEditStyle&lt;T&gt;"/> class.
		/// </summary>
		protected SageSignedNumericEditStyle()
		{
		}

        #endregion

        #region Fields

        /// <summary>
        /// The current color used to display the negative number.
        /// </summary>
        private Color m_negativeColor = Color.Empty;

        /// <summary>
        /// The current color used to display the positive number.
        /// </summary>
        private Color m_positiveColor = Color.Empty;
        
        #endregion

		#region Members (ISageSignedTextBox)

        /// <summary>
        /// Gets or sets the color to use when displaying a negative numeric value.
        /// </summary>
		public Color NegativeColor
		{
			get
			{
				return m_negativeColor;
			}
			set
			{
				// Color.Empty, the default, means no colour has been chosen for negative values.
				m_negativeColor = value;
			}
		}

        /// <summary>
        /// Gets or sets the color to use when displaying a positive numeric value.
        /// </summary>
		public Color PositiveColor
		{
			get
			{
				return m_positiveColor;
			}
			set
			{
				// Color.Empty, the default, means no colour has been chosen for positive values.
				m_positiveColor = value;
			}
		}

        #endregion
	}
}
