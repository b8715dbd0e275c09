using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Dashboard.CustomControls
{
    // A label that acts as a link: while the mouse is over it, it shows the hover colours (the hover
    // background only when HoverBG is set); when the mouse leaves, the original colours come back.
    public class OLDShortcutLink : Label
    {
        public bool HoverBG { get; set; }
        public Color HoverBGColor { get; set; }
        public Color HoverColor { get; set; }
        public Color HoverFGColor { get; set; }
        public Color OriginalBGColor { get; set; }
        public Color OriginalFGColor { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            ForeColor = HoverFGColor;
            if (HoverBG)
                BackColor = HoverBGColor;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ForeColor = OriginalFGColor;
            BackColor = OriginalBGColor;
            base.OnMouseLeave(e);
        }
    }
}
