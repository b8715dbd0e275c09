using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Grid cell for signed integers: a sign is allowed, and negative and positive values can each
	/// be painted in their own colour.
	/// </summary>
	[ToolboxItem(false)]
	public class SageSignedIntegerEditGridCell<T, C, P> : SageNumericEditGridCell<T, C, P>, ISageIntegerEdit, ISageSignedNumericEdit
		where T : struct, IComparable<T>
		where C : SageSignedIntegerEdit<T, P>
		where P : class, ISageNumericParser<T>, new()
	{
		public SageSignedIntegerEditGridCell()
		{
		}

		internal SageSignedIntegerEditStyle<T> InternalSignedIntegerStyle
		{
			get { return InternalStyle as SageSignedIntegerEditStyle<T>; }
			set { InternalStyle = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageSignedIntegerEditStyle<T> ExtendedSignedIntegerStyle
		{
			get { return ExtendedStyle as SageSignedIntegerEditStyle<T>; }
			set { ExtendedStyle = value; }
		}

		public override SageTextBoxStyle CreateExtendedStyle()
		{
			return new SageSignedIntegerEditStyle<T>();
		}

		[Category("Appearance"), DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode DisplayFormatMode
		{
			get { return InternalSignedIntegerStyle == null ? IntegerFormatMode.Numeric : InternalSignedIntegerStyle.DisplayFormatMode; }
			set
			{
				if (DisplayFormatMode != value)
				{
					VerifyCustomStyle();
					if (InternalSignedIntegerStyle == null) InternalStyle = CreateExtendedStyle();
					InternalSignedIntegerStyle.DisplayFormatMode = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance"), DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode EditFormatMode
		{
			get { return InternalSignedIntegerStyle == null ? IntegerFormatMode.Numeric : InternalSignedIntegerStyle.EditFormatMode; }
			set
			{
				if (EditFormatMode != value)
				{
					VerifyCustomStyle();
					if (InternalSignedIntegerStyle == null) InternalStyle = CreateExtendedStyle();
					InternalSignedIntegerStyle.EditFormatMode = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		public Color NegativeColor
		{
			get { return InternalSignedIntegerStyle.NegativeColor; }
			set
			{
				if (InternalSignedIntegerStyle.NegativeColor != value)
				{
					VerifyCustomStyle();
					InternalSignedIntegerStyle.NegativeColor = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		public Color PositiveColor
		{
			get { return InternalSignedIntegerStyle.PositiveColor; }
			set
			{
				if (InternalSignedIntegerStyle.PositiveColor != value)
				{
					VerifyCustomStyle();
					InternalSignedIntegerStyle.PositiveColor = value;
					Invalidate();
				}
			}
		}

		protected override NumberStyles ParserHints
		{
			// The same rules as the signed editing control.
			get { return NumberStyles.Integer; }
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			if (value is T)
			{
				int sign = ((T)value).CompareTo(default(T));
				Color color = (sign < 0) ? NegativeColor : PositiveColor;
				if (color != Color.Empty)
				{
					cellStyle.ForeColor = color;
					cellStyle.SelectionForeColor = color;
				}
			}
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
		}
	}
}
