using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Base style settings for a text box whose text is parsed into and formatted from a typed value.
	/// </summary>
    public abstract class SageParsedTextBoxStyle<T> : SageTextBoxStyle, ISageParsedTextBox<T>
        where T : struct, IComparable<T>
	{
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SageParsedTextBoxStyle&lt;T&gt;"/> class.
        /// </summary>
        public SageParsedTextBoxStyle()
        {            
        }
        #endregion

        #region Fields

        /// <summary>
        /// The current parser being used to parse the underlying text.
        /// </summary>
        private ISageParser<T> m_Parser;

        /// <summary>
        /// The current format provider being used to edit text.
        /// </summary>
        private IFormatProvider m_editFormatProvider;

        /// <summary>
        /// The current format provider being used to display text.
        /// </summary>
        private IFormatProvider m_displayFormatProvider;

        /// <summary>
        /// The current string format being used to edit text.
        /// </summary>
        private string m_customEditFormat;

        /// <summary>
        /// The current string format being used to display text.
        /// </summary>
        private string m_customDisplayFormat;

        #endregion

        #region IParsedTextBox<T> Members

        /// <summary>
        /// Gets or set the parser to be used by this text box.
        /// </summary>
        /// <value>The parser.</value>
        public ISageParser<T> Parser
        {
            get
            {
                return this.m_Parser;
            }
            set
            {
                // A null parser is accepted and stored.
                this.m_Parser = value;
            }
        }
        /// <summary>
        /// Gets or sets the custom format specifier to be used when formatting a <typeparamref name="T"/> value for display.
        /// </summary>
        /// <value>The custom format specifier.</value>
		public string CustomDisplayFormat
		{
			get
			{
				return m_customDisplayFormat;
			}
			set
			{
				if (value != m_customDisplayFormat)
				{
					// The custom format is used only when the subclass's format mode is Custom; a
					// null or empty string is stored as given.
					m_customDisplayFormat = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets the custom format specifier to be used when formatting a <typeparamref name="T"/> value for editing.
        /// </summary>
        /// <value>The custom format specifier.</value>
		public string CustomEditFormat
		{
			get
			{
				return m_customEditFormat;
			}
			set
			{
				if (value != m_customEditFormat)
				{
					// This is read only when the edit format mode is Custom; otherwise it is
					// ignored.
					m_customEditFormat = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the format provider to be used when formatting a <typeparamref name="T"/> value for editing.
		/// </summary>
        public virtual IFormatProvider EditFormatProvider
		{
			get
			{
				return m_editFormatProvider;
			}
			set
			{
				// A null provider is stored as given; how it is resolved later is left to whatever
				// formats the value.
				m_editFormatProvider = value;
			}
		}

		/// <summary>
		/// Gets or sets the format provider to be used when formatting a <typeparamref name="T"/> value for display.
		/// </summary>
        public virtual IFormatProvider DisplayFormatProvider
		{
			get
			{
				return m_displayFormatProvider;
			}
			set
			{
				m_displayFormatProvider = value;
			}
		}
		#endregion

        #region Members (ISageParsedTextBox<T>)

        /// <summary>
        /// Gets a format specification to be used to format a <typeparamref name="T"/> value for editing.
        /// </summary>
        /// <seealso cref="CustomEditFormat"/>
        public abstract string EditFormatSpecifier { get;}

        /// <summary>
        /// Gets a format specification to be used to format a <typeparamref name="T"/> value for display.
        /// </summary>
        /// <seealso cref="CustomDisplayFormat"/>
        public abstract string DisplayFormatSpecifier { get;}
        
        #endregion

	}
}
