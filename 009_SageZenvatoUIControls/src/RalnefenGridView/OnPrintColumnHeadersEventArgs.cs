using System.Drawing;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Class to hold the column header information
    /// </summary>
    public class OnPrintColumnHeadersEventArgs
    {
        /// <summary>
        /// These fields are set by whoever raises the header print event and carry no defaults, so
        /// each may be null.
        /// </summary>
        public StringFormat      Format;
        public Font              Font;
        public Color             Color;
    }
}
