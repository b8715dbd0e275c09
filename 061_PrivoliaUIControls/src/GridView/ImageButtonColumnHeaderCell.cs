using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// A header cell drawn as a push button that fills the whole cell, with HeaderImageValue
	/// centred inside it.
	/// </summary>
	public class ImageButtonColumnHeaderCell : DataGridViewColumnHeaderCell
	{

		#region - Private Members -
		//the button will be drawn here
		private Rectangle m_buttonBounds;
		private Bitmap m_headerImageValue;
		//the image will be drawn here.
		private Rectangle m_imageBounds;
		
		private Rectangle m_internalBounds;


		#endregion

		#region - Constructor -
		public ImageButtonColumnHeaderCell()
			: base()
		{

		}
		#endregion

		public Bitmap HeaderImageValue
		{
			get { return m_headerImageValue; }
			set { m_headerImageValue = value; }
		}

		/// <summary>
		/// this sets the correct button,image bounds depending on the cell size
		///the button fills the whole cell.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="cellBounds"></param>
		/// <param name="cellStyle"></param>
		private void SetImageButtonBounds(Graphics graphics, Rectangle cellBounds,
										DataGridViewCellStyle cellStyle)
		{
			m_buttonBounds = new Rectangle(cellBounds.Location.X, cellBounds.Location.Y,
										   cellBounds.Size.Width, cellBounds.Size.Height );
			
			//the image keeps its own size and is centered inside the button.
			m_imageBounds = new Rectangle(m_buttonBounds.X + (m_buttonBounds.Width - HeaderImageValue.Width)/2, 
										       m_buttonBounds.Y + (m_buttonBounds.Height - HeaderImageValue.Height)/2,
										       HeaderImageValue.Size.Width, HeaderImageValue.Size.Height);

			//internalBounds are not the same as the cellBounds, our ColumnHeaderMouseDetect event passes the 
			//event argument location at DataGridViewCell level, so we adjust our bounds to match what
			//mouse location would be. ugh
			m_internalBounds = m_buttonBounds;
			// Converts to cell-relative coordinates. A cell at (200,0) sized 80x24 gives internal
			// bounds (0,0,80,24), which is the space e.Location uses.
			m_internalBounds.X -= cellBounds.X;
			m_internalBounds.Y -= cellBounds.Y;
		}
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
										int rowIndex, DataGridViewElementStates dataGridViewElementState,
										  object value, object formattedValue, string errorText, 
								 DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, 
								 DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value,
										 formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			// Bounds are recomputed on every paint, so the mouse handlers use the size from the
			// last paint.
			SetImageButtonBounds(graphics, cellBounds, cellStyle);
			//draw the button with the image inside it
			ButtonRenderer.DrawButton(graphics, m_buttonBounds, HeaderImageValue,
									  m_imageBounds, false, PushButtonState.Default);


		}

		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			//this should take care of the button sinking when mouse pressed
			if (e.Button == MouseButtons.Left)
			{
				// Only a left press inside the last painted bounds redraws the button as pressed.
				// The base handler still runs for every click.
				if (m_internalBounds.Contains(e.Location))
				{
					// This draws straight onto the grid outside Paint. The next repaint draws the
					// default state again.
					ButtonRenderer.DrawButton(this.DataGridView.CreateGraphics(),
											   m_buttonBounds, HeaderImageValue, m_imageBounds,
											   false, PushButtonState.Pressed);
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
		{
			//this should take care of the button 
			if (e.Button == MouseButtons.Left)
			{
				if (m_internalBounds.Contains(e.Location))
				{
					ButtonRenderer.DrawButton(this.DataGridView.CreateGraphics(),
											   m_buttonBounds, HeaderImageValue, m_imageBounds,
											   false, PushButtonState.Default);
				}
			}
			base.OnMouseUp(e);
		}
	}
}
