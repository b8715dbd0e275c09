using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    /// <summary>
    /// The small close mark at the top of the Track It panel: a flat, borderless button showing an
    /// X, drawn darker while the mouse is over it. The panel closes itself on its Click.
    /// </summary>
    public class ClosePanelButton : Button
    {
        public ClosePanelButton(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            ForeColor = Color.DimGray;
            Font = new Font("Tahoma", 8F, FontStyle.Bold);
            Text = "X";
            Cursor = Cursors.Hand;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            ForeColor = Color.Black;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            ForeColor = Color.DimGray;
            base.OnMouseLeave(e);
        }
    }
}
