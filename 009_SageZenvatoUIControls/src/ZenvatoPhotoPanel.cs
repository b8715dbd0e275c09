using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// The picture of a record (an employee's photo) with an "Upload Photo" link under it. The
    /// pictures shown are kept by record key for the rest of the session, so that a record shown
    /// again needs no new read of its file.
    /// </summary>
    public class ZenvatoPhotoPanel : Panel
    {
        private static readonly Dictionary<Guid, Image> s_cache = new Dictionary<Guid, Image>();
        private readonly PictureBox m_picture = new PictureBox();

        public ZenvatoPhotoPanel()
        {
            m_picture.Dock = DockStyle.Fill;
            m_picture.SizeMode = PictureBoxSizeMode.Zoom;
            UploadLabel = new ZenvatoLabel();
            UploadLabel.Dock = DockStyle.Bottom;
            UploadLabel.Height = 14;
            UploadLabel.TextAlign = ContentAlignment.TopCenter;
            UploadLabel.HotSpots = new HotSpotInfo[] { new HotSpotInfo { Type = Enum_HotSpotType.HotSpot, Value = "Upload Photo" } };
            Controls.Add(m_picture);
            Controls.Add(UploadLabel);
        }

        /// <summary>The link that asks for a picture to upload.</summary>
        public ZenvatoLabel UploadLabel { get; private set; }

        public bool IsImageCached(Guid key)
        {
            return s_cache.ContainsKey(key);
        }

        public void ShowCachedImage(Guid key)
        {
            m_picture.Image = s_cache[key];
        }

        /// <summary>Reads the picture file, keeps it under the key and shows it.</summary>
        public void CacheAndShowImage(Guid key, string path)
        {
            Image image;
            using (var stream = new MemoryStream(File.ReadAllBytes(path)))
                image = new Bitmap(stream);
            s_cache[key] = image;
            m_picture.Image = image;
        }

        public void RemoveCachedImage(Guid key)
        {
            if (s_cache.TryGetValue(key, out Image image))
            {
                if (m_picture.Image == image)
                    m_picture.Image = null;
                s_cache.Remove(key);
            }
        }

        /// <summary>Shows no picture; the upload link shows only for a record that can take one.</summary>
        public void ClearImage(bool canUpload)
        {
            m_picture.Image = null;
            UploadLabel.Visible = canUpload;
        }
    }
}
