// What the bridge image (010) reports about the program's platform: the open company's folder size
// and the display's rendering tier.
using System;
using System.IO;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.PlatformServices
{
    public static class PAWInfo
    {
        /// <summary>The bytes of all files in the open company's folder (0 when no company is open).</summary>
        public static long CompanyDirectorySize()
        {
            string path = CompanyContext.Instance.CompanyDataPath;
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return 0;
            long size = 0;
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                size += new FileInfo(file).Length;
            return size;
        }

        /// <summary>The display's rendering tier (WPF's RenderCapability.Tier, high word): 0 where it can't be read.</summary>
        public static int GetVideoCardRenderingTier()
        {
            Type capability = Type.GetType("System.Windows.Media.RenderCapability, PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35", false);
            if (capability == null)
                return 0;
            try
            {
                return (int)capability.GetProperty("Tier").GetValue(null, null) >> 16;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
