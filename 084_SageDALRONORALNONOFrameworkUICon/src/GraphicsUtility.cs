using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Contains convenience methods to help draw graphics.
	/// </summary>
	public class GraphicsUtility
	{
		/// <summary>
		/// This method iterates through the pixels of an Image and calculates 
		/// a GraphicsPath from the first Color encountered, presumably a trasnparent background 
		/// of some kind.
		/// </summary>
		/// <param name="image"></param>
		/// <returns></returns>
		public static GraphicsPath FindNonTransparentArea( Image image )
		{
			GraphicsPath path = new GraphicsPath();
			using( Bitmap bmp = new Bitmap( image ) )
			{
				// The top-left pixel is taken as the background color; any pixel that differs from
				// it is counted as part of the shape.
				Color background = bmp.GetPixel( 0,0 );
				// The loop variable y counts columns up to Width and x counts rows up to Height,
				// so GetPixel(y, x) reads column y, row x.
				for( int y=0; y < bmp.Width; y++ )
				{					
					for( int x=0; x < bmp.Height; x++ )
					{						
						if( !bmp.GetPixel( y,x ).Equals( background ) )
						{
							// One 1x1 rectangle is added per matching pixel, so a 100x100 image
							// can give up to 10,000 rectangles; GetPixel is slow on large images.
							path.AddRectangle( new Rectangle( y,x,1,1 ) );
						}
					}
				}
			}

			return path;
		}

	}
}
