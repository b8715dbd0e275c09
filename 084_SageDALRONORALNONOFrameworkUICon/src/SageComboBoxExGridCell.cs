using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Grid cell edited with a <see cref="SageComboBoxEx"/>; the list and its behaviour come from
	/// the cell's (or its column's) <see cref="SageComboBoxExStyle"/>.
	/// </summary>
	[ToolboxItem(false)]
	public class SageComboBoxExGridCell : SageTextBoxGridCell, ISageComboBoxEx
	{
		public SageComboBoxExGridCell()
		{
		}

		public override Type EditType
		{
			get { return typeof(SageComboBoxEx); }
		}

		internal SageComboBoxExStyle InternalComboBoxExStyle
		{
			get { return InternalStyle as SageComboBoxExStyle; }
			set { InternalStyle = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageComboBoxExStyle ExtendedComboBoxExStyle
		{
			get { return ExtendedStyle as SageComboBoxExStyle; }
			set { ExtendedStyle = value; }
		}

		public override SageTextBoxStyle CreateExtendedStyle()
		{
			return new SageComboBoxExStyle();
		}

		/// <summary>Hands the style's list and settings to the shared editing control.</summary>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			SageComboBoxEx combo = DataGridView.EditingControl as SageComboBoxEx;
			SageComboBoxExStyle style = InternalComboBoxExStyle;
			if (combo == null || style == null)
				return;

			combo.PromptText = style.PromptText;
			combo.DropDownStyle = style.DropDownStyle;
			combo.BorderStyle = style.BorderStyle;
			combo.AutoCompleteMode = style.AutoCompleteMode;
			combo.IntegralHeight = style.IntegralHeight;
			combo.MaxDropDownItems = style.MaxDropDownItems;
			combo.DropDownOnKeyPress = style.DropDownOnKeyPress;
			combo.MatchCase = style.MatchCase;
			combo.DropShadowEnabled = style.DropShadowEnabled;
			combo.DisplayMember = style.DisplayMember;
			if (style.DataSource != null)
			{
				combo.DataSource = style.DataSource;
			}
			else
			{
				combo.DataSource = null;
				combo.Items.Clear();
				object[] items = new object[style.Items.Count];
				style.Items.CopyTo(items, 0);
				combo.Items.AddRange(items);
			}
			combo.Text = (initialFormattedValue == null) ? string.Empty : initialFormattedValue.ToString();
		}

		public ComboBoxStyle DropDownStyle
		{
			get { return InternalComboBoxExStyle.DropDownStyle; }
			set { if (InternalComboBoxExStyle.DropDownStyle != value) { VerifyCustomStyle(); InternalComboBoxExStyle.DropDownStyle = value; } }
		}

		public BorderStyle BorderStyle
		{
			get { return InternalComboBoxExStyle.BorderStyle; }
			set { if (InternalComboBoxExStyle.BorderStyle != value) { VerifyCustomStyle(); InternalComboBoxExStyle.BorderStyle = value; } }
		}

		public AutoCompleteMode AutoCompleteMode
		{
			get { return InternalComboBoxExStyle.AutoCompleteMode; }
			set { if (InternalComboBoxExStyle.AutoCompleteMode != value) { VerifyCustomStyle(); InternalComboBoxExStyle.AutoCompleteMode = value; } }
		}

		public bool IntegralHeight
		{
			get { return InternalComboBoxExStyle.IntegralHeight; }
			set { if (InternalComboBoxExStyle.IntegralHeight != value) { VerifyCustomStyle(); InternalComboBoxExStyle.IntegralHeight = value; } }
		}

		public int MaxDropDownItems
		{
			get { return InternalComboBoxExStyle.MaxDropDownItems; }
			set { if (InternalComboBoxExStyle.MaxDropDownItems != value) { VerifyCustomStyle(); InternalComboBoxExStyle.MaxDropDownItems = value; } }
		}

		public bool DropDownOnKeyPress
		{
			get { return InternalComboBoxExStyle.DropDownOnKeyPress; }
			set { if (InternalComboBoxExStyle.DropDownOnKeyPress != value) { VerifyCustomStyle(); InternalComboBoxExStyle.DropDownOnKeyPress = value; } }
		}

		public bool MatchCase
		{
			get { return InternalComboBoxExStyle.MatchCase; }
			set { if (InternalComboBoxExStyle.MatchCase != value) { VerifyCustomStyle(); InternalComboBoxExStyle.MatchCase = value; } }
		}

		public object DataSource
		{
			get { return InternalComboBoxExStyle.DataSource; }
			set { if (InternalComboBoxExStyle.DataSource != value) { VerifyCustomStyle(); InternalComboBoxExStyle.DataSource = value; } }
		}

		public bool DropShadowEnabled
		{
			get { return InternalComboBoxExStyle.DropShadowEnabled; }
			set { if (InternalComboBoxExStyle.DropShadowEnabled != value) { VerifyCustomStyle(); InternalComboBoxExStyle.DropShadowEnabled = value; } }
		}

		public string DisplayMember
		{
			get { return InternalComboBoxExStyle.DisplayMember; }
			set { if (InternalComboBoxExStyle.DisplayMember != value) { VerifyCustomStyle(); InternalComboBoxExStyle.DisplayMember = value; } }
		}

		public ISageObjectCollection Items
		{
			get { return InternalComboBoxExStyle.Items; }
		}
	}
}
