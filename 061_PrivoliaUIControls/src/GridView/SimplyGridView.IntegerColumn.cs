using System;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// This is a DataGridViewColumn that hold integer values.
	/// </summary>
	public class IntegerColumn : TextColumn
	{
        public IntegerColumn()
            : base()
		{
			// 8 = Numeric numbers only
			this.CharsAllowedMask = 8;
			this.CellTemplate.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		}

		/// <summary>
		/// If parsing fails, the edit is cancelled and the editor text is reset to the cell's
		/// stored value, which must not be null.
		/// </summary>
		public override void OnCellValidating(System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
		{
			// We only validate our selves if there is no delegate
			if (this.CellValidating == null)
			{
				try 
				{
                   // Values outside the int range also fail here and are rejected.
                   int.Parse(e.FormattedValue.ToString());
				}
				catch (Exception)
				{
					e.Cancel = true;
					this.DataGridView.EditingControl.Text = this.DataGridView.CurrentCell.Value.ToString();
				}
			}
			// Continue the event chain
			base.OnCellValidating(e);
		}

	}
}
