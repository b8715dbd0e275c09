using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Base style settings for a numeric edit control with an optional value range.
	/// </summary>
	public abstract class SageNumericEditStyle<T> : SageParsedTextBoxStyle<T>, ISageNumericEdit<T>
        where T : struct, IComparable<T>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SageNumericEditStyle&lt;T&gt;"/> class.
        /// </summary>
        protected SageNumericEditStyle()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// The current minimum value the control can support.
        /// </summary>
        private T? m_minValue;

        /// <summary>
        /// The current maximum value the control can support.
        /// </summary>
        private T? m_maxValue;

        #endregion

        #region Members (ISageNumericEdit<T>)

        /// <summary>
        /// Gets or sets the minimum value for the numeric.
        /// </summary>
        public T? MinValue 
        { 
            get
            {
                return m_minValue;
            }
            set
            {
                // The value is not checked against MaxValue, so a minimum greater than the maximum
                // can be stored; null means no limit.
                m_minValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value for the numeric.
        /// </summary>
        public T? MaxValue
        { 
            get
            {
                return m_maxValue;
            }
            set
            {
                // The value is not checked against MinValue; null means no maximum.
                m_maxValue = value;
            }
        }

        #endregion
	}
}
