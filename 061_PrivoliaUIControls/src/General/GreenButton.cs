/*
 * A WinForms button that its constructor presets with an RGB 0,128,93 background, white semibold
 * 9.25pt text and flat style.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Privolia.UI.Controls.General
{
    public class GreenButton : Button
    {
        public GreenButton()
        {
            this.BackColor = Color.FromArgb(0, 128, 93);
            this.ForeColor = Color.White;
            this.Font = new Font("Segoe UI Semibold", 9.25f);
            this.FlatStyle = FlatStyle.Flat; 
        }

    }
}
