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

/* The window system's registered messages and thread hooks, as the in-product advisor's hook (057,
 * through 113's Win32) reaches them:
 *   RegisterWindowMessage (user32, UTF-16 name): the same number for the same name, numbered from
 *       0xC000 on as Windows numbers them; 0 when the table is full;
 *   SetWindowsHookEx / UnhookWindowsHookEx / CallNextHookEx: the stand-in's windows are Mono's, so a
 *       hook is kept (a handle is given) but never called; the next hook has nothing to add (0). */
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

#define REGISTERED_MAX 256
static uint16_t *registered[REGISTERED_MAX];
static int registered_count;
static pthread_mutex_t registered_lock = PTHREAD_MUTEX_INITIALIZER;

static size_t wide_length(const uint16_t *s) { size_t n = 0; while (s[n]) n++; return n; }

uint32_t RegisterWindowMessage(const uint16_t *name)
{
    uint32_t id = 0;
    size_t n;
    int i;
    if (name == NULL || (n = wide_length(name)) == 0) return 0;
    pthread_mutex_lock(&registered_lock);
    for (i = 0; i < registered_count; i++)
        if (wide_length(registered[i]) == n && memcmp(registered[i], name, n * 2) == 0) { id = 0xC000 + i; break; }
    if (id == 0 && registered_count < REGISTERED_MAX && (registered[registered_count] = malloc((n + 1) * 2)) != NULL)
    {
        memcpy(registered[registered_count], name, (n + 1) * 2);
        id = 0xC000 + registered_count++;
    }
    pthread_mutex_unlock(&registered_lock);
    return id;
}

static volatile intptr_t next_hook;

intptr_t SetWindowsHookEx(int32_t type, void *proc, void *module, uint32_t thread)
{
    (void)type; (void)module; (void)thread;
    return proc ? __sync_add_and_fetch(&next_hook, 1) : 0;
}

int32_t UnhookWindowsHookEx(intptr_t hook) { return hook != 0; }

int32_t CallNextHookEx(intptr_t hook, int32_t code, intptr_t wparam, intptr_t lparam)
{
    (void)hook; (void)code; (void)wparam; (void)lparam;
    return 0;
}
