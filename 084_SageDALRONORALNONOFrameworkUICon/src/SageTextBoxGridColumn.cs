using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// A grid column whose cells are edited with a <see cref="SageTextBox"/>. The column owns the
	/// extended style that its cells share until a cell takes its own copy.
	/// </summary>
	[ToolboxItem(false)]
	public class SageTextBoxGridColumn : DataGridViewColumn, ISageTextBox
	{
		private SageTextBoxStyle m_style;

		public SageTextBoxGridColumn() : this(new SageTextBoxGridCell())
		{
		}

		public SageTextBoxGridColumn(DataGridViewCell cellTemplate) : base(cellTemplate)
		{
		}

		/// <summary>The column's own style, made by <see cref="CreateExtendedStyle"/> on first use.</summary>
		internal SageTextBoxStyle InternalStyle
		{
			get
			{
				if (m_style == null)
					m_style = CreateExtendedStyle();
				return m_style;
			}
			set
			{
				m_style = value;
				Invalidate();
			}
		}

		protected SageTextBoxStyle GetInternalStyle()
		{
			return InternalStyle;
		}

		/// <summary>A copy of the column style; assigning replaces the column style.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
		public SageTextBoxStyle ExtendedStyle
		{
			get { return InternalStyle.Clone() as SageTextBoxStyle; }
			set { InternalStyle = value; }
		}

		public virtual SageTextBoxStyle CreateExtendedStyle()
		{
			return new SageTextBoxStyle();
		}

		[Category("Appearance"), DefaultValue(""), Localizable(true)]
		public string PromptText
		{
			get { return InternalStyle.PromptText; }
			set { InternalStyle.PromptText = value; Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(PromptVisibilityStyle.Unfocused)]
		public PromptVisibilityStyle PromptStyle
		{
			get { return InternalStyle.PromptStyle; }
			set { InternalStyle.PromptStyle = value; Invalidate(); }
		}

		[Category("Appearance"), DefaultValue(HorizontalAlignment.Left)]
		public HorizontalAlignment PromptAlign
		{
			get { return InternalStyle.PromptAlign; }
			set { InternalStyle.PromptAlign = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color PromptColor
		{
			get { return InternalStyle.PromptColor; }
			set { InternalStyle.PromptColor = value; Invalidate(); }
		}

		[Category("Focus"), DefaultValue(ValidationMode.Flash | ValidationMode.Beep)]
		public ValidationMode ControlValidationMode
		{
			get { return InternalStyle.ControlValidationMode; }
			set { InternalStyle.ControlValidationMode = value; }
		}

		[Category("Behavior"), DefaultValue(false)]
		public bool ValidateOnKeyPress
		{
			get { return InternalStyle.ValidateOnKeyPress; }
			set { InternalStyle.ValidateOnKeyPress = value; }
		}

		public override object Clone()
		{
			SageTextBoxGridColumn column = base.Clone() as SageTextBoxGridColumn;
			// The copy gets its own style so the two columns never share one.
			column.m_style = (m_style == null) ? null : m_style.Clone() as SageTextBoxStyle;
			return column;
		}

		/// <summary>Repaints the column's cells after a style change.</summary>
		protected void Invalidate()
		{
			if (DataGridView != null && Index >= 0)
				DataGridView.InvalidateColumn(Index);
		}
	}
}
