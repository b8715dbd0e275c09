using System.Drawing;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// A text column whose cells carry a small image (left or right of the text) that opens a popup
	/// when clicked (the grid calls <see cref="Popup"/>). The image is drawn grey, white in the
	/// selected row and blue under the mouse.
	/// </summary>
	public class PopupTextColumn : TextColumn, IPopupColumn
	{
		private bool m_showImageLeft;
		private bool m_alwaysPopup;
		private Bitmap m_imageValue;
		private Bitmap m_selectedImageValue;
		private Bitmap m_hoveredImageValue;

		public PopupTextColumn()
		{
			this.CellTemplate = new PopupTextCell();
		}

		public PopupTextColumn(string labelTextFile, string labelTextID)
			: base(labelTextFile, labelTextID)
		{
			this.CellTemplate = new PopupTextCell();
		}

		/// <summary>Whether the image sits at the left of the cell (else at the right).</summary>
		public bool ShowImageLeft
		{
			get { return m_showImageLeft; }
			set { m_showImageLeft = value; }
		}

		/// <summary>Whether a click on the image opens the popup at once, not only in the current row.</summary>
		public bool AlwaysPopup
		{
			get { return m_alwaysPopup; }
			set { m_alwaysPopup = value; }
		}

		public Bitmap ImageValue
		{
			get { return m_imageValue; }
			set { m_imageValue = value; }
		}

		public Bitmap SelectedImageValue
		{
			get { return m_selectedImageValue; }
			set { m_selectedImageValue = value; }
		}

		public Bitmap HoveredImageValue
		{
			get { return m_hoveredImageValue; }
			set { m_hoveredImageValue = value; }
		}

		public int GetDisplayIndex()
		{
			return DisplayIndex;
		}

		public int GetWidth()
		{
			return Width;
		}

		/// <summary>Opens the column's popup; the base column has none and reports that nothing opened.</summary>
		public virtual bool Popup()
		{
			return false;
		}

		public override object Clone()
		{
			PopupTextColumn column = base.Clone() as PopupTextColumn;
			column.m_showImageLeft = m_showImageLeft;
			column.m_alwaysPopup = m_alwaysPopup;
			column.m_imageValue = m_imageValue;
			column.m_selectedImageValue = m_selectedImageValue;
			column.m_hoveredImageValue = m_hoveredImageValue;
			return column;
		}
	}
}
