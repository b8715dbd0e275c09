/*
 * Holds the settings for an image in a grid column header: a file name, a transparency flag, a
 * flag for drawing a header button, and a click handler field. The bitmap is loaded on the first
 * read of HeaderImageValue and then cached. Clone copies the four private fields into a new
 * instance.
 */
using System.Drawing;
using System;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    public class ColumnHeaderImageInfo : ICloneable
    {
        private string m_headerImageFileName = null;
        private bool m_headerBitmapTransparent = false;
        private Bitmap m_headerImageValue = null;
        private bool m_drawHeaderButton = false;
        
        public GridEventHandler ColumnHeaderClicked;//for image header now


        public string HeaderImageFileName
        {
            get { return m_headerImageFileName; }
            set { m_headerImageFileName = value; }

        }


        public bool HeaderImageTransparent
        {
            get { return m_headerBitmapTransparent; }
            set { m_headerBitmapTransparent = value; }
        }

        /// <summary>
        /// the header image, loaded from the file on first access
        /// </summary>
        public Bitmap HeaderImageValue
        {
            get 
            {

                // With no file name, null is returned even if a bitmap was cached earlier.
                if (m_headerImageFileName == null)
                    return null;
                // The bitmap loads only once, so changing HeaderImageFileName or
                // HeaderImageTransparent after the first read does not reload it.
                if (m_headerImageValue == null)
                {
                    m_headerImageValue = Sage50UIControlSupport.GetBitmapByFileName(m_headerImageFileName);
                    // The pixel at (1,1) is taken as the background colour, and every pixel of
                    // that colour becomes transparent, so the image must be at least 2x2 pixels
                    // for GetPixel to succeed.
                    if (m_headerBitmapTransparent)
                        m_headerImageValue.MakeTransparent(m_headerImageValue.GetPixel(1, 1));
                }
                return m_headerImageValue; 
            }

        }
        public bool DrawHeaderButton
        {
            get { return m_drawHeaderButton; }
            set { m_drawHeaderButton = value;}
        }

        #region ICloneable Members

        public virtual object Clone()
        {
            ColumnHeaderImageInfo obj = new ColumnHeaderImageInfo();
            obj.m_headerImageFileName = this.m_headerImageFileName;
            obj.m_headerBitmapTransparent = this.m_headerBitmapTransparent;
            // The clone refers to the same Bitmap object as this instance, and ColumnHeaderClicked
            // is not copied.
            obj.m_headerImageValue = this.m_headerImageValue;
            obj.m_drawHeaderButton = this.m_drawHeaderButton;
            return obj;
        }

        #endregion
    }
}
