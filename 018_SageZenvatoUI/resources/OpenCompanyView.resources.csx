// Writes Sage.Zenvato.UI.OpenCompanyView.resources: the Open Company window's folder pictures
// (m_folderImages.ImageStream: closed folder, open folder, open current folder, 16x16), drawn here,
// in the image-list stream layout that ImageListStreamer reads ("MSFt", run-length pairs of a
// 28-byte list header, the pictures' bitmap strip and its mask). Build: mcs OpenCompanyView.resources.csx
// -r:System.Windows.Forms -r:System.Drawing, run under an X display in this folder.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

[Serializable]
class Stream_ : ISerializable
{
    public byte[] Data;
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.SetType(typeof(ImageListStreamer));
        info.AddValue("Data", Data);
    }
}

static class Folders
{
    static void Draw(Graphics g, int x, bool open, bool current)
    {
        g.FillRectangle(Brushes.Goldenrod, x + 1, 2, 6, 2);
        g.FillRectangle(open ? Brushes.Khaki : Brushes.Gold, x + 1, 4, 14, 10);
        g.DrawRectangle(Pens.DarkGoldenrod, x + 1, 4, 13, 9);
        if (open)
            g.FillPolygon(current ? Brushes.Orange : Brushes.Gold, new[] { new Point(x + 4, 7), new Point(x + 16, 7), new Point(x + 13, 14), new Point(x + 1, 14) });
    }

    static byte[] Bmp(Bitmap b)
    {
        var ms = new MemoryStream();
        b.Save(ms, ImageFormat.Bmp);
        byte[] bytes = ms.ToArray();
        Array.Clear(bytes, 34, 4);   // biSizeImage 0 (plain RGB): the reader adds it to the file size
        return bytes;
    }

    static void Main()
    {
        var strip = new Bitmap(48, 16, PixelFormat.Format24bppRgb);
        var mask = new Bitmap(48, 16, PixelFormat.Format24bppRgb);
        using (var g = Graphics.FromImage(strip))
        {
            g.Clear(Color.Magenta);
            Draw(g, 0, false, false);
            Draw(g, 16, true, false);
            Draw(g, 32, true, true);
        }
        for (int y = 0; y < 16; y++)
            for (int x = 0; x < 48; x++)
                mask.SetPixel(x, y, strip.GetPixel(x, y).ToArgb() == Color.Magenta.ToArgb() ? Color.White : Color.Black);

        var raw = new MemoryStream();
        var w = new BinaryWriter(raw);
        w.Write((ushort)0x4C49); w.Write((ushort)0x0101);               // "IL", version
        w.Write((ushort)3); w.Write((ushort)3); w.Write((ushort)4);      // count, max, grow
        w.Write((ushort)16); w.Write((ushort)16);                        // cx, cy
        w.Write(unchecked((uint)-1)); w.Write((ushort)1);                // no back colour, masked
        for (int i = 0; i < 4; i++) w.Write((short)-1);                  // no overlays
        w.Write(Bmp(strip));
        w.Write(Bmp(mask));
        byte[] plain = raw.ToArray();

        var data = new MemoryStream();
        data.Write(new byte[] { (byte)'M', (byte)'S', (byte)'F', (byte)'t' }, 0, 4);
        for (int i = 0; i < plain.Length;)
        {
            int n = 1;
            while (i + n < plain.Length && n < 255 && plain[i + n] == plain[i]) n++;
            data.WriteByte((byte)n);
            data.WriteByte(plain[i]);
            i += n;
        }

        var serialized = new MemoryStream();
        new BinaryFormatter().Serialize(serialized, new Stream_ { Data = data.ToArray() });
        using (var rw = new ResourceWriter("Sage.Zenvato.UI.OpenCompanyView.resources"))
            rw.AddResourceData("m_folderImages.ImageStream", typeof(ImageListStreamer).AssemblyQualifiedName, serialized.ToArray());
    }
}
