using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// A column of unsigned integer cells (C) holding values of type T.
	/// </summary>
	[ToolboxItem(false)]
	public class SageUnsignedIntegerEditGridColumn<T, C, P> : SageNumericEditGridColumn<T, P>, ISageIntegerEdit
		where T : struct, IComparable<T>
		where P : class, ISageNumericParser<T>, new()
		where C : DataGridViewCell, new()
	{
		public SageUnsignedIntegerEditGridColumn() : this(new C())
		{
		}

		protected SageUnsignedIntegerEditGridColumn(DataGridViewCell newCellTemplate) : base(newCellTemplate)
		{
		}

		internal SageUnsignedIntegerEditStyle<T> InternalUnsignedIntegerStyle
		{
			get { return InternalStyle as SageUnsignedIntegerEditStyle<T>; }
			set { InternalStyle = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageUnsignedIntegerEditStyle<T> ExtendedUnsignedIntegerStyle
		{
			get { return ExtendedStyle as SageUnsignedIntegerEditStyle<T>; }
			set { ExtendedStyle = value; }
		}

		public override SageTextBoxStyle CreateExtendedStyle()
		{
			return new SageUnsignedIntegerEditStyle<T>();
		}

		[Category("Appearance"), RefreshProperties(RefreshProperties.All), DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode DisplayFormatMode
		{
			get { return InternalUnsignedIntegerStyle.DisplayFormatMode; }
			set
			{
				if (InternalUnsignedIntegerStyle.DisplayFormatMode != value)
				{
					InternalUnsignedIntegerStyle.DisplayFormatMode = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance"), RefreshProperties(RefreshProperties.All), DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode EditFormatMode
		{
			get { return InternalUnsignedIntegerStyle.EditFormatMode; }
			set
			{
				if (InternalUnsignedIntegerStyle.EditFormatMode != value)
				{
					InternalUnsignedIntegerStyle.EditFormatMode = value;
					Invalidate();
				}
			}
		}
	}
}
