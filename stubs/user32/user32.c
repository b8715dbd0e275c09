/* Stands in for the Windows user32 calls of 084 (Sage.DALRONO.RALNONO.Framework.UI.Controls), which
 * Mono on Linux lacks: the controls' windows are Mono's own, not native ones, so there is no native
 * caret, window style, rectangle or message queue to reach. GetCaretBlinkTime answers the Windows
 * default (530 ms); the caret, rectangle and style queries find nothing (FALSE / 0, the out values
 * zeroed), and messages sent or posted to a native window are not delivered (0). Mono reaches this
 * library through the dllmap in Sage.DALRONO.RALNONO.Framework.UI.Controls.dll.config. */
#include <stdint.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;

int32_t GetCaretBlinkTime(void) { return 530; }

int32_t GetCaretPos(POINT *point)
{
    if (point) { point->x = 0; point->y = 0; }
    return 0;
}

int32_t HideCaret(void *hwnd) { (void)hwnd; return 0; }

int32_t GetWindowRect(void *hwnd, RECT *rect)
{
    (void)hwnd;
    if (rect) { rect->left = rect->top = rect->right = rect->bottom = 0; }
    return 0;
}

int32_t GetWindowLong(void *hwnd, int32_t index) { (void)hwnd; (void)index; return 0; }

intptr_t SendMessage(void *hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

int32_t PostMessage(void *hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

/* The Track It panel (117): the window style it sets on its tab control has no native window to go to
 * (the previous value, 0, is returned); there is no native message loop to hook, so no hook is set
 * (NULL) and none is removed or chained; no native window has focus, an ancestor or a next tab item. */
int32_t SetWindowLong(void *hwnd, int32_t index, int32_t value) { (void)hwnd; (void)index; (void)value; return 0; }
void *SetWindowsHookEx(int32_t type, void *proc, void *module, uint32_t thread) { (void)type; (void)proc; (void)module; (void)thread; return 0; }
int32_t UnhookWindowsHookEx(void *hook) { (void)hook; return 0; }
int32_t CallNextHookEx(void *hook, int32_t code, uint32_t wparam, void *lparam) { (void)hook; (void)code; (void)wparam; (void)lparam; return 0; }
void *GetAncestor(void *hwnd, uint32_t flags) { (void)hwnd; (void)flags; return 0; }
void *GetFocus(void) { return 0; }
void *GetNextDlgTabItem(void *dlg, void *ctl, int32_t previous) { (void)dlg; (void)ctl; (void)previous; return 0; }

/* The active and foreground windows (005's and 055's owner windows, 018's ApplicationSession.FlashWindow):
 * no native window is active (NULL); a window can't be flashed (FALSE). */
void *GetActiveWindow(void) { return 0; }
void *GetForegroundWindow(void) { return 0; }
int32_t FlashWindowEx(const void *info) { (void)info; return 0; }


/* Window classes (009's MetroTabControl asks it of a child window that announces its creation): Mono's
 * windows are not native ones and have no class name, so none is given (0, the name left empty). */
uint32_t RealGetWindowClass(void *hwnd, uint16_t *name, uint32_t size)
{
    (void)hwnd;
    if (name && size) name[0] = 0;
    return 0;
}

/* The system menu (078's conversion wizard grays and enables its Close item): Mono draws its own window
 * frames, with no native system menu, so none is found (NULL) and there is no item to change (-1, as
 * for an item that does not exist). */
void *GetSystemMenu(void *hwnd, int32_t revert) { (void)hwnd; (void)revert; return 0; }
int32_t EnableMenuItem(void *menu, uint32_t item, uint32_t enable) { (void)menu; (void)item; (void)enable; return -1; }
