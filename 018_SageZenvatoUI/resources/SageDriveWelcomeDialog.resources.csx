// Writes Sage.Zenvato.UI.SageDriveSetup.SageDriveWelcomeDialog.resources: the Sage Drive welcome dialog's three
// pictures, which its designer code reads (the first commit has no .resx for it), each plain and of its picture
// box's size: welcomeBanner (131x47, a green band with "Sage Drive"), welcomeLogo (109x109, a green cloud) and
// bottomBanner (611x51, a green band). Build: mcs SageDriveWelcomeDialog.resources.csx -r:System.Drawing, run in
// this folder.
using System.Drawing;
using System.Resources;

static class Welcome
{
    static readonly Color Green = Color.FromArgb(0, 128, 93);

    static Bitmap Band(int w, int h, string text)
    {
        var b = new Bitmap(w, h);
        using (var g = Graphics.FromImage(b))
        {
            g.Clear(Green);
            if (text != null)
                using (var f = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold))
                    g.DrawString(text, f, Brushes.White, 6, (h - f.Height) / 2);
        }
        return b;
    }

    static Bitmap Cloud()
    {
        var b = new Bitmap(109, 109);
        using (var g = Graphics.FromImage(b))
        using (var brush = new SolidBrush(Green))
        {
            g.Clear(Color.White);
            g.FillEllipse(brush, 14, 40, 40, 40);
            g.FillEllipse(brush, 36, 26, 48, 48);
            g.FillEllipse(brush, 62, 44, 34, 34);
            g.FillRectangle(brush, 34, 60, 46, 20);
        }
        return b;
    }

    static void Main()
    {
        using (var writer = new ResourceWriter("Sage.Zenvato.UI.SageDriveSetup.SageDriveWelcomeDialog.resources"))
        {
            writer.AddResource("welcomeBanner.Image", Band(131, 47, "Sage Drive"));
            writer.AddResource("welcomeLogo.Image", Cloud());
            writer.AddResource("bottomBanner.Image", Band(611, 51, null));
        }
    }
}
