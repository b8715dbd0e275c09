using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Grid cell holding a date, edited with a <see cref="SageDateEdit"/>.
	/// </summary>
	public class SageDateEditGridCell : SageParsedTextBoxGridCell<DateTime, SageDateEdit, SageDateParser>, ISageDateEdit
	{
		public SageDateEditGridCell()
		{
		}

		public SageDateEditGridCell(SageDateEditStyle style) : base(style)
		{
		}

		public override Type EditType
		{
			get { return typeof(SageDateEdit); }
		}

		internal SageDateEditStyle InternalDateStyle
		{
			get { return InternalStyle as SageDateEditStyle; }
			set { InternalStyle = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageDateEditStyle ExtendedDateStyle
		{
			get { return ExtendedStyle as SageDateEditStyle; }
			set { ExtendedStyle = value; }
		}

		public override SageTextBoxStyle CreateExtendedStyle()
		{
			return new SageDateEditStyle();
		}

		[Category("Appearance")]
		public DateTimePickerFormat DisplayDateFormat
		{
			get { return InternalDateStyle.DisplayDateFormat; }
			set
			{
				if (InternalDateStyle.DisplayDateFormat != value)
				{
					VerifyCustomStyle();
					InternalDateStyle.DisplayDateFormat = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		public DateTimePickerFormat EditDateFormat
		{
			get { return InternalDateStyle.EditDateFormat; }
			set
			{
				if (InternalDateStyle.EditDateFormat != value)
				{
					VerifyCustomStyle();
					InternalDateStyle.EditDateFormat = value;
					Invalidate();
				}
			}
		}

		[Category("Behavior")]
		public DateTime? MinDate
		{
			get { return InternalDateStyle.MinDate; }
			set
			{
				if (InternalDateStyle.MinDate != value)
				{
					VerifyCustomStyle();
					InternalDateStyle.MinDate = value;
				}
			}
		}

		[Category("Behavior")]
		public DateTime? MaxDate
		{
			get { return InternalDateStyle.MaxDate; }
			set
			{
				if (InternalDateStyle.MaxDate != value)
				{
					VerifyCustomStyle();
					InternalDateStyle.MaxDate = value;
				}
			}
		}

		protected override IFormatProvider DefaultDisplayFormatProvider
		{
			get { return Application.CurrentCulture.DateTimeFormat; }
		}

		protected override IFormatProvider DefaultEditFormatProvider
		{
			get { return Application.CurrentCulture.DateTimeFormat; }
		}

		protected override ISageParser<DateTime> DefaultParser
		{
			get
			{
				// As in the column: a time format on either side needs the time parser.
				if (DisplayDateFormat == DateTimePickerFormat.Time || EditDateFormat == DateTimePickerFormat.Time)
					return new SageTimeParser();
				return base.DefaultParser;
			}
		}
	}
}
