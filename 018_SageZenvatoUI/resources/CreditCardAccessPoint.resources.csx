// Writes Sage.Zenvato.UI.Controls.CreditCardAccessPoint.resources: the card access point's divider picture
// (m_pbDivider.Image, which its designer code reads; the first commit has no .resx for it), a plain grey line
// 199x1 as the control's divider is sized. Build: mcs CreditCardAccessPoint.resources.csx -r:System.Drawing,
// run in this folder.
using System.Drawing;
using System.Resources;

static class Divider
{
    static void Main()
    {
        var line = new Bitmap(199, 1);
        using (var g = Graphics.FromImage(line))
            g.Clear(Color.FromArgb(204, 204, 204));
        using (var writer = new ResourceWriter("Sage.Zenvato.UI.Controls.CreditCardAccessPoint.resources"))
            writer.AddResource("m_pbDivider.Image", line);
    }
}
