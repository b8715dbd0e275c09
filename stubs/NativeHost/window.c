/* Stands in for the native application's main window as the managed parts reach it: its handle and
 * its message queue. The native application stand-in (stubs/NativeApplication) makes the main window
 * and hands its handle and a delivery function over with SetHostMainWindow; until it does there is no
 * main window (handle 0) and nothing posted is delivered.
 *   CallGetMainWindowHandle (070's native image): the main window's handle;
 *   PostMessage (user32): posts to the window of the handle given; only the main window takes
 *       messages here, so a message for any other window is not delivered (0).
 * A posted message is handed to the delivery function, which queues it for the main window's thread. */
#include <stdint.h>

typedef int32_t (*post_function)(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam);

static volatile intptr_t main_window;
static volatile post_function deliver;

void SetHostMainWindow(intptr_t hwnd, post_function function)
{
    deliver = function;
    main_window = hwnd;
}

int CallGetMainWindowHandle(void)
{
    return (int)main_window;
}

int32_t PostMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    post_function f = deliver;
    if (hwnd == 0 || hwnd != main_window || f == 0) return 0;
    return f(hwnd, msg, wparam, lparam);
}
