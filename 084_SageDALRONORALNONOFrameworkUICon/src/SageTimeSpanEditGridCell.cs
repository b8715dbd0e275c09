/*
 * A TimeSpan grid cell built on SageParsedTextBoxGridCell, edited with SageTimeSpanEdit and parsed
 * with SageTimeSpanParser, that adds optional minimum and maximum values. The bounds live in the
 * cell's style, which has to be a SageTimeSpanEditStyle. They follow the base cell's
 * copy-before-change rule: each setter clones the column's style into the cell through
 * VerifyCustomStyle before writing, then raises its change event. Display and edit formatting both
 * use SageTimeSpanEdit's default format provider.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	//**********************************
	public class SageTimeSpanEditGridCell : SageParsedTextBoxGridCell<TimeSpan, SageTimeSpanEdit, SageTimeSpanParser>, ISageTimeSpanEdit
	{
		//*************************************

		private SafeDelegate
			m_minValueChanged = null,
			m_maxValueChanged = null;

		//**********************************
		public SageTimeSpanEditGridCell()
		{
		}


		//**********************************
		public SageTimeSpanEditGridCell(SageTimeSpanEditStyle style) : base(style)
		{
		}


		//**********************************
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
		internal SageTimeSpanEditStyle InternalTimeSpanStyle
		{
			get
			{
				// The as-cast yields null when the effective style is missing or of another type,
				// and MinValue and MaxValue use the result without a check, so a
				// SageTimeSpanEditStyle must be in place before they are used.
				return InternalStyle as SageTimeSpanEditStyle;
			}
			set
			{
				InternalStyle = value;
			}
		}


		//**********************************
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
		public SageTimeSpanEditStyle ExtendedTimeSpanStyle
		{
			get
			{
				// Built on the base ExtendedStyle, so the result is a clone, or null when that
				// clone is not a SageTimeSpanEditStyle.
				return ExtendedStyle as SageTimeSpanEditStyle;
			}
			set
			{
				ExtendedStyle = value;
			}
		}


		//*************************************
		[Category("Behavior"), Description("the minimum TimeSpan value of this control"), Localizable(false)]
		public TimeSpan? MinValue
		{
			get
			{
				return InternalTimeSpanStyle.MinValue;
			}
			set
			{
				// This is a lifted nullable comparison: null against a value counts as a change,
				// while null against null does not.
				if (InternalTimeSpanStyle.MinValue != value)
				{
					// The column's style is cloned into the cell before writing, so the bound
					// applies to this cell only.
					VerifyCustomStyle();
					InternalTimeSpanStyle.MinValue = value;
					OnMinValueChanged(new EventArgs());
				}
			}
		}


		//*************************************
		[Category("Behavior"), Description("the maximum TimeSpan value of this control"), Localizable(false)]
		public TimeSpan? MaxValue
		{
			get
			{
				return InternalTimeSpanStyle.MaxValue;
			}
			set
			{
				if (InternalTimeSpanStyle.MaxValue != value)
				{
					VerifyCustomStyle();
					InternalTimeSpanStyle.MaxValue = value;
					OnMaxValueChanged(new EventArgs());
				}
			}
		}



		//*************************************
		#region events

		//*********************************
		[Category("Property Changed"), Description("Event raised when the minimum Value changes")]
		public event EventHandler MinValueChanged
		{
			add
			{
				m_minValueChanged = SafeDelegate.CombineUnique(m_minValueChanged, value);
			}
			remove
			{
				m_minValueChanged = SafeDelegate.Remove(m_minValueChanged, value);
			}
		}

		//***********************************
		protected virtual void OnMinValueChanged(EventArgs args)
		{
			if (m_minValueChanged != null)
			{
				// Raises the event without repainting the cell.
				m_minValueChanged.Invoke(new object[] { this, args });
			}
		}


		//*********************************
		[Category("Property Changed"), Description("Event raised when the maximum Value changes")]
		public event EventHandler MaxValueChanged
		{
			add
			{
				m_maxValueChanged = SafeDelegate.CombineUnique(m_maxValueChanged, value);
			}
			remove
			{
				m_maxValueChanged = SafeDelegate.Remove(m_maxValueChanged, value);
			}
		}

		//***********************************
		protected virtual void OnMaxValueChanged(EventArgs args)
		{
			if (m_maxValueChanged != null)
			{
				m_maxValueChanged.Invoke(new object[] { this, args });
			}
		}


		#endregion

		//*************************************
		#region IDataFormat

		protected override IFormatProvider DefaultDisplayFormatProvider
		{
			get
			{
				// Display and edit both return the same provider, so viewing and editing format a
				// TimeSpan through the same provider.
				return SageTimeSpanEdit.DefaultFormatProvider;
			}
		}
		
		protected override IFormatProvider DefaultEditFormatProvider
		{
			get
			{
				return SageTimeSpanEdit.DefaultFormatProvider;
			}
		}

		#endregion
	}
}
