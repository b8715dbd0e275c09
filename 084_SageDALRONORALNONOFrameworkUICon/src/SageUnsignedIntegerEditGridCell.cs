/*
 * A generic grid cell for unsigned integer types, hosted by a SageUnsignedIntegerEdit control and
 * parsed by P, that adds display and edit format modes to SageNumericEditGridCell. The modes live
 * in a SageUnsignedIntegerEditStyle<T>. Reads fall back to IntegerFormatMode.Numeric when no such
 * style is present. Writes first copy the column's style into the cell, then create a fresh style
 * if the effective one is still not of that type. Each mode change raises its event and repaints
 * the cell.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Keeps this cell type out of the designer toolbox.
	/// </summary>
	[ToolboxItem(false)]
	public class SageUnsignedIntegerEditGridCell<T, C, P> : SageNumericEditGridCell<T, C, P>, ISageIntegerEdit
		where T : struct, IComparable<T>
		where C : SageUnsignedIntegerEdit<T, P>
		where P : class, ISageNumericParser<T>, new()
		
	{
		//*************************************

		private SafeDelegate
			m_displayFormatModeChanged = null,
			m_editFormatModeChanged = null;

		//*********************************
		public SageUnsignedIntegerEditGridCell()
		{
		}


		//*********************************
		[Browsable(false)]
		internal SageUnsignedIntegerEditStyle<T> InternalUnsignedIntegerStyle
		{
			get
			{
				// Null when the effective style is missing or is not a
				// SageUnsignedIntegerEditStyle<T>; the format mode properties check for that case.
				return InternalStyle as SageUnsignedIntegerEditStyle<T>;
			}
			set
			{
				InternalStyle = value;
			}
		}


		//*********************************
		public override SageTextBoxStyle CreateExtendedStyle()
		{
			// Overrides the base factory, so any style this cell creates carries the unsigned
			// integer format modes.
			return new SageUnsignedIntegerEditStyle<T>();
		}


		//*********************************
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageUnsignedIntegerEditStyle<T> ExtendedUnsignedIntegerStyle
		{
			get
			{
				return ExtendedStyle as SageUnsignedIntegerEditStyle<T>;
			}
			set
			{
				ExtendedStyle = value;
			}
		}


		//*********************************

		[Category("Appearance"), RefreshProperties(RefreshProperties.All), 
			Description("define which format rules to apply when displaying the value ") ]
		[DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode DisplayFormatMode
		{
			get
			{
				return InternalUnsignedIntegerStyle == null ? IntegerFormatMode.Numeric : InternalUnsignedIntegerStyle.DisplayFormatMode;
			}
			set
			{
				// Compares against the getter, so when no matching style exists the current mode
				// counts as Numeric, and setting Numeric then does nothing.
				if (DisplayFormatMode != value)
				{
					VerifyCustomStyle();
					// If the effective style is still not the unsigned type after
					// VerifyCustomStyle, for example with no styled column or a column style of
					// another type, a fresh default style replaces it and any settings in the old
					// style are dropped.
					if (InternalUnsignedIntegerStyle == null) InternalStyle = CreateExtendedStyle();
					InternalUnsignedIntegerStyle.DisplayFormatMode = value;
					OnDisplayFormatModeChanged(new EventArgs());
				}
			}
		}

		//*********************************

		[Category("Appearance"), RefreshProperties(RefreshProperties.All), 
			Description("define which format rules to apply when editing the value ") ]
		[DefaultValue(IntegerFormatMode.Numeric)]
		public IntegerFormatMode EditFormatMode
		{
			get
			{
				return InternalUnsignedIntegerStyle == null ? IntegerFormatMode.Numeric : InternalUnsignedIntegerStyle.EditFormatMode;
			}
			set
			{
				if (EditFormatMode != value)
				{
					VerifyCustomStyle();
					// Same create-if-missing step as DisplayFormatMode, so either setter can be
					// the first to create the style.
					if (InternalUnsignedIntegerStyle == null) InternalStyle = CreateExtendedStyle();
					InternalUnsignedIntegerStyle.EditFormatMode = value;
					OnEditFormatModeChanged(new EventArgs());
				}
			}
		}

		//**********************************
		protected override NumberStyles ParserHints
		{
			get
			{
				// NumberStyles.None permits digits only: no sign, whitespace, thousands separator
				// or decimal point.
				return NumberStyles.None;
			}
		}

		#region events

		//*************************************
		protected virtual void OnDisplayFormatModeChanged(EventArgs e)
		{
			if (m_displayFormatModeChanged != null)
			{
				m_displayFormatModeChanged.Invoke(new object[] { this, e });
			}

			// Repaints so the new display rules show at once.
			Invalidate();
		}

		//*************************************
		[Category("Property Changed"), Description("Event raised when the Display Format Mode changes")]
		public event EventHandler DisplayFormatModeChanged
		{
			add
			{
				m_displayFormatModeChanged = SafeDelegate.CombineUnique(m_displayFormatModeChanged, value);
			}
			remove
			{
				m_displayFormatModeChanged = SafeDelegate.Remove(m_displayFormatModeChanged, value);
			}
		}

		//*************************************
		protected virtual void OnEditFormatModeChanged(EventArgs e)
		{
			if (m_editFormatModeChanged != null)
			{
				m_editFormatModeChanged.Invoke(new object[] { this, e });
			}

			Invalidate();
		}

		//*************************************
		[Category("Property Changed"), Description("Event raised when the Edit Format Mode changes")]
		public event EventHandler EditFormatModeChanged
		{
			add
			{
				m_editFormatModeChanged = SafeDelegate.CombineUnique(m_editFormatModeChanged, value);
			}
			remove
			{
				m_editFormatModeChanged = SafeDelegate.Remove(m_editFormatModeChanged, value);
			}
		}

		#endregion
	}
}
