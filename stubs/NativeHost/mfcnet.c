/* Stands in for the native half of the MFC/WinForms bridge image (010, MFCNet.Native), only the
 * functions that its hand-offs reach in a run without the native application's windows:
 *   mfcnet_InvalidateRect: the window to repaint is the native application's; with no such window
 *       here there is nothing to repaint (succeeds, as Win32 does for a window being hidden);
 *   mfcnet_Default: CWnd::Default, the window's default handling of its current message; the host
 *       window has none here (0, the default result);
 *   mfcnet_sstrcpy: the host's bounded copy: at most size-1 characters and always terminated;
 *   mfcnet_strcpy_s: the CRT's checked copy: 0, or 34 (ERANGE, the target emptied) when the text
 *       does not fit.
 * Mono reaches them through the <dllentry> lines of MFCNet.dll.config. */
#include <string.h>

int mfcnet_InvalidateRect(void *hwnd, void *rect, int erase) { (void)hwnd; (void)rect; (void)erase; return 1; }

int mfcnet_Default(void *wnd) { (void)wnd; return 0; }

char *mfcnet_sstrcpy(char *to, const char *from, int size)
{
    if (size <= 0)
        return to;
    strncpy(to, from, (size_t)size - 1);
    to[size - 1] = '\0';
    return to;
}

int mfcnet_strcpy_s(char *to, unsigned size, const char *from)
{
    size_t n = strlen(from);
    if (n >= size)
    {
        if (size) to[0] = '\0';
        return 34;
    }
    memcpy(to, from, n + 1);
    return 0;
}
