using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;


namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// Summary description for AbstractColumnDrillInfo.
	/// </summary>
	abstract public class ColumnDrillInfo
	{
		Image		m_drillImage;
		bool		m_drillRight			= true;

		SimplyGridView	m_parentGrid			= null;
		bool		m_showOnRowEnter		= false;
		bool		m_showOnEmptyRow		= true;
		int			m_inDrillForRow			= -1;
		bool		m_mouseDown				= false;

		//
		// Constructor - Default
		//
		public ColumnDrillInfo(SimplyGridView parentGrid)
		{
			m_parentGrid					= parentGrid;
			m_drillImage					= Sage50UIControlSupport.GetBitmapByFileName("cnthitbut-new");
		}

		//
		// Constructor - Specifying drill Icon
		// 
		public ColumnDrillInfo(SimplyGridView parentGrid, Image drillIcon)
			:this(parentGrid)
		{
			m_drillImage					= drillIcon;
		}

		// 
		// Drill Image.
		//
		public Image Image
		{
			get	{return m_drillImage;}
			set	{m_drillImage = value;}
		}

		//
		// Display on entry to the Row?
		//
		public bool ShowOnRowEnter
		{
			get {return m_showOnRowEnter;}
			set {m_showOnRowEnter = value;}
		}

		//
		// Display on empty rows?
		//
		public bool ShowOnEmptyRow
		{
			get {return m_showOnEmptyRow;}
			set {m_showOnEmptyRow = value;}
		}

		//
		// Drill to the right?
		//
		public bool DrillRight
		{
			get {return m_drillRight;}
			set {m_drillRight = value;}
		}

		//
		// Drill row #, -1 if not in drill
		//
		public int InDrillForRow
		{
			get {return m_inDrillForRow;}
		}

		// 
		// Parent grid form
		//
		protected Control ParentForm
		{
			get {return ParentGrid.Parent;}
		}

		//
		// Parent grid object
		//
		protected SimplyGridView ParentGrid
		{
			get {return m_parentGrid;}
		}

		//
		// Called when drill button is clicked
		//
		virtual public void DrillClicked()
		{
		}

		//
		// Call from MouseMoved event from parent grid
		//
		public void MouseMove(DataGridViewColumn column, Rectangle cellBounds, Point mousePoint, int rowindex)
		{
			if (ShowDrill(column, rowindex))
			{
				if (PointWithinDrill(cellBounds, mousePoint))
					m_inDrillForRow = rowindex;
				else
					m_inDrillForRow = -1;
			}
			else
				m_inDrillForRow = -1;
		}

		//
		// MouseDown notify
		// 
		public void MouseDown()
		{
			// A press only counts if the last mouse move left the pointer over the button.
			if (m_inDrillForRow != -1)
				m_mouseDown = true;
		}

		//
		// MouseUp notify
		// 
		public void MouseUp()
		{
			// A click needs both a press and a release while over the button; the state is cleared
			// before DrillClicked so a handler that opens a dialog starts from a reset state.
			if ((m_inDrillForRow != -1) && (m_mouseDown))
			{
				m_mouseDown = false;
				m_inDrillForRow = -1;
				DrillClicked();
			}
		}

		//
		// Returns true if pt is within the Drill's area
		//
		public bool PointWithinDrill(Rectangle cellBounds, Point mousePoint)
		{
			// The button is square by default, so a cell 20 pixels high gives a 20 pixel wide hit
			// zone at the chosen edge.
			int	drillWidth		= GetDrillWidth(cellBounds);
			int	drillStart		= cellBounds.X;

			if (DrillRight)
				drillStart	= cellBounds.X + cellBounds.Width - drillWidth;

			// Both edges are excluded, so a pointer exactly on the button's first or last pixel
			// column does not count as inside.
			return (mousePoint.X > drillStart) && (mousePoint.X < (drillStart + drillWidth));
		}

		//
		// Called during Painting
		//
		public void Paint(Graphics graphics, Rectangle clipBounds, 
						Rectangle cellBounds, DataGridViewColumn column, int rowIndex)
		{
			if(!ShowDrill(column, rowIndex))
                return;

			Rectangle		 drillRect = CalculateDrillClipRectangle(cellBounds, column);
			PushButtonState	 buttonState;

			if (m_inDrillForRow == -1)
				buttonState = PushButtonState.Default;
			else
			{
				if (m_mouseDown)
					buttonState = PushButtonState.Pressed;
				else
					buttonState = PushButtonState.Hot;
			}

            // The image is inset 5 pixels on each side, so a 20 pixel button draws a 10 by 10
            // image.
            int deltaOffset = 5;
            // date column resets the image size based on the button size
            DateColumn dateColumn = column as DateColumn;
            // A DateColumn with a DefaultImageSize other than -1 overrides the button size so the
            // image matches the column's own setting.
            if (dateColumn != null && !(dateColumn.DefaultImageSize == -1))
            {
                drillRect.Height = dateColumn.DefaultImageSize;
                drillRect.Width = dateColumn.DefaultImageSize;
            }
            Rectangle drillImageRect = new Rectangle(drillRect.X + deltaOffset, drillRect.Y + deltaOffset, drillRect.Width - (deltaOffset*2), drillRect.Height - (deltaOffset*2));
            ButtonRenderer.DrawButton(graphics, drillRect, m_drillImage, drillImageRect, false, buttonState); 
		}

		//
		// Returns size of the drill button based on Cell Bounds
		//
		virtual public int GetDrillWidth(Rectangle cellBounds)
		{
			// The default drill width is the cell height, which makes the button square.
			return cellBounds.Height;
		}

		//
		// Set the padding of these two cells
		//
		public void SetPadding(DataGridViewCellStyle Style, DataGridViewColumn column, int rowIndex, Rectangle cellBounds)
		{
			int	drillWidth	= GetDrillWidth(cellBounds);

			if (ShowDrill(column, rowIndex))
				// Keep padding on the correct side.
				Style.Padding = !DrillRight ? new Padding(drillWidth, 0, 0, 0) : new Padding(0, 0, drillWidth, 0);
			else
				Style.Padding = new Padding(0, 0, 0, 0);
		}

		//
		// Show the Drill image?
		//
		private bool ShowDrill(DataGridViewColumn column, int rowIndex)
		{
			if (column == null) { return false; }
			if (column.DataGridView == null) { return false; }
			if (column.DataGridView.CurrentRow == null) { return false; }

			// The empty-row and row-enter rules apply only when the current row is bound to a
			// DataGridLine; other bound items skip both checks.
			if (column.DataGridView.CurrentRow != null && column.DataGridView.CurrentRow.Index == rowIndex && column.DataGridView.CurrentRow.DataBoundItem != null)
			{
				DataGridLine CurrentLine = column.DataGridView.CurrentRow.DataBoundItem as DataGridLine;
				if (CurrentLine != null)
				{
				if (!this.ShowOnEmptyRow && CurrentLine.IsEmpty())
						return false;
					// Unless ShowOnRowEnter is set, the button appears only in the current cell's
					// column, not across the whole current row.
					if (!this.ShowOnRowEnter && column.Index != column.DataGridView.CurrentCell.OwningColumn.Index)
						return false;
				}
			}
			// The button is only shown on the current row. CurrentRow is never null here because
			// of the earlier check, so only the index comparison decides.
			return column.DataGridView.CurrentRow == null || column.DataGridView.CurrentRow.Index == rowIndex;
		}

		//
		// Calculates the bounds rectangle for the Drill cell.
		//
		private Rectangle CalculateDrillClipRectangle(Rectangle cellBounds, DataGridViewColumn column)
		{
			int drillWidth = 0;
			// calculate the image size for the button
            // Date column feature, if date column and different drill width specified, use the drill width
			DateColumn dateColumn = column as DateColumn;
			// This uses the same DateColumn size rule as Paint, so the hit rectangle and the drawn
			// button stay the same size.
			if (dateColumn != null && !(dateColumn.DefaultImageSize == -1))
                drillWidth = dateColumn.DefaultImageSize;
            else
			    drillWidth = GetDrillWidth(cellBounds);

            // move the button to right hand side of the cell
			if (!DrillRight)
				return new Rectangle(cellBounds.X, cellBounds.Y, drillWidth, drillWidth);
			else
				return new Rectangle(cellBounds.X + cellBounds.Width - drillWidth, cellBounds.Y, drillWidth, drillWidth);
		}
    }
}
