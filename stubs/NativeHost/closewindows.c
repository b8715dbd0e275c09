/* Stands in for the native application's closing of its open windows, which 012's online-ledger link asks
 * for (through 070's GeneralInterop.CloseAllWindows) before it takes exclusive access:
 *   CallCloseAllWindows (070's native image): the main window closes the windows it holds; true when
 *       all of them closed, false when one stayed open (it refused to close). The native application
 *       stand-in (stubs/NativeApplication) does the closing and hands its function over with
 *       SetHostWindowCloser; until it does there is no main window and so no window to close (true).
 * Mono reaches it through the <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdint.h>

typedef int32_t (*window_closer)(void);

static volatile window_closer closer;

void SetHostWindowCloser(window_closer function)
{
    closer = function;
}

unsigned char CallCloseAllWindows(void)
{
    window_closer f = closer;
    return f == 0 || f() != 0;
}
