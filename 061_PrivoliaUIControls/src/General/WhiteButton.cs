/*
 * A WinForms button with a transparent background and text in the RGB 0,128,93 colour that
 * GreenButton uses as its background, in standard style.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Privolia.UI.Controls.General
{
    public class WhiteButton : Button
    {
        public WhiteButton()
        {
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.FromArgb(0, 128, 93);
            this.Font = new Font("Segoe UI Semibold", 9.25f);
            this.FlatStyle = FlatStyle.Standard; 
        }

    }
}
