/*
 * Provides a column for TimeSpan values parsed by SageTimeSpanParser, with a
 * SageTimeSpanEditGridCell template by default. Minimum and maximum values are stored in the
 * internal style, read as SageTimeSpanEditStyle, and each change raises its own SafeDelegate
 * event. Both format providers default to SageTimeSpanEdit.DefaultFormatProvider, which the base
 * class getters clone.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Represents a column whose cell values are based on a TimeSpan object
	/// </summary>
	//####################################################################################################
	public class SageTimeSpanEditGridColumn : SageParsedTextBoxGridColumn<TimeSpan, SageTimeSpanParser>,
		ISageTimeSpanEdit
	{
		/// <summary>
		/// These fields back the MinValueChanged and MaxValueChanged events declared here, which
		/// hide any inherited members of the same name.
		/// </summary>
		private SafeDelegate m_minValueChanged;
		private SafeDelegate m_maxValueChanged;

		//*******************************************************************
		public SageTimeSpanEditGridColumn()
			: this(new SageTimeSpanEditGridCell())
		{
		}

		//*******************************************************************
		protected SageTimeSpanEditGridColumn(DataGridViewCell newCellTemplate) : base(newCellTemplate)
		{
			DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		}

		//*******************************************************************
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageTimeSpanEditStyle ExtendedTimeSpanStyle
		{
			get { return ExtendedStyle as SageTimeSpanEditStyle; }
			set { ExtendedStyle = value; }
		}

		//*******************************************************************
		internal SageTimeSpanEditStyle InternalTimeSpanStyle
		{
			// MinValue and MaxValue dereference this, so InternalStyle must be a
			// SageTimeSpanEditStyle, such as the one CreateExtendedStyle returns.
			get { return InternalStyle as SageTimeSpanEditStyle; }
			set { InternalStyle = value; }
		}


		//*******************************************************************
		public override SageTextBoxStyle CreateExtendedStyle()
		{
			// Returning this type is what lets the InternalTimeSpanStyle and ExtendedTimeSpanStyle
			// casts succeed for a style made here.
			return new SageTimeSpanEditStyle();
		}


		//*******************************************************************
		[Category("Behavior")]
		[Description("the minimum TimeSpan value of this control")]
		[Localizable(false)]
		[DefaultValue(null)]
		public new TimeSpan? MinValue
		{
			get
			{
				return InternalTimeSpanStyle.MinValue;
			}
			set
			{
				// The lifted nullable comparison treats two nulls as equal. Example: with no
				// minimum, setting null does nothing, setting 00:05:00 fires the event, and
				// setting 00:05:00 again does nothing.
				if (InternalTimeSpanStyle.MinValue != value)
				{
					InternalTimeSpanStyle.MinValue = value;
					OnMinValueChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Category("Behavior")]
		[Description("the maximum TimeSpan value of this control")]
		[Localizable(false)]
		[DefaultValue(null)]
		public new TimeSpan? MaxValue
		{
			get
			{
				return InternalTimeSpanStyle.MaxValue;
			}
			set
			{
				// The same lifted comparison applies as for MinValue.
				if (InternalTimeSpanStyle.MaxValue != value)
				{
					InternalTimeSpanStyle.MaxValue = value;
					OnMaxValueChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the minimum Value changes")]
		public new event EventHandler MinValueChanged
		{
			add { m_minValueChanged = SafeDelegate.CombineUnique(m_minValueChanged, value); }
			remove { m_minValueChanged = SafeDelegate.Remove(m_minValueChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnMinValueChanged(EventArgs args)
		{
			// Subscribers are only notified; no Invalidate call follows, unlike the format-change
			// handlers in the base class.
			m_minValueChanged?.Invoke(this, args);
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the maximum Value changes")]
		public new event EventHandler MaxValueChanged
		{
			add { m_maxValueChanged = SafeDelegate.CombineUnique(m_maxValueChanged, value); }
			remove { m_maxValueChanged = SafeDelegate.Remove(m_maxValueChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnMaxValueChanged(EventArgs args)
		{
			m_maxValueChanged?.Invoke(this, args);
		}

		//*******************************************************************
		protected override IFormatProvider DefaultDisplayFormatProvider
		{
			// The edit and display defaults are the same provider. The base getters require it to
			// be ICloneable and return clones of it.
			get { return SageTimeSpanEdit.DefaultFormatProvider; }
		}

		//*******************************************************************
		protected override IFormatProvider DefaultEditFormatProvider
		{
			get { return SageTimeSpanEdit.DefaultFormatProvider; }
		}
	}
}
