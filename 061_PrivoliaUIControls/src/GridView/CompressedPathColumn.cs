namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// A sub-class of TextColumn that overrides the cell class with CompressedPathCell.
	/// </summary>
	public class CompressedPathColumn : TextColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CompressedPathColumn() : base()
		{			
			// Both constructors install CompressedPathCell.
			CellTemplate = new CompressedPathCell();
		}
		/// <summary>
		/// Constructor -- internal
		/// </summary>
		/// <param name="labelTextFile"></param>
		/// <param name="labelTextID"></param>
		public CompressedPathColumn( string labelTextFile, string labelTextID ) : base( labelTextFile, labelTextID )
		{			
			CellTemplate = new CompressedPathCell();
		}
	}
}
