using System.Drawing;

namespace Sage.OverDrive.CloudBackup.Properties
{
    /// <summary>
    /// The program's pictures. Its resource file was absent: the check mark ships in its plainest form
    /// (resources/check_mark.png, written by resources/check_mark.py).
    /// </summary>
    internal static class Resources
    {
        private static Bitmap _check_mark;

        internal static Bitmap check_mark
        {
            get
            {
                if (_check_mark == null)
                {
                    _check_mark = new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Sage.OverDrive.CloudBackup.Properties.check_mark.png"));
                }
                return _check_mark;
            }
        }
    }
}
