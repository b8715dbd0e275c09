using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// This is a subclass of TextCell that handles the customization of a path string.
	/// </summary>
    public class CompressedPathCell : TextCell
    {
		/// <summary>
		/// Shortens the path until it fits into the cell width
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="cellBounds"></param>
		/// <param name="formattedValue"></param>
		/// <param name="cellStyle"></param>
		/// <returns></returns>
		protected override object CustomizeFomattedValue( Graphics graphics, Rectangle cellBounds, object formattedValue, DataGridViewCellStyle cellStyle )
		{
			SizeF size = graphics.MeasureString( (string)formattedValue, cellStyle.Font );
			string pathString = (string)((string)formattedValue).Clone();
			string cPath;

			// Each pass hides one more folder until the text fits. If nothing changes, the result
			// may still be wider than the cell.
			while( size.Width > cellBounds.Size.Width )
			{
				cPath = CompressPath( pathString );
				if( cPath.Equals( pathString ) )
				{
					break;	//if there's no change in sight, abort and return what is
				}
				else
				{
					pathString = cPath;	//otherwise, run it again
				}
				size = graphics.MeasureString( pathString, cellStyle.Font );
			}

			return pathString;
		}
		/// <summary>
		/// Replaces one more folder of the path with "..."
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
        private string CompressPath( string path )
		{
			if( string.IsNullOrEmpty( path ) )
				return path;

			string target = (string)path.Clone();
			string back = (string)path.Clone();
			
			string tail = System.IO.Path.GetFileName( path );

			// The file name is cut off, and pos lands on the character just before it.
			int pos = target.LastIndexOf( tail );
			target = target.Remove( pos-- );

			// On later passes, the search starts left of the earlier "...". For example,
			// C:\a\b\c\f.txt becomes C:\a\b\...\f.txt and then C:\a\...\f.txt.
			if( target.LastIndexOf( "...") != -1)
				pos = target.LastIndexOf("...")-1;//keep going to the end of prefixed string if existent

			bool first = true;
			while( pos > 0 )
			{
				if( target[ pos ] == System.IO.Path.DirectorySeparatorChar )
				{
					if( first )
						tail = Path.DirectorySeparatorChar + tail;
					else
						break;	//if we're past the first slash and back to back, bail
				}
				else
					first = false;	//turn off if it's not a back to back slash
				--pos;
			}

			// Reaching index 0 means no folder is left to hide. The path comes back unchanged,
			// which stops the caller's loop.
			if( pos != 0 )
				back = target.Remove(pos+1) + "..." + tail;

			return back;
		}
    }
}
