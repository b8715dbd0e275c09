/*
 * Narrows the parsed text-box column to numeric types. It exposes the format providers as
 * NumberFormatInfo and keeps minimum and maximum values in the internal style, read as
 * SageNumericEditStyle<T>. Each change raises its event through its own SafeDelegate field. Both
 * format providers fall back to the application's current culture number format, and cells are
 * right-aligned by default.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Represents a column of <see cref="SageNumericEditGridCell{T}"/> objects within a <see cref="FastGrid"/>.
	/// </summary>
	//####################################################################################################
	public abstract class SageNumericEditGridColumn<T, P> : SageParsedTextBoxGridColumn<T, P>, ISageNumericEdit<T>
		where T : struct, IComparable<T>
		where P : class, ISageNumericParser<T>, new()
	{
		private SafeDelegate m_minValueChanged;
		private SafeDelegate m_maxValueChanged;

		//***************************************************************************
		public SageNumericEditGridColumn(DataGridViewCell newCellTemplate) : base(newCellTemplate)
		{
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

		//***************************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumberFormatInfo EditNumericFormatProvider
		{
			// The as-cast yields null when the provider is not a NumberFormatInfo. The base getter
			// returns a clone, so a change made to the returned object has no effect until it is
			// assigned back.
			get { return EditFormatProvider as NumberFormatInfo; }
			set { EditFormatProvider = value; }
		}

		//***************************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumberFormatInfo DisplayNumericFormatProvider
		{
			get { return DisplayFormatProvider as NumberFormatInfo; }
			set { DisplayFormatProvider = value; }
		}


		//***************************************************************************
		[Category("Behavior")]
		[Description("the minimum value of this control")]
		[Localizable(false)]
		[DefaultValue(null)]
		public new T? MinValue
		{
			get { return InternalNumericStyle.MinValue; }
			set
			{
				// The value is stored and the event raised if the new value is null, if no minimum
				// is stored, or if CompareTo reports a difference. Example: with a minimum of 5,
				// setting 5 does nothing, but setting null fires the event every time, even when
				// it is already null.
				if (!value.HasValue || (!InternalNumericStyle.MinValue.HasValue || InternalNumericStyle.MinValue.Value.CompareTo(value.Value) != 0))
				{
                    InternalNumericStyle.MinValue = value;
                    OnMinValueChanged(new EventArgs());
				}
			}
		}

		//***************************************************************************
		[Category("Behavior")]
		[Description("the maximum value of this control")]
		[Localizable(false)]
		[DefaultValue(null)]
		public new T? MaxValue
		{
			get { return InternalNumericStyle.MaxValue; }
			set
			{
				// This follows the same rule as MinValue: null always stores and fires, and an
				// equal non-null value is ignored.
				if (!value.HasValue || (!InternalNumericStyle.MaxValue.HasValue || InternalNumericStyle.MaxValue.Value.CompareTo(value.Value) != 0))
				{
                    InternalNumericStyle.MaxValue = value;
					OnMaxValueChanged(new EventArgs());
				}
			}
		}

		//***************************************************************************
		protected virtual void OnMinValueChanged(EventArgs e)
		{
			// Subscribers are only notified; unlike the base class change handlers, no Invalidate
			// call follows.
			m_minValueChanged?.Invoke(this, e);
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Minimum Value changes")]
		public new event EventHandler MinValueChanged
		{
			// These handlers live in m_minValueChanged, separate from the base member that this
			// new event hides.
			add { m_minValueChanged = SafeDelegate.CombineUnique(m_minValueChanged, value); }
			remove { m_minValueChanged = SafeDelegate.Remove(m_minValueChanged, value); }
		}

		//***************************************************************************
		protected virtual void OnMaxValueChanged(EventArgs e)
		{
			m_maxValueChanged?.Invoke(this, e);
		}

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Maximum Value changes")]
		public new event EventHandler MaxValueChanged
		{
			add { m_maxValueChanged = SafeDelegate.CombineUnique(m_maxValueChanged, value); }
			remove { m_maxValueChanged = SafeDelegate.Remove(m_maxValueChanged, value); }
		}
		
		//***************************************************************************
		protected override IFormatProvider DefaultDisplayFormatProvider
		{
			// NumberFormatInfo implements ICloneable, which the base class getters require before
			// they clone the provider.
			get { return Application.CurrentCulture.NumberFormat; }
		}

		//***************************************************************************
		protected override IFormatProvider DefaultEditFormatProvider
		{
			get { return Application.CurrentCulture.NumberFormat; }
		}

		//***************************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new SageNumericEditStyle<T> ExtendedNumericStyle
		{
			// This is null when ExtendedStyle is not a SageNumericEditStyle<T>.
			get { return ExtendedStyle as SageNumericEditStyle<T>; }
			set { ExtendedStyle = value; }
		}

		//***************************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal new SageNumericEditStyle<T> InternalNumericStyle
		{
			// MinValue and MaxValue dereference this cast, so InternalStyle must be a
			// SageNumericEditStyle<T>.
			get { return InternalStyle as SageNumericEditStyle<T>;	}
			set { InternalStyle = value; }
		}
	}
}
