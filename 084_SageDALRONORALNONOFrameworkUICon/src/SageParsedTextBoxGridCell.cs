using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// A grid cell holding a value of type T, shown with the display format of its style and
	/// edited with the parsed text box C, which hands back edit-format text that the cell parses.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class SageParsedTextBoxGridCell<T, C, P> : SageTextBoxGridCell, ISageParsedTextBox<T>
		where T : struct, IComparable<T>
		where C : SageParsedTextBox<T, P>
		where P : class, ISageParser<T>, new()
	{
		protected SageParsedTextBoxGridCell()
		{
		}

		protected SageParsedTextBoxGridCell(SageTextBoxStyle style) : base(style)
		{
		}

		public override Type EditType
		{
			get { return typeof(C); }
		}

		public override Type ValueType
		{
			get { return base.ValueType ?? typeof(T); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageParsedTextBoxStyle<T> ExtendedParsedEditStyle
		{
			get { return ExtendedStyle as SageParsedTextBoxStyle<T>; }
			set { ExtendedStyle = value; }
		}

		internal SageParsedTextBoxStyle<T> InternalParsedEditStyle
		{
			get { return InternalStyle as SageParsedTextBoxStyle<T>; }
			set { InternalStyle = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISageParser<T> Parser
		{
			get { return InternalParsedEditStyle.Parser ?? DefaultParser; }
			set
			{
				if (InternalParsedEditStyle.Parser != value)
				{
					VerifyCustomStyle();
					InternalParsedEditStyle.Parser = value;
					Invalidate();
				}
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFormatProvider EditFormatProvider
		{
			get { return CloneProvider(InternalParsedEditStyle.EditFormatProvider ?? DefaultEditFormatProvider); }
			set
			{
				if ((value != null) && !(value is ICloneable))
					throw new ArgumentException("Format Provider must support IClonable");
				VerifyCustomStyle();
				InternalParsedEditStyle.EditFormatProvider = value;
				Invalidate();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFormatProvider DisplayFormatProvider
		{
			get { return CloneProvider(InternalParsedEditStyle.DisplayFormatProvider ?? DefaultDisplayFormatProvider); }
			set
			{
				if ((value != null) && !(value is ICloneable))
					throw new ArgumentException("Format Provider must support IClonable");
				VerifyCustomStyle();
				InternalParsedEditStyle.DisplayFormatProvider = value;
				Invalidate();
			}
		}

		[Category("Appearance"), DefaultValue(null), Localizable(true)]
		public string CustomDisplayFormat
		{
			get { return InternalParsedEditStyle.CustomDisplayFormat; }
			set
			{
				if (value != InternalParsedEditStyle.CustomDisplayFormat)
				{
					VerifyCustomStyle();
					InternalParsedEditStyle.CustomDisplayFormat = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance"), DefaultValue(null), Localizable(true)]
		public string CustomEditFormat
		{
			get { return InternalParsedEditStyle.CustomEditFormat; }
			set
			{
				if (value != InternalParsedEditStyle.CustomEditFormat)
				{
					VerifyCustomStyle();
					InternalParsedEditStyle.CustomEditFormat = value;
					Invalidate();
				}
			}
		}

		protected virtual ISageParser<T> DefaultParser
		{
			get { return new P(); }
		}

		protected abstract IFormatProvider DefaultEditFormatProvider { get; }

		protected abstract IFormatProvider DefaultDisplayFormatProvider { get; }

		public override SageTextBoxStyle CreateExtendedStyle()
		{
			throw new Exception("MUST BE IMPLEMENTED BY DERIVED CLASS.");
		}

		/// <summary>The stored value is shown with the style's display format.</summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if (value == null || value == DBNull.Value || !(value is T))
				return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
			return Parser.Format(InternalParsedEditStyle.DisplayFormatSpecifier, (T)value, DisplayFormatProvider);
		}

		/// <summary>
		/// The editing control's edit-format text becomes the cell value; text that does not parse
		/// throws FormatException, which the grid reports through its DataError event.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			T? value = Parse(formattedValue as string, EditFormatProvider);
			if (!value.HasValue)
				return cellStyle.DataSourceNullValue;
			Type valueType = Nullable.GetUnderlyingType(ValueType) ?? ValueType;
			if (valueType == typeof(T) || valueType == typeof(object))
				return value.Value;
			return Convert.ChangeType(value.Value, valueType);
		}

		protected virtual string PreParse(string value)
		{
			return value;
		}

		protected virtual void PostParseValidation(T? value)
		{
		}

		protected bool TryPostParseValidtion(T? value)
		{
			try
			{
				PostParseValidation(value);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		protected virtual T? Parse(string text, IFormatProvider formatInfo)
		{
			T? value = null;
			string source = PreParse(text ?? string.Empty);
			if (source.Length > 0)
			{
				value = Parser.Parse(source, formatInfo);
			}
			PostParseValidation(value);
			return value;
		}

		protected virtual bool TryParse(string text, IFormatProvider formatInfo, out T? value)
		{
			bool result = true;
			value = null;
			if (text != null)
			{
				try
				{
					string source = PreParse(text);
					if (source.Length > 0)
					{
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

		private static IFormatProvider CloneProvider(IFormatProvider provider)
		{
			if (provider == null)
				return null;
			ICloneable cloneable = provider as ICloneable;
			if (cloneable == null)
				throw new ArgumentException("Format Provider must support IClonable");
			return cloneable.Clone() as IFormatProvider;
		}
	}
}
