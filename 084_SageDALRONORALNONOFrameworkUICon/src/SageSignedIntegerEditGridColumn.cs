/*
 * Provides a generic column for signed integer type T, cell type C and parser P. It adds negative
 * and positive colors plus display and edit format modes, all stored in the internal style read as
 * SageSignedIntegerEditStyle<T>, which CreateExtendedStyle produces. Each setter stores a value
 * only when it differs, then raises its SafeDelegate event and calls Invalidate. The parameterless
 * constructor builds the cell template from C, so closing the generic type is enough to get a
 * working column.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Represents a column of <see cref="SageSignedIntegerEditGridCell{T,P}"/> objects within a <see cref="FastGrid"/>.
	/// </summary>
	//####################################################################################################
	[ToolboxItem(false)]
	public class SageSignedIntegerEditGridColumn<T,C,P> : SageNumericEditGridColumn<T,P>, ISageSignedNumericEdit
		where T : struct, IComparable<T>
		where P : class, ISageNumericParser<T>, new()
		where C : DataGridViewCell, new()
	{
		private SafeDelegate m_negativeColorChanged;
		private SafeDelegate m_positiveColorChanged;
		private SafeDelegate m_displayFormatModeChanged;
		private SafeDelegate m_editFormatModeChanged;

		//*******************************************************************
		protected SageSignedIntegerEditGridColumn(DataGridViewCell newCellTemplate) : base(newCellTemplate)
		{
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		}

		//*******************************************************************
		public SageSignedIntegerEditGridColumn() : this((DataGridViewCell)Activator.CreateInstance(typeof(C)))
		{
		}

		//*******************************************************************
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new SageSignedIntegerEditStyle<T> ExtendedSignedIntegerStyle
		{
			// This is null when ExtendedStyle is not a SageSignedIntegerEditStyle<T>.
			get { return ExtendedStyle as SageSignedIntegerEditStyle<T>; }
			set { ExtendedStyle = value; }
		}

		//*******************************************************************
		[Browsable(false)]
		internal new SageSignedIntegerEditStyle<T> InternalSignedIntegerStyle
		{
			// The color and format-mode members dereference this, so InternalStyle must be a
			// SageSignedIntegerEditStyle<T>, such as the one CreateExtendedStyle returns.
			get { return InternalStyle as SageSignedIntegerEditStyle<T>; }
			set { InternalStyle = value; }
		}

		//*******************************************************************
		public override SageTextBoxStyle CreateExtendedStyle()
		{
			// Returning the signed style is what lets the casts in InternalSignedIntegerStyle and
			// ExtendedSignedIntegerStyle succeed for a style made here.
			return new SageSignedIntegerEditStyle<T>();
		}


		//*******************************************************************
		[Category("Appearance")]
		[Description("optional color for negative numbers")]
		public Color NegativeColor
		{
			get { return InternalSignedIntegerStyle.NegativeColor; }
			set
			{
				// Color inequality compares more than ARGB: Color.Red and Color.FromArgb(255, 0,
				// 0) are unequal, so swapping one for the other still fires NegativeColorChanged.
				if (InternalSignedIntegerStyle.NegativeColor != value)
				{
					InternalSignedIntegerStyle.NegativeColor = value;
					OnNegativeColorChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Category("Appearance")]
		[Description("optional color for positive numbers")]
		public Color PositiveColor
		{
			get { return InternalSignedIntegerStyle.PositiveColor; }
			set
			{
				// The same Color comparison rule applies as for NegativeColor.
				if (InternalSignedIntegerStyle.PositiveColor != value)
				{
					InternalSignedIntegerStyle.PositiveColor = value;
					OnPositiveColorChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Category("Appearance"),
		 RefreshProperties(RefreshProperties.All),
		 Description("define which format rules to apply when displaying the value "),
		 DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode DisplayFormatMode
		{
			// DefaultValue only tells the designer what counts as default and does not set the
			// stored mode. RefreshProperties.All makes a property grid re-read every property
			// after a change.
			get { return InternalSignedIntegerStyle.DisplayFormatMode; }
			set
			{
				if (InternalSignedIntegerStyle.DisplayFormatMode != value)
				{
					InternalSignedIntegerStyle.DisplayFormatMode = value;
					OnDisplayFormatModeChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		[Category("Appearance"),
		 RefreshProperties(RefreshProperties.All),
		 Description("define which format rules to apply when editing the value "),
		 DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode EditFormatMode
		{
			get { return InternalSignedIntegerStyle.EditFormatMode; }
			set
			{
				if (InternalSignedIntegerStyle.EditFormatMode != value)
				{
					InternalSignedIntegerStyle.EditFormatMode = value;
					OnEditFormatModeChanged(new EventArgs());
				}
			}
		}

		//*******************************************************************
		protected virtual void OnNegativeColorChanged(EventArgs e)
		{
			// Subscribers are notified before Invalidate. The same order holds in each On…Changed
			// method below.
			m_negativeColorChanged?.Invoke(this, e);
            Invalidate();
        }

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the negative color changes")]
		public event EventHandler NegativeColorChanged
		{
			// Handlers are kept in the column's own SafeDelegate field, not in a
			// compiler-generated event field.
			add { m_negativeColorChanged = SafeDelegate.CombineUnique(m_negativeColorChanged, value); }
			remove { m_negativeColorChanged = SafeDelegate.Remove(m_negativeColorChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnPositiveColorChanged(EventArgs e)
		{
			m_positiveColorChanged?.Invoke(this, e);
            Invalidate();
        }

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the positive color changes")]
		public event EventHandler PositiveColorChanged
		{
			add { m_positiveColorChanged = SafeDelegate.CombineUnique(m_positiveColorChanged, value); }
			remove { m_positiveColorChanged = SafeDelegate.Remove(m_positiveColorChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnDisplayFormatModeChanged(EventArgs e)
		{
			m_displayFormatModeChanged?.Invoke(this, e);
            Invalidate();
        }

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Display Format Mode changes")]
		public event EventHandler DisplayFormatModeChanged
		{
			add { m_displayFormatModeChanged = SafeDelegate.CombineUnique(m_displayFormatModeChanged, value); }
			remove { m_displayFormatModeChanged = SafeDelegate.Remove(m_displayFormatModeChanged, value); }
		}

		//*******************************************************************
		protected virtual void OnEditFormatModeChanged(EventArgs e)
		{
			m_editFormatModeChanged?.Invoke(this, e);
            Invalidate();
        }

		//*******************************************************************
		[Category("Property Changed")]
		[Description("Event raised when the Edit Format Mode changes")]
		public event EventHandler EditFormatModeChanged
		{
			add { m_editFormatModeChanged = SafeDelegate.CombineUnique(m_editFormatModeChanged, value); }
			remove { m_editFormatModeChanged = SafeDelegate.Remove(m_editFormatModeChanged, value); }
		}
	}
}
