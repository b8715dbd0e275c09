/*
 * Declares COM yes/no checks. CanDelete takes a stream and a count, and CanMove takes nothing.
 * Both return a bool.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [Guid("759C789D-DE76-4F3F-802B-B4544F5A83D0")]
    public interface IptQuestions
    {
        [DispId(1)]
        bool CanDelete(
            StreamID stream,
            int count);

        [DispId(2)]
        bool CanMove();
    }
}
