// Writes the two resource tables of 012 whose .resx the first commit lacks, with plain pictures drawn
// here: Sage.Zenvato.BelviVan.UI.SetupBelviVanWizard.resources (the set-up wizard's m_Icon.Image and
// $this.PageIcon: a link between two clouds) and Sage.Zenvato.BelviVan.Properties.Images.resources
// (Properties/Images.Designer.cs: icon_error, a red disc with a white cross; icon_success, a green disc
// with a white tick; spinner_green, a green ring). Build: mcs BelviVan.resources.csx -r:System.Drawing,
// run in this folder.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;

static class BelviVanResources
{
    static Bitmap Picture(int size, System.Action<Graphics> draw)
    {
        var bitmap = new Bitmap(size, size);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Color.Transparent);
            draw(g);
        }
        return bitmap;
    }

    static Bitmap Clouds(int size)
    {
        return Picture(size, g =>
        {
            float u = size / 16f;
            using (var pen = new Pen(Color.SeaGreen, 1.5f * u))
            {
                g.FillEllipse(Brushes.LightSkyBlue, 1 * u, 4 * u, 6 * u, 5 * u);
                g.FillEllipse(Brushes.LightSkyBlue, 9 * u, 7 * u, 6 * u, 5 * u);
                g.DrawLine(pen, 5 * u, 7 * u, 11 * u, 9 * u);
            }
        });
    }

    static void Main()
    {
        using (var wizard = new ResourceWriter("Sage.Zenvato.BelviVan.UI.SetupBelviVanWizard.resources"))
        {
            wizard.AddResource("m_Icon.Image", Clouds(32));
            wizard.AddResource("$this.PageIcon", Clouds(48));
        }
        using (var images = new ResourceWriter("Sage.Zenvato.BelviVan.Properties.Images.resources"))
        {
            images.AddResource("icon_error", Picture(16, g =>
            {
                g.FillEllipse(Brushes.Firebrick, 0, 0, 15, 15);
                using (var pen = new Pen(Color.White, 2)) { g.DrawLine(pen, 5, 5, 10, 10); g.DrawLine(pen, 10, 5, 5, 10); }
            }));
            images.AddResource("icon_success", Picture(16, g =>
            {
                g.FillEllipse(Brushes.ForestGreen, 0, 0, 15, 15);
                using (var pen = new Pen(Color.White, 2)) { g.DrawLines(pen, new[] { new PointF(4, 8), new PointF(7, 11), new PointF(12, 5) }); }
            }));
            images.AddResource("spinner_green", Picture(16, g =>
            {
                using (var pen = new Pen(Color.LimeGreen, 3)) { g.DrawArc(pen, 2, 2, 11, 11, 0, 300); }
            }));
        }
    }
}
