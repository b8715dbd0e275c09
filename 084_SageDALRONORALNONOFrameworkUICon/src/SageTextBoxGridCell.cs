/*
 * A text box grid cell that edits through SageTextBox and paints prompt text in place of an empty
 * value. Prompt, validation and key-press settings live in a SageTextBoxStyle. A cell without its
 * own style reads the style of its owning SageTextBoxGridColumn, and the first change made through
 * a property setter copies that style into the cell, so the column's style stays untouched.
 * Setters raise a matching change event, except ValidateOnKeyPress, and the prompt-related events
 * also repaint the cell when it is displayed. When editing starts, the editing control receives a
 * clone of the effective style and an automation ID from the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	//***********************************************************
	public class SageTextBoxGridCell : 
		DataGridViewTextBoxCell, 
		ISageTextBox
		{
		//*************************************

		private SageTextBoxStyle m_sageStyle = null;

		//*************************************

		private SafeDelegate
			m_controlValidationModeChanged = null,
			m_promptStyleChanged = null,
			m_promptTextChanged = null,
			m_promptColorChanged = null,
			m_promptAlignChanged = null,
			m_ExtendedStyleChanged = null;


		//*************************************
		public SageTextBoxGridCell()
		{
		}

		//*************************************
		public SageTextBoxGridCell(
			SageTextBoxStyle ExtendedStyle)
		{
			// Stores the given style as the cell's own, so HasCustomStyle is true from the start.
			InternalStyle = ExtendedStyle;
		}

		//*************************************
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
		public bool HasCustomStyle
		{
			get
			{
				// Only a style held by the cell itself counts; falling back to the column's style
				// does not.
				return m_sageStyle != null;
			}
		}

		//*************************************
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
		public SageTextBoxStyle ExtendedStyle
		{
			get
			{
				SageTextBoxStyle returnExtended = InternalStyle;
				// Hands out a clone of the effective style, so a caller changing the result alters
				// neither the cell nor the column; no style comes back as null.
				return (returnExtended == null) ? null : returnExtended.Clone() as SageTextBoxStyle;
			}
			set
			{
				// Unlike the getter, the setter stores the reference as given, without cloning,
				// and raises no event.
				InternalStyle = value;
			}
		}

		//*************************************
		internal SageTextBoxStyle InternalStyle
		{
			get
			{
				SageTextBoxStyle returnStyle = m_sageStyle;
				
				// With no style of its own, the cell borrows the owning column's style, but only
				// when that column is a SageTextBoxGridColumn; otherwise the result is null.
				if (returnStyle == null)
				{
					SageTextBoxGridColumn styledColumn = this.OwningColumn as SageTextBoxGridColumn;

					if (styledColumn != null)
					{
						// The borrowed object is the column's own instance, shared with other
						// cells, so setters must copy it through VerifyCustomStyle before writing
						// to it.
						returnStyle = styledColumn.InternalStyle;
					}
				}

				return returnStyle;
			}
			set
			{
				// m_sageStyle holds a style owned by this cell alone; null means reads fall back
				// to the owning column.
				m_sageStyle = value;
			}
		}

		//*************************************
		protected SageTextBoxStyle GetInternalStyle()
		{
			// Exposes the effective style, own or borrowed, to derived cells.
			return InternalStyle;
		}


		//*************************************
		public override Type EditType
		{
			get
			{
				// The grid creates and hosts a SageTextBox as this cell's editing control.
				return typeof(SageTextBox);
			}
		}


		//*************************************
		public virtual SageTextBoxStyle CreateExtendedStyle()
		{
			// Default style factory; derived cells may override it to return a more specific style
			// type.
			return new SageTextBoxStyle();
		}


		//*************************************
		public void ClearCustomStyle()
		{
			// Drops the cell's own style, so later reads fall back to the owning column's style
			// again.
			m_sageStyle = null;
		}


		//*************************************
		public override object Clone()
		{
			SageTextBoxGridCell c = base.Clone() as SageTextBoxGridCell;

			// A cell without its own style yields a copy without one, so the copy also reads from
			// whatever column owns it.
			if (m_sageStyle == null)
			{
				c.InternalStyle = null;
			}
			else
			{
				// Here InternalStyle is m_sageStyle, and the copy receives its Clone() result
				// rather than this cell's reference.
				c.InternalStyle = InternalStyle.Clone() as SageTextBoxStyle;
			}

			return c;
		}

		//*************************************
		public override void InitializeEditingControl(
			int rowIndex, 
			object initialFormattedValue, 
			DataGridViewCellStyle dataGridViewCellStyle)
		{
			// The base call runs first, so the editing control is initialised before the
			// Sage-specific settings are applied on top.
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			// The cast yields null when the editing control does not implement
			// ISageTextBoxControl, and the extra setup is then skipped.
			ISageTextBoxControl sageTextBox = DataGridView.EditingControl as ISageTextBoxControl;

			if (sageTextBox != null)
			{
				// The grid is expected to implement ISageDataGridView; the automation ID is looked
				// up by the owning column's name.
				sageTextBox.OverridesAutomationID 
					= (DataGridView as ISageDataGridView).GetAutomationID(OwningColumn.Name);

				// ExtendedStyle returns a clone, so changes the control makes to its style do not
				// flow back into the cell or the column.
				sageTextBox.ExtendedStyle = ExtendedStyle;
			}
		}


		//*************************************
		/// <summary>
		/// The first time this is used it copies entire internal style into an external style.
		/// This allows it to be modified without causing changes to the cell's column's style.
		/// </summary>
		protected virtual void VerifyCustomStyle()
		{
			// Setters call this after their equality check and before they write. When the owning
			// column is not a SageTextBoxGridColumn, nothing is copied and the cell keeps whatever
			// style it had, possibly none.
			if (HasCustomStyle == false)
			{
				SageTextBoxGridColumn styledColumn = OwningColumn as SageTextBoxGridColumn;

				if (styledColumn != null)
				{
					// The column's style is cloned, not referenced, so later writes reach only
					// this cell.
					InternalStyle = styledColumn.InternalStyle.Clone() as SageTextBoxStyle;
				}
			}
		}

		//*************************************
		protected override void Paint(
			Graphics graphics, 
			Rectangle clipBounds, 
			Rectangle cellBounds, 
			int rowIndex, 
			DataGridViewElementStates cellState, 
			object value, 
			object formattedValue, 
			string errorText, 
			DataGridViewCellStyle cellStyle, 
			DataGridViewAdvancedBorderStyle advancedBorderStyle, 
			DataGridViewPaintParts paintParts)
		{
			// The prompt is considered only when the formatted value is null or empty and prompt
			// text is set; otherwise the cell paints normally.
			if ((formattedValue == null ? "" : formattedValue.ToString()).Length == 0 && PromptText.Length > 0)
			{
				// Focused here means this cell is the grid's current cell and is in edit mode.
				bool isFocused = 
					(DataGridView.CurrentCell == this && DataGridView.CurrentCell.IsInEditMode);
				
				// Example: with PromptStyle Unfocused, an empty cell shows the prompt while it is
				// not being edited and shows empty text once editing begins.
				if (PromptStyle == PromptVisibilityStyle.Always
					||
					(isFocused && PromptStyle == PromptVisibilityStyle.Focused)
					||
					(isFocused == false && PromptStyle == PromptVisibilityStyle.Unfocused))
				{
					// The prompt replaces the formatted value only for this paint call; the cell's
					// Value is not changed.
					formattedValue = PromptText;
					// Keeps the cell's vertical alignment and swaps in the prompt's horizontal
					// alignment.
					cellStyle.Alignment = TranslatePromptAlignment(cellStyle.Alignment, PromptAlign);
					cellStyle.ForeColor = PromptColor;
				}
			}

			// Always hands off to the base painter, with either the original values or the
			// prompt-substituted ones.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
		}

		//*************************************
		[
		Category("Appearance"), 
		DefaultValue(""), 
		Description("Text shown to user when control is empty"), 
		Localizable(true)
		]
		public string PromptText
		{
			get
			{
				// It it's possible for Intenal Style to not be assigned to, if changes have never been made to any
				// SageTextBoxStyle related property.  If that is the fact then return the default value.

				return (InternalStyle == null) ? String.Empty : InternalStyle.PromptText;
			}
			set
			{
				// Unlike the getter, the setter reads InternalStyle without a null check, so it
				// needs a style, either the cell's own or one from a styled column.
				if (InternalStyle.PromptText != value)
				{
					// VerifyCustomStyle must run before the assignment; in the reverse order the
					// change would land in the column's shared style and reach every cell using
					// it.
					VerifyCustomStyle();
					InternalStyle.PromptText = value;
					OnPromptTextChanged(new EventArgs());
				}
			}
		}

		//*************************************
		[
		Category("Appearance"), 
		DefaultValue(PromptVisibilityStyle.Unfocused), 
		Description("Defines the conditions under which the prompt is painted") 
		]
		public PromptVisibilityStyle PromptStyle
		{
			get
			{
				// Reads InternalStyle without a null check, as the other style-backed getters
				// below do, so a style must be in place.
				return InternalStyle.PromptStyle;
			}
			set
			{
				if (InternalStyle.PromptStyle != value)
				{
					VerifyCustomStyle();
					InternalStyle.PromptStyle = value;
					OnPromptStyleChanged(new EventArgs());
				}
			}
		}

		//*************************************
		[
		Category("Appearance"), 
		Description("Horizontal Alignment of the prompt text"), 
		DefaultValue(HorizontalAlignment.Left), 
		Localizable(true) 
		]
		public HorizontalAlignment PromptAlign
		{
			get
			{
				return InternalStyle.PromptAlign;
			}
			set
			{
				if (InternalStyle.PromptAlign != value)
				{
					VerifyCustomStyle();
					InternalStyle.PromptAlign = value;
					OnPromptAlignChanged(new EventArgs());
				}
			}
		}

		//*************************************
		[Category("Appearance"), Description("Color of the prompt text"), Localizable(true) ]
		public Color PromptColor
		{
			get
			{
				return InternalStyle.PromptColor;
			}
			set
			{
				if (InternalStyle.PromptColor != value)
				{
					VerifyCustomStyle();
					InternalStyle.PromptColor = value;
					OnPromptColorChanged(new EventArgs());
				}
			}
		}

		//*************************************
		[
		 Category("Focus"), 
		DefaultValue(ValidationMode.Flash | ValidationMode.Beep),
		Description("Behavior of the control when validation fails")
		]
		public ValidationMode ControlValidationMode
		{
			get
			{
				return InternalStyle.ControlValidationMode;
			}
			set
			{
				if (InternalStyle.ControlValidationMode != value)
				{
					VerifyCustomStyle();
					InternalStyle.ControlValidationMode = value;
					OnControlValidationModeChanged(new EventArgs());
				}
			}
		}


		//*************************************
		[
		Category("Behavior"),
		Description("Should validation be run on each key press"),
		DefaultValue(false)
		]
		public bool ValidateOnKeyPress
		{
			get
			{
				return InternalStyle.ValidateOnKeyPress;
			}
			set
			{
				// Updates the style the same way as the other setters, but raises no change event
				// and does not repaint.
				if (InternalStyle.ValidateOnKeyPress != value)
				{
					VerifyCustomStyle();
					InternalStyle.ValidateOnKeyPress = value;
				}
			}
		}

		//*************************************
		#region events

		//*************************************
		[
		Category("Property Changed"), 
		Description("Event raised when the Extended Style changes " )
		]
		public event EventHandler ExtendedStyleChanged
		{
			add
			{
				// Subscriptions go through SafeDelegate helpers rather than an ordinary delegate
				// field, as do all the events in this cell.
				m_ExtendedStyleChanged = SafeDelegate.CombineUnique(m_ExtendedStyleChanged, value);
			}
			remove
			{
				m_ExtendedStyleChanged = SafeDelegate.Remove(m_ExtendedStyleChanged, value);
			}
		}

		//*************************************
		protected virtual void OnExtendedStyleChanged(EventArgs args)
		{
			if (m_ExtendedStyleChanged != null)
			{
				// Handlers are invoked through SafeDelegate with an argument array holding this
				// cell as sender and the given args.
				m_ExtendedStyleChanged.Invoke(new object[] { this, args });
			}

			// Repaints after notifying, so the new style is visible at once.
			Invalidate();
		}

		//*************************************
		[
		Category("Property Changed"), 
		Description("Event raised when PromptStyle changes " )
		]
		public event EventHandler PromptStyleChanged
		{
			add
			{
				m_promptStyleChanged = SafeDelegate.CombineUnique(m_promptStyleChanged, value);
			}
			remove
			{
				m_promptStyleChanged = SafeDelegate.Remove(m_promptStyleChanged, value);
			}
		}

		//*************************************
		protected virtual void OnPromptStyleChanged(EventArgs args)
		{
			if (m_promptStyleChanged != null)
			{
				m_promptStyleChanged.Invoke(new object[] { this, args });
			}

			Invalidate();
		}

		//*************************************
		[
		Category("Property Changed"), 
		Description("Event raised when PromptText changes " )
		]
		public event EventHandler PromptTextChanged
		{
			add
			{
				m_promptTextChanged = SafeDelegate.CombineUnique(m_promptTextChanged, value);
			}
			remove
			{
				m_promptTextChanged = SafeDelegate.Remove(m_promptTextChanged, value);
			}
		}

		//*************************************
		protected virtual void OnPromptTextChanged(EventArgs args)
		{
			if (m_promptTextChanged != null)
			{
				m_promptTextChanged.Invoke(new object[] { this, args });
			}

			Invalidate();
		}

		//*************************************
		[
		Category("Property Changed"), 
		Description("Event raised when PromptAlign changes " )
		]
		public event EventHandler PromptAlignChanged
		{
			add
			{
				m_promptAlignChanged = SafeDelegate.CombineUnique(m_promptAlignChanged, value);
			}
			remove
			{
				m_promptAlignChanged = SafeDelegate.Remove(m_promptAlignChanged, value);
			}
		}

		//*************************************
		protected virtual void OnPromptAlignChanged(EventArgs args)
		{
			if (m_promptAlignChanged != null)
			{
				m_promptAlignChanged.Invoke(new object[] { this, args });
			}

			Invalidate();
		}

		//*************************************
		[
		Category("Property Changed"), 
		Description("Event raised when PromptColor changes " )
		]
		public event EventHandler PromptColorChanged
		{
			add
			{
				m_promptColorChanged = SafeDelegate.CombineUnique(m_promptColorChanged, value);
			}
			remove
			{
				m_promptColorChanged = SafeDelegate.Remove(m_promptColorChanged, value);
			}
		}

		//*************************************
		protected virtual void OnPromptColorChanged(EventArgs args)
		{
			if (m_promptColorChanged != null)
			{
				m_promptColorChanged.Invoke(new object[] { this, args });
			}

			Invalidate();
		}


		//*************************************
		[
		Category("Property Changed"), 
		Description("Event raised when ControlValidationMode changes")
		]
		public event EventHandler ControlValidationModeChanged
		{
			add
			{
				m_controlValidationModeChanged = SafeDelegate.CombineUnique(m_controlValidationModeChanged, value);
			}
			remove
			{
				m_controlValidationModeChanged = SafeDelegate.Remove(m_controlValidationModeChanged, value);
			}
		}

		//*************************************
		protected virtual void OnControlValidationModeChanged(EventArgs args)
		{
			if (m_controlValidationModeChanged != null)
			{
				// Unlike the prompt events, this one does not repaint the cell.
				m_controlValidationModeChanged.Invoke(new object[] { this, args });
			}
		}

		#endregion

		//*************************************
		#region miscellany

		//*************************************
		protected void Invalidate()
		{
			// There is nothing to repaint when the cell is not attached to a grid or is not
			// currently displayed.
			if (DataGridView != null && Displayed)
			{
				DataGridView.InvalidateCell(this);
			}
		}

		//*************************************
		protected DataGridViewContentAlignment TranslatePromptAlignment(
			DataGridViewContentAlignment cellAlign,
			HorizontalAlignment promptAlign)
		{
			// Starts from the cell's own alignment, so NotSet, or any promptAlign other than Left,
			// Center or Right, comes back unchanged.
			DataGridViewContentAlignment alignment = cellAlign;
			
			// Classifies the cell's vertical position; at most one of these three flags is true.
			bool isCellAlignTop = 
				(cellAlign == DataGridViewContentAlignment.TopCenter 
					|| 
					cellAlign == DataGridViewContentAlignment.TopLeft 
						|| 
					cellAlign == DataGridViewContentAlignment.TopRight);
				
			bool isCellAlignMiddle = 
				(cellAlign == DataGridViewContentAlignment.MiddleCenter 
					|| 
					cellAlign == DataGridViewContentAlignment.MiddleLeft 
						|| 
					cellAlign == DataGridViewContentAlignment.MiddleRight);

			bool isCellAlignBottom = 
				(cellAlign == DataGridViewContentAlignment.BottomCenter 
					|| 
					cellAlign == DataGridViewContentAlignment.BottomLeft 
						|| 
					cellAlign == DataGridViewContentAlignment.BottomRight);
			

			// Example: a MiddleRight cell with prompt alignment Left gives MiddleLeft, and a
			// TopCenter cell with prompt alignment Right gives TopRight.
			switch (promptAlign)
			{
				case HorizontalAlignment.Left:
					if (isCellAlignTop)
					{
						alignment = DataGridViewContentAlignment.TopLeft;
					}
					else if (isCellAlignMiddle)
					{
						alignment = DataGridViewContentAlignment.MiddleLeft;
					}
					else if (isCellAlignBottom)
					{
						alignment = DataGridViewContentAlignment.BottomLeft;
					}
					break;

				case HorizontalAlignment.Center:
					if (isCellAlignTop)
					{
						alignment = DataGridViewContentAlignment.TopCenter;
					}
					else if (isCellAlignMiddle)
					{
						alignment = DataGridViewContentAlignment.MiddleCenter;
					}
					else if (isCellAlignBottom)
					{
						alignment = DataGridViewContentAlignment.BottomCenter;
					}
					break;

				case HorizontalAlignment.Right:
					if (isCellAlignTop)
					{
						alignment = DataGridViewContentAlignment.TopRight;
					}
					else if (isCellAlignMiddle)
					{
						alignment = DataGridViewContentAlignment.MiddleRight;
					}
					else if (isCellAlignBottom)
					{
						alignment = DataGridViewContentAlignment.BottomRight;
					}
					break;
			}

			return alignment;
		}
		#endregion

	}
}
