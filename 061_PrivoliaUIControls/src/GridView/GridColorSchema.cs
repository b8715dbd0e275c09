/*
 * Per-cell colouring rules for the grid. The base class returns every default unchanged, and
 * subclasses override GetBackColor, GetForeColor or GetFontStyle. ApplySchema, called with a row
 * index and that cell's style, writes their answers into the style. Restyled fonts are cached per
 * base font and style, so painting does not create a new Font for each cell.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// Summary description for GridColorSchema.
	/// </summary>
	public abstract class GridColorSchema
	{

		//
		// Called when painting each cell
		// 
		public virtual Color GetBackColor(object rowData, ISimplyGridColumn column , Color defColor)
		{
			return defColor;
		}

		//
		// Called when painting each cell
		// 
		public virtual Color GetForeColor(object rowData, ISimplyGridColumn column , Color defColor)
		{
			return defColor;
		}

		//
		// Called when painting each cell
		// 
		public virtual FontStyle GetFontStyle(object rowData, ISimplyGridColumn column, FontStyle defFontStyle)
		{
			return defFontStyle;
		}

		/// <summary>
		/// Cache of derived fonts keyed by base font and requested style; entries live as long as
		/// the schema instance.
		/// </summary>
		private readonly Dictionary<KeyValuePair<Font, FontStyle>, Font> styledFonts = new Dictionary<KeyValuePair<Font, FontStyle>, Font>();

		private Font GetStyledFont(Font baseFont, FontStyle fontStyle)
		{
			// A matching style reuses the base font without touching the cache; e.g. a Regular
			// base font asked for Bold creates one bold Font on first use and returns that same
			// instance afterwards.
			if (baseFont.Style == fontStyle)
				return baseFont;
			KeyValuePair<Font, FontStyle> key = new KeyValuePair<Font, FontStyle>(baseFont, fontStyle);
			Font font;
			if (!styledFonts.TryGetValue(key, out font))
			{
				font = new Font(baseFont, fontStyle);
				styledFonts[key] = font;
			}
			return font;
		}

		//
		// Ensure the colors that are set will apply to all cells
		//
		public void ApplySchema(int rowIndex, DataGridViewCellStyle cellStyle, DataGridViewColumn owningColumn)
		{
            SimplyGridView sourceGrid = owningColumn.DataGridView as SimplyGridView;

			// Any exception here is caught and ignored, so painting continues with whatever style
			// values were assigned before it.
			try
			{
				GridColorSchema		schema	= this;
				ISimplyGridColumn	column	= owningColumn as ISimplyGridColumn;

				cellStyle.BackColor			= GetBackColor(owningColumn.DataGridView.Rows[rowIndex].DataBoundItem, column, cellStyle.BackColor);
				cellStyle.ForeColor			= GetForeColor(owningColumn.DataGridView.Rows[rowIndex].DataBoundItem, column, cellStyle.ForeColor);
				// The default style passed to GetFontStyle is Regular, not the cell's current
				// style, so with no override a bold base font comes back as a new Regular font.
				cellStyle.Font				= GetStyledFont(cellStyle.Font, GetFontStyle(owningColumn.DataGridView.Rows[rowIndex].DataBoundItem, column, FontStyle.Regular));

				// Outside full-row selection, a selected cell keeps the schema's colours instead
				// of the grid's selection highlight.
				if (owningColumn.DataGridView.SelectionMode != DataGridViewSelectionMode.FullRowSelect)
				{
					cellStyle.SelectionBackColor	= cellStyle.BackColor;
					cellStyle.SelectionForeColor	= cellStyle.ForeColor;
					cellStyle.ForeColor				= cellStyle.ForeColor;
					cellStyle.Font					= cellStyle.Font;
				}
			}
			catch
			{
			}
		}
	}

	public class ReadOnlyBlueColorSchema : GridColorSchema
	{
		//
		// Background Color based on ReadOnly status
		//
		public override Color GetBackColor(object rowData, ISimplyGridColumn column , Color defColor)
		{
            if (rowData is IDataGridRow && (rowData as IDataGridRow).ReadOnly)
                return Color.FromArgb(231, 239, 245);
            else
                return defColor;
        }
	}

	public class JournalCellColorSchema : GridColorSchema
	{
		//
		// Background Color based on ReadOnly status
		//
		public override Color GetBackColor(object rowData, ISimplyGridColumn column , Color defColor)
		{
			// Greyed-out read-only takes precedence over the info-only background, and the
			// info-only check applies only to TextColumn columns.
			if (column.GreyoutReadOnly && column.IsReadOnly(rowData))
			{
				return UIConst.GreyoutColor;
			}
			else
			{
				// set the column color
				TextColumn infoColumn = column as TextColumn;
				if (infoColumn != null && infoColumn.IsInfoOnly(rowData))
					return UIConst.InfoBkgdColor;

				return defColor;
			}
		}

		//
		// Color of text based on InfoOnly
		// 
		public override Color GetForeColor(object rowData, ISimplyGridColumn column , Color defColor)
		{

			TextColumn infoColumn = column as TextColumn;
			// Error state is tested first, so an info-only cell in error gets red text.
			if (infoColumn != null && infoColumn.IsErrorState(rowData))
				return Color.Red;

			if (infoColumn !=null && infoColumn.IsInfoOnly(rowData))
				return UIConst.InfoTxtColor;

			return defColor;
		}

	}

	public class GrayCellColorSchema : GridColorSchema
	{
		//
		// Color of text based on ReadOnly status.
		// 
		public override Color GetForeColor(object rowData, ISimplyGridColumn column , Color defColor)
		{
			if (column.GreyoutReadOnly && column.IsReadOnly(rowData))
			{
				return Color.Gray;
			}
			return defColor;
		}
	}
}
